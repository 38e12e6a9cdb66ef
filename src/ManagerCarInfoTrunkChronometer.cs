/*
 * On each AddTime call, refreshes the trunk-available notification; the amount is ignored.
 */
using UnityEngine;

public class ManagerCarInfoTrunkChronometer : MonoBehaviour, ITimeable
{

    public void AddTime(double timeAmount)
    {
        Singleton<ManagerCarInfo>.instance.AdvertCarTrunkAvailable();
    }

}
