/*
 * Shows the notifications setting as an on/off toggle and changes it in the player settings
 * singleton. A click turns it on straight away, but turning it off goes through a confirmation
 * panel, and DisableNotifications is the public path that clears it. Every change and every
 * language switch redraws both toggle widgets, the toggle state and the ON/OFF label from the
 * stored value.
 */
using UnityEngine;

public class GUIWdEnableNotificationButton : MonoBehaviour
{
    public UIWidget wdToogleOff;
    public UIWidget wdToggleOn;
    public UIPanel pnDisableNotifications;

    public UILabel lbText;

    private GUIWdToogleState toogleState;

    void Awake()
    {
        toogleState = GetComponent<GUIWdToogleState>();
    }

    // Use this for initialization
    void OnEnable()
    {
        // Subscribed only while enabled, so a language change fetches the ON/OFF text again;
        // OnDisable removes the handler.
        Localization.onLocalize += Refresh;
        Refresh();
    }

    void OnDisable()
    {
        Localization.onLocalize -= Refresh;
    }

    public void NotificationClick()
    {
        if(Singleton<ManagerPlayerSettigns>.instance.enabledNotifications)
        {
            NGUITools.SetActive(pnDisableNotifications.gameObject, true);
        }
        else
        {
            Singleton<ManagerPlayerSettigns>.instance.enabledNotifications = true;
            RefreshGUINotificationsToggle(Singleton<ManagerPlayerSettigns>.instance.enabledNotifications);
        }
    }

    public void DisableNotifications()
    {
        Singleton<ManagerPlayerSettigns>.instance.enabledNotifications = false;
        RefreshGUINotificationsToggle(Singleton<ManagerPlayerSettigns>.instance.enabledNotifications);
    }

    private void RefreshGUINotificationsToggle(bool enabled)
    {
        NGUITools.SetActive(wdToggleOn.gameObject, enabled);
        NGUITools.SetActive(wdToogleOff.gameObject, !enabled);
        toogleState.Activate(enabled);
        lbText.text = enabled ? Localization.Get("ON") : Localization.Get("OFF");
    }

    private void Refresh()
    {
        RefreshGUINotificationsToggle(Singleton<ManagerPlayerSettigns>.instance.enabledNotifications);
    }
}
