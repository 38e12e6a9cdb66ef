/*
 * Toggles graphics quality between high and low, stores it in player settings, applies it through
 * the quality manager and shows its localized name on the label.
 */
using UnityEngine;

public class GUIWdPlayerSettingsQuality : MonoBehaviour
{
    public UILabel lbText;

	// Use this for initialization
	void OnEnable ()
    {
        Localization.onLocalize += Refresh;

        // Draws the label directly instead of through Refresh; both read the same stored quality.
        UpdateLabelColor(Singleton<ManagerPlayerSettigns>.instance.quality);

	}

    void OnDisable()
    {
        Localization.onLocalize -= Refresh;
    }

	public void OnValueChange ()
    {
        // Any stored value other than HIGH or LOW becomes HIGH.
        Quality quality = Quality.HIGH;
        switch (Singleton<ManagerPlayerSettigns>.instance.quality)
        {
            case Quality.HIGH:
                quality = Quality.LOW;
                break;
            case Quality.LOW:
                quality = Quality.HIGH;
                break;
        }

        Singleton<ManagerPlayerSettigns>.instance.quality = quality;
        UpdateLabelColor(quality);
        // Runs after the new value is stored, and takes no argument.
        Singleton<QualityManager>.instance.ApplyQuality();

    }

    private void UpdateLabelColor(Quality quality)
    {
        switch (quality)
        {
            case Quality.HIGH:
                lbText.text = Localization.Get("settings_graphics_high");
                break;
            case Quality.LOW:
                lbText.text = Localization.Get("settings_graphics_low");
                break;
        }
    }

    private void Refresh()
    {
        UpdateLabelColor(Singleton<ManagerPlayerSettigns>.instance.quality);
    }
}
