/// <summary>
/// Eventos de las compras y del saldo que escucha el interfaz, con sus lanzadores.
/// </summary>
public static class BillingEvents {
    private const string TAG = "BillingEvents";

    public delegate void CurrencyBalanceChangedCallBack(CurrencyType currencyType);
    public delegate void ItemPurchaseCallBack(string itemId);
    public delegate void ItemInsufficientFundsCallBack(string itemId, Price price);

    public static event CurrencyBalanceChangedCallBack OnCurrencyBalanceChanged;
    public static event ItemPurchaseCallBack OnItemPurchaseStarted;
    public static event ItemPurchaseCallBack OnItemPurchaseFinish;
    public static event ItemPurchaseCallBack OnItemMarketPurchaseStarted;
    public static event ItemPurchaseCallBack OnItemMarketPurchaseFinish;
    public static event ItemPurchaseCallBack OnItemMarketPurchaseFailed;
    public static event ItemPurchaseCallBack OnItemMarketPurchaseUserCancelled;
    public static event ItemInsufficientFundsCallBack OnItemInsufficientFundsException;

    public static void onCurrencyBalanceChanged(string msg, CurrencyType currencyType)
    {
        Logger.Log(TAG, "Cambia el saldo de " + msg, ManagerBilling.DEFAULT_LOG_COLOR, Logger.CHANNELS.BILLING);
        if (OnCurrencyBalanceChanged != null)
            OnCurrencyBalanceChanged(currencyType);
    }

    public static void onItemPurchaseStarted(string itemId)
    {
        if (OnItemPurchaseStarted != null)
            OnItemPurchaseStarted(itemId);
    }

    public static void onItemPurchaseFinish(string itemId)
    {
        if (OnItemPurchaseFinish != null)
            OnItemPurchaseFinish(itemId);
    }

    public static void onItemInsufficientFundsException(string itemId, Price price)
    {
        Logger.Log(TAG, "Saldo insuficiente para " + itemId + ": " + price.amount + " " + price.currency, ManagerBilling.DEFAULT_LOG_COLOR, Logger.CHANNELS.BILLING);
        if (OnItemInsufficientFundsException != null)
            OnItemInsufficientFundsException(itemId, price);
    }

    // Compras con dinero real (store)
    public static void onItemMarketPurchaseStarted(string msg, string itemId)
    {
        Logger.Log(TAG, msg + ": " + itemId, ManagerBilling.DEFAULT_LOG_COLOR, Logger.CHANNELS.BILLING);
        if (OnItemMarketPurchaseStarted != null)
            OnItemMarketPurchaseStarted(itemId);
    }

    public static void onItemMarketPurchaseFinish(string itemId)
    {
        if (OnItemMarketPurchaseFinish != null)
            OnItemMarketPurchaseFinish(itemId);
    }

    public static void onItemMarketPurchaseFailed(string msg, string itemId)
    {
        Logger.LogError(TAG, msg + ": " + itemId);
        if (OnItemMarketPurchaseFailed != null)
            OnItemMarketPurchaseFailed(itemId);
    }

    public static void onItemMarketPurchaseUserCancelled(string itemId)
    {
        if (OnItemMarketPurchaseUserCancelled != null)
            OnItemMarketPurchaseUserCancelled(itemId);
    }

    public static void onUnexpectedStoreError(string errorJson)
    {
        Logger.LogError(TAG, "Error inesperado del store: " + errorJson);
    }
}
