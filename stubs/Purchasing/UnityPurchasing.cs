// Stand-in for Unity IAP (UnityEngine.Purchasing): a local store with no server; purchases answer "payment declined" unless a test sets StandardPurchasingModule.answerPaidForTests.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { ProductUnavailable, UserCancelled, PaymentDeclined }
    public enum InitializationFailureReason { NoProductsAvailable }

    public static partial class GooglePlay { public const string Name = "GooglePlay"; }

    public partial class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> byStore = new Dictionary<string, string>();
        public void Add(string id, string store) { byStore[store] = id; }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return byStore.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public partial interface IGooglePlayConfiguration { void SetPublicKey(string key); }

    public partial class StandardPurchasingModule : IGooglePlayConfiguration
    {
        // Off by default; only a test may set it: then purchases are paid (ProcessPurchase with a receipt).
        public static bool answerPaidForTests;
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
        public void SetPublicKey(string key) { }
    }

    public partial class ConfigurationBuilder
    {
        internal readonly StandardPurchasingModule module;
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        ConfigurationBuilder(StandardPurchasingModule module) { this.module = module; }
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(module); }
        public T Configure<T>() { return (T)(object)module; }
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public partial class ProductDefinition
    {
        public string id { get; private set; }
        public ProductDefinition(string id) { this.id = id; }
    }

    public partial class Product
    {
        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get; internal set; }
        public string receipt { get; internal set; }
        internal Product(ProductDefinition d) { definition = d; availableToPurchase = true; }
    }

    public partial class ProductCollection
    {
        readonly List<Product> list = new List<Product>();
        internal ProductCollection(IEnumerable<ProductDefinition> defs) { foreach (var d in defs) list.Add(new Product(d)); }
        public Product WithID(string id) { return list.Find(p => p.definition.id == id); }
    }

    public partial class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
        internal PurchaseEventArgs(Product p) { purchasedProduct = p; }
    }

    public partial interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public partial interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public partial interface IAppleExtensions { void RestoreTransactions(Action<bool> callback); }
    public partial interface IExtensionProvider { T GetExtension<T>(); }

    public static partial class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new LocalStore(listener, new ProductCollection(builder.products));
            LocalStore.NextFrame(() =>
            {
                if (builder.products.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else listener.OnInitialized(store, store);
            });
        }
    }

    class LocalStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;
        public ProductCollection products { get; private set; }
        public LocalStore(IStoreListener l, ProductCollection p) { listener = l; products = p; }

        internal static void NextFrame(Action a)
        {
            Action h = null;
            h = () => { EngineLoop.FrameStarted -= h; a(); };
            EngineLoop.FrameStarted += h;
        }

        public void InitiatePurchase(Product product)
        {
            NextFrame(() =>
            {
                if (product == null || !product.availableToPurchase) { listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable); return; }
                if (!StandardPurchasingModule.answerPaidForTests) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
                product.receipt = "{\"Store\":\"" + GooglePlay.Name + "\",\"TransactionID\":\"" + Guid.NewGuid().ToString("N") + "\",\"Payload\":\"\"}";
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            });
        }

        public T GetExtension<T>() { return (T)(object)this; }
        public void RestoreTransactions(Action<bool> callback) { NextFrame(() => callback(true)); }
    }
}
