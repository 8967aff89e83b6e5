// Stand-in for the Unity IAP service (UnityEngine.Purchasing). The store's catalogue (price and
// description of each product) is the host's. Every purchase answers unpaid (OnPurchaseFailed);
// only a test's own call to StandInStore.PayPurchases makes the store pay.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public interface IPurchasingModule { }
    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IGooglePlayStoreExtensions : IStoreExtension { }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
        public string localizedTitle { get; internal set; }
        public string localizedDescription { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; }
    }

    public class ProductCollection
    {
        public Product[] all { get; internal set; }
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<(string id, ProductType type)> products = new List<(string, ProductType)>();
        public static ConfigurationBuilder Instance(IPurchasingModule module, params IPurchasingModule[] more) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add((id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Answers at once: the catalogue's products, or a failure when offline or a product is missing.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // This stub fails at once with NoProductsAvailable when offline or when any one id is
            // missing from the catalogue. Unity IAP instead waits for the network, and when only
            // some ids are unknown it initializes with those products marked unavailable.
            if (Application.internetReachability == NetworkReachability.NotReachable ||
                builder.products.Any(p => !StandInStore.catalogue.ContainsKey(p.id)))
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            // The localized title is the product id here; a real store supplies its own title.
            var products = builder.products.Select(p => new Product
            {
                definition = new ProductDefinition { id = p.id, storeSpecificId = p.id, type = p.type },
                metadata = new ProductMetadata
                {
                    localizedPriceString = StandInStore.catalogue[p.id].price,
                    localizedTitle = p.id,
                    localizedDescription = StandInStore.catalogue[p.id].description,
                },
                availableToPurchase = true,
            }).ToArray();
            var store = new StandInStore(listener, new ProductCollection { all = products });
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>Not Unity's API: the store behind the stand-in.</summary>
    public class StandInStore : IStoreController, IExtensionProvider
    {
        internal static Dictionary<string, (string price, string description)> catalogue = new Dictionary<string, (string, string)>();
        static bool pays;
        readonly IStoreListener listener;

        internal StandInStore(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        /// <summary>Host-facing: the catalogue; purchases answer unpaid again.</summary>
        public static void SetCatalogue(Dictionary<string, (string price, string description)> products)
        {
            catalogue = products;
            pays = false;
        }

        /// <summary>For a test's own call only: from now on the store pays.</summary>
        public static void PayPurchases() { pays = true; }

        public ProductCollection products { get; }

        public void InitiatePurchase(Product product)
        {
            Host.Record("purchase " + product.definition.id + (pays ? " paid" : " unpaid"));
            if (pays) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        /// <summary>
        /// Every extension is null here, so a call such as RestoreTransactions on it throws
        /// NullReferenceException. Unity IAP returns an extension object.
        /// </summary>
        public T GetExtension<T>() where T : IStoreExtension => default;
    }
}
