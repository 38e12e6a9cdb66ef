/*
 * Shows the blueprint reward popup when ManagerBluePrint reports a picked blueprint. After a 0.5 s
 * wait it pauses the game, disables the back button, fills the card, hides the continue widget and
 * fades the popup in. The card's static OnBluePrintOpen event brings the continue widget back one
 * second later. Continue reverses the pause and the back-button change, then hides the popup.
 */
using UnityEngine;
using System.Collections;

public class GUIBluePrintController: MonoBehaviour {

	public UIWidget wdBluePrint;
	public UIWidget wdContinue;
	public GUIWdBluePrintItem guiWdBluePrintItem;
	/// <summary>
	/// Seconds until RevealCard calls Open on its own; Open does nothing if the player has already
	/// opened the card.
	/// </summary>
	public float timeAutoShow = 5;
	
	void OnEnable () {
		ManagerBluePrint.OnBluePrintInfoPicked += OnBluePrintInfoPicked;
		GUIWdBluePrintItem.OnBluePrintOpen += OnBluePrintOpen;
		NGUITools.SetActive(wdBluePrint.gameObject, false);
	}

	void OnDisable () {
		ManagerBluePrint.OnBluePrintInfoPicked -= OnBluePrintInfoPicked;
		GUIWdBluePrintItem.OnBluePrintOpen -= OnBluePrintOpen;
		// Rewinds the fade so the next PlayForward starts again from fully transparent.
		wdBluePrint.GetComponent<TweenAlpha>().ResetToBeginning();
	}

	private void OnBluePrintInfoPicked(BluePrintInfo info) {
		Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.gachaReward);
		StartCoroutine(Picked(info));
	}

	public void Continue() {
		Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.rewindPositiv);
		Singleton<BackButton>.instance.enabled = true;
		Scene2GameLogic.instance.EndPause();

		NGUITools.SetActive(wdBluePrint.gameObject, false);
	}

	private IEnumerator Picked(BluePrintInfo info) {
		yield return CoroutineUtil.WaitForUnscaledSeconds(0.5f);

		Singleton<BackButton>.instance.enabled = false;
		Scene2GameLogic.instance.Pause();

		guiWdBluePrintItem.UpdateInfo(info);
		NGUITools.SetActive(wdBluePrint.gameObject, true);
		NGUITools.SetActive(wdContinue.gameObject, false);
		wdBluePrint.GetComponent<TweenAlpha>().PlayForward();

		StartCoroutine(RevealCard());
	}

	private IEnumerator RevealCard() {
		yield return CoroutineUtil.WaitForUnscaledSeconds(timeAutoShow);
		guiWdBluePrintItem.Open();
	}

	private void OnBluePrintOpen() {
		StartCoroutine(OnBluePrintOpenCoroutine());
	}

	private IEnumerator OnBluePrintOpenCoroutine() {
		yield return CoroutineUtil.WaitForUnscaledSeconds(1f);
		NGUITools.SetActive(wdContinue.gameObject, true);
	}
}
