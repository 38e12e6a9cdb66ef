using UnityEngine;

/// <summary>
/// Panel que sale al entrar en un punto de foto: si es la foto del día y el premio por hacerla.
/// </summary>
public class GUIWdPhotoEntryInfo : MonoBehaviour
{
    public UILabel lbTitle;
    public UILabel lbReward;

    public void UpdateInfo(PhotoInfo photoInfo)
    {
        lbTitle.text = Localization.Get(photoInfo.isDailyMission ? "ingame_message_daily_photo_found" : "photo_found");
        lbReward.text = Singleton<ManagerPlayerProgress>.instance.reward.currency.amount.ToString("N0", Singleton<GUIUtils>.instance.ci);
    }
}
