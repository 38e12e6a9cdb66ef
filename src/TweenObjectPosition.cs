using UnityEngine;

/// <summary>
/// Mueve el objeto de ida y vuelta entre dos posiciones locales mientras está activo.
/// </summary>
public class TweenObjectPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;

    void Update()
    {
        transform.localPosition = Vector3.Lerp(from, to, Mathf.PingPong(Time.time / duration, 1f));
    }
}
