// Stand-in for Randomation Vehicle Physics' Motor, GasMotor, GearboxTransmission and Gear: data the car's VehicleParent drives with (power scales acceleration, the top gear ratio the top speed).
using UnityEngine;

public partial class Motor : MonoBehaviour
{
    public float power = 1f;
}

public partial class GasMotor : Motor
{
    public GearboxTransmission transmission;
}

[System.Serializable]
public partial class Gear
{
    public float ratio;
}

public partial class GearboxTransmission : MonoBehaviour
{
    public Gear[] gears = new Gear[0];
    float stockTopRatio;

    float TopRatio() { return gears.Length > 0 ? gears[gears.Length - 1].ratio : 0f; }
    void Awake() { stockTopRatio = TopRatio(); }
    // a top gear shortened below its stock ratio raises the top speed in proportion
    internal float SpeedFactor { get { float r = TopRatio(); return r > 0f && stockTopRatio > 0f ? stockTopRatio / r : 1f; } }
}
