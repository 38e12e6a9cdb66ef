/*
 * Adds speed-dependent air resistance, which weakens as the upgrade rises. SetUpgradePercentage
 * sets the resistance level, and each physics step turns the forward speed into a braking
 * acceleration and a matching Rigidbody drag.
 */
using UnityEngine;

public class UpgradeManagerSimple : MonoBehaviour
{
    public VehicleParent vp;
    public Rigidbody rb;
    [Range(0f, 1f)]
    public float upgradeValue;
    [HideInInspector]
    public float MaxVelocity;

    private float velocity;
    private float velocityAirResistanceNormalized;
    private float curveValueAirResistance;
    private float currentResistance;
    public bool applyUpgrade = true;
    public float maxResistance = 1f;
    [Tooltip("X-axis = speed, y-axis = force")]
    public AnimationCurve airResistanceCurve = AnimationCurve.Linear(0, 0, 1, 1);

    public void SetUpgradePercentage(float upgradeValue)
    {
        this.upgradeValue = upgradeValue / 100;
        // The upgrade is given as 0 to 100. For example, 25 gives 0.25, and with maxResistance 1
        // the resistance is 0.75. Until this is called, the resistance is 0.
        currentResistance = Mathf.Lerp(maxResistance, 0, this.upgradeValue);
    }

    private void UpdateResistance()
    {
        velocity = vp.localVelocity.z;

        // Applied only while moving forward along local z. For example, at speed 25 with topSpeed
        // 50, the normalized speed is 0.5; the linear curve gives 0.5, and 0.5 × 0.75 = 0.375.
        if (applyUpgrade && velocity > 0)
        {
            MaxVelocity = vp.topSpeed;
            velocityAirResistanceNormalized = Mathf.InverseLerp(0f, MaxVelocity, Mathf.Abs(velocity));
            curveValueAirResistance = airResistanceCurve.Evaluate(velocityAirResistanceNormalized);
            rb.AddRelativeForce(new Vector3(0, 0, -(curveValueAirResistance * currentResistance)), ForceMode.Acceleration);

            rb.drag = curveValueAirResistance * currentResistance;
        }
    }

    void FixedUpdate()
    {
        UpdateResistance();
    }
}
