/*
 * Runs a tilt-calibration popup: OpenCalibrate shows the prompt and buttons, Calibrate swaps them
 * for a progress fill and samples the device, and CalibrateEnd closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;

public class GUIWdPlayerSettingsCalibrate : MonoBehaviour
{
    [Header("Widgets")]
    public UIWidget wdCalibrate;
    public UIWidget wdCalibrating;
    public UIWidget wdButtons;

    [Header("Tween FX")]
    public TweenFill tweenFill;

    [Header("Close")]
    public ClosePopUp wdClosePopUp;

    public void OpenCalibrate()
    {
        NGUITools.SetActive(wdCalibrate.gameObject, true);
        NGUITools.SetActive(wdButtons.gameObject, true);

        NGUITools.SetActive(wdCalibrating.gameObject, false);

        NGUITools.SetActive(gameObject, true);
    }
    public void Calibrate()
    {
        NGUITools.SetActive(wdCalibrate.gameObject, false);
        NGUITools.SetActive(wdButtons.gameObject, false);

        NGUITools.SetActive(wdCalibrating.gameObject, true);
        tweenFill.PlayForward();
        StartCoroutine(CalibrateCoroutine());
    }

    public void CalibrateEnd()
    {
        wdClosePopUp.CloseThisPopUp();
    }

    /// <summary>
    /// Waits half a second in unscaled time, so it still finishes while the game's time scale is
    /// zero, then stores the accelerometer's current x value as the calibration.
    /// </summary>
    private IEnumerator CalibrateCoroutine()
    {
        yield return CoroutineUtil.WaitForUnscaledSeconds(0.5f);
        Singleton<ManagerPlayerSettigns>.instance.calibrate = Input.acceleration.x;
    }
}
