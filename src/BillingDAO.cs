using System;

/// <summary>
/// Packs de monedas de la tienda: cuántas monedas da cada uno.
/// </summary>
[Serializable]
public class BillingDAO {
    public BillingPackBO[] packs;           // pack 1 es MINI_PACK ... pack 6 DEFINITIVE_PACK; price son las monedas que da

    public int GetPackAmountByCreditStore(CreditStore creditStore)
    {
        int pack = creditStore - CreditStore.MINI_PACK + 1;
        return Array.Find(packs, x => x.pack == pack).price;
    }
}
