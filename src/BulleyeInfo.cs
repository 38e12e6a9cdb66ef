using UnityEngine;

/// <summary>
/// Diana del mapa: al pasar el coche por ella da sus insignias al maletero del coche.
/// </summary>
public class BulleyeInfo : MonoBehaviour
{
    public int id;
    public BulleyesRewardType type;

    void OnTriggerEnter(Collider other)
    {
        if (other.attachedRigidbody == null)
            return;

        Singleton<ManagerBulleye>.instance.PickBulleye(this);
    }
}
