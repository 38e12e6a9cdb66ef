/*
 * Steps a tutorial through three panels and a final message. Each method hides the current panel
 * and shows the next, so the states line up only when ToSecondStep, ToThirdStep and ToTFourthStep
 * are called in that order.
 */
using UnityEngine;

/// <summary> Tutorial parts popups. </summary>
public class TutorialPartsPopups : MonoBehaviour {

    public UIPanel pnTuto1;
    public UIPanel pnTuto2;
    public UIPanel pnTuto3;

    public UIWidget wdMsg;

    public void ToSecondStep()
    {
        NGUITools.SetActive(pnTuto1.gameObject, false);
        NGUITools.SetActive(pnTuto2.gameObject, true);
    }

    public void ToThirdStep()
    {
        NGUITools.SetActive(pnTuto2.gameObject, false);
        NGUITools.SetActive(pnTuto3.gameObject, true);
    }

    public void ToTFourthStep()
    {
        NGUITools.SetActive(pnTuto3.gameObject, false);
        NGUITools.SetActive(wdMsg.gameObject, true);
    }
}
