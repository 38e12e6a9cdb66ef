using UnityEngine;

/// <summary>
/// Desplaza el scroll en el que está a una velocidad hasta que se le pide parar.
/// </summary>
public class AutoScroll : MonoBehaviour
{
    public Vector2 speed;

    void Update()
    {
        transform.localPosition += new Vector3(speed.x, speed.y, 0f) * Time.unscaledDeltaTime;
    }

    public void StopMovement()
    {
        speed = Vector2.zero;
    }
}
