// Stands in for Xamarin.FFImageLoading 2.x: loading an image into an ImageViewAsync records where the image comes
// from on the view; nothing is fetched or decoded.
using System.Threading.Tasks;
using Android.Content;
using FFImageLoading.Views;
using FFImageLoading.Work;

namespace FFImageLoading
{
    public interface IImageService
    {
        void Initialize(Config.Configuration configuration);

        TaskParameter LoadUrl(string url);

        TaskParameter LoadFile(string filepath);
    }

    public class ImageService : IImageService
    {
        public static IImageService Instance { get; } = new ImageService();

        public void Initialize(Config.Configuration configuration)
        {
        }

        public TaskParameter LoadUrl(string url) => new TaskParameter(url);

        public TaskParameter LoadFile(string filepath) => new TaskParameter(filepath);
    }

    public static class TaskParameterPlatformExtensions
    {
        public static Task<IScheduledWork> IntoAsync(this TaskParameter parameters, ImageViewAsync imageView)
        {
            Android.Stub.UiThread.Instance.Send(_ => imageView.Show(parameters.Source), null);
            return Task.FromResult<IScheduledWork>(parameters);
        }
    }
}

namespace FFImageLoading.Config
{
    public class Configuration
    {
        public bool BitmapOptimizations { get; set; }

        public InterpolationMode DownsampleInterpolationMode { get; set; }

        public bool ClearMemoryCacheOnOutOfMemory { get; set; }

        public int MaxMemoryCacheSize { get; set; }
    }
}

namespace FFImageLoading.Work
{
    public enum InterpolationMode
    {
        Low = 1
    }

    public interface IScheduledWork
    {
    }

    public class TaskParameter : System.IDisposable, IScheduledWork
    {
        internal TaskParameter(string source)
        {
            Source = source;
        }

        internal string Source { get; }

        public TaskParameter DownSampleInDip(int width = 0, int height = 0) => this;

        public TaskParameter BitmapOptimizations(bool enabled) => this;

        public void Dispose()
        {
        }
    }
}

namespace FFImageLoading.Views
{
    public class ImageViewAsync : Android.Widget.ImageView
    {
        public ImageViewAsync(Context context) : base(context)
        {
        }

        internal void Show(string source)
        {
            Image = source;
            SetImageBitmap(new Android.Graphics.Bitmap(0, 0));
        }
    }
}

namespace FFImageLoading.Transformations
{
    // Only imported by the app; a namespace exists only when it holds a type.
    public class CircleTransformation
    {
    }
}
