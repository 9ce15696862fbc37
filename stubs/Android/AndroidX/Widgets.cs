// Stands in for Xamarin.AndroidX ViewPager, SwipeRefreshLayout, DrawerLayout, AppCompat and Core: the pager shows
// the page at its current item, the drawer is closed until opened, pulling a list to refresh raises Refresh.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        internal event Action Changed;

        public abstract int Count { get; }

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => null;

        public void NotifyDataSetChanged()
        {
            Changed?.Invoke();
        }

        // The view that shows a page's item.
        internal virtual View PageView(Java.Lang.Object item) => item as View;
    }

    // Lays out (on the UI thread, after each change) the pages from CurrentItem - OffscreenPageLimit to
    // CurrentItem + OffscreenPageLimit; the page at CurrentItem is the one on screen.
    public class ViewPager : ViewGroup
    {
        private readonly Dictionary<int, Java.Lang.Object> _Items = new Dictionary<int, Java.Lang.Object>();
        private readonly List<IOnPageChangeListener> _Listeners = new List<IOnPageChangeListener>();
        private PagerAdapter _Adapter;

        public ViewPager(Context context) : base(context)
        {
        }

        public interface IOnPageChangeListener
        {
            void OnPageScrollStateChanged(int state);

            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);

            void OnPageSelected(int position);
        }

        public PagerAdapter Adapter
        {
            get => _Adapter;
            set
            {
                if (_Adapter != null)
                {
                    _Adapter.Changed -= RequestLayout;
                }
                _Items.Clear();
                RemoveAllViews();
                _Adapter = value;
                if (_Adapter != null)
                {
                    _Adapter.Changed += RequestLayout;
                    RequestLayout();
                }
            }
        }

        public int CurrentItem { get; private set; }

        // The title strip over the pages.
        internal override string Content => _Adapter == null ? null : string.Join(" | ", Enumerable.Range(0, _Adapter.Count).Select(i => _Adapter.GetPageTitleFormatted(i)));

        /// <summary>
        /// Any value is kept here, including 0 or a negative one. ViewPager raises a limit below 1
        /// to 1.
        /// </summary>
        public int OffscreenPageLimit { get; set; } = 1;

        public void AddOnPageChangeListener(IOnPageChangeListener listener)
        {
            _Listeners.Add(listener);
        }

        public void RemoveOnPageChangeListener(IOnPageChangeListener listener)
        {
            _Listeners.Remove(listener);
        }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (_Adapter != null)
            {
                item = Math.Max(0, Math.Min(item, _Adapter.Count - 1));
            }
            if (item != CurrentItem)
            {
                CurrentItem = item;
                foreach (IOnPageChangeListener tListener in _Listeners.ToList())
                {
                    tListener.OnPageSelected(item);
                }
            }
            RequestLayout();
        }

        internal override IEnumerable<View> VisibleChildren
        {
            get
            {
                View tPage = _Items.TryGetValue(CurrentItem, out Java.Lang.Object tItem) ? _Adapter.PageView(tItem) : null;
                return tPage == null ? Array.Empty<View>() : new[] { tPage };
            }
        }

        /// <summary>
        /// Pages are only ever added: one that leaves the range stays in _Items with its view.
        /// ViewPager calls destroyItem on pages beyond the offscreen limit.
        /// </summary>
        internal override void Layout()
        {
            if (_Adapter == null)
            {
                return;
            }
            int tLast = Math.Min(_Adapter.Count - 1, CurrentItem + OffscreenPageLimit);
            for (int i = Math.Max(0, CurrentItem - OffscreenPageLimit); i <= tLast; i++)
            {
                if (!_Items.ContainsKey(i))
                {
                    _Items[i] = _Adapter.InstantiateItem(this, i);
                }
            }
        }
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context)
        {
        }

        public bool Refreshing { get; set; }

        public event EventHandler Refresh;

        public void SetProgressViewOffset(bool scale, int start, int end)
        {
        }

        // The user pulls the list down.
        internal void Pull()
        {
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public const int LockModeLockedClosed = 1;
        private bool _Open;

        public DrawerLayout(Context context) : base(context)
        {
        }

        /// <summary>
        /// The lock mode is ignored, so an open drawer stays open. DrawerLayout closes the drawer
        /// when it is locked closed.
        /// </summary>
        public void SetDrawerLockMode(int lockMode)
        {
        }

        public void OpenDrawer(int gravity)
        {
            _Open = true;
        }

        public void CloseDrawers()
        {
            _Open = false;
        }

        // The drawer (the navigation view) is on screen only while open.
        internal override IEnumerable<View> VisibleChildren => base.VisibleChildren.Where(v => _Open || !(v is Google.Android.Material.Navigation.NavigationView));
    }
}

namespace AndroidX.AppCompat.App
{
    public class ActionBar : Java.Lang.Object
    {
        internal ActionBar()
        {
        }

        public void SetHomeAsUpIndicator(int resId)
        {
        }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
        }

        public void SetHomeButtonEnabled(bool enabled)
        {
        }
    }

    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        public ActionBar SupportActionBar { get; } = new ActionBar();

        /// <summary>
        /// The toolbar is not installed, and SupportActionBar is a fixed object whose setters do
        /// nothing. AppCompat wraps the given toolbar as the action bar.
        /// </summary>
        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }
    }
}

namespace AndroidX.AppCompat.View.Menu
{
    // Only imported by the app.
    public class MenuBuilder : Java.Lang.Object
    {
    }
}

namespace AndroidX.Core.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static int GetColor(Context context, int id) => Android.Stub.Resources.Color(id);

        // A dangerous permission is granted once the app has asked for it (the answer is kept on the phone).
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) => Android.Stub.Phone.GetSetting(permission) == null ? Android.Content.PM.Permission.Denied : Android.Content.PM.Permission.Granted;
    }
}

namespace AndroidX.Core.App
{
    public class ActivityCompat : Java.Lang.Object
    {
        // The user grants every permission asked for; the answer comes back to the activity on the UI thread.
        public static void RequestPermissions(global::Android.App.Activity activity, string[] permissions, int requestCode)
        {
            foreach (string tPermission in permissions)
            {
                Android.Stub.Phone.SetSetting(tPermission, "granted");
            }
            Android.Stub.UiThread.Instance.Post(_ => activity.DeliverPermissionsResult(requestCode, permissions, permissions.Select(p => Android.Content.PM.Permission.Granted).ToArray()), null);
        }
    }
}
