// Stands in for Android.Media of Mono.Android: the media scanner (nothing indexes files here).
namespace Android.Media
{
    public class MediaScannerConnection : Java.Lang.Object
    {
        public interface IOnScanCompletedListener
        {
        }

        /// <summary>
        /// This stub scans nothing and never calls the callback, unlike Android.
        /// </summary>
        public static void ScanFile(Android.Content.Context context, string[] paths, string[] mimeTypes, IOnScanCompletedListener callback)
        {
        }
    }
}

namespace Android.Media
{
    public class MediaPlayer : Java.Lang.Object
    {
        public class ErrorEventArgs : System.EventArgs
        {
        }
    }
}
