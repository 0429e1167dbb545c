// Stand-in for Unity IAP (UnityEngine.Purchasing and .Security), a billing service. Initialize hands the
// listener its products; a purchase answers unpaid (OnPurchaseFailed, PaymentDeclined) unless a test's own
// call to PayNextPurchaseForTest made the store pay, then ProcessPurchase runs. The receipt validator refuses
// every receipt, and the tangle data is empty.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum FakeStoreUIMode { StandardUser }
    public enum AndroidStore { GooglePlay }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum LoginResultState { LoginSucceed, LoginFailed }
    public enum FastRegisterError { Unknown }

    public static class GooglePlay { public const string Name = "GooglePlay"; }
    public static class AppleAppStore { public const string Name = "AppleAppStore"; }

    public interface IStoreConfiguration { }
    public interface IGooglePlayConfiguration : IStoreConfiguration { void SetPublicKey(string key); }
    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension
    {
        void RegisterPurchaseDeferredListener(Action<Product> callback);
        void RestoreTransactions(Action<bool> callback);
    }

    public class StandardPurchasingModule
    {
        public FakeStoreUIMode useFakeStoreUIMode;
        public AndroidStore androidStore = AndroidStore.GooglePlay;
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class IDs : IEnumerable
    {
        readonly List<KeyValuePair<string, string>> ids = new List<KeyValuePair<string, string>>();
        public void Add(string id, params string[] stores) { foreach (var s in stores) ids.Add(new KeyValuePair<string, string>(s, id)); }
        public IEnumerator GetEnumerator() { return ids.GetEnumerator(); }
    }

    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
        public string transactionID;
        public string receipt;
    }

    public class ProductCollection
    {
        public Product[] all;
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product item, PurchaseFailureReason r);
    }

    public class ConfigurationBuilder : IGooglePlayConfiguration
    {
        internal readonly List<Product> products = new List<Product>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
        public T Configure<T>() where T : IStoreConfiguration { return (T)(object)this; }
        public void SetPublicKey(string key) { }
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // type and storeIDs are ignored here; in Unity IAP they set the product's type and its
            // id on each store.
            products.Add(new Product { definition = new ProductDefinition { id = id } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        internal static bool bPayNext;
        internal static int iTransaction;

        /// Tests only: the store takes the payment of the next purchase.
        public static void PayNextPurchaseForTest() { bPayNext = true; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener, builder.products.ToArray());
            // Initialization always succeeds here; Unity IAP can instead call OnInitializeFailed,
            // for example when purchasing is unavailable.
            Engine.Later(() => listener.OnInitialized(store, store));
        }
    }

    class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;
        public ProductCollection products { get; }

        public Store(IStoreListener listener, Product[] all) { this.listener = listener; products = new ProductCollection { all = all }; }

        public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
        public void RegisterPurchaseDeferredListener(Action<Product> callback) { }
        /// <summary>
        /// Reports success at once here; on Apple's store, restoring asks the store, and the result
        /// can be false.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback) { callback(true); }

        public void InitiatePurchase(Product product)
        {
            bool paid = UnityPurchasing.bPayNext;
            UnityPurchasing.bPayNext = false;
            Engine.Print("[store] " + product.definition.id + (paid ? ": paid" : ": payment declined"));
            Engine.Later(() =>
            {
                if (!paid) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
                product.transactionID = "T" + (++UnityPurchasing.iTransaction);
                product.receipt = "{\"Store\":\"fake\",\"TransactionID\":\"" + product.transactionID + "\"}";
                // The returned Complete or Pending is ignored here; Unity IAP keeps a Pending
                // purchase open and delivers it again until ConfirmPendingPurchase is called.
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            });
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    public interface IPurchaseReceipt
    {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    public class PurchaseReceipt : IPurchaseReceipt
    {
        public string productID { get; set; }
        public DateTime purchaseDate { get; set; }
        public string transactionID { get; set; }
    }

    public class GooglePlayReceipt : PurchaseReceipt
    {
        public int purchaseState;
        public string purchaseToken;
    }

    public class AppleInAppPurchaseReceipt : PurchaseReceipt
    {
        public string originalTransactionIdentifier;
        public DateTime subscriptionExpirationDate;
        public DateTime cancellationDate;
        public int quantity;
    }

    public static class GooglePlayTangle { public static byte[] Data() { return new byte[0]; } }
    public static class AppleTangle { public static byte[] Data() { return new byte[0]; } }

    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

        /// Refuses every receipt: the stand-in holds no store keys.
        public IPurchaseReceipt[] Validate(string receipt) { throw new IAPSecurityException("Receipt refused"); }
    }
}
