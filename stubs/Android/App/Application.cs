// Stands in for Android.App.Application of Mono.Android: the app's one context, and its main thread.
using System.Threading;

namespace Android.App
{
    public class Application : Android.Content.ContextWrapper
    {
        internal static readonly Application Instance = new Application();

        public static Android.Content.Context Context => Instance;

        public static SynchronizationContext SynchronizationContext => Android.Stub.UiThread.Instance;
    }
}
