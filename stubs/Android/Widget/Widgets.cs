// Stands in for Android.Widget of Mono.Android: text, image, layout and list widgets, adapters and toasts.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        private string _Text = "";

        public TextView(Context context) : base(context)
        {
        }

        public enum BufferType
        {
            Normal
        }

        public string Text
        {
            get => _Text;
            set
            {
                _Text = value ?? "";
                TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(_Text));
            }
        }

        public string Hint { get; set; }

        public PaintFlags PaintFlags { get; set; }

        public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;

        /// <summary>
        /// The buffer type is ignored in this stub, whereas Android uses it to decide how the text
        /// is stored.
        /// </summary>
        public void SetText(string text, BufferType type)
        {
            Text = text;
        }

        internal override string Content => _Text;
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class CompoundButton : Button
    {
        public CompoundButton(Context context) : base(context)
        {
        }

        public bool Checked { get; set; }

        // A tap toggles it.
        public override bool PerformClick()
        {
            Checked = !Checked;
            return base.PerformClick();
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public Android.Graphics.Drawables.Drawable Drawable { get; private set; }

        // What the image shows: "@drawable/name" or the URL or file it was loaded from (a bitmap made from it keeps it).
        internal string Image { get; set; }

        public void SetImageResource(int resId)
        {
            Image = "@drawable/" + Android.Stub.Resources.Name("Drawable", resId);
            SetImageBitmap(new Bitmap(0, 0));
        }

        public void SetImageBitmap(Bitmap bm)
        {
            Drawable = new Android.Graphics.Drawables.BitmapDrawable(bm);
        }

        internal override string Content => Image;
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }

        public Android.Graphics.Drawables.Drawable IndeterminateDrawable { get; } = new Android.Graphics.Drawables.BitmapDrawable(new Bitmap(0, 0));
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        /// <summary>
        /// Gravity is ignored in this stub, whereas LinearLayout places its children by it.
        /// </summary>
        public void SetHorizontalGravity(GravityFlags horizontalGravity)
        {
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }
    }

    public class AbsoluteLayout : ViewGroup
    {
        public AbsoluteLayout(Context context) : base(context)
        {
        }
    }

    public interface IAdapter
    {
        int Count { get; }

        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        internal event Action Changed;

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public void NotifyDataSetChanged()
        {
            Changed?.Invoke();
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context)
        {
        }

        public abstract int Count { get; }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null)
            {
                return false;
            }
            ItemClick(this, new ItemClickEventArgs(position));
            return true;
        }

        public class ItemClickEventArgs : EventArgs
        {
            internal ItemClickEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }

    public abstract class AbsListView : AdapterView
    {
        protected AbsListView(Context context) : base(context)
        {
        }

        public event EventHandler<ScrollEventArgs> Scroll;

        public abstract void InvalidateViews();

        protected void OnScroll(int visibleItemCount)
        {
            Scroll?.Invoke(this, new ScrollEventArgs(visibleItemCount));
        }

        public class ScrollEventArgs : EventArgs
        {
            internal ScrollEventArgs(int visibleItemCount)
            {
                VisibleItemCount = visibleItemCount;
            }

            public int VisibleItemCount { get; }

            // Every row is on screen, so the first visible one is the first row.
            public int FirstVisibleItem => 0;
        }
    }

    // Every row is "on screen": setting the adapter, a data change or InvalidateViews lays the list out again on the
    // UI thread, building each row through GetView (the row shown before at that position is handed back to reuse).
    public class ListView : AbsListView
    {
        private IListAdapter _Adapter;

        public ListView(Context context) : base(context)
        {
        }

        public IListAdapter Adapter
        {
            get => _Adapter;
            set
            {
                if (_Adapter is BaseAdapter tOld)
                {
                    tOld.Changed -= RequestLayout;
                }
                _Adapter = value;
                if (_Adapter is BaseAdapter tNew)
                {
                    tNew.Changed += RequestLayout;
                }
                RequestLayout();
            }
        }

        public override int Count => _Adapter?.Count ?? 0;

        public override void InvalidateViews()
        {
            RequestLayout();
        }

        internal override void Layout()
        {
            List<View> tOld = Children.ToList();
            RemoveAllViews();
            int tCount = Count;
            for (int i = 0; i < tCount; i++)
            {
                AddView(_Adapter.GetView(i, i < tOld.Count ? tOld[i] : null, this));
            }
            OnScroll(tCount);
        }
    }

    public enum ToastLength
    {
        Short = 0
    }

    public class Toast : Java.Lang.Object
    {
        private readonly string _Text;

        private Toast(string text)
        {
            _Text = text;
        }

        /// <summary>
        /// The context and the duration are ignored here, whereas Android uses the duration for how
        /// long the toast stays up.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show()
        {
            Android.Stub.Phone.Report("TOAST: " + _Text);
        }

        /// <summary>
        /// Cancel does nothing in this stub, whereas on Android it hides a toast still showing.
        /// </summary>
        public void Cancel()
        {
        }
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        internal TextChangedEventArgs(string text)
        {
            Text = text;
        }

        public IEnumerable<char> Text { get; }
    }
}
