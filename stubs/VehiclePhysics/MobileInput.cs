// Stand-in for Randomation Vehicle Physics' MobileInput (with its MobileInputGet relay): passes touch-control inputs on to the car's VehicleParent.
using UnityEngine;

public partial class MobileInput : MonoBehaviour
{
    VehicleParent vp;

    VehicleParent Vehicle { get { if (vp == null) vp = GetComponentInParent<VehicleParent>(); return vp; } }
    public void SetAccel(float f) { if (Vehicle) vp.SetAccel(f); }
    public void SetBrake(float f) { if (Vehicle) vp.SetBrake(f); }
    public void SetSteer(float f) { if (Vehicle) vp.SetSteer(f); }
    public void SetEbrake(float f) { if (Vehicle) vp.SetEbrake(f); }
}
