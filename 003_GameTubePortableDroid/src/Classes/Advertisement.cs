/*
 * Loads ads into NativeExpressAdView banners and passes ad lifecycle callbacks on as C# events.
 * ConstructStandardBanner creates a view with a size and unit ID but does not load it. The
 * BannerBuild extension then builds a request from a shared static builder and starts the load.
 */
using Android.Content;
using Android.Gms.Ads;

namespace GameTubePortable.Droid.Classes
{
    /// <summary>
    /// Raises each event before calling the base handler. With no subscriber, the ?. call skips the
    /// raise and only the base handler runs.
    /// </summary>
    internal class Advertlistener : AdListener
    {
        public delegate void AdLoadedEvent();
        public delegate void AdClosedEvent();
        public delegate void AdOpenedEvent();
        public event AdLoadedEvent AdLoaded;
        public event AdClosedEvent AdClosed;
        public event AdOpenedEvent AdOpened;

        public override void OnAdLoaded()
        {
            AdLoaded?.Invoke();
            base.OnAdLoaded();
        }
        public override void OnAdClosed()
        {
            AdClosed?.Invoke();
            base.OnAdClosed();
        }

        public override void OnAdOpened()
        {
            AdOpened?.Invoke();
            base.OnAdOpened();
        }
    }

    public static class Advertisement
    {
        /// <summary>
        /// Shared by every BannerBuild call; each call builds a new AdRequest from it.
        /// </summary>
        private static AdRequest.Builder requestbuilder = new AdRequest.Builder();
        private static AdRequest.Builder requestnativebuilder = new AdRequest.Builder();

        public const string ADVERT_FRIEND_KEY = "YOUR_AD_UNIT_ID_FRIEND";
        public const string ADVERT_MEDIA_DATA_KEY = "YOUR_AD_UNIT_ID_MEDIA_DATA";
        public const string ADVERT_GAMECLIP_KEY = "YOUR_AD_UNIT_ID_GAMECLIP";
        public const string ADVERT_SCREENSHOT_KEY = "YOUR_AD_UNIT_ID_SCREENSHOT";
        public const string ADVERT_GAMES_ON_SALE_KEY = "YOUR_AD_UNIT_ID_GAMES_ON_SALE";

        public static NativeExpressAdView BannerBuild(this NativeExpressAdView ad)
        {
            // Recreates the shared builder if it has been set to null.
            if (requestbuilder == null)
            {
                requestbuilder = new AdRequest.Builder();
            }

            AdRequest request = requestbuilder.Build();
            ad.LoadAd(request);

            // Returns the same view so the call can be chained after ConstructStandardBanner.
            return ad;
        }

        /// <summary>
        /// Returns null when con is null, so callers must check before chaining BannerBuild. The
        /// view it returns is configured, but no ad is requested until BannerBuild runs.
        /// </summary>
        public static NativeExpressAdView ConstructStandardBanner(Context con, AdSize adsize, string UnitID)
        {
            if (con == null)
            {
                return null;
            }
            NativeExpressAdView ad = new NativeExpressAdView(con);
            ad.AdSize = adsize;
            ad.AdUnitId = UnitID;

            return ad;
        }
    }
}
