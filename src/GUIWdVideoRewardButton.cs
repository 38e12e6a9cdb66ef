/*
 * Keeps a video-reward claim button in its on or off state. It polls every half second while
 * enabled and also reacts to internet, ad-availability and ad-failure events. Failed forces the
 * off state and stops polling until the next event, focus or enable calls Refresh.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class GUIWdVideoRewardButton: MonoBehaviour {

	public UIWidget wdClaimOn;
	public UIWidget wdClainOf;
	public UILabel lbNoVideoReason;
	public bool needLimit = false;

	void OnEnable() {
		ManagerTime.OnInternetAvaliableCallBack += Refresh;
		ManagerAds.OnAdsFailed += Failed;
		ManagerAds.OnAdsRewardAvailable += Refresh;
		Refresh();
	}

    void OnDisable() {
		ManagerTime.OnInternetAvaliableCallBack -= Refresh;
		ManagerAds.OnAdsFailed -= Failed;
		ManagerAds.OnAdsRewardAvailable -= Refresh;
		if (lbNoVideoReason != null) {
			lbNoVideoReason.GetComponent<TweenColor>().ResetToBeginning();
		}
		StopAllCoroutines();
	}
	
	void OnApplicationFocus(bool hasFocus) {
		if (hasFocus) {
			StartCoroutine(RefreshCorroutine());
		} else {
			StopAllCoroutines();
		}
	}

	private IEnumerator RefreshCorroutine() {
		yield return CoroutineUtil.WaitForUnscaledSeconds(0.5f);
		Refresh();
	}
	
	public void Refresh() {
		// The claim widgets change only once the COPPA pref is set; until then they keep their
		// current state.
		if (ObscuredPrefs.GetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, false)) {
			NGUITools.SetActive(wdClaimOn.gameObject, Singleton<ManagerAds>.instance.CanWathcVideoReward(needLimit));
			NGUITools.SetActive(wdClainOf.gameObject, !Singleton<ManagerAds>.instance.CanWathcVideoReward(needLimit));
		}
		
		if (!Singleton<ManagerTime>.instance.isInternetAvailable) {
			lbNoVideoReason.text = "E";
		}	else {
			lbNoVideoReason.text = "F";
		}

		// Restarting the delayed coroutine, which itself calls Refresh, keeps exactly one polling
		// loop running.
		StopAllCoroutines();
		StartCoroutine(RefreshCorroutine());
	}

	private void Failed() {
		StopAllCoroutines();
		NGUITools.SetActive(wdClaimOn.gameObject, false);
		NGUITools.SetActive(wdClainOf.gameObject, true);
		lbNoVideoReason.text = "E";
	}

	public void NoVideoEffect() {
		lbNoVideoReason.GetComponent<TweenColor>().PlayForward();
	}

}
