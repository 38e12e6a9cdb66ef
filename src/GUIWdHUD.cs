using UnityEngine;

/// <summary>
/// HUD de conducción: botón de pausa, elementos del modo libre que se ocultan durante un reto y panel de los puntos de foto.
/// </summary>
public class GUIWdHUD : MonoBehaviour {
    public UIWidget wdPauseButton;
    public GameObject[] freeModeElements;
    public PhotoEntryPointGUILogic photoEntryPointGUILogic;

    public void UpdateHUDChallenge(bool onChallenge)
    {
        foreach (GameObject element in freeModeElements)
            NGUITools.SetActive(element, !onChallenge);
    }

    public void HidePhotoPanel()
    {
        photoEntryPointGUILogic.HidePhotoPanel();
    }
}
