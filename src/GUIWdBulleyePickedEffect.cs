/*
 * Plays a floating "+reward" label whenever a bulleye collectable is picked. The handler starts a
 * coroutine that waits 0.25 s, sets the amount and tints the fade sprite by tier. It then restarts
 * three tweens on the label and, 1.5 s later, hides the label. OnEnable hides the label and parks
 * the tweens; OnDisable unsubscribes and stops pending coroutines.
 */
using UnityEngine;
using System.Collections;

public class GUIWdBulleyePickedEffect : MonoBehaviour {

	public UILabel lbAmount;
	public UISprite spFade;

	private TweenAlpha alpha;
	private TweenScale scale;
	private TweenPosition position;

	void Awake() {
		// The tweens are fetched from the label object, so that object must carry TweenAlpha,
		// TweenScale and TweenPosition components.
		alpha = lbAmount.GetComponent<TweenAlpha> ();
		scale = lbAmount.GetComponent<TweenScale> ();
		position = lbAmount.GetComponent<TweenPosition> ();
	}
	
	void OnEnable(){
		NGUITools.SetActive (lbAmount.gameObject, false);

		ManagerBulleye.OnCollectionableInfoPicked += OnCollectionableInfoPicked;

		alpha.ResetToBeginning ();
		scale.ResetToBeginning ();
		position.ResetToBeginning ();

		alpha.enabled = false;
		scale.enabled = false;
		position.enabled = false;
	}
	void OnDisable(){
		ManagerBulleye.OnCollectionableInfoPicked -= OnCollectionableInfoPicked;
		
		StopAllCoroutines();
	}

	private void OnCollectionableInfoPicked(BulleyeInfo info){
		StartCoroutine (OnCollectionableInfoPickedCoroutine(info));
	}

	private IEnumerator OnCollectionableInfoPickedCoroutine(BulleyeInfo info){
		yield return new WaitForSeconds (0.25f);

		NGUITools.SetActive (lbAmount.gameObject, true);
		lbAmount.text = "+" + Singleton<ManagerBulleye>.instance.GetRewardByType (info.type).reward;

		// Types other than these three keep the previous fade colour.
		switch (info.type) {
			case BulleyesRewardType.BRONZE:
				spFade.color = Singleton<GUIUtils>.instance.BulleyeBronce;
				break;
			case BulleyesRewardType.SILVER:
				spFade.color = Singleton<GUIUtils>.instance.BulleyeSilver;
				break;
			case BulleyesRewardType.GOLD:
				spFade.color = Singleton<GUIUtils>.instance.BulleyeGold;
				break;
		}

		alpha.enabled = true;
		scale.enabled = true;
		position.enabled = true;

		alpha.ResetToBeginning ();
		scale.ResetToBeginning ();
		position.ResetToBeginning ();
		
		alpha.PlayForward ();
		scale.PlayForward ();
		position.PlayForward ();

		// Each pick starts its own hide timer. A pick at 0 s hides the label at 1.75 s, so a
		// second pick at 1.0 s, shown at 1.25 s, stays visible for only 0.5 s.
		StartCoroutine (DisableAmount ());
	}

	private IEnumerator DisableAmount(){
		yield return new WaitForSeconds (1.5f);

		NGUITools.SetActive (lbAmount.gameObject, false);
	}
}
