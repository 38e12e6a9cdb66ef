/*
 * On every enable, waits delay seconds (0.3 by default) and then asks ManagerAdsChronometer to
 * load the ad preview.
 */
using UnityEngine;
using System.Collections;

public class GUIWdLoadInterstitial: MonoBehaviour {

	public float delay = 0.3f;

	void OnEnable() {
		StartCoroutine(_ShowVideoDelay());
	}
	
	private IEnumerator _ShowVideoDelay() {
		yield return CoroutineUtil.WaitForUnscaledSeconds(delay);
		Singleton<ManagerAdsChronometer>.instance.LoadAdsPreview();
	}

}
