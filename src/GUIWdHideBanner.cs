/*
 * Marks a screen where the ad banner should be hidden and works against GUIWdLoadBanner markers by
 * screen position, ranking LOADING above TOP above MAIN. Each refresh hides the banner at once,
 * then hides it again after a position delay unless a load marker outranks this one. Enabling or
 * disabling any marker of either kind refreshes the others through the two static callbacks.
 */
using UnityEngine;
using System;
using System.Collections;

public class GUIWdHideBanner: MonoBehaviour {
	
	public delegate void DisableHideBannerCallBack();
	public static DisableHideBannerCallBack OnDisableHideBanner;
	
	public ScrenBannerPosition position;
	
	void OnEnable() {
		OnDisableHideBanner += Refresh;
		GUIWdLoadBanner.OnDisableLoadBanner += Refresh;
		Refresh();
	}
	
	void OnDisable() {
		OnDisableHideBanner -= Refresh;
		GUIWdLoadBanner.OnDisableLoadBanner -= Refresh;
		if (OnDisableHideBanner != null) {
			OnDisableHideBanner();
		}
	}
	
	private void Refresh() {
		if (Singleton<ManagerAds>.instance) {
			Singleton<ManagerAds>.instance.HideAdBanner();
		}
		StartCoroutine(_HideBannerDelay());
	}


	private IEnumerator _HideBannerDelay() {
		GUIWdLoadBanner[] loadBanners = FindObjectsOfType<GUIWdLoadBanner>();
		// Example: a MAIN hide marker with a LOADING load marker present skips the delayed hide,
		// because a non-MAIN load marker exists.
		if (loadBanners == null || loadBanners.Length == 0 || position == ScrenBannerPosition.LOADING || (position == ScrenBannerPosition.TOP && Array.Find<GUIWdLoadBanner>(loadBanners, x => x.position == ScrenBannerPosition.LOADING) == null) || (position == ScrenBannerPosition.MAIN && Array.Find<GUIWdLoadBanner>(loadBanners, x => x.position != ScrenBannerPosition.MAIN) == null)) {
			yield return CoroutineUtil.WaitForUnscaledSeconds(GetTimeToBanner(position));
			Debug.Log("OCULTANDO BANNER : " + gameObject.name);
			if (Singleton<ManagerAds>.instance != null) {
				Singleton<ManagerAds>.instance.HideAdBanner();
			}
		}
	}
	
	/// <summary>
	/// Higher-ranked positions wait longer, so their banner call is scheduled later.
	/// </summary>
	public static float GetTimeToBanner(ScrenBannerPosition bannerType) {
		switch (bannerType) {
		case ScrenBannerPosition.MAIN:
			return 0.05f;
		case ScrenBannerPosition.TOP:
			return 0.1f;
		case ScrenBannerPosition.LOADING:
			return 0.2f;
		default:
			return 0.05f;
		}
	}
	
}
