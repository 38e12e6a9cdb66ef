/*
 * Shows the video reward's hard-currency amount, set on enable and again on each AdsDAO params
 * reload.
 */
using UnityEngine;

public class GUIWdCreditStoreVideoRewards: MonoBehaviour {

	public UILabel lbCoins;

	void OnEnable() {
		AdsDAO.OnReloadAdsParams += OnReloadAdsParams;
		OnReloadAdsParams();
	}

	void OnDisable() {
		AdsDAO.OnReloadAdsParams -= OnReloadAdsParams;
	}

	private void OnReloadAdsParams() {
		// N0 gives group separators and no decimals, formatted in the GUIUtils culture.
		lbCoins.text = Singleton<EconomyManager>.instance.adsDAO.GetHCToWatchVideo().ToString("N0", Singleton<GUIUtils>.instance.ci);
	}

}
