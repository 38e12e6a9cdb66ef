/*
 * Shows whether the player is signed in to the social service and lets them sign in. The label
 * reads ON when a player id is present and OFF otherwise, and it is recomputed on enable and on
 * language changes. A login attempt also turns a linked toggle state on or off, depending on the
 * result.
 */
using UnityEngine;

public class GUIWdPlayerSettingsCloudSystem : MonoBehaviour
{
    [Header("Texto")]
    public UILabel lbText;

    [Header("Panel Toogle state")]
    public GUIWdToogleState guiWdPlayerSettingsLeaderboards;

    GUIWdToogleState toogleState;

    void Awake()
    {
        toogleState = GetComponent<GUIWdToogleState>();
    }

    // Use this for initialization
    void OnEnable()
    {
        Localization.onLocalize += RefreshUser;
        RefreshUser();
    }

    void OnDisable()
    {
        Localization.onLocalize -= RefreshUser;
    }

    private void DrawCloudConnected()
    {
        lbText.text = Localization.Get("ON");
    }

    private void DrawClickToConnect()
    {
        lbText.text = Localization.Get("OFF");
    }

    public void ConnectToCloudSystem()
    {
        Singleton<ManagerSocial>.instance.Login(LoginCallBack,false);
    }

    private void LoginCallBack(bool success)
    {
        if (success)
        {
            // A successful login clears the cloud controller's conflict-user flag before the panel
            // is drawn as connected.
            Singleton<ManagerPlayerPrefs>.instance.cloudController.disableCloudByConflictUser = false;

            DrawCloudConnected();
            guiWdPlayerSettingsLeaderboards.Activate(true);
        }
        else
        {
            DrawClickToConnect();
            guiWdPlayerSettingsLeaderboards.Activate(false);
        }
    }

    private void OnApplicationPause(bool pause)
    {
    }

    private void RefreshUser()
    {
        // An empty player id counts as signed out.
        if (Singleton<ManagerSocial>.instance.PlayerId() == string.Empty)
        {
            DrawClickToConnect();
        }
        else
        {
            DrawCloudConnected();
        }
    }
}
