/*
 * Colors the leaderboards button by sign-in state and opens the leaderboard UI after a login
 * attempt. The sign-in state is checked again on enable and on every application pause or resume.
 */
using UnityEngine;

public class GUIWdPlayerSettingsLeaderboards : MonoBehaviour
{
    [Header("Fondo")]
    public UISprite spBakcground;
    public UISprite spBakcgroundBorde;

    void OnEnable()
    {
        RefreshUser();
    }

    public void DrawCloudConnected()
    {
        spBakcground.color = Singleton<GUIUtils>.instance.VerdeAguaClaro;
        spBakcgroundBorde.color = Singleton<GUIUtils>.instance.VerdeAguaOscuro;
    }

    public void DrawClickToConnect()
    {
        spBakcground.color = Singleton<GUIUtils>.instance.GrisDeseleccionado;
        spBakcgroundBorde.color = Singleton<GUIUtils>.instance.GrisOscuro;

    }

    public void ShowLedearBoards()
    {
        // The leaderboard UI opens only if this login succeeds; a failed login leaves the colors
        // as they were.
        Singleton<ManagerSocial>.instance.Login(LoginCallBack,false);
    }

    private void LoginCallBack(bool success)
    {
        if (success)
        {
            Singleton<ManagerSocial>.instance.ShowLeaderboardUI();
        }
    }

    private void OnApplicationPause(bool pause)
    {
        // Runs for both pause and resume.
        RefreshUser();
    }

    private void RefreshUser()
    {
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
