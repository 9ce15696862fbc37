// Stands in for Android.Graphics and Android.Graphics.Drawables of Mono.Android.
namespace Android.Graphics
{
    public struct Color
    {
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
    }
}
