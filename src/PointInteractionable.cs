/*
 * Plain position and rotation pair, built from a transform's world values or defaulting to the
 * origin with no rotation.
 */
using UnityEngine;

public class PointInteractionable
{
    public Vector3 position;
    public Quaternion rotation;

    public PointInteractionable(Transform transform)
    {
        this.position = transform.position;
        this.rotation = transform.rotation;
    }

    public PointInteractionable()
    {
        this.position = Vector3.zero;
        this.rotation = Quaternion.identity;
    }
}
