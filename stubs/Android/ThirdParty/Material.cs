// Stands in for Xamarin.Google.Android.Material: the navigation drawer's view (header views and a menu read from
// Resources/menu) and the app bar.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using global::Android.Content;
using global::Android.Views;
using global::Android.Widget;

namespace Google.Android.Material.AppBar
{
    public class AppBarLayout : LinearLayout
    {
        public AppBarLayout(Context context) : base(context)
        {
        }
    }
}

namespace Google.Android.Material.Navigation
{
    public class NavigationView : FrameLayout
    {
        private readonly List<View> _Headers = new List<View>();

        public NavigationView(Context context) : base(context)
        {
        }

        public IMenu Menu => NavigationMenu;

        internal ItemMenu NavigationMenu { get; } = new ItemMenu();

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        /// <summary>
        /// A negative index throws here; Android returns null for any index outside the headers.
        /// </summary>
        public View GetHeaderView(int index) => index < _Headers.Count ? _Headers[index] : null;

        /// <summary>
        /// An id that no item has unchecks every item here; Android leaves the checked item as it
        /// was.
        /// </summary>
        public void SetCheckedItem(int id)
        {
            foreach (ItemMenu.Item tItem in NavigationMenu.Items)
            {
                tItem.SetChecked(tItem.ItemId == id);
            }
        }

        internal void AddHeaderView(View view)
        {
            _Headers.Add(view);
        }

        internal override IEnumerable<View> Children => _Headers.Concat(base.Children);

        // The user taps an item of the drawer.
        internal void Select(int id)
        {
            NavigationItemSelected?.Invoke(this, new NavigationItemSelectedEventArgs(NavigationMenu.FindItem(id)));
        }

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            internal NavigationItemSelectedEventArgs(IMenuItem menuItem)
            {
                MenuItem = menuItem;
            }

            public IMenuItem MenuItem { get; }
        }

        internal class ItemMenu : Java.Lang.Object, IMenu
        {
            internal List<Item> Items { get; } = new List<Item>();

            public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);

            internal void Load(IEnumerable<XElement> menus)
            {
                foreach (XElement tMenu in menus)
                {
                    Items.AddRange(global::Android.Stub.Resources.MenuItems(tMenu).Select(i => new Item(i.Id, i.Title)));
                }
            }

            internal class Item : Java.Lang.Object, IMenuItem
            {
                internal Item(int id, string title)
                {
                    ItemId = id;
                    Title = title;
                }

                public int ItemId { get; }

                internal string Title { get; private set; }

                internal bool Visible { get; private set; } = true;

                internal bool Checked { get; private set; }

                public IMenuItem SetTitle(string title)
                {
                    Title = title;
                    return this;
                }

                public IMenuItem SetVisible(bool visible)
                {
                    Visible = visible;
                    return this;
                }

                public IMenuItem SetChecked(bool @checked)
                {
                    Checked = @checked;
                    return this;
                }
            }
        }
    }
}

namespace Google.Android.Material.Button
{
    // Only imported by the app; a namespace exists only when it holds a type.
    public class MaterialButton : global::Android.Widget.Button
    {
        public MaterialButton(Context context) : base(context)
        {
        }
    }
}

namespace Google.Android.Material.Chip
{
    // Only imported by the app.
    public class ChipGroup : global::Android.Views.ViewGroup
    {
        public ChipGroup(Context context) : base(context)
        {
        }
    }
}

namespace Google.Android.Material.Tabs
{
    // Only imported by the app.
    public class TabLayout : global::Android.Views.ViewGroup
    {
        /// <summary>
        /// TabLayout derives straight from ViewGroup here; in Material it is a
        /// HorizontalScrollView.
        /// </summary>
        public TabLayout(Context context) : base(context)
        {
        }
    }
}
