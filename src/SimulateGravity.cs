/*
 * Each physics step, while any wheel is off the ground, pushes the car down by force times
 * fixedDeltaTime and turns Rigidbody gravity on. The force is set by UpgradeManager.
 */
using UnityEngine;

public class SimulateGravity : MonoBehaviour
{
    public VehicleParent vp;
    private Wheel[] wheels;
    public bool flying;
    public float force;

    void Start()
    {
        vp = GetComponent<VehicleParent>();
        wheels = vp.wheels;
    }

    void FixedUpdate()
    {
        flying = !CarGrounded();

        if (flying && vp.rb != null)
        {
            vp.rb.AddForce(-Vector3.up * force * Time.fixedDeltaTime);
            vp.rb.useGravity = true;
        }
    }

    /// <summary>
    /// True only when every wheel is grounded; an empty array counts as grounded.
    /// </summary>
    bool CarGrounded()
    {
        for (int i = 0; i < wheels.Length; i++)
        {
            if (!wheels[i].grounded)
                return false;
        }
        return true;
    }
}
