// Stands in for Android.Support.V4.Content.FileProvider (Xamarin.Android.Support.v4): a content URI for a file.
namespace Android.Support.V4.Content
{
    public class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Android.Content.Context context, string authority, Java.IO.File file)
        {
            return Android.Net.Uri.Parse("content://" + authority + "/root" + new System.Uri(file.AbsolutePath).AbsolutePath);
        }
    }
}
