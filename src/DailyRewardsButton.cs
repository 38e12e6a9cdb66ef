using UnityEngine;

/// <summary>
/// Botón de premios diarios de la barra superior: avisa cuando hay premio por reclamar y abre el panel.
/// </summary>
public class DailyRewardsButton : MonoBehaviour
{
    public UIWidget wdNotification;

    void OnEnable()
    {
        ManagerDailyReward.OnDailyRewardAvaliable += UpdateNotification;
        ManagerDailyReward.OnDailyRewardReload += UpdateNotification;
    }

    void OnDisable()
    {
        ManagerDailyReward.OnDailyRewardAvaliable -= UpdateNotification;
        ManagerDailyReward.OnDailyRewardReload -= UpdateNotification;
    }

    void Start()
    {
        UpdateNotification();
    }

    void UpdateNotification()
    {
        NGUITools.SetActive(wdNotification.gameObject, Singleton<ManagerDailyReward>.instance.isDailyRewardAvailable);
    }

    public void OpenDailyRewards()
    {
        Singleton<ManagerDailyReward>.instance.LaunchDailyReward();
    }
}
