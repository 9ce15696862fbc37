// Stands in for AuditApp (the rate prompt: no app store is found here), Firebase Analytics (events are recorded),
// Play Billing (nothing is bought; only a test may mark a product purchased), and the namespaces the app only
// imports from Xamarin.Essentials, XboxWebApi and the xboxapi wrapper.
using System;
using System.Collections.Generic;
using System.Linq;
using global::Android.App;
using global::Android.Content;

namespace AuditApp.Common
{
    public abstract class PlaystoreAuditBase
    {
        public event EventHandler AppStoreNotFound;

        public void Localize(string a, string b, string c, string d)
        {
        }

        protected void OnAppStoreNotFound()
        {
            AppStoreNotFound?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace AuditApp.Android
{
    public class AndroidPlaystoreAudit : AuditApp.Common.PlaystoreAuditBase
    {
        public static AndroidPlaystoreAudit Instance { get; } = new AndroidPlaystoreAudit();

        public void Run(Activity activity)
        {
            global::Android.Stub.UiThread.Instance.Post(_ => OnAppStoreNotFound(), null);
        }
    }
}

namespace AuditApp.Standard
{
    // Only imported by the app; a namespace exists only when it holds a type.
    public class AuditSettings
    {
    }
}

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        private static readonly FirebaseAnalytics _Instance = new FirebaseAnalytics();

        private FirebaseAnalytics()
        {
        }

        public static class Param
        {
            public const string ItemName = "item_name";
        }

        // The events logged so far: name and parameters.
        public static List<string> Events { get; } = new List<string>();

        public static FirebaseAnalytics GetInstance(Context context) => _Instance;

        public void LogEvent(string name, global::Android.OS.Bundle parameters)
        {
            lock (Events)
            {
                Events.Add(name + " " + string.Join(", ", parameters?.Values ?? new Dictionary<string, string>()));
            }
        }
    }
}

namespace Android.BillingClient.Api
{
    public enum BillingResponseCode
    {
        Ok = 0,
        UserCanceled = 1
    }

    public enum PurchaseState
    {
        Purchased = 1
    }

    public sealed class BillingResult : Java.Lang.Object
    {
        internal BillingResult(BillingResponseCode responseCode)
        {
            ResponseCode = responseCode;
        }

        public BillingResponseCode ResponseCode { get; }
    }

    public interface IBillingClientStateListener
    {
        void OnBillingSetupFinished(BillingResult billingResult);

        void OnBillingServiceDisconnected();
    }

    public interface IPurchasesUpdatedListener
    {
        void OnPurchasesUpdated(BillingResult billingResult, IList<Purchase> purchases);
    }

    public interface ISkuDetailsResponseListener
    {
        void OnSkuDetailsResponse(BillingResult billingResult, IList<SkuDetails> skuDetailsList);
    }

    public class Purchase : Java.Lang.Object
    {
        internal Purchase(string sku)
        {
            Sku = sku;
        }

        public string Sku { get; }

        public PurchaseState PurchaseState => PurchaseState.Purchased;

        public class PurchasesResult : Java.Lang.Object
        {
            internal PurchasesResult(IList<Purchase> purchasesList)
            {
                PurchasesList = purchasesList;
            }

            public IList<Purchase> PurchasesList { get; }
        }
    }

    public class SkuDetails : Java.Lang.Object
    {
        internal SkuDetails(string sku)
        {
            Sku = sku;
        }

        internal string Sku { get; }
    }

    public class SkuDetailsParams : Java.Lang.Object
    {
        internal IList<string> Skus { get; private set; }

        public static Builder NewBuilder() => new Builder();

        public class Builder : Java.Lang.Object
        {
            private readonly SkuDetailsParams _Params = new SkuDetailsParams();

            public Builder SetSkusList(IList<string> skusList)
            {
                _Params.Skus = skusList;
                return this;
            }

            public Builder SetType(string type) => this;

            public SkuDetailsParams Build() => _Params;
        }
    }

    public class BillingFlowParams : Java.Lang.Object
    {
        public static Builder NewBuilder() => new Builder();

        public class Builder : Java.Lang.Object
        {
            public Builder SetSkuDetails(SkuDetails skuDetails) => this;

            public BillingFlowParams Build() => new BillingFlowParams();
        }
    }

    // The store answers on the UI thread. It sells every product asked for, but the user leaves each purchase
    // unpaid; only a test may mark a product purchased (for the phone's account, until the phone is reset).
    public class BillingClient : Java.Lang.Object
    {
        internal static readonly HashSet<string> Purchased = new HashSet<string>();
        private IPurchasesUpdatedListener _Listener;

        private BillingClient()
        {
        }

        public bool IsReady { get; private set; }

        public static Builder NewBuilder(Context context) => new Builder();

        public static void SetPurchasedForTest(string sku)
        {
            lock (Purchased)
            {
                Purchased.Add(sku);
            }
        }

        public void StartConnection(IBillingClientStateListener listener)
        {
            Post(() =>
            {
                IsReady = true;
                listener.OnBillingSetupFinished(new BillingResult(BillingResponseCode.Ok));
            });
        }

        public void EndConnection()
        {
            IsReady = false;
        }

        public Purchase.PurchasesResult QueryPurchases(string skuType)
        {
            lock (Purchased)
            {
                return new Purchase.PurchasesResult(Purchased.Select(s => new Purchase(s)).ToList());
            }
        }

        public void QuerySkuDetailsAsync(SkuDetailsParams @params, ISkuDetailsResponseListener listener)
        {
            Post(() => listener.OnSkuDetailsResponse(new BillingResult(BillingResponseCode.Ok), @params.Skus.Select(s => new SkuDetails(s)).ToList()));
        }

        public BillingResult LaunchBillingFlow(Activity activity, BillingFlowParams @params)
        {
            Post(() => _Listener.OnPurchasesUpdated(new BillingResult(BillingResponseCode.UserCanceled), null));
            return new BillingResult(BillingResponseCode.Ok);
        }

        private static void Post(Action action)
        {
            global::Android.Stub.UiThread.Instance.Post(_ => action(), null);
        }

        public static class SkuType
        {
            public const string Inapp = "inapp";
        }

        public class Builder : Java.Lang.Object
        {
            private readonly BillingClient _Client = new BillingClient();

            public Builder SetListener(IPurchasesUpdatedListener listener)
            {
                _Client._Listener = listener;
                return this;
            }

            public Builder EnablePendingPurchases() => this;

            public BillingClient Build() => _Client;
        }
    }
}

namespace Xamarin.Essentials
{
    // Only imported by the app.
    public static class MainThread
    {
    }
}

namespace XboxWebApi.Common
{
    // Only imported by the app.
    public class XboxWebApiException : Exception
    {
    }
}

namespace XboxApi
{
    // Only imported by the app.
    public class XboxApiClient
    {
    }
}
