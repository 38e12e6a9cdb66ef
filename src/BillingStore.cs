using System;

/// <summary>
/// Almacén de la tienda: las monedas del jugador y los productos del store; ManagerBilling lo guarda y carga con JsonUtility.
/// </summary>
[Serializable]
public class BillingStore {
    public VirtualCurrency[] currencys;
    public VirtualCurrencyPack[] packs;         // Packs de monedas (la cantidad la da la economía) y recarga de tickets
    public VirtualBundle[] bundles;
    public VirtualBundle[] bundlesFake;

    public bool HasBuyAnyMarketItem;
    public bool HasBuyAnyHardCurrency;

    public BillingStore()
    {
        currencys = new VirtualCurrency[16];
        currencys[0] = new VirtualCurrency(CurrencyType.HARD_CURRENCY);
        currencys[1] = new VirtualCurrency(CurrencyType.TICKET_CURRENCY);
        for (int i = 1; i <= 14; i++)
        {
            currencys[i + 1] = new VirtualCurrency((CurrencyType)i);   // BLUE_PRINT_i
        }

        packs = new VirtualCurrencyPack[] {
            Pack("com.dratavio.cars.mini", CreditStore.MINI_PACK, 0.99),
            Pack("com.dratavio.cars.small", CreditStore.SMALL_PACK, 1.99),
            Pack("com.dratavio.cars.medium", CreditStore.MEDIUM_PACK, 4.99),
            Pack("com.dratavio.cars.big", CreditStore.BIG_PACK, 9.99),
            Pack("com.dratavio.cars.mega", CreditStore.MEGA_PACK, 19.99),
            Pack("com.dratavio.cars.definitive", CreditStore.DEFINITIVE_PACK, 49.99),
            new VirtualCurrencyPack("com.dratavio.cars.tickets", CreditStore.TICKET, new BillingGainTicketRefill(), new PurchaseTypeMarket("com.dratavio.cars.tickets", 0.99))
        };
        bundles = new VirtualBundle[0];
        bundlesFake = new VirtualBundle[0];
    }

    static VirtualCurrencyPack Pack(string id, CreditStore creditStore, double euros)
    {
        return new VirtualCurrencyPack(id, creditStore, new BillingGainPack(new Price(0, CurrencyType.HARD_CURRENCY)), new PurchaseTypeMarket(id, euros));
    }
}
