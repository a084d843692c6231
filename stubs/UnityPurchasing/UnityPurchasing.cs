// Stand-in for UnityEngine.Purchasing (Unity IAP): configuration, store controller and listener callbacks.
// The store answers unpaid: every purchase ends in OnPurchaseFailed(PaymentDeclined) unless a test sets
// StandardPurchasingModule.PaidAnswer = true; then it delivers the purchase through ProcessPurchase.
// It never makes a receipt signature or any key; the store's ledger of charged transactions is what
// the server stand-in asks to tell its receipts from made-up ones.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IStoreConfiguration { }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        string GetTransactionReceiptForProduct(Product product);
    }

    public interface IAppleConfiguration : IStoreConfiguration
    {
        bool canMakePayments { get; }
    }

    public interface IPurchasingModule { }

    /// <summary>The purchasing module of this stand-in; holds the test's paid setting.</summary>
    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule Module = new StandardPurchasingModule();

        /// <summary>
        /// False (the default): every purchase is declined. A test that wants the paid path sets it
        /// to true itself (and back afterwards).
        /// </summary>
        public static bool PaidAnswer { get; set; }

        public static StandardPurchasingModule Instance() => Module;
    }

    /// <summary>Store product ids per native store, e.g. Add("gems_100", "GooglePlay").</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> _storeIds = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (var store in stores)
            {
                _storeIds[store] = id;
            }
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => _storeIds.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; }
        public ProductType type { get; }
    }

    /// <summary>Store-side price data; this store has no price list, so it holds no price.</summary>
    public class ProductMetadata
    {
        public string isoCurrencyCode { get; internal set; } = "";
        public decimal localizedPrice { get; internal set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public bool availableToPurchase { get; internal set; } = true;
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        private readonly List<Product> _products;

        internal ProductCollection(List<Product> products)
        {
            _products = products;
        }

        public Product WithID(string id) => _products.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();
        private readonly AppleConfiguration _appleConfiguration = new AppleConfiguration();

        private ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // A repeated id replaces the earlier definition, as in the real builder.
            Products.RemoveAll(p => p.id == id);
            Products.Add(new ProductDefinition(id, type));
            return this;
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            if (_appleConfiguration is T configuration)
            {
                return configuration;
            }

            throw new ArgumentException("No store configuration of type " + typeof(T).Name);
        }

        /// <summary>Payments may be requested; whether one is paid is StandardPurchasingModule.PaidAnswer.</summary>
        private sealed class AppleConfiguration : IAppleConfiguration
        {
            public bool canMakePayments => true;
        }
    }

    /// <summary>
    /// The store's own record of what it charged (transaction id -> product id), asked by the game
    /// server's stand-in to tell a receipt this store produced from a made-up one, as a server asks
    /// a real store's purchase-check service.
    /// </summary>
    internal static class StoreLedger
    {
        private static readonly Dictionary<string, string> Charged = new Dictionary<string, string>();

        internal static void Record(string transactionId, string productId)
        {
            lock (Charged) Charged[transactionId] = productId;
        }

        internal static bool WasCharged(string transactionId, string productId)
        {
            lock (Charged) return Charged.TryGetValue(transactionId, out var charged) && charged == productId;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Builds the store from the configured products and answers the listener at once:
        /// OnInitialized, or OnInitializeFailed(NoProductsAvailable) when no product was added.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.Products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }

            var store = new Store(listener, builder.Products.Select(d => new Product(d)).ToList());
            listener.OnInitialized(store, store);
        }

        private sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private readonly IStoreListener _listener;
            private readonly HashSet<Product> _pending = new HashSet<Product>();

            public Store(IStoreListener listener, List<Product> products)
            {
                _listener = listener;
                this.products = new ProductCollection(products);
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(Product product)
            {
                if (product == null || products.WithID(product.definition.id) == null)
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                    return;
                }

                if (_pending.Contains(product))
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending);
                    return;
                }

                if (!StandardPurchasingModule.PaidAnswer)
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }

                // Paid (test setting): a transaction id and an unsigned receipt naming this store.
                product.transactionID = Guid.NewGuid().ToString("N");
                product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"\"}";
                StoreLedger.Record(product.transactionID, product.definition.id);
                var result = _listener.ProcessPurchase(new PurchaseEventArgs(product));
                if (result == PurchaseProcessingResult.Pending)
                {
                    _pending.Add(product);
                }
            }

            public void ConfirmPendingPurchase(Product product)
            {
                _pending.Remove(product);
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return this is T extension ? extension : default(T);
            }

            public string GetTransactionReceiptForProduct(Product product)
            {
                return product.receipt;
            }
        }
    }
}
