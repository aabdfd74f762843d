// Stand-in for Unity IAP (UnityEngine.Purchasing): no store; every purchase answers unpaid, unless a test called UnityPurchasing.PayNextPurchase().
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum InitializationFailureReason { }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum PurchaseProcessingResult { Complete }

    public interface IPurchasingModule { }
    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; }
        internal ProductDefinition(string id) { this.id = id; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        /// <summary>
        /// Always true here; in Unity IAP it is false for a product the store did not offer.
        /// </summary>
        public bool availableToPurchase => true;
        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        readonly List<Product> all = new List<Product>();
        internal ProductCollection(IEnumerable<ProductDefinition> definitions)
        {
            foreach (var d in definitions) all.Add(new Product(d));
        }

        // null when no product has that id.
        public Product WithID(string id) => all.Find(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public static class UnityPurchasing
    {
        static bool payNext;

        static UnityPurchasing() { Host.Resetting += () => payNext = false; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Console.WriteLine("[IAP] store ready: " + builder.products.Count + " products");
            // OnInitialized comes at once, inside Initialize; Unity IAP answers later, once the
            // store has replied, and may call OnInitializeFailed instead.
            listener.OnInitialized(new Store(listener, new ProductCollection(builder.products)), new Extensions());
        }

        // FOR TESTS ONLY: the next purchase pays (then ProcessPurchase gets that product). Nothing
        // else in the game, the example or the stand-ins may call it.
        public static void PayNextPurchase() => payNext = true;

        sealed class Extensions : IExtensionProvider { }

        sealed class Store : IStoreController
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; }

            internal Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public void InitiatePurchase(Product product)
            {
                // The listener hears back inside this call, and the value ProcessPurchase returns
                // is ignored; in Unity IAP the answer comes later, and a Pending result keeps the
                // purchase open.
                if (payNext)
                {
                    payNext = false;
                    Console.WriteLine("[IAP] purchase " + product.definition.id + ": paid");
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                    return;
                }
                Console.WriteLine("[IAP] purchase " + product.definition.id + ": not paid");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
