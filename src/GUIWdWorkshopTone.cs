/*
 * Tone group button: shows the localised tone name, re-translates it on language change and turns
 * red when its tone is the selected one, black otherwise.
 */
using UnityEngine;

public class GUIWdWorkshopTone : MonoBehaviour
{
    public UISprite spToneButtonBackground;
    public UISprite spToneButtonBar;
    public UILabel lblName;

    private ColorToneInfo tone;

    void OnEnable()
    {
        Localization.onLocalize += Localize;
    }

    void OnDisable()
    {
        Localization.onLocalize -= Localize;
    }

    private void Localize()
    {
        lblName.text = Localization.Get(tone.nameTone);
    }

    public void Inicialice(ColorToneInfo tone)
    {
        this.tone = tone;
        lblName.text = Localization.Get(tone.nameTone);
    }

    /// <summary>
    /// Matches on nameTone rather than the instance; a null tone turns every button black.
    /// </summary>
    public void Refresh(ColorToneInfo tone)
    {
        if (tone == null || this.tone.nameTone != tone.nameTone)
        {
            spToneButtonBackground.color = Singleton<GUIUtils>.instance.Negro;
            spToneButtonBar.color = Singleton<GUIUtils>.instance.Negro;
        }
        else
        {
            spToneButtonBackground.color = Singleton<GUIUtils>.instance.RojoPrincipal;
            spToneButtonBar.color = Singleton<GUIUtils>.instance.RojoReborde;
        }
    }
}
