/*
 * Cycles the player's language on click and shows the matching flag; the language enum's name is
 * used as both the sprite name and the localization language.
 */
using UnityEngine;

public class GUIWdLanguageButton : MonoBehaviour
{
    public UISprite spFlagIcon;

    void OnEnable()
    {
        UpdateGUI();
    }

    public void OnClick()
    {
        Singleton<ManagerPlayerSettigns>.instance.NextLanguage();
        UpdateGUI();
    }

    private void UpdateGUI()
    {
        spFlagIcon.spriteName = Singleton<ManagerPlayerSettigns>.instance.language.ToString();
        Localization.language = Singleton<ManagerPlayerSettigns>.instance.language.ToString();
    }
}
