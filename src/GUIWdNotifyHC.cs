/*
 * Popup shown when hard currency runs short. It shows the amount needed and two store pack offers
 * sized to the shortfall, each given Cancel as its callback. The store link is hidden while
 * ManagerCreditStore.isRewindOpened is true. Init fills the label and the offers.
 */
using UnityEngine;
using System;

public class GUIWdNotifyHC: MonoBehaviour {

	public UILabel lblAmountNeeded;
	public GUIWdCreditStoreButton guiWdCreditStoreButton1;
	public GUIWdCreditStoreButton guiWdCreditStoreButton2;
	public UIWidget wdGoToStore;

	void OnEnable() {
		Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.negativeClic);
		NGUITools.SetActive(wdGoToStore.gameObject, !Singleton<ManagerCreditStore>.instance.isRewindOpened);
		Singleton<BackButton>.instance.AddAction(Cancel);
	}

	void OnDestroy() {
		Singleton<BackButton>.instance.RemoveAction(Cancel);
	}

	public void Cancel() {
		try {
			if (gameObject != null) {
				Destroy(gameObject);				
			}
		}
		catch (System.NullReferenceException)
		{
		}
    }

	public void GoToCreditStore() {
		// Set before loading the store so GUIWdCreditStoreController sees it on enable and binds
		// the back button to closing.
		Singleton<ManagerBilling>.instance.OpenFromNeedHard = true;
		Singleton<ManagerCreditStore>.instance.LoadCreditStore();
		Singleton<ManagerAnalitycs>.instance.IAPStoreAccess(Analitycs_ACCESS_ATRIBUTION_TYPE.PANEL_INSUFICIENT_HC);
		Cancel();
	}

	public void Init(int amountToPay) {
		lblAmountNeeded.text = string.Format(Localization.Get("shop_not_enough_sc"), amountToPay);
        CreditStore leftOffer = CreditStore.DEFINITIVE_PACK;
        CreditStore rightOffer = CreditStore.DEFINITIVE_PACK;
        int userSC = Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.HARD_CURRENCY);
        // This is the shortfall; when the balance already covers the cost it is zero or negative,
        // so the first pack matches if its amount is not negative.
        int idealAmount = amountToPay - userSC;
		// Takes the first of packs[0] to packs[5] whose gain covers the shortfall and offers it
		// with the next pack up. Example: cost 120, balance 50, shortfall 70; if packs[0] gives 60
		// and packs[1] gives 150, the offers are SMALL and MEDIUM. If none covers it, both stay
		// DEFINITIVE_PACK.
		if (Singleton<ManagerBilling>.instance.storeAssets.packs[0].gainPack().amount >= idealAmount) {
            leftOffer = CreditStore.MINI_PACK;
            rightOffer = CreditStore.SMALL_PACK;
        } else if (Singleton<ManagerBilling>.instance.storeAssets.packs[1].gainPack().amount >= idealAmount) {
            leftOffer = CreditStore.SMALL_PACK;
            rightOffer = CreditStore.MEDIUM_PACK;
		} else if (Singleton<ManagerBilling>.instance.storeAssets.packs[2].gainPack().amount >= idealAmount) {
            leftOffer = CreditStore.MEDIUM_PACK;
            rightOffer = CreditStore.BIG_PACK;
		} else if (Singleton<ManagerBilling>.instance.storeAssets.packs[3].gainPack().amount >= idealAmount) {
            leftOffer = CreditStore.BIG_PACK;
            rightOffer = CreditStore.MEGA_PACK;
		} else if (Singleton<ManagerBilling>.instance.storeAssets.packs[4].gainPack().amount >= idealAmount) {
            leftOffer = CreditStore.MEGA_PACK;
            rightOffer = CreditStore.DEFINITIVE_PACK;
		} else if (Singleton<ManagerBilling>.instance.storeAssets.packs[5].gainPack().amount >= idealAmount) {
            leftOffer = CreditStore.DEFINITIVE_PACK;
            rightOffer = CreditStore.DEFINITIVE_PACK;
        }

		guiWdCreditStoreButton1.UpdateInfo(leftOffer, Cancel);
		guiWdCreditStoreButton2.UpdateInfo(rightOffer, Cancel);
	}

}
