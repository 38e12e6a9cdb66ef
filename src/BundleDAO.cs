using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Bundles (planos de un coche y monedas a precio rebajado), el de inicio aparte, y sus productos del store.
/// </summary>
[Serializable]
public class BundleDAO {
    [Serializable]
    public class BundleBO {
        public string id;
        public string id_billing_store;
        public CurrencyType blueprints_currency;
        public int blueprints_amount;
        public int soft_amount;
        public int discount;
        public bool starter;
    }

    public BundleBO[] bundles;
    public BillingPricesBO[] prices;        // type "bundle" o "bundle_fake" (los que se registran en el store); index 0 es el de inicio

    public List<Bundle> GetBundles()
    {
        List<Bundle> res = new List<Bundle>();
        foreach (BundleBO bundle in bundles)
        {
            if (!bundle.starter)
                res.Add(ToBundle(bundle));
        }
        return res;
    }

    public Bundle GetStarterBundle()
    {
        return ToBundle(Array.Find(bundles, x => x.starter));
    }

    public VirtualBundle[] GetBundlestToBillingManager()
    {
        return GetVirtualBundles("bundle");
    }

    public VirtualBundle[] GetBundlestFakeToBillingManager()
    {
        return GetVirtualBundles("bundle_fake");
    }

    static Bundle ToBundle(BundleBO bundle)
    {
        return new Bundle(bundle.id, bundle.id_billing_store, bundle.blueprints_currency, bundle.blueprints_amount, CurrencyType.HARD_CURRENCY, bundle.soft_amount, bundle.discount);
    }

    VirtualBundle[] GetVirtualBundles(string type)
    {
        BillingPricesBO[] rows = Array.FindAll(prices, x => x.type == type);
        VirtualBundle[] res = new VirtualBundle[rows.Length];
        for (int i = 0, end = rows.Length; i < end; i++)
        {
            CreditStore creditStore = rows[i].index == 0 ? CreditStore.PACK_STARTER : CreditStore.PACK_1 + (rows[i].index - 1);
            double euros = double.Parse(rows[i].euro_price, CultureInfo.InvariantCulture);
            res[i] = new VirtualBundle(rows[i].bundle_id, creditStore, new BillingGainBundle(rows[i].bundle_id), new PurchaseTypeMarket(rows[i].bundle_id, euros));
        }
        return res;
    }
}
