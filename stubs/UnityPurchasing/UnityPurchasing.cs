// Stand-in for Unity IAP (no store here): the store starts with the game's products and declines every payment, so nothing is bought.
using System;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum PurchaseProcessingResult { Complete }

    public interface IStoreExtension { }
    public interface IStoreConfiguration { }
    public interface IPurchasingModule { }

    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id, ProductType type) { this.id = id; storeSpecificId = id; this.type = type; }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; set; }
    }

    public class Product
    {
        /// <summary>
        /// Metadata starts empty here, so localizedPriceString stays null, where Unity fills it
        /// from the store.
        /// </summary>
        internal Product(ProductDefinition definition) { this.definition = definition; metadata = new ProductMetadata(); availableToPurchase = true; }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; set; }
        public string receipt { get; set; }
        public string transactionID { get; set; }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
    }

    public class ProductCollection
    {
        internal readonly System.Collections.Generic.List<Product> all = new System.Collections.Generic.List<Product>();

        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        class GooglePlayConfiguration : IGooglePlayConfiguration
        {
            public void SetPublicKey(string key) { }
        }

        internal readonly ProductCollection products = new ProductCollection();

        ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public T Configure<T>() where T : IStoreConfiguration
        {
            // Whatever T is asked for, this stub builds a Google Play configuration whose
            // SetPublicKey does nothing, so any other T fails the cast.
            return (T)(object)new GooglePlayConfiguration();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product(new ProductDefinition(id, type)));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // No payment is ever taken: a purchase is answered as declined.
        class Store : IStoreController, IExtensionProvider
        {
            public IStoreListener listener;
            public ProductCollection products { get; set; }

            public void InitiatePurchase(Product product) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); }

            /// <summary>
            /// This stub gives null for every extension, where Unity gives the store's own
            /// extension object.
            /// </summary>
            public T GetExtension<T>() where T : IStoreExtension { return default(T); }
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener, products = builder.products };
            // OnInitialized runs here before Initialize returns, where Unity calls it later, once
            // the store answers.
            listener.OnInitialized(store, store);
        }
    }
}
