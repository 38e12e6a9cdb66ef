/*
 * Shows a purchase result popup that the back button can close, with icon and amount chosen by the
 * purchased item's type. When wrong is set it also plays a negative sound on enable.
 */
using UnityEngine;

public class GUIWdPurchaseFinishController: MonoBehaviour {

	public UISprite spIcon;
	public UILabel lbAmount;
	public bool wrong = false;

	void OnEnable() {
		Singleton<BackButton>.instance.AddAction(Cancel);
		if (wrong) {
			Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.negativeClic);
		}
	}

	void OnDestroy() {
		Singleton<BackButton>.instance.RemoveAction(Cancel);
	}

	public void Init(VirtualMarket virtualObject, bool isNegative) {
		// These are exact type tests, so subclasses of these types fall through to the later
		// branches.
		if (virtualObject.GetType() == typeof(VirtualOffer)) {
			spIcon.spriteName = "SpOfferPopUp";
			NGUITools.SetActive(lbAmount.gameObject, false);
		} else if (virtualObject.GetType() == typeof(VirtualBundle)) {
			spIcon.spriteName = "SpOfferPopUp";
			NGUITools.SetActive(lbAmount.gameObject, false);
		} else if (virtualObject.gain.GetType() == typeof(BillingGainTicketRefill)) {
			spIcon.spriteName = "TicketsPopup";
			NGUITools.SetActive(lbAmount.gameObject, false);
		} else {
			spIcon.spriteName = Singleton<GUIUtils>.instance.CreditStoreToKey(virtualObject.creditStore);
			if (virtualObject.gain.GetType() == typeof(BillingGainPack)) {
				Price price = ((BillingGainPack)virtualObject.gain).gain;
				lbAmount.text = price.amount.ToString("N0", Singleton<GUIUtils>.instance.ci);
				NGUITools.SetActive(lbAmount.gameObject, true);
			} else {
				// An item without a pack gain that reaches this branch has no amount to show, so
				// the popup closes itself.
				Cancel();
			}

		}
	}

	public void Cancel() {
		Destroy(gameObject);
	}
}
