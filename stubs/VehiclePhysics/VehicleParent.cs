// Stand-in for Randomation Vehicle Physics' VehicleParent (game-modified copy, global namespace): takes the driving inputs and moves the car along its heading each fixed step
// while a wheel has ground under it; the tyres' grip takes away sideways speed only so fast, so a hard turn or the handbrake at speed slides.
using UnityEngine;

public partial class VehicleParent : MonoBehaviour
{
    const float AccelPerPower = 8f, BrakeDecel = 12f, EbrakeDecel = 10f, CoastDecel = 1f, TurnRadius = 6f, MaxYawRate = 1.5f, Grip = 12f, EbrakeGrip = 3f;
    public Rigidbody rb;
    public Motor engine;
    public Wheel[] wheels;
    public float topSpeed = 40f; // m/s, reached at full throttle (raised by a shortened gearbox)
    public float ebrakeInput;
    public bool crashing, performingBurnout;
    public int groundedWheels;
    public float velMag;
    public Vector3 localVelocity, localAngularVel;
    float accel, brake, steer;
    bool boost;
    Vector3 velocity; // used when there is no Rigidbody

    public void SetAccel(float f) { accel = Mathf.Clamp01(f); }
    public void SetBrake(float f) { brake = Mathf.Clamp01(f); }
    public void SetEbrake(float f) { ebrakeInput = Mathf.Clamp01(f); }
    public void SetBoost(bool b) { boost = b; }
    public void SetSteer(float f) { steer = Mathf.Clamp(f, -1f, 1f); }

    void Awake()
    {
        if (rb == null) rb = GetComponent<Rigidbody>();
        if (engine == null) engine = GetComponentInChildren<Motor>();
        if (wheels == null || wheels.Length == 0) wheels = GetComponentsInChildren<Wheel>();
    }

    static float Toward(float from, float to, float step) { return from < to ? Mathf.Clamp(from + step, from, to) : Mathf.Clamp(from - step, to, from); }

    void FixedUpdate()
    {
        float dt = Time.fixedDeltaTime;
        Transform tr = transform;
        Vector3 v = rb ? rb.velocity : velocity, angular = rb ? rb.angularVelocity : Vector3.zero;
        groundedWheels = 0;
        foreach (Wheel w in wheels) if (w.Probe(rb)) groundedWheels++;
        float fwd = Vector3.Dot(v, tr.forward);
        if (groundedWheels > 0 && !(rb && rb.isKinematic)) // wheels on the ground drive, brake and steer
        {
            GasMotor gas = engine as GasMotor;
            float drive = (engine ? engine.power : 1f) * AccelPerPower * (boost ? 1.5f : 1f);
            float max = topSpeed * (gas && gas.transmission ? gas.transmission.SpeedFactor : 1f);
            // full throttle heads for top speed; braking from rest reverses; gas and brake together hold the car while the wheels spin (a burnout)
            bool burnout = accel > 0f && brake > 0f;
            float target = burnout ? 0f : accel > 0f ? max : brake > 0f && fwd < 0.5f ? -0.3f * max : 0f;
            float rate = burnout ? BrakeDecel : accel > 0f || target < 0f ? drive * Mathf.Max(accel, brake) : brake > 0f ? brake * BrakeDecel : CoastDecel;
            float newFwd = Toward(Toward(fwd, target, rate * dt), 0f, ebrakeInput * EbrakeDecel * dt);
            float side = Vector3.Dot(v, tr.right), newSide = Toward(side, 0f, (ebrakeInput > 0f ? EbrakeGrip : Grip) * dt);
            v += tr.forward * (newFwd - fwd) + tr.right * (newSide - side);
            fwd = newFwd;
            angular = tr.up * Mathf.Clamp(steer * fwd / TurnRadius, -MaxYawRate, MaxYawRate);
            if (rb) { rb.velocity = v; rb.angularVelocity = angular; }
        }
        if (!rb) { velocity = v; tr.position += v * dt; tr.rotation = Quaternion.AngleAxis(angular.magnitude * Mathf.Rad2Deg * dt, angular.normalized) * tr.rotation; }
        performingBurnout = accel > 0f && (brake > 0f || ebrakeInput > 0f) && Mathf.Abs(fwd) < 2f;
        velMag = v.magnitude;
        localVelocity = tr.InverseTransformDirection(v);
        localAngularVel = tr.InverseTransformDirection(angular);
    }

    // hitting anything that stands higher than a kerb above the car's floor is a crash
    void OnCollisionEnter(Collision c)
    {
        c.collider.Aabb(out Vector3 min, out Vector3 max);
        if (max.y > transform.position.y + 0.3f) crashing = true;
    }
    void OnCollisionExit(Collision c) { crashing = false; }
}
