using UnityEngine;

/// <summary>
/// Un slot del panel de misiones: su misión, el progreso, el premio y el tiempo que le queda; completada, se cobra (x1, o x2 tras un vídeo).
/// </summary>
public class GUIWdMission : MonoBehaviour
{
    public MissionSlot slot;
    public UILabel lbMission;
    public UILabel lbProgress;
    public UILabel lbReward;
    public UILabel lbTime;
    public UISprite spTimeFill;
    public UIWidget wdClaim;

    void Update()
    {
        Mission mission = slot.mission;
        lbMission.text = Localization.Get("missions_" + mission.missionData.mission.ToString().ToLower());
        lbProgress.text = mission.missionDataPrefs.currentValue.ToString("N0", Singleton<GUIUtils>.instance.ci) + "/" + mission.missionData.targetValue.ToString("N0", Singleton<GUIUtils>.instance.ci);
        lbReward.text = mission.missionDataPrefs.rewardData.amount.ToString("N0", Singleton<GUIUtils>.instance.ci);
        lbTime.text = slot.GetTime();
        spTimeFill.fillAmount = slot.GetFillTimeAmount();
        NGUITools.SetActive(wdClaim.gameObject, mission.missionDataPrefs.state == MissionState.COMPLETED);
    }

    public void Claim()
    {
        slot.mission.Claim(false);
    }

    // El doble del premio tras ver un vídeo
    public void ClaimX2()
    {
        Singleton<ManagerAds>.instance.LoadVideoReward(() => slot.mission.Claim(true));
    }
}
