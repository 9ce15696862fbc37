// Stands in for Android.OS of Mono.Android: the build level, the phone's public storage, bundles.

namespace Android.OS
{
    public interface IParcelable
    {
    }

    public interface IBinder
    {
    }

    public enum BuildVersionCodes
    {
        Lollipop = 21
    }

    public class Build : Java.Lang.Object
    {
        public class VERSION : Java.Lang.Object
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Lollipop;
        }
    }

    public class Environment : Java.Lang.Object
    {
        public static string DirectoryPictures => "Pictures";

        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Android.Stub.Phone.DataFolder);

        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(System.IO.Path.Combine(Android.Stub.Phone.DataFolder, type));
    }

    public class BaseBundle : Java.Lang.Object
    {
    }

    public sealed class Bundle : BaseBundle
    {
        public void PutString(string key, string value)
        {
        }
    }

    public sealed class PersistableBundle : BaseBundle
    {
    }

    public class Handler : Java.Lang.Object
    {
    }

    // Java.Lang.RuntimeException is left out: files import Java.Lang beside System and name System.Exception.
    public class OperationCanceledException : System.Exception
    {
    }
}
