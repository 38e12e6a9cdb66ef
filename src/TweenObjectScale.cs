using UnityEngine;

/// <summary>
/// Escala el objeto de ida y vuelta entre dos tamaños mientras está activo.
/// </summary>
public class TweenObjectScale : MonoBehaviour
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    public float duration = 1f;

    void Update()
    {
        transform.localScale = Vector3.Lerp(from, to, Mathf.PingPong(Time.time / duration, 1f));
    }
}
