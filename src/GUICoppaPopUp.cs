using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Popup de COPPA de la primera partida. Al aceptarlo se guarda que ya se mostró y se inician
/// la analítica, la publicidad, el login social, la nube y las preferencias en la nube.
/// </summary>
public class GUICoppaPopUp : MonoBehaviour
{
    // Lo que queda detrás del popup (el botón de jugar), que no se puede pulsar hasta aceptarlo
    public UIWidget wdBehind;

    void Start()
    {
        bool alreadyShowed = ObscuredPrefs.GetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, false);
        wdBehind.gameObject.SetActive(alreadyShowed);
        gameObject.SetActive(!alreadyShowed);
    }

    public void Accept()
    {
        ObscuredPrefs.SetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, true);

        Singleton<ManagerAnalitycs>.instance.Init();
        Singleton<ManagerAds>.instance.Init();
        Singleton<ManagerSocial>.instance.Init();
        Singleton<CloudManager>.instance.Init();
        Singleton<ManagerPlayerPrefs>.instance.Init();
        Singleton<ManagerChallenge>.instance.InitLogin();

        wdBehind.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
}
