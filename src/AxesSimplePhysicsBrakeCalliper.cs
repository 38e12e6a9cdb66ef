using UnityEngine;

/// <summary>
/// Pinza de freno de un coche de física simple: sigue a su rueda sin girar con ella.
/// </summary>
[System.Serializable]
public class AxesSimplePhysicsBrakeCalliper {
    public WheelCollider colliderWheel;
    public Transform Calliper;
    [HideInInspector]
    public Vector3 localPosition;

    // Guarda dónde está la pinza respecto a su rueda
    public void updatelocals()
    {
        localPosition = colliderWheel.transform.InverseTransformPoint(Calliper.position);
    }
}
