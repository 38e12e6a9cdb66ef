/*
 * Component holding an inspector-assigned car part info popup and a public Sell method with no
 * statements.
 */
using UnityEngine;

public class GUICarPartButton : MonoBehaviour {

    public GUICarPartInfoPopUp guiPopUpCarPartInfo;

    public void Sell () {
    }
}
