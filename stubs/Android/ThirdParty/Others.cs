// Stands in for AuditApp (the rate prompt: no app store is found here), Firebase Analytics (nothing is sent),
// Play Billing (nothing is bought; only a test may mark a product purchased), and the namespaces the app only
// imports from Xamarin.Essentials, XboxWebApi and the xboxapi wrapper.
using System;
using System.Collections.Generic;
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

        public static FirebaseAnalytics GetInstance(Context context) => _Instance;

        public void LogEvent(string name, global::Android.OS.Bundle parameters)
        {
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

    public class BillingClient : Java.Lang.Object
    {
        internal static readonly HashSet<string> Purchased = new HashSet<string>();

        public BillingClient(Context context)
        {
        }

        public bool IsReady { get; private set; }

        // Connects to the store; the answer comes on the UI thread.
        public void StartConnection(Action<BillingResponseCode> setupFinished)
        {
            global::Android.Stub.UiThread.Instance.Post(_ =>
            {
                IsReady = true;
                setupFinished(BillingResponseCode.Ok);
            }, null);
        }

        public void EndConnection()
        {
            IsReady = false;
        }

        public bool IsPurchased(string productId)
        {
            lock (Purchased)
            {
                return Purchased.Contains(productId);
            }
        }

        // The user is shown the purchase and leaves it unpaid; a product the account already owns comes back paid.
        public BillingResponseCode LaunchBillingFlow(Activity activity, string productId) => IsPurchased(productId) ? BillingResponseCode.Ok : BillingResponseCode.UserCanceled;

        // For tests only: the phone's account owns the product.
        public static void SetPurchasedForTest(string productId)
        {
            lock (Purchased)
            {
                Purchased.Add(productId);
            }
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
