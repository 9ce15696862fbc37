using Android.App;
using Android.BillingClient.Api;
using Android.Content;

namespace GameTubePortable.Droid.Classes
{
    /// <summary>
    /// Wraps the billing client for two products. An IAP_PRODUCT value is used as an index into
    /// _ProductID, so REMOVE_PRODUCT (0) maps to "remove_ads" and FRIEND_MODE (1) maps to
    /// "friend_mode".
    /// </summary>
    public class IAP
    {
        public enum IAP_PRODUCT
        {
            REMOVE_PRODUCT,
            FRIEND_MODE
        }

        public enum IAP_PRODUCT_PURCHASE_STATUS
        {
            NOT_PURCHASED,
            PURCHASED
        }

        public delegate void Notify_IAP();
        public event Notify_IAP Delegate_Notify_IAPServiceConnected;
        public event Notify_IAP Delegate_Notify_IAPServicePurchased;
        public event Notify_IAP Delegate_Notify_IAPServiceCanceled;

        /// <summary>
        /// The order must match IAP_PRODUCT, because the enum's integer value indexes this array.
        /// </summary>
        private static readonly string[] _ProductID = { "remove_ads", "friend_mode" };

        private BillingClient _BillingClient = null;
        private Activity _Activity = null;

        public void InitializeIAP(Activity _ParentActivity)
        {
            _Activity = _ParentActivity;
            _BillingClient = new BillingClient(_Activity);
            _BillingClient.StartConnection(HandleSetupFinished);
        }

        public void FinalizeIAP()
        {
            if (_BillingClient != null)
            {
                _BillingClient.EndConnection();
                _BillingClient = null;
            }
        }

        public IAP_PRODUCT_PURCHASE_STATUS CheckProductStatus(IAP_PRODUCT _Product)
        {
            // Returns NOT_PURCHASED whenever the client is missing or not ready. A caller cannot
            // tell "not bought" apart from "not known yet".
            if (_BillingClient != null && _BillingClient.IsReady && _BillingClient.IsPurchased(_ProductID[(int)_Product]))
            {
                return IAP_PRODUCT_PURCHASE_STATUS.PURCHASED;
            }
            return IAP_PRODUCT_PURCHASE_STATUS.NOT_PURCHASED;
        }

        /// <summary>
        /// Exactly one of Purchased or Canceled is raised per call. Purchased is raised only when
        /// LaunchBillingFlow returns Ok. Any other code, or a client that is not ready, raises
        /// Canceled.
        /// </summary>
        public void PurchaseProduct(IAP_PRODUCT _Product)
        {
            if (_BillingClient == null || _BillingClient.IsReady == false)
            {
                Delegate_Notify_IAPServiceCanceled?.Invoke();
                return;
            }

            if (_BillingClient.LaunchBillingFlow(_Activity, _ProductID[(int)_Product]) == BillingResponseCode.Ok)
            {
                Delegate_Notify_IAPServicePurchased?.Invoke();
            }
            else
            {
                Delegate_Notify_IAPServiceCanceled?.Invoke();
            }
        }

        public void ActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        private void HandleSetupFinished(BillingResponseCode _ResponseCode)
        {
            // Setup results other than Ok raise nothing. In that case Connected never fires, and
            // later calls fall back on the IsReady checks.
            if (_ResponseCode == BillingResponseCode.Ok)
            {
                Delegate_Notify_IAPServiceConnected?.Invoke();
            }
        }
    }
}
