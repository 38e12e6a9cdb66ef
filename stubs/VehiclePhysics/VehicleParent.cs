// Stand-in for Randomation Vehicle Physics' VehicleParent (game-modified copy, global namespace): takes the driving inputs and moves the car along its heading each fixed step.
using UnityEngine;

public partial class VehicleParent : MonoBehaviour
{
    const float AccelPerPower = 8f, BrakeDecel = 12f, EbrakeDecel = 10f, CoastDecel = 1f, TurnRadius = 6f, MaxYawRate = 1.5f;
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
        foreach (Wheel w in wheels) if (w.grounded) groundedWheels++;
        float fwd = Vector3.Dot(v, tr.forward);
        if (groundedWheels > 0 && !(rb && rb.isKinematic)) // wheels on the ground drive, brake and steer
        {
            GasMotor gas = engine as GasMotor;
            float drive = (engine ? engine.power : 1f) * AccelPerPower * (boost ? 1.5f : 1f);
            float max = topSpeed * (gas && gas.transmission ? gas.transmission.SpeedFactor : 1f);
            // full throttle heads for top speed; braking from rest reverses
            float target = accel > 0f ? max : brake > 0f && fwd < 0.5f ? -0.3f * max : 0f;
            float rate = accel > 0f || target < 0f ? drive * Mathf.Max(accel, brake) : brake > 0f ? brake * BrakeDecel : CoastDecel;
            float newFwd = Toward(Toward(fwd, target, rate * dt), 0f, ebrakeInput * EbrakeDecel * dt);
            v += tr.forward * (newFwd - fwd) - tr.right * Vector3.Dot(v, tr.right); // tyres keep no sideways slip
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

    // hitting anything but the ground under the car is a crash
    void OnCollisionEnter(Collision c)
    {
        RaycastHit hit;
        if (!Physics.Raycast(new Ray(transform.position, -transform.up), out hit, 5f, ~0) || hit.collider != c.collider) crashing = true;
    }
    void OnCollisionExit(Collision c) { crashing = false; }
}
