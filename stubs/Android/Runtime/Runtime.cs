// Stands in for Android.Runtime of Mono.Android: the attributes of generated code.
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}

namespace Android.Provider
{
    // Only imported by the app.
    public sealed class MediaStore : Java.Lang.Object
    {
    }
}
