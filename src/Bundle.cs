/*
 * Holds one serializable bundle definition: a store item id, up to two currency grants and a
 * discount value. Buy sets the billing listener's attribution to BUNDLE and then starts the
 * purchase of the matching store item. Give credits the grants through ManagerBilling.
 */
using System;
using UnityEngine;

[Serializable]
public class Bundle
{
    public string id;
    public string idBillingStore;
    public CurrencyType bluprintsCurrency;
    public int bluprintsAmount;
    public CurrencyType softCurrenty;
    public int softAmount;
    public int discount;

    public Bundle(string id, string idBillingStore, CurrencyType bluprintsCurrency, int bluprintsAmount, CurrencyType softCurrenty, int softAmount, int discount)
    {
        this.id = id;
        this.idBillingStore = idBillingStore;
        this.bluprintsCurrency = bluprintsCurrency;
        this.bluprintsAmount = bluprintsAmount;
        this.softCurrenty = softCurrenty;
        this.softAmount = softAmount;
        this.discount = discount;
    }

    public void Give()
    {
        // Each grant is paid only when its amount is above zero, so a bundle can carry just one of
        // the two currencies.
        if (bluprintsAmount > 0)
        {
            Singleton<ManagerBilling>.instance.Give(bluprintsCurrency, bluprintsAmount);
        }

        if (softAmount > 0)
        {
            Singleton<ManagerBilling>.instance.Give(softCurrenty, softAmount);
        }
    }

    public void Buy()
    {
        Singleton<ManagerBilling>.instance.billingStoreListener.atributionPurchaseType = Analitycs_PURCHASE_ATTRIBUTION_TYPE.BUNDLE;
        VirtualBundle bundle = (VirtualBundle)Singleton<ManagerBilling>.instance.GetVirtualItemById(idBillingStore);
        bundle.Buy(null);
    }
}
