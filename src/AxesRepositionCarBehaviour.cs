using UnityEngine;

/// <summary>
/// Ofrece recolocar el coche cuando lleva un rato volcado o atascado contra algo.
/// </summary>
public class AxesRepositionCarBehaviour : MonoBehaviour {
    public delegate void ResSpawnEnabledCallBack(bool enabled);
    public static event ResSpawnEnabledCallBack OnResSpawnEnabled;

    public VehicleParent vehicleParent;
    public float timeToEnable = 3f;     // segundos volcado o atascado
    public float minVelocity = 1f;      // m/s: chocando y por debajo, está atascado

    private float stuckTime;
    private bool reSpawnEnabled;

    void Update()
    {
        bool stuck = transform.up.y < 0.5f || (vehicleParent.crashing && vehicleParent.velMag < minVelocity);
        stuckTime = stuck ? stuckTime + Time.deltaTime : 0;

        if ((stuckTime >= timeToEnable) != reSpawnEnabled)
        {
            reSpawnEnabled = !reSpawnEnabled;
            if (OnResSpawnEnabled != null)
                OnResSpawnEnabled(reSpawnEnabled);
        }
    }
}
