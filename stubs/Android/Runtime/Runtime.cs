// Stands in for Android.Runtime of Mono.Android (the attributes of generated code) and for the framework's own
// resource ids; also holds the namespaces the app only imports.
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    // Names the app's Resource class, as Xamarin's generated Resource.Designer.cs does.
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }

        public bool IsApplication { get; set; }
    }

    public static class ResourceIdManager
    {
        // Resource ids are the app's own consts here; there is nothing to update.
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android
{
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Home = 16908332;
        }
    }
}

namespace Android.Provider
{
    // Only imported by the app; a namespace exists only when it holds a type.
    public sealed class MediaStore : Java.Lang.Object
    {
    }
}

namespace Android.Util
{
    // Only imported by the app.
    public sealed class Log : Java.Lang.Object
    {
    }
}

namespace Android.Accounts
{
    // Only imported by the app.
    public class AccountManager : Java.Lang.Object
    {
    }
}

namespace Android.Media.Session
{
    // Only imported by the app.
    public sealed class MediaSession : Java.Lang.Object
    {
    }
}
