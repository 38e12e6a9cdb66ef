/*
 * On every enable, shows the cloud widget and hides the restore purchase widget.
 */
using UnityEngine;

public class GUIWdSettingsController : MonoBehaviour {

    public UIWidget wdCloud;
    public UIWidget wdRestorePurchase;

    void OnEnable () {
        NGUITools.SetActive(wdCloud.gameObject, true);
        NGUITools.SetActive(wdRestorePurchase.gameObject, false);
    }
}
