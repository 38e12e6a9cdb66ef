/*
 * Buttons of the keep-or-discard panel, each forwarding to the workshop controller and then hiding
 * the panel.
 */
using UnityEngine;

public class GUIWdWorkshopLostLastChanges : MonoBehaviour
{
    public GUIControllerWorkshop controllerWorkshop;

    public void DiscardChanges()
    {
        controllerWorkshop.NotApplyChanges();
        NGUITools.SetActive(gameObject, false);
    }

    public void ApplyChanges()
    {
        controllerWorkshop.ApplyChanges();
        NGUITools.SetActive(gameObject, false);
    }
}
