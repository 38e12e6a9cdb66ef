// Stand-in for Randomation Vehicle Physics' Wheel, DetachablePart, VehicleDamage and TireMarkCreate: plain car parts (no ground probing, mesh deformation or tyre-mark meshes).
using UnityEngine;

public partial class Wheel : MonoBehaviour
{
    public bool grounded = true; // no ground probing: wheels stand on the road
    public float forwardFriction = 1f, sidewaysFriction = 1f;
}

public partial class DetachablePart : MonoBehaviour { }

public partial class VehicleDamage : MonoBehaviour
{
    float damage; // sum of impact speeds since the last repair

    void OnCollisionEnter(Collision c) { damage += c.relativeVelocity.magnitude; }
    public void Repair_opt() { damage = 0f; }
}

public partial class TireMarkCreate : MonoBehaviour
{
    public static bool disableOnStart;

    void Start() { if (disableOnStart) enabled = false; }
}
