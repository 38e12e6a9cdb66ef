/*
 * When enabled, records the display resolution, turns off vSync and forces LOW quality when the
 * reported system memory is under 800 MB. Analytics about this are sent only while the
 * "CheckForceLowMode" flag is unset, and the flag is set afterwards. It then applies the quality
 * to tire-mark creation.
 */
using UnityEngine;

public class QualityManager : Singleton<QualityManager>
{
    public Vector2 deviceResolution
    {
        get;
        protected set;
    }

    #region Unity callback methods

    void OnEnable()
    {
        deviceResolution = new Vector2(Screen.currentResolution.width, Screen.currentResolution.height);

        QualitySettings.vSyncCount = 0;

        // The stored quality is overwritten to LOW on every enable for these devices, so a
        // player's choice of HIGH does not last.
        if (SystemInfo.systemMemorySize < 800)
        {
            Singleton<ManagerPlayerSettigns>.instance.quality = Quality.LOW;

            if (!Singleton<ManagerPlayerPrefs>.instance.GetBool("CheckForceLowMode"))
            {
                Singleton<ManagerAnalitycs>.instance.ForcedToLow(true);

                // A size of 0 means the memory could not be read. That is still under 800, so such
                // devices are also forced to LOW.
                var detected = SystemInfo.systemMemorySize > 0;

                Singleton<ManagerAnalitycs>.instance.DetectedRam(detected);
            }
        }
        else
        {
            if (!Singleton<ManagerPlayerPrefs>.instance.GetBool("CheckForceLowMode"))
            {
                Singleton<ManagerAnalitycs>.instance.ForcedToLow(false);
            }
        }

        // This flag is set after both branches, so the analytics calls above happen at most once
        // per stored preferences.
        Singleton<ManagerPlayerPrefs>.instance.SetBool("CheckForceLowMode", true);

        ApplyQuality();
    }

    public void ApplyQuality()
    {
        GraphicsModeChanger.ChangeTireMarks(Singleton<ManagerPlayerSettigns>.instance.quality);
    }

    #endregion
}
