// Stands in for Android.Views of Mono.Android: the view tree (no drawing, no measuring), menus, the window.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [Flags]
    public enum GravityFlags
    {
        CenterHorizontal = 1,
        Center = 17,
        Start = 8388611
    }

    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        internal Context Context { get; }

        internal ViewGroup Parent { get; set; }

        /// <summary>
        /// An unset id is 0 here; Android gives View.NoId (-1).
        /// </summary>
        public int Id { get; set; }

        public Java.Lang.Object Tag { get; set; }

        public ViewStates Visibility { get; set; }

        /// <summary>
        /// Adding a Click handler leaves this false here; on Android it makes the view clickable.
        /// </summary>
        public bool Clickable { get; set; }

        /// <summary>
        /// Set from the start here, with Width -1 (match_parent); on Android a view made in code
        /// has null until a parent is given.
        /// </summary>
        public ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.LayoutParams();

        public Android.OS.IBinder WindowToken => null;

        public event EventHandler Click;

        public virtual bool PerformClick()
        {
            if (Click == null)
            {
                return false;
            }
            Click(this, EventArgs.Empty);
            return true;
        }

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public View FindViewById(int id)
        {
            if (Id == id)
            {
                return this;
            }
            foreach (View tChild in Children)
            {
                View tFound = tChild.FindViewById(id);
                if (tFound != null)
                {
                    return tFound;
                }
            }
            return null;
        }

        // The views below this one, and those of them that the layout puts on screen (each still shown only when it is
        // visible itself: the host checks).
        internal virtual IEnumerable<View> Children => Array.Empty<View>();

        internal virtual IEnumerable<View> VisibleChildren => Children;

        // What the screen shows of this view itself (its text or image).
        internal virtual string Content => null;

        /// <summary>
        /// Always true here; Android gives false when the view cannot take focus.
        /// </summary>
        public bool RequestFocus() => true;

        public void Invalidate()
        {
        }

        public void RefreshDrawableState()
        {
        }

        public void SetBackgroundColor(Color color)
        {
        }

        public void SetBackgroundResource(int resid)
        {
        }

        public void StartAnimation(Animations.Animation animation)
        {
            animation.Run();
        }
    }

    public abstract class ViewGroup : View
    {
        private readonly List<View> _Children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        private bool _LayoutPending;

        internal override IEnumerable<View> Children => _Children;

        // Lays the children out again on the UI thread, once for all the changes made before it runs.
        internal void RequestLayout()
        {
            if (!_LayoutPending)
            {
                _LayoutPending = true;
                Android.Stub.UiThread.Instance.Post(_ =>
                {
                    _LayoutPending = false;
                    Layout();
                }, null);
            }
        }

        internal virtual void Layout()
        {
        }

        public void AddView(View child)
        {
            // A child that already has a parent is moved here; Android throws
            // IllegalStateException.
            child.Parent?._Children.Remove(child);
            child.Parent = this;
            _Children.Add(child);
        }

        internal void RemoveView(View child)
        {
            if (_Children.Remove(child))
            {
                child.Parent = null;
            }
        }

        public void RemoveAllViews()
        {
            foreach (View tChild in _Children)
            {
                tChild.Parent = null;
            }
            _Children.Clear();
        }

        public View GetChildAt(int index) => index >= 0 && index < _Children.Count ? _Children[index] : null;

        public class LayoutParams : Java.Lang.Object
        {
            public int Width { get; set; } = -1;
        }
    }

    public class ContextThemeWrapper : ContextWrapper
    {
    }

    public interface IMenu
    {
        IMenuItem FindItem(int id);
    }

    public interface IMenuItem
    {
        int ItemId { get; }

        IMenuItem SetTitle(string title);

        IMenuItem SetVisible(bool visible);

        IMenuItem SetChecked(bool @checked);
    }

    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 0x80,
        Fullscreen = 0x400,
        DrawsSystemBarBackgrounds = unchecked((int)0x80000000)
    }

    public class Window : Java.Lang.Object
    {
        internal Window()
        {
        }

        public void AddFlags(WindowManagerFlags flags)
        {
        }

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask)
        {
        }

        public void SetStatusBarColor(Color color)
        {
        }
    }
}
