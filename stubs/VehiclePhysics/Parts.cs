// Stand-in for Randomation Vehicle Physics' Wheel, DetachablePart, VehicleDamage and TireMarkCreate: plain car parts (a wheel finds the ground under it; no mesh deformation or tyre-mark meshes).
using UnityEngine;

public partial class Wheel : MonoBehaviour
{
    public bool grounded = true;
    public float forwardFriction = 1f, sidewaysFriction = 1f;

    // grounded with ground within reach under the wheel (its radius and suspension), the car's own colliders and triggers aside
    internal bool Probe(Rigidbody car)
    {
        Vector3 up = transform.up;
        return grounded = Physics.Cast(transform.position + up * 0.5f, -up, 1.2f, ~0, false, car, out RaycastHit hit);
    }
}

public partial class DetachablePart : MonoBehaviour { }

public partial class VehicleDamage : MonoBehaviour
{
    public float damage; // sum of impact speeds since the last repair

    void OnCollisionEnter(Collision c) { damage += c.relativeVelocity.magnitude; }
    public void Repair_opt() { damage = 0f; }
}

public partial class TireMarkCreate : MonoBehaviour
{
    public static bool disableOnStart;

    void Start() { if (disableOnStart) enabled = false; }
}
