/*
 * Store button for one virtual currency pack: it fills its icon, amount and price from the billing
 * manager's pack and buys that pack when clicked. UpdateInfo swaps the pack and purchase callback,
 * and each purchase is tagged with an attribution type first.
 */
using UnityEngine;

public class GUIWdCreditStoreButton : MonoBehaviour
{
    public CreditStore creditStore;
    public UISprite spIcon;
    public UILabel lbAmount;
    public UILabel lbPrice;

    /// <summary>
    /// Marks a button on the recommended-purchase panel; it changes the analytics attribution and
    /// closes the parent notify panel after buying.
    /// </summary>
    public bool fromRecomendedPanel = false;

    private VirtualCurrencyPack pack;
    private DoPurchase doPurchase;
    public bool isPauseWidget;

    void Start()
    {
        Refresh();
    }

    public void UpdateInfo(CreditStore creditStore, DoPurchase doPurchase)
    {
        this.creditStore = creditStore;
        this.doPurchase = doPurchase;
        Refresh();
    }

    private void Refresh()
    {
        // Pause-menu buttons pick the medium or big pack at random on each refresh.
        if (isPauseWidget)
        {
            switch (AxesRandom.Range(0, 2))
            {
                case 0: creditStore = CreditStore.MEDIUM_PACK; break;
                case 1: creditStore = CreditStore.BIG_PACK; break;
            }            
        }

        // UNKOWN returns before a pack is loaded, leaving the labels unchanged.
        if(creditStore == CreditStore.UNKOWN)
        {
            return;
        }

        pack = (VirtualCurrencyPack)Singleton<ManagerBilling>.instance.GetVirtualItemByCreditStore(creditStore);

        if(spIcon)
        {
            spIcon.spriteName = Singleton<GUIUtils>.instance.CreditStoreToKey(creditStore);

        }
        lbAmount.text = pack.gainPack().amount.ToString("N0", Singleton<GUIUtils>.instance.ci);
        // Price shown as the store amount followed by its currency code.
        lbPrice.text = pack.purchaseType.amount + " " + pack.purchaseType.currencyCode;
    }

    public void Buy()
    {
        // Attribution is set on the billing listener before Buy so the purchase is tagged as store
        // or recommended.
        if (fromRecomendedPanel)
        {
            Singleton<ManagerBilling>.instance.billingStoreListener.atributionPurchaseType = Analitycs_PURCHASE_ATTRIBUTION_TYPE.RECOMMENDED_PURCHASE;
        }
        else
        {
            Singleton<ManagerBilling>.instance.billingStoreListener.atributionPurchaseType = Analitycs_PURCHASE_ATTRIBUTION_TYPE.STORE;
        }
        pack.Buy(doPurchase);

        if (fromRecomendedPanel)
        {
            GetComponentInParent<GUIWdNotifyHC>().Cancel();
        }
    }
}
