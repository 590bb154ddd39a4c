// Stand-in for Unity IAP (billing): it never takes money and every purchase it is asked for answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule {}
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable,
        SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
        public string id { get; }
        public ProductType type { get; }
    }

    public class Product
    {
        public Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private StandardPurchasingModule() {}
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> products = new List<ProductDefinition>();
        private ConfigurationBuilder() {}
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public IReadOnlyList<ProductDefinition> Products { get { return products; } }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnInitializeFailed(InitializationFailureReason error);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController { void InitiatePurchase(string productId); }
    public interface IStoreExtension {}
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

    public static class UnityPurchasing
    {
        // Answers at once: the listener is initialised before this returns.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            listener.OnInitialized(new UnpaidController(listener, builder.Products), new Extensions());
        }

        // Every purchase answers unpaid; nothing here ever calls ProcessPurchase.
        private sealed class UnpaidController : IStoreController
        {
            private readonly IStoreListener listener;
            private readonly List<ProductDefinition> products;

            public UnpaidController(IStoreListener listener, IReadOnlyList<ProductDefinition> products)
            {
                this.listener = listener;
                this.products = new List<ProductDefinition>(products);
            }

            /// <summary>
            /// The real store answers a purchase later, asynchronously. Here OnPurchaseFailed runs
            /// before InitiatePurchase returns, so the listener must already be able to handle the
            /// failure when it makes the call.
            /// </summary>
            public void InitiatePurchase(string productId)
            {
                Console.WriteLine("Purchase of " + productId + " answered unpaid");
                listener.OnPurchaseFailed(new Product(products.Find(p => p.id == productId)), PurchaseFailureReason.PaymentDeclined);
            }
        }

        private sealed class Extensions : IExtensionProvider, IAppleExtensions
        {
            public T GetExtension<T>() where T : IStoreExtension
            {
                return this is T extension ? extension : default(T);
            }

            // Nothing to restore.
            public void RestoreTransactions(Action<bool> callback) { if (callback != null) callback(true); }
        }
    }
}
