/*
 * Destroys its whole GameObject at Start if the stored quality setting is LOW.
 */
using UnityEngine;

public class DestroyOnLowQuality : MonoBehaviour
{
    void Start()
    {
        if (Singleton<ManagerPlayerSettigns>.instance.quality == Quality.LOW)
            Destroy(this.gameObject);
    }
}
