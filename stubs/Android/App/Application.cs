// Stands in for Android.App.Application of Mono.Android: the app's one context.
namespace Android.App
{
    public class Application : Android.Content.ContextWrapper
    {
        private static readonly Application _Instance = new Application();

        public static Android.Content.Context Context => _Instance;
    }
}
