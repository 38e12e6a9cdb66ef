/*
 * Turns a vehicle's physics state into stunt reports for a StuntReader. FixedUpdate runs the
 * drift, distance, air, speed, burnout and roll checks, while scratches and breakable-prop hits
 * arrive by direct call or by event. Start caches the Rigidbody and VehicleParent from tr. No
 * per-step detection runs until a reader is set and detecSkills(true) has been called.
 */
using UnityEngine;
using System.Collections.Generic;


[DisallowMultipleComponent]
public class DRATAVIOStuntDetect : MonoBehaviour {

    [Header("CarParent Transform")]
    public Transform tr;

    Rigidbody rb;
    VehicleParent vp;

    public StuntReader stuntReader;
    private List<Stunt> stunts = new List<Stunt>();
    private List<Stunt> doneStunts = new List<Stunt>();
    public float score;
    public bool detecDistance = true;
    public bool detectDrift = true;
    public bool detectJump = true;
    public bool detectFlips = true;
    public bool detectSpeed = true;
    public bool detectScratchs = true;
    public bool detectBreakableHits = true;
    public bool detectBarrelRolls = true;
    public bool detectBurnout = true;


    //Drifting:
    bool drifting;
    float driftTime = 0;
    float driftDist = 0;
    /// <summary>
    /// Grace countdown. It is reset to StuntManager.driftConnectDelayStatic on each grounded step
    /// where MissionsManager reports drifting, so a brief pause does not split one drift into two.
    /// </summary>
    float endDriftTime;
    float driftDistIncrement;

    //Jumping:
    float jumpTime;
    float jumpDistIncrement;
    float jumpDist;
    Vector3 jumpStart;

    //Driving:
    float distanceCount = 0;
    double distanceCountRound = 0;
    [System.NonSerializedAttribute]
    public string stuntString;

    public Motor engine;

    private bool detectSkills;
    /// <summary>
    /// Counts airborne steps spent crashing. With the default limit of 5, the sixth such step
    /// discards the jump's airtime; landing before that still registers it.
    /// </summary>
    private int jumpHitCounter = 0;
    public int jumpHitCounterLimit = 5;

    private bool burnoutStart;
    private float burnoutTime;

    public delegate void BreakablePropHitCallBack(BreakablePropValue v);
    public static event BreakablePropHitCallBack OnBreakableObjectHit;    

	void Start () {
        rb = tr.GetComponent<Rigidbody>();
        vp = tr.GetComponent<VehicleParent>();
    }

    public void detecSkills(bool active){
        detectSkills = active;
    }

    void OnEnable() {
        if (detectBreakableHits) {
            ScoreBreakableProp.OnBreakablePropHit += OnBreakablePropHit;
        }
    }

    void OnDisable() {
        if (detectBreakableHits) {
            ScoreBreakableProp.OnBreakablePropHit -= OnBreakablePropHit;
        }
    }

    public void SetStuntReader(StuntReader str){
        stuntReader = str;
    }    

	/// <summary>
	/// When a check is off or the vehicle is crashing, its accumulators are cleared instead. An
	/// interrupted drift is therefore dropped without RegisterStun, and partial rolls are
	/// discarded.
	/// </summary>
	void FixedUpdate () {
        if (stuntReader != null && detectSkills) {
            if (detectDrift && !vp.crashing){
                DetectDrift();
            }else{
                drifting = false;
                driftTime = 0;
                driftDist = 0;
            }

            if (detecDistance && !vp.crashing){
                DetectDistance();
            }

            if (detectJump){
                DetectJump();
            }else{
                jumpTime = 0;
            }

            if (detectSpeed){
                DetectSpeed();
            }

            if (detectBurnout) {
                DetectBurnout();
            }

            if (detectFlips && !vp.crashing){
                DetectRolls();
            }else{
                stunts.Clear();
            }
        }
    }

    /// <summary>
    /// A drift lasts while endDriftTime is positive. Example: with a delay of 10 and 1 subtracted
    /// per step, the drift ends on the tenth grounded step without drifting, and leaving the ground
    /// ends it at once. Each drifting step records speed times step length (20 units/s over 0.02 s
    /// adds 0.4), and the total is registered once when the drift ends.
    /// </summary>
    private void DetectDrift() {
        if (vp.groundedWheels > 0) {
            if (Singleton<MissionsManager>.instance.isDrifting){
                endDriftTime = StuntManager.driftConnectDelayStatic;
            } else {
                endDriftTime = Mathf.Max(0, endDriftTime - Time.timeScale * TimeMaster.inverseFixedTimeFactor);
            }
        } else {
            endDriftTime = 0;
        }
        
        drifting = endDriftTime > 0;

        if (drifting) {
            driftDistIncrement = vp.velMag * Time.fixedDeltaTime;
            driftDist += driftDistIncrement;
            driftTime += Time.fixedDeltaTime;

            stuntReader.RecordStun(StunType.Drift, driftDistIncrement);

            driftDistIncrement = 0;				
        } else {	
            if(driftDist > 0f){
                stuntReader.RegisterStun(StunType.Drift, driftDist);
            }
            driftDist = 0;
            driftTime = 0;
        }
    }

    /// <summary>
    /// Accumulates distance and reports it once the value, rounded to two decimals, reaches 1. For
    /// example, 0.996 rounds to 1.00 and is reported, and the reset then drops the 0.004 remainder.
    /// </summary>
    void DetectDistance() {
        distanceCount += vp.velMag * Time.fixedDeltaTime;
        distanceCountRound = System.Math.Round(distanceCount, 2);

        if (distanceCountRound >= 1){
            stuntReader.RecordStun(StunType.Drive, (float)distanceCountRound);
            distanceCountRound = 0;
            distanceCount = 0;
        }
    }

    /// <summary>
    /// Airtime accrues only while no wheel is grounded and the vehicle is not crashing. On landing,
    /// the total is registered unless the crash limit was exceeded, and then both counters reset.
    /// </summary>
    void DetectJump() {
        if (vp.groundedWheels == 0){
            if (vp.crashing){
                jumpHitCounter++;
            } else {
                jumpTime += Time.fixedDeltaTime;
                stuntReader.RecordStun(StunType.Air, Time.fixedDeltaTime);
            }	
        }else{
            if (jumpTime > 0 && jumpHitCounter <= jumpHitCounterLimit) {
                stuntReader.RegisterStun(StunType.Air, jumpTime);
            }
            jumpHitCounter = 0;
            jumpTime = 0;
        }

        if (jumpHitCounter > jumpHitCounterLimit) {
            jumpHitCounter = 0;
            jumpTime = 0;
        }
    }

    private void DetectSpeed() {
        if (detectSpeed){
            stuntReader.RecordStun(StunType.Speeding, rb.velocity.magnitude);
            stuntReader.RegisterStun(StunType.Speeding, rb.velocity.magnitude);
        }
    }

    /// <summary>
    /// Called from outside FixedUpdate and uses stuntReader without a null check, so a reader must
    /// already be set. The current speed is the scratch value.
    /// </summary>
    public void DetectScratch() {
        if (detectScratchs) {
            stuntReader.RecordStun(StunType.Scratch, rb.velocity.magnitude);
            stuntReader.RegisterStun(StunType.Scratch, rb.velocity.magnitude);
        }
    }

    /// <summary>
    /// Handler for ScoreBreakableProp.OnBreakablePropHit. It scores v.value only when a reader is
    /// set and detection is on, then passes v on to OnBreakableObjectHit listeners.
    /// </summary>
    public void OnBreakablePropHit(BreakablePropValue v) {
        if (detectBreakableHits && stuntReader != null && detectSkills) {
            stuntReader.RecordStun(StunType.Destroy, v.value);
            stuntReader.RegisterStun(StunType.Destroy, v.value);

            if (OnBreakableObjectHit != null)
                OnBreakableObjectHit(v);
        }
    }

    /// <summary>
    /// Runs only with a wheel grounded. A roll stunt is copied into stunts once per name when the
    /// dot product of its rotationAxis with the normalized local angular velocity is at least its
    /// precision. Aligned stunts then gain radians of progress, and the first to reach
    /// angleThreshold in degrees reports one BarrelRoll and clears the list.
    /// </summary>
    void DetectRolls(){
        if (vp.groundedWheels >= 1){
            foreach (Stunt s in StuntManager.rollStuntsStatic){
                if (Vector3.Dot (vp.localAngularVel.normalized, s.rotationAxis) >= s.precision){
                    bool isIn = false;
                    foreach (Stunt sr in stunts){
                        if(s.name == sr.name){
                            isIn = true;
                            break;
                        }
                    }
                    if(!isIn){
                        stunts.Add(new Stunt(s));
                    }
                }
            }

            foreach (Stunt s in stunts){
                if (Vector3.Dot(vp.localAngularVel.normalized, s.rotationAxis) >= s.precision) {
                    // Example: 6 rad/s over a 0.02 s step adds 0.12 rad, about 6.9 degrees, so a
                    // 360-degree threshold needs about 53 such steps.
                    s.progress += rb.angularVelocity.magnitude * Time.fixedDeltaTime; 
                }

                if (s.progress * Mathf.Rad2Deg >= s.angleThreshold) {
                    Debug.Log("se ha completado un ROLL");
                    if (detectBarrelRolls) {
                        stuntReader.RecordStun(StunType.BarrelRoll, 1);
                        stuntReader.RegisterStun(StunType.BarrelRoll, 1);
                    }
                    foreach (Stunt s2 in doneStunts){
                        if(s2 == s){
                            stunts.Remove(s2);
                            doneStunts.Remove(s2);
                            break;
                        }
                    }
                    stunts.Clear();
                    doneStunts.Clear();
                    // The break is required because stunts was just cleared inside its own
                    // foreach, and continuing the enumeration would throw.
                    break;
                }	
            }
        }
    }

    /// <summary>
    /// While burning out, reports 1 each step and accumulates time. On the first step after it
    /// stops, reports 0 and registers the total duration; burnoutStart makes this happen once per
    /// burnout.
    /// </summary>
    void DetectBurnout() {
        if (detectBurnout) {
            if (vp.performingBurnout) {
                burnoutStart = true;
                burnoutTime += Time.fixedDeltaTime;
                stuntReader.RecordStun(StunType.Burnout, 1f);
            } else {
                if(burnoutStart){
                    burnoutStart = false;
                    stuntReader.RecordStun(StunType.Burnout, 0f);
                    stuntReader.RegisterStun(StunType.Burnout, burnoutTime);                    
                    burnoutTime = 0;
                }
            }
        }
    }    
}
