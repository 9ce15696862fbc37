using System.Collections.Generic;
using Android.App;
using Android.BillingClient.Api;
using Android.Content;

namespace GameTubePortable.Droid.Classes
{
    public class IAP : Java.Lang.Object, IPurchasesUpdatedListener, IBillingClientStateListener, ISkuDetailsResponseListener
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

        private static readonly string[] _ProductSku = { "remove_ads", "friend_mode" };

        private BillingClient _BillingClient = null;
        private Activity _Activity = null;

        public void InitializeIAP(Activity _ParentActivity)
        {
            _Activity = _ParentActivity;
            _BillingClient = BillingClient.NewBuilder(_Activity).SetListener(this).EnablePendingPurchases().Build();
            _BillingClient.StartConnection(this);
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
            if (_BillingClient == null || _BillingClient.IsReady == false)
            {
                return IAP_PRODUCT_PURCHASE_STATUS.NOT_PURCHASED;
            }

            var _Result = _BillingClient.QueryPurchases(BillingClient.SkuType.Inapp);
            if (_Result.PurchasesList != null)
            {
                foreach (Purchase _Purchase in _Result.PurchasesList)
                {
                    if (_Purchase.Sku == _ProductSku[(int)_Product] && _Purchase.PurchaseState == PurchaseState.Purchased)
                    {
                        return IAP_PRODUCT_PURCHASE_STATUS.PURCHASED;
                    }
                }
            }
            return IAP_PRODUCT_PURCHASE_STATUS.NOT_PURCHASED;
        }

        public void PurchaseProduct(IAP_PRODUCT _Product)
        {
            if (_BillingClient == null || _BillingClient.IsReady == false)
            {
                Delegate_Notify_IAPServiceCanceled?.Invoke();
                return;
            }

            var _Params = SkuDetailsParams.NewBuilder().SetSkusList(new List<string> { _ProductSku[(int)_Product] }).SetType(BillingClient.SkuType.Inapp).Build();
            _BillingClient.QuerySkuDetailsAsync(_Params, this);
        }

        public void ActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public void OnSkuDetailsResponse(BillingResult _BillingResult, IList<SkuDetails> _SkuDetails)
        {
            if (_BillingResult.ResponseCode != BillingResponseCode.Ok || _SkuDetails == null || _SkuDetails.Count == 0)
            {
                Delegate_Notify_IAPServiceCanceled?.Invoke();
                return;
            }
            _BillingClient.LaunchBillingFlow(_Activity, BillingFlowParams.NewBuilder().SetSkuDetails(_SkuDetails[0]).Build());
        }

        public void OnPurchasesUpdated(BillingResult _BillingResult, IList<Purchase> _Purchases)
        {
            if (_BillingResult.ResponseCode == BillingResponseCode.Ok && _Purchases != null && _Purchases.Count > 0)
            {
                Delegate_Notify_IAPServicePurchased?.Invoke();
            }
            else
            {
                Delegate_Notify_IAPServiceCanceled?.Invoke();
            }
        }

        public void OnBillingSetupFinished(BillingResult _BillingResult)
        {
            if (_BillingResult.ResponseCode == BillingResponseCode.Ok)
            {
                Delegate_Notify_IAPServiceConnected?.Invoke();
            }
        }

        public void OnBillingServiceDisconnected()
        {
        }
    }
}
