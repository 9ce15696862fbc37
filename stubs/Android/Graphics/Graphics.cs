// Stands in for Android.Graphics and Android.Graphics.Drawables of Mono.Android: sizes and colours only;
// nothing is drawn.
namespace Android.Graphics
{
    public struct Color
    {
        private readonly int _Argb;

        public Color(int argb)
        {
            _Argb = argb;
        }

        public Color(int r, int g, int b, int a)
        {
            _Argb = a << 24 | r << 16 | g << 8 | b;
        }
    }

    [System.Flags]
    public enum PaintFlags
    {
        StrikeThruText = 16
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }

        /// <summary>
        /// The config is ignored and only the size is kept, with no pixels, unlike Android, which
        /// allocates the bitmap's pixel memory.
        /// </summary>
        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height);

        public sealed class Config : Java.Lang.Object
        {
            public static Config Argb8888 { get; } = new Config();
        }
    }

    public class Canvas : Java.Lang.Object
    {
        public Canvas(Bitmap b)
        {
        }

        /// <summary>
        /// Nothing is clipped and true is always returned, where Android returns whether the
        /// remaining clip is non-empty.
        /// </summary>
        public bool ClipPath(Path path) => true;
    }

    public class Path : Java.Lang.Object
    {
        public void AddCircle(float x, float y, float radius, Direction dir)
        {
        }

        public sealed class Direction : Java.Lang.Object
        {
            public static Direction Ccw { get; } = new Direction();
        }
    }

    public class PorterDuff : Java.Lang.Object
    {
        public sealed class Mode : Java.Lang.Object
        {
            public static Mode Multiply { get; } = new Mode();
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public abstract int IntrinsicWidth { get; }

        public abstract int IntrinsicHeight { get; }

        public void SetBounds(int left, int top, int right, int bottom)
        {
        }

        public void Draw(Canvas canvas)
        {
        }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }
    }

    public class BitmapDrawable : Drawable
    {
        internal BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }

        public override int IntrinsicWidth => Bitmap.Width;

        public override int IntrinsicHeight => Bitmap.Height;
    }
}
