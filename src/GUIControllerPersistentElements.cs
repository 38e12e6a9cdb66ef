/*
 * Holds inspector-assigned widget references for tutorial fade, back button, player info and
 * progress.
 */
using UnityEngine;

public class GUIControllerPersistentElements : MonoBehaviour {

    public UIWidget wdTutorialFade;
    public UIWidget wdBackButton;

    [Header("pnPlayerProgress")]
    public UIWidget wdPlayerinfo;
    public UIWidget wdProgress;
}
