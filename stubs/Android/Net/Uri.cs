// Stands in for Android.Net.Uri of Mono.Android: the text of a URI and its decoded path.
namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        private readonly string _Text;

        private Uri(string text)
        {
            _Text = text;
        }

        public static Uri Parse(string s) => new Uri(s);

        public static Uri FromFile(Java.IO.File file) => new Uri(new System.Uri(file.AbsolutePath).AbsoluteUri);

        public string Path => System.Uri.TryCreate(_Text, System.UriKind.Absolute, out System.Uri tUri) ? System.Uri.UnescapeDataString(tUri.AbsolutePath) : null;

        public override string ToString() => _Text;
    }
}
