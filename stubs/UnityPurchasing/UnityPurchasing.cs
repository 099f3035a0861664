// Stand-in for Unity IAP (no store here): initialisation fails as "purchasing unavailable", so nothing is bought unless a test sets UnityPurchasing.TestStore.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelledPurchase, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }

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
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id; this.storeSpecificId = storeSpecificId; this.type = type;
        }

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
        public Product(ProductDefinition definition) { this.definition = definition; metadata = new ProductMetadata(); }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; set; }
        public string receipt { get; set; }
        public string transactionID { get; set; }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
    }

    public class ProductCollection
    {
        readonly List<Product> all;

        public ProductCollection(IEnumerable<Product> products) { all = new List<Product>(products); }


        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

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

        ConfigurationBuilder() { }

        public List<ProductDefinition> products { get; } = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public T Configure<T>() where T : IStoreConfiguration
        {
            return (T)(object)new GooglePlayConfiguration();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // Set by a test to stand for a store; null (the default) means no store, so initialisation fails.
        public static Func<ConfigurationBuilder, IStoreController> TestStore;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = TestStore == null ? null : TestStore(builder);
            if (store == null) listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
            else listener.OnInitialized(store, new NoExtensions());
        }

        class NoExtensions : IExtensionProvider
        {
            public T GetExtension<T>() where T : IStoreExtension { return default(T); }
        }
    }
}
