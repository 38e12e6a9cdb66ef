using UnityEngine;

/// <summary>
/// Rueda de un coche de física simple: su collider y la malla que lo sigue.
/// </summary>
[System.Serializable]
public class AxesSimplePhysicsCarWheel {
    public WheelCollider colliderWheel;
    public Transform visualWheel;
}
