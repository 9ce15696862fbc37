// Stands in for Android.Content.Context / ContextWrapper of Mono.Android: every context reaches the one phone.
namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string DownloadService = "download";

        public Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case DownloadService:
                    return Android.App.DownloadManager.Instance;
                default:
                    return null;
            }
        }

        public void StartActivity(Intent intent)
        {
            Android.Stub.Phone.Report("INTENT: " + intent);
        }

        public void SendBroadcast(Intent intent)
        {
        }
    }

    public class ContextWrapper : Context
    {
    }
}
