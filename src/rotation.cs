using UnityEngine;

/// <summary>
/// Gira el objeto sobre un eje mientras está activo.
/// </summary>
public class rotation : MonoBehaviour {
    public Vector3 axis = Vector3.up;
    public float speed = 90f;   // grados por segundo

    void Update()
    {
        transform.Rotate(axis * speed * Time.deltaTime);
    }
}
