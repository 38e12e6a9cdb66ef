/*
 * Counterpart of GUIWdHideBanner for showing the ad banner. On each refresh it waits 0.03 s, then
 * shows the banner after the position delay unless a hide marker outranks it. Each disable
 * notifies the remaining markers of both kinds so they check again.
 */
using UnityEngine;
using System.Collections;
using System;


public class GUIWdLoadBanner: MonoBehaviour {
	
	public delegate void DisableLoadBannerCallBack();
	public static DisableLoadBannerCallBack OnDisableLoadBanner;

	public ScrenBannerPosition position;
	
	void OnEnable() {
		OnDisableLoadBanner += Refresh;
		GUIWdHideBanner.OnDisableHideBanner += Refresh;
		Refresh();
	}
	
	void OnDisable() {
		OnDisableLoadBanner -= Refresh;
		GUIWdHideBanner.OnDisableHideBanner -= Refresh;
		if (OnDisableLoadBanner != null) {
			OnDisableLoadBanner();
		}
	}

	private void Refresh() {
		StartCoroutine(_ShowBannerDelay());
	}

	private IEnumerator _ShowBannerDelay() {
		// When markers of equal position both act, this extra wait schedules the show after the
		// matching hide.
		yield return CoroutineUtil.WaitForUnscaledSeconds(0.03f);
		GUIWdHideBanner[] hideBanners = FindObjectsOfType<GUIWdHideBanner>();
		if (hideBanners == null || hideBanners.Length == 0 || position == ScrenBannerPosition.LOADING || (position == ScrenBannerPosition.TOP && Array.Find<GUIWdHideBanner>(hideBanners, x => x.position == ScrenBannerPosition.LOADING) == null) || (position == ScrenBannerPosition.MAIN && Array.Find<GUIWdHideBanner>(hideBanners, x => x.position != ScrenBannerPosition.MAIN) == null)) {
			yield return CoroutineUtil.WaitForUnscaledSeconds(GUIWdHideBanner.GetTimeToBanner(position));
			Debug.Log("MOSTRANDO BANNER : " + gameObject.name);
			if (Singleton<ManagerAds>.instance != null) {
				Singleton<ManagerAds>.instance.ShowAdBanner();
			}
		}
	}
	
}
