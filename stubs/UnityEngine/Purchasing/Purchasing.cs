// Stand-in for Unity IAP (UnityEngine.Purchasing; the store cannot be had here): initializes with the configured products; a purchase fails unpaid unless a test has set StandInStore.PaysPurchases.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Stand-in only: the switch a test sets to have purchases paid. Nothing else sets it.
    /// </summary>
    public static class StandInStore
    {
        /// <summary>
        /// false (the default): every purchase answers OnPurchaseFailed(product,
        /// PurchaseFailureReason.PaymentDeclined). true: every purchase is paid and answers
        /// ProcessPurchase(args) with a new transaction id.
        /// </summary>
        public static bool PaysPurchases;

        // Non-consumables paid in this run, replayed by IAppleExtensions.RestoreTransactions.
        internal static readonly List<string> paidNonConsumables = new List<string>();
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable,
    }

    public enum PurchaseProcessingResult
    {
        Complete,
    }

    public enum PurchaseFailureReason
    {
        UserCancelled,
        PaymentDeclined,
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable,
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
    }

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        /// <summary>
        /// Replays ProcessPurchase for each non-consumable paid in this run, then calls callback(true).
        /// </summary>
        void RestoreTransactions(Action<bool> callback);
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }

        internal ProductType type { get; private set; }
    }

    /// <summary>
    /// Every product has the same made-up price (0.99 USD), as no price is configured anywhere.
    /// </summary>
    public class ProductMetadata
    {
        public ProductMetadata(string priceString, string title, decimal price, string currencyCode)
        {
            localizedPriceString = priceString;
            localizedTitle = title;
            localizedPrice = price;
            isoCurrencyCode = currencyCode;
        }

        public string localizedPriceString { get; private set; }

        public string localizedTitle { get; private set; }

        public decimal localizedPrice { get; private set; }

        public string isoCurrencyCode { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition aDefinition)
        {
            definition = aDefinition;
            metadata = new ProductMetadata("$0.99", aDefinition.id, 0.99m, "USD");
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; private set; }

        public ProductMetadata metadata { get; private set; }

        public bool availableToPurchase { get; private set; }

        /// <summary>
        /// null until the product is paid; then the id of its last transaction.
        /// </summary>
        public string transactionID { get; internal set; }
    }

    public class ProductCollection
    {
        private readonly List<Product> all = new List<Product>();

        internal void Add(Product product)
        {
            all.Add(product);
        }

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }

        internal List<Product> All
        {
            get
            {
                return all;
            }
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product aPurchasedProduct)
        {
            purchasedProduct = aPurchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// A second product with the same id is ignored, as in Unity IAP.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (products.Find(p => p.id == id) == null)
            {
                products.Add(new ProductDefinition(id, type));
            }
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Answers inside this call: OnInitialized(controller, extensions) with the configured products,
        /// or OnInitializeFailed(NoProductsAvailable) when none is configured.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
            {
                Console.WriteLine("UnityPurchasing.Initialize: no products");
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            StandInStoreController controller = new StandInStoreController(listener);
            foreach (ProductDefinition definition in builder.products)
            {
                controller.products.Add(new Product(definition));
            }
            Console.WriteLine("UnityPurchasing.Initialize: " + builder.products.Count + " products");
            listener.OnInitialized(controller, controller);
        }
    }

    internal class StandInStoreController : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private readonly IStoreListener listener;
        private readonly ProductCollection productCollection = new ProductCollection();

        public StandInStoreController(IStoreListener aListener)
        {
            listener = aListener;
        }

        public ProductCollection products
        {
            get
            {
                return productCollection;
            }
        }

        /// <summary>
        /// Answers inside this call: ProcessPurchase when StandInStore.PaysPurchases is set, else
        /// OnPurchaseFailed(product, PaymentDeclined).
        /// </summary>
        public void InitiatePurchase(Product product)
        {
            if (!StandInStore.PaysPurchases)
            {
                Console.WriteLine("Store: purchase of " + product.definition.id + " not paid");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            product.transactionID = Guid.NewGuid().ToString("N");
            if (product.definition.type == ProductType.NonConsumable && !StandInStore.paidNonConsumables.Contains(product.definition.id))
            {
                StandInStore.paidNonConsumables.Add(product.definition.id);
            }
            Console.WriteLine("Store: purchase of " + product.definition.id + " paid, transaction " + product.transactionID);
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            if (this is T)
            {
                return (T)(object)this;
            }
            return default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            foreach (Product product in productCollection.All)
            {
                if (StandInStore.paidNonConsumables.Contains(product.definition.id))
                {
                    Console.WriteLine("Store: restoring " + product.definition.id);
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
            }
            if (callback != null)
            {
                callback(true);
            }
        }
    }
}
