/*
 * Logs "fuerte" above a relative impact speed of 20, and "flojo" otherwise.
 */
using UnityEngine;

public class LocalizedDamageDetection : MonoBehaviour
{
    DetachablePart[] parts;

    void OnCollisionEnter(Collision col)
    {
        if (col.relativeVelocity.magnitude > 20)
            Debug.Log("fuerte");
        else
            Debug.Log("flojo");
    }

}
