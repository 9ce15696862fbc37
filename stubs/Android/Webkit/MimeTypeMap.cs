// Stands in for Android.Webkit.MimeTypeMap of Mono.Android: the MIME type of a file extension.
using System.Collections.Generic;

namespace Android.Webkit
{
    public class MimeTypeMap : Java.Lang.Object
    {
        private static readonly Dictionary<string, string> _Types = new Dictionary<string, string>
        {
            { "png", "image/png" },
            { "jpg", "image/jpeg" },
            { "jpeg", "image/jpeg" },
            { "gif", "image/gif" },
            { "mp4", "video/mp4" },
            { "txt", "text/plain" }
        };

        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        public string GetMimeTypeFromExtension(string extension) => _Types.GetValueOrDefault(extension.ToLowerInvariant());
    }
}
