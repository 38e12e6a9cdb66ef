using UnityEngine.Purchasing;

/// <summary>
/// Escucha del store (Unity IAP): inicialización, compras completadas o fallidas y restauración.
/// </summary>
public class BillingStoreListener : IStoreListener {
    private const string TAG = "BillingStoreListener";

    public IStoreController m_StoreController;
    private IExtensionProvider m_StoreExtensionProvider;

    public DoPurchase lastDoPurchase;                                       // Lo que se hace en el juego al completarse la compra
    public Analitycs_PURCHASE_ATTRIBUTION_TYPE atributionPurchaseType;      // Desde dónde se lanzó la compra

    public bool IsUnityIAPInicialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Logger.Log(TAG, "Store inicializado", ManagerBilling.DEFAULT_LOG_COLOR, Logger.CHANNELS.BILLING);
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Logger.LogError(TAG, "No se ha podido inicializar el store: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        string id = e.purchasedProduct.definition.id;
        Logger.Log(TAG, "Compra completada: " + id, ManagerBilling.DEFAULT_LOG_COLOR, Logger.CHANNELS.BILLING);

        VirtualMarket vm = Singleton<ManagerBilling>.instance.GetVirtualItemById(id);
        vm.Give();
        if (lastDoPurchase != null)
        {
            lastDoPurchase();
            lastDoPurchase = null;
        }
        BillingEvents.onItemMarketPurchaseFinish(id);
        Singleton<ManagerBilling>.instance.LoadBuyRight(vm);

        // Los ingresos van a la analítica en dólares
        Singleton<MoneyConverter>.instance.GetConversion(Singleton<ManagerBilling>.instance.currencyISOCode, "USD", (float)vm.purchaseType.amount, LogRevenue, id);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        string id = product.definition.id;
        lastDoPurchase = null;
        if (reason == PurchaseFailureReason.UserCancelled)
        {
            Logger.Log(TAG, "Compra cancelada: " + id, ManagerBilling.DEFAULT_LOG_COLOR, Logger.CHANNELS.BILLING);
            BillingEvents.onItemMarketPurchaseUserCancelled(id);
        }
        else
        {
            BillingEvents.onItemMarketPurchaseFailed("Compra fallida (" + reason + ")", id);
            Singleton<ManagerBilling>.instance.LoadBuyWrong(Singleton<ManagerBilling>.instance.GetVirtualItemById(id));
        }
    }

    public void RestorePurchases(string msg)
    {
        if (!IsUnityIAPInicialized())
        {
            Logger.LogError(TAG, "No se pueden restaurar las compras: el store no está inicializado " + msg);
            return;
        }
        m_StoreExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions(result => Logger.Log(TAG, "Compras restauradas: " + result + " " + msg, ManagerBilling.DEFAULT_LOG_COLOR, Logger.CHANNELS.BILLING));
    }

    void LogRevenue(string idProduct, float amount)
    {
        Product product = m_StoreController.products.WithID(idProduct);
        Singleton<ManagerAnalitycs>.instance.LogRevenue(atributionPurchaseType, idProduct, amount, product.receipt, string.Empty, string.Empty);
    }
}
