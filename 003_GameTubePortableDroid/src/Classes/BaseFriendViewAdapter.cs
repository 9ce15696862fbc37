/*
 * Supplies the rows of an Android friends list, where each FriendDataModel shows either a title,
 * gamertag and thumbnail or, when its ID is "Advert", an ad banner. Initialize replaces the
 * backing list and then builds a banner, which is only created once SetActivity has supplied an
 * Activity. Reads and changes of the list take a lock on one static object, so Count, the indexer
 * and GetView can run while another thread calls Initialize or ClearList. GetView reuses recycled
 * rows through a Holder stored in the view's Tag, cancelling that row's previous thumbnail load
 * before filling it again.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Android.Views;
using Android.Widget;
using GameTubePortable.Models;
using Android.App;
using Android.Graphics;

namespace GameTubePortable.Droid.Classes
{
    /// <summary>
    /// List adapter over FriendDataModel entries, with rows built from the desgin_friendlistitem
    /// layout.
    /// </summary>
    public class BaseFriendViewAdapter : BaseAdapter<FriendDataModel>
    {
        public const int _AdvertCount = 5;
        
        public BaseFriendViewAdapter()
            : base()
        {
        }

        /// <summary>
        /// Add a set of items to the main datalist
        /// and load the advertisment
        /// </summary>
        /// <param name="_FriendList"></param>
        public void Initialize(List<FriendDataModel> _FriendList)
        {
            // The list is created lazily here, so Count and the indexer treat a null list as empty
            // until the first Initialize.
            if (_ScreenViewlist == null)
            {
                _ScreenViewlist = new List<FriendDataModel>();
            }
            // The lock is reentrant for the same thread, so ClearList taking the same lock inside
            // it does not block.
            lock (_MutexListView)
            {
                ClearList();
                _ScreenViewlist.AddRange(_FriendList);
            }
            // A new banner is built on every Initialize, replacing any earlier _AdviewItem
            // reference.
            InitializeAdvertisement();
        }

        public void NotifyFilterTypeChanged(FilterType _FilterType)
        {
            _CurrentType = _FilterType;
        }

        protected void InitializeAdvertisement()
        {
            // AdSize takes width and height in dp, so this requests a 320 by 250 medium rectangle.
            Android.Gms.Ads.AdSize _CurrentSize = new Android.Gms.Ads.AdSize(320, 250);

            // With no Activity set, _AdviewItem keeps its previous value, which may still be null.
            if (_InterAct != null)
                _AdviewItem = Advertisement.ConstructStandardBanner(_InterAct, _CurrentSize, "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");             
        }
       
        /// <summary>
        /// Returns null for a null list or a position at or past the end. For example, with 3
        /// entries, position 3 gives null.
        /// </summary>
        public override FriendDataModel this[int position]
        {
            get
            {
                int _PullCount = 0;

                if (_ScreenViewlist == null) return null;

                // Count and item are read under separate locks, so the list can change between the
                // range check and the read.
                lock (_MutexListView)
                {
                    _PullCount = _ScreenViewlist.Count;
                }

                if (!(position < _PullCount)) return null;

                FriendDataModel _Model = null;

                lock (_MutexListView)
                {
                    _Model = _ScreenViewlist[position];
                }

                return _Model;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        /// <summary>
        /// Per-row cache of the inflated child views, kept in the row's Tag so recycled rows skip
        /// repeated FindViewById lookups.
        /// </summary>
        class Holder : Java.Lang.Object
        {
            /// <summary>
            /// Zero until a banner has been added to this row's advert container. It then holds the
            /// container's Id, so a recycled advert row does not add a second banner.
            /// </summary>
            public int adv_id = 0;
            public TextView list_entry_title = null;
            public TextView list_entry_gamertag = null;
            public LinearLayout list_entry_Advert = null;
            public ImageView list_entry_thumbimg = null;
            /// <summary>
            /// Token source for this row's pending thumbnail load, which ClearHolder cancels when
            /// the row is reused.
            /// </summary>
            public CancellationTokenSource _ImageTask;

        }

        /// <summary>
        /// Function handles the setbmp call when image finishes
        /// downloading.
        /// </summary>
        /// <param name="_bitmap"></param>
        /// <param name="_view"></param>
        private void HandleThumbImgUpdated(Bitmap _bitmap, Android.Views.View _view)
        {
            if (_view != null && _view is Android.Widget.ImageView)
            {                
                // Posts to the application's main-thread context, because the bitmap may arrive on
                // a background thread and Android views must only be changed on the UI thread.
                Android.App.Application.SynchronizationContext.Post(new SendOrPostCallback(delegate(object _state)
                {
                    ((Android.Widget.ImageView)_view).SetImageBitmap(_bitmap);
                    _view.Visibility = Android.Views.ViewStates.Visible;
                }), null);
            }
        }
        private Activity _InterAct;

        public void SetActivity(Activity _Act)
        {
            _InterAct = _Act;
        }

        private Android.Views.View CreateView(ref Holder ViewHolder)
        {
            Android.Views.View newView = Android.Views.LayoutInflater.From(Android.App.Application.Context).Inflate(GameTubePortable.Droid.Resource.Layout.desgin_friendlistitem, null);
            ViewHolder = new Holder();

            ViewHolder.list_entry_title = newView.FindViewById<TextView>(Resource.Id.list_entry_title);
            ViewHolder.list_entry_gamertag = newView.FindViewById<TextView>(Resource.Id.list_entry_gamertag);
            ViewHolder.list_entry_thumbimg = newView.FindViewById<ImageView>(Resource.Id.list_entry_thumbimg);
            ViewHolder.list_entry_Advert = newView.FindViewById<LinearLayout>(Resource.Id.list_entry_Advert);
            // Storing the holder in Tag is what lets ClearHolder recover it when convertView is
            // passed back in.
            newView.Tag = ViewHolder;    

            return newView;
        }

        public void ClearList()
        {
            if (_ScreenViewlist != null)
            {
                lock (_MutexListView)
                {
                    _ScreenViewlist.Clear();
                }
            }
        }

        /// <summary>
        /// Resets a recycled row before reuse: it hides the thumbnail, empties the title and
        /// cancels any thumbnail load still running for the old entry.
        /// </summary>
        private Holder ClearHolder(Android.Views.View _View)
        {
            Holder _ViewHolder = (Holder)_View.Tag;

            _ViewHolder.list_entry_thumbimg.Visibility = ViewStates.Invisible;
            _ViewHolder.list_entry_title.SetText("", TextView.BufferType.Normal);

            if (_ViewHolder._ImageTask != null)
            {
                _ViewHolder._ImageTask.Cancel();
            }
            
            return _ViewHolder;
        }

        public override Android.Views.View GetView(int position, View convertView, ViewGroup parent)
        {
            // Any exception, such as a position outside the list, makes GetView return a blank
            // view instead of propagating.
            try
            {                
                Android.Views.View newView = convertView;
                Holder ViewHolder = null;

                FriendDataModel _ListEntry = null;
                lock (_MutexListView)
                {
                    _ListEntry = _ScreenViewlist[position];
                }

                if (newView == null)
                {
                    newView = CreateView(ref ViewHolder);
                }
                else {
                    // A non-null convertView was made by CreateView, so its Tag always holds a
                    // Holder.
                    ViewHolder = ClearHolder(newView);
                }

                //check if view is null, this is protection against the android sometimes returning null.
                if (newView == null || ViewHolder == null)
                {
                    // Blank placeholder view for the case where no row or holder could be
                    // obtained.
                    return new Android.Views.View(Android.App.Application.Context);
                }
                if (_ListEntry == null) 
                {
                    return newView;
                }
                
                // Entries whose ID is the literal "Advert" are drawn as banner rows rather than
                // friend rows.
                if (_ListEntry.ID == "Advert")
                {
                    ViewHolder.list_entry_thumbimg.Visibility = ViewStates.Gone;
                    ViewHolder.list_entry_title.Visibility = ViewStates.Gone;
                    
                    ViewHolder.list_entry_gamertag.SetText("", TextView.BufferType.Normal);

                    // On first use, adv_id is 0 and the container Id is a resource id, so the
                    // banner is built and added. On later reuse, the ids match and the existing
                    // banner stays in place.
                    if (ViewHolder.adv_id != ViewHolder.list_entry_Advert.Id)
                    {
                        ViewHolder.adv_id = ViewHolder.list_entry_Advert.Id;
                        ViewHolder.list_entry_Advert.SetHorizontalGravity(GravityFlags.CenterHorizontal);
                        
                        this.InitializeAdvertisement();
                        
                        Advertisement.BannerBuild(_AdviewItem);

                        ViewHolder.list_entry_Advert.AddView(this._AdviewItem);
                    }
                    
                    ViewHolder.list_entry_Advert.Visibility = Android.Views.ViewStates.Visible;
                    ViewHolder.list_entry_gamertag.Visibility = Android.Views.ViewStates.Visible;
                }
                else
                {
                    if (_ListEntry != null)
                    {
                        // Hides any banner container left over from an advert row that was
                        // recycled into this friend row.
                        ViewHolder.list_entry_Advert.Visibility = Android.Views.ViewStates.Gone;
                        ViewHolder.list_entry_title.Visibility = Android.Views.ViewStates.Visible;

                        lock (_MutexListView)
                        {
                            if (_ScreenViewlist.Count > 0)
                            {
                                // Re-reads by position under the lock, so the text comes from the
                                // list's current contents rather than the _ListEntry captured
                                // earlier.
                                ViewHolder.list_entry_title.SetText(_ScreenViewlist[position].Primaryinfo, TextView.BufferType.Normal);
                                ViewHolder.list_entry_gamertag.SetText(_ScreenViewlist[position].Gamertag, TextView.BufferType.Normal);
                            }
                        }

                        ViewHolder.list_entry_gamertag.Visibility = Android.Views.ViewStates.Visible;

                        lock (_MutexListView)
                        {
                            if (_ScreenViewlist.Count == 0)
                            {
                                return newView;
                            }
                        }

                        string imgaddress;
                        lock (_MutexListView)
                        {
                            // Asks for a larger thumbnail by rewriting the size query, so
                            // "...&h=40&w=40" becomes "...&h=100&w=100". Addresses without that
                            // exact text pass through unchanged.
                            imgaddress = _ScreenViewlist[position].ThumbnailImg.Replace("h=40&w=40", "h=100&w=100");
                        }

                        ImageMaker task = new ImageMaker(imgaddress, ViewHolder.list_entry_thumbimg, null);
                        // A fresh token source is stored on the holder before loading starts, so a
                        // later ClearHolder on this row cancels this load and not an older one.
                        CancellationTokenSource _TokenSource = new CancellationTokenSource();
                        ViewHolder._ImageTask = _TokenSource;
                        task.Initialize(_TokenSource, true, true, 0, 0);
                    }
                }
                return newView;
            }
            catch
            {
                return new Android.Views.View(Android.App.Application.Context);
            }
        }                

        /// <summary>
        /// The lock object is static, so every adapter instance shares it and list access is
        /// serialized across all of them.
        /// </summary>
        private static Mutex _MutexListView = new Mutex();
        public FilterType _CurrentType = FilterType.GAMERTAG;
        /// <summary>
        /// Reports 0 for a null list, so the list view shows nothing before Initialize.
        /// </summary>
        public override int Count
        {
            get
            {
                if (_ScreenViewlist == null) return 0;

                int _PullCount = 0;

                lock (_MutexListView)
                {
                    _PullCount = _ScreenViewlist.Count;
                }

                return _PullCount;
            }
        }

        //list of items that populate the listview
        List<FriendDataModel> _ScreenViewlist = null;

        //complex ad lazy widget initialization and holder
        Android.Gms.Ads.NativeExpressAdView _AdviewItem = null;

    }

    class BaseFriendViewAdapterViewHolder : Java.Lang.Object
    {
    }
}
