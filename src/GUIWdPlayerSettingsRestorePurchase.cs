/*
 * Shows whether the player is signed in to social services by tinting an icon and a square, and
 * lets the player log in to restore purchases. On enable, an empty player id gives the
 * GrisRebobinar colors and any other id gives the VerdeAguaOscuro colors. After a login attempt,
 * success clears the cloud conflict flag, restores purchases and draws the connected colors, while
 * failure draws the click-to-connect colors.
 */
using UnityEngine;

public class GUIWdPlayerSettingsRestorePurchase : MonoBehaviour {

    public UILabel lbIcon;
    public UISprite spSquare;

    void OnEnable () {
        RefreshUser();
    }

    public void Restore () {
        Singleton<ManagerSocial>.instance.Login(LoginCallBack, false);
    }

    void DrawCloudConnected () {
        lbIcon.color = Singleton<GUIUtils>.instance.VerdeAguaOscuro;
        spSquare.color = Singleton<GUIUtils>.instance.VerdeAguaOscuro;
    }

    void DrawClickToConnect () {
        lbIcon.color = Singleton<GUIUtils>.instance.GrisRebobinar;
        spSquare.color = Singleton<GUIUtils>.instance.GrisRebobinar;
    }

    void LoginCallBack (bool success) {
        if (success) {
            Singleton<ManagerPlayerPrefs>.instance.cloudController.disableCloudByConflictUser = false;
            Singleton<ManagerBilling>.instance.RestorePurchase();
            DrawCloudConnected();
        }else {
            DrawClickToConnect();
        }
    }

    void RefreshUser () {
        if(Singleton<ManagerSocial>.instance.PlayerId() == string.Empty) {
            DrawClickToConnect();
        }else {
            DrawCloudConnected();
        }
    }
}
