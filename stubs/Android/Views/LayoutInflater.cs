// Stands in for Android.Views.LayoutInflater of Mono.Android: builds a view tree from Resources/layout/<name>.xml.
using Android.Content;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        private readonly Context _Context;

        private LayoutInflater(Context context)
        {
            _Context = context;
        }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            View tView = Android.Stub.Resources.Inflate(_Context, resource);
            // Without attaching, root goes unused here; Android still takes layout parameters from
            // it.
            if (attachToRoot && root != null)
            {
                root.AddView(tView);
                return root;
            }
            return tView;
        }
    }
}
