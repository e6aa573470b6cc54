// Stand-in for Unity IAP (UnityEngine.Purchasing, billing): answers unpaid. Initialize succeeds with the products the
// program defined (metadata from Metadata, else blank); InitiatePurchase records the product and ends in the
// listener's OnPurchaseFailed. Only the tests can switch it to paid (PaidForTests), where the purchase reaches
// ProcessPurchase with a Google Play shaped receipt. Callbacks run synchronously.
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PurchasingUnavailable }
    public enum InitializationFailureReason { NoProductsAvailable }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider { }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (!ids.Contains(id)) ids.Add(id);
            return this;
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id) { this.id = id; }
        public string id { get; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string priceString, string currencyCode, decimal price)
        {
            localizedPriceString = priceString;
            isoCurrencyCode = currencyCode;
            localizedPrice = price;
        }

        public string localizedPriceString { get; }
        public string isoCurrencyCode { get; }
        public decimal localizedPrice { get; }
    }

    public class Product
    {
        internal Product(string id, ProductMetadata metadata)
        {
            definition = new ProductDefinition(id);
            this.metadata = metadata;
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        /// <summary>
        /// Always true in this stub, unlike Unity, where the value comes from the store.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        readonly List<Product> all;

        internal ProductCollection(List<Product> all) { this.all = all; }

        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; }
    }

    public static class UnityPurchasing
    {
        public static Dictionary<string, ProductMetadata> Metadata = new Dictionary<string, ProductMetadata>();
        public static readonly List<string> Purchases = new List<string>();
        internal static bool PaidForTests;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.ids.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            var products = new List<Product>();
            foreach (string id in builder.ids)
                products.Add(new Product(id, Metadata.TryGetValue(id, out var m) ? m : new ProductMetadata("", "", 0m)));
            listener.OnInitialized(new Store(listener, new ProductCollection(products)), new Extensions());
        }

        class Extensions : IExtensionProvider { }

        class Store : IStoreController
        {
            static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            readonly IStoreListener listener;

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(Product product)
            {
                Purchases.Add(product?.definition.id);
                if (!PaidForTests || product == null)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
                    return;
                }
                string transaction = Guid.NewGuid().ToString();
                string data = JsonSerializer.Serialize(new Dictionary<string, object> {
                    { "orderId", transaction }, { "productId", product.definition.id },
                    { "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }, { "purchaseState", 0 } }, json);
                // The signature is left empty, unlike a real Google Play receipt, which carries
                // the store's signature of the json.
                string payload = JsonSerializer.Serialize(new Dictionary<string, string> { { "json", data }, { "signature", "" } }, json);
                product.receipt = JsonSerializer.Serialize(new Dictionary<string, string> {
                    { "Store", "GooglePlay" }, { "TransactionID", transaction }, { "Payload", payload } }, json);
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
        }
    }
}
