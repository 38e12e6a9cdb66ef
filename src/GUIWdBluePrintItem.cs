/*
 * Drives one face-down blueprint card. UpdateInfo loads a prize and resets the card to its closed
 * pose; Open flips it, grants the prize and plays a scale pop with a shadow. UpdateInfo must run
 * before Open, since the grant uses the stored prize. The open flag limits the grant to once per
 * UpdateInfo.
 */
using System.Collections;
using UnityEngine;

public class GUIWdBluePrintItem: MonoBehaviour {

	public TweenRotation tweenRotationDown;
	public BoxCollider2D boxCollider;

	[Header("Widget")]
	public UIWidget wdFaceUp;

	[Header("Image")]
	public UISprite spIcon;
	public UISprite spShadowWin;

	[Header("Labels")]
	public UILabel lbName;

	public delegate void BluePrintOpenCallBack();
	public static event BluePrintOpenCallBack OnBluePrintOpen;

	private BluePrintInfo prize;

	private bool open = false;

	public void UpdateInfo(BluePrintInfo prize) {
		this.prize = prize;
		open = false;
		if (lbName) {
			// The same GUIUtils string is used as the localization key here and as the sprite name
			// below.
			lbName.text = Localization.Get(Singleton<GUIUtils>.instance.GetBluePrintFromCurrencyType(prize.currencyType));
		}
		spIcon.spriteName = Singleton<GUIUtils>.instance.GetBluePrintFromCurrencyType(prize.currencyType);
		tweenRotationDown.ResetToBeginning();
		Quaternion rotation = wdFaceUp.transform.rotation;
		// Minus 90 degrees about Y sets the face edge-on, so it stays unseen until the flip.
		rotation.eulerAngles = new Vector3(0, -90, 0);
		wdFaceUp.transform.rotation = rotation;
		GetComponent<BoxCollider2D>().enabled = true;
		NGUITools.SetActive(spShadowWin.gameObject, false);
	}

	public void Open() {
		if (!open) {
			tweenRotationDown.PlayForward();
			// Runs at once rather than when the tween ends; the flag is set only after the event
			// and the reward have run.
			OpenAfterRotate();
			open = true;
		}
	}

	private void OpenAfterRotate() {
		Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.cardPick);
		if (OnBluePrintOpen != null) {
			OnBluePrintOpen();
		}
		prize.GiveReward();
		GetComponent<BoxCollider2D>().enabled = false;
		StartCoroutine(openCoroutine());
	}

	private IEnumerator openCoroutine() {
		spShadowWin.GetComponent<TweenScale>().ResetToBeginning();
		wdFaceUp.GetComponent<TweenScale>().ResetToBeginning();
		yield return CoroutineUtil.WaitForUnscaledSeconds(0.15f);
		NGUITools.SetActive(spShadowWin.gameObject, true);
		spShadowWin.GetComponent<TweenScale>().PlayForward();
		wdFaceUp.GetComponent<TweenScale>().PlayForward();
	}

}
