// Stands in for Play Billing (Android.BillingClient.Api): nothing is bought on this phone; only a test may
// mark a product purchased.
using System.Collections.Generic;

namespace Android.BillingClient.Api
{
    public class BillingClient : Java.Lang.Object
    {
        internal static readonly HashSet<string> Purchased = new HashSet<string>();
    }
}
