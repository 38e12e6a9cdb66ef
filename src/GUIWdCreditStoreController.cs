/*
 * Runs the hard-currency store popup. It keeps the video-reward widgets in step with ManagerAds
 * and closes through the top bar and ManagerCreditStore. It binds the back button to closing only
 * when ManagerBilling.OpenFromNeedHard was set before enabling, as the insufficient-currency popup
 * does.
 */
using UnityEngine;

public class GUIWdCreditStoreController: MonoBehaviour {

	public UIWidget wdVideoOff;
	public UIWidget wdVideoReward;
	public UIWidget wdVideoRewardCompleted;
	public TweenScale tweenGoldIcon;
	public UILabel lbNoAds;

	void OnEnable() {
		ManagerAds.OnAdsRewardAvailable += OnAdsRewardAvailable;
		Singleton<ManagerTime>.instance.CheckInternetPopup();

		NGUITools.SetActive(lbNoAds.gameObject, !Singleton<ManagerBilling>.instance.HasBuyAnyMarketItem);
		if (Singleton<ManagerBilling>.instance.OpenFromNeedHard) {
			// OnDisable removes this action under the same flag and then clears the flag, so the
			// binding lasts for one opening.
			Singleton<BackButton>.instance.AddAction(CloseCreditStorePopUp);
		}
	}

	void OnDisable() {
		ManagerAds.OnAdsRewardAvailable -= OnAdsRewardAvailable;
		if (Singleton<ManagerBilling>.instance != null && Singleton<ManagerBilling>.instance.OpenFromNeedHard && Singleton<BackButton>.instance != null) {
			Singleton<BackButton>.instance.RemoveAction(CloseCreditStorePopUp);
		} 
		if (Singleton<ManagerBilling>.instance != null) {
			Singleton<ManagerBilling>.instance.OpenFromNeedHard = false;
		}
	}

	public void CloseCreditStorePopUp() {
		GUIWdTopBar.instance.flagCreditStore = false;
		GUIWdTopBar.instance.UpdateTopBarButtons();
		NGUITools.SetActive(Singleton<ManagerCreditStore>.instance.pnInstantiate,false);
	}

	public void GoToRoulette() {
		CloseCreditStorePopUp();
		Singleton<ManagerRoulette>.instance.LaunchRoulette();
	}

	public void GiveCreditsByAds() {
		if (Singleton<ManagerAds>.instance.CanWathcVideoReward()) {
			// The reward amount comes from adsDAO; ResetGoldVideoRewardWidget is the completion
			// callback and restores the reward widgets.
			Singleton<ManagerAds>.instance.LoadVideoReward_GiveCurrency(new Price(Singleton<EconomyManager>.instance.adsDAO.GetHCToWatchVideo(), CurrencyType.HARD_CURRENCY), ResetGoldVideoRewardWidget);
		}
		// Availability is queried again after the request, so the video-off widget reflects the
		// state after this attempt.
		NGUITools.SetActive(wdVideoOff.gameObject, !Singleton<ManagerAds>.instance.CanWathcVideoReward());
	}

	public void RewardAnimation() {
		NGUITools.SetActive(wdVideoRewardCompleted.gameObject, true);
		tweenGoldIcon.PlayForward();
	}

	public void ResetGoldVideoRewardWidget() {
		NGUITools.SetActive(wdVideoReward.gameObject, Singleton<ManagerAds>.instance.CanWathcVideoReward());
		tweenGoldIcon.ResetToBeginning();
		NGUITools.SetActive(wdVideoRewardCompleted.gameObject, false);
	}

	private void OnAdsRewardAvailable() {
		NGUITools.SetActive(wdVideoReward.gameObject, Singleton<ManagerAds>.instance.CanWathcVideoReward());
	}

}
