// Stands in for Xamarin.GooglePlayServices.Ads (the old NativeExpressAdView): an ad view that loads nothing.
using global::Android.Content;

namespace Android.Gms.Ads
{
    public abstract class AdListener : Java.Lang.Object
    {
        public virtual void OnAdLoaded()
        {
        }

        public virtual void OnAdClosed()
        {
        }

        public virtual void OnAdOpened()
        {
        }
    }

    public class AdRequest : Java.Lang.Object
    {
        private AdRequest()
        {
        }

        public class Builder : Java.Lang.Object
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize : Java.Lang.Object
    {
        public AdSize(int width, int height)
        {
        }
    }

    public class NativeExpressAdView : global::Android.Views.ViewGroup
    {
        public NativeExpressAdView(Context c) : base(c)
        {
        }

        public AdSize AdSize { get; set; }

        public string AdUnitId { get; set; }

        /// <summary>
        /// Nothing is requested and no AdListener callback is ever raised, unlike the real view.
        /// </summary>
        public void LoadAd(AdRequest adRequest)
        {
        }
    }
}
