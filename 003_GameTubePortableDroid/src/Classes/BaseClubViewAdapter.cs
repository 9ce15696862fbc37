/*
 * Binds a list of ClubDataModel entries to Android list rows. A row whose ID is "Advert" shows one
 * shared banner ad instead of club content. Initialize copies the caller's list under a static
 * lock, and Count and GetView read it; ClearHolder resets recycled rows before they are bound
 * again. Each content row starts two asynchronous ImageMaker loads, one for the thumbnail and one
 * for the author picture, and keeps their CancellationTokenSources in the row's Holder so the next
 * rebind can cancel them. The banner is created on the first advert row and moved between row
 * containers as rows recycle, so SetActivity must be called before then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;

using GameTubePortable.Models;
using GameTubePortable.ViewModels;

using Android.Gms.Ads;

using Debug = System.Diagnostics.Debug;

namespace GameTubePortable.Droid.Classes
{
    public class BaseClubViewAdapter : BaseAdapter<ClubDataModel>
    {
        #region Local Members

        /// <summary>
        /// Static, so every adapter instance shares it; the lock statement uses it as the monitor
        /// guarding _ClubViewlist while it is cleared and refilled.
        /// </summary>
        private static readonly Mutex _MutexListView = new Mutex();

        private Activity _InterAct = null;

        /// <summary>
        /// Read once at construction; InitializeAdvertisement builds no banner while this is null.
        /// </summary>
        private SettingViewModel _SettingViewModel = SettingViewModel.Instance;

        private List<ClubDataModel> _ClubViewlist = null;

        /// <summary>
        /// One banner reused by every advert row. An Android View can have only one parent, so
        /// GetView detaches it from _PreAdvertOwner before adding it to another container.
        /// </summary>
        private NativeExpressAdView _AdviewItem1 = null;

        /// <summary>
        /// The advert container that currently holds _AdviewItem1, or null before the first advert
        /// row is drawn.
        /// </summary>
        private LinearLayout _PreAdvertOwner = null;

        /// <summary>
        /// Static, and replaced with a new 320x250 size each time InitializeAdvertisement runs.
        /// </summary>
        private static AdSize _AdSize = null;
        #endregion

        #region Local Class

        /// <summary>
        /// Row cache stored in the inflated view's Tag, so a recycled row skips FindViewById; it
        /// also carries the cancellation sources of the row's pending image loads.
        /// </summary>
        class Holder : Java.Lang.Object
        {
            public CancellationTokenSource _ImageTask = null;
            public CancellationTokenSource _AuthorImageTask = null;

            public TextView list_entry_title = null;
            public TextView list_like_number = null;
            public TextView list_text_description = null;
            public LinearLayout list_entry_Advert = null;
            public LinearLayout list_entry_Advert_Layout = null;

            public ImageView list_entry_thumbimg = null;
            public ImageView list_Author_Image = null;
            public ImageView list_button_ShareButton = null;
            public ImageView list_image_play = null;
        }

        #endregion

        #region Class Initialize & Finalize

        public BaseClubViewAdapter()
        {
        }

        #endregion

        #region Override Methods
        public void NotifyFilterTypeChanged(FilterType _FilterType)
        {
        }
        /// <summary>
        /// Empties the list in place and keeps the same List instance; does nothing if Initialize
        /// has never run.
        /// </summary>
        public void ClearList()
        {
            if(_ClubViewlist != null)
            {
                lock(_MutexListView)
                {
                    _ClubViewlist.Clear();
                }
            }
        }
        /// <summary>
        /// Replaces the contents with the given entries, which are referenced, not cloned.
        /// ClearList takes the same lock again inside this one; Monitor locks are reentrant, so
        /// this does not block. A null argument throws from AddRange after the old contents are
        /// already cleared.
        /// </summary>
        public void Initialize(List<ClubDataModel> _ClubDataList)
        {
            if(_ClubViewlist == null)
            {
                _ClubViewlist = new List<ClubDataModel>();
            }
            lock (_MutexListView)
            {
                ClearList();
                _ClubViewlist.AddRange(_ClubDataList);
            }
        }
        /// <summary>
        /// Builds the shared banner only when an activity was supplied through SetActivity;
        /// otherwise _AdviewItem1 stays null.
        /// </summary>
        private void InitializeAdvertisement()
        {
            if (_SettingViewModel == null) return;

            _AdSize = new AdSize(320, 250);

            if (_InterAct != null)
            {
                _AdviewItem1 = Advertisement.ConstructStandardBanner(_InterAct, _AdSize, "<ADMOB_AD_UNIT_ID>");
            }
        }
        /// <summary>
        /// Returns null instead of throwing when the list is missing or position is at or past the
        /// end; a negative position still reaches the List indexer, which throws.
        /// </summary>
        public override ClubDataModel this[int position] 
        { 
            get 
            {
                if (_ClubViewlist == null) return null;
                else if (position >= _ClubViewlist.Count) return null;
                else if (position > _ClubViewlist.Count) return null;
                return _ClubViewlist[position];
            } 
        }
        /// <summary>
        /// Returns the position itself boxed as a Java object, not the model; use the indexer to
        /// get the ClubDataModel.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public void SetActivity(Activity _Act)
        {
            _InterAct = _Act;
        }
        /// <summary>
        /// Inflates the row layout without a parent and fills a new Holder through the ref
        /// parameter, so the caller gets both the view and its cache. The holder is set as the
        /// view's Tag, which ClearHolder reads when the view comes back for reuse.
        /// </summary>
        private View CreateView(ref Holder ViewHolder)
        {
            View _NewView = LayoutInflater.From(Application.Context).Inflate(Resource.Layout.list_item_gameclub_1, null);

            ViewHolder = new Holder();
            ViewHolder.list_entry_title = _NewView.FindViewById<TextView>(Resource.Id.list_entry_title);
            ViewHolder.list_text_description = _NewView.FindViewById<TextView>(Resource.Id.list_text_description);
            ViewHolder.list_like_number = _NewView.FindViewById<TextView>(Resource.Id.list_like_number);
            ViewHolder.list_entry_thumbimg = _NewView.FindViewById<ImageView>(Resource.Id.list_entry_thumbimg);
            ViewHolder.list_Author_Image = _NewView.FindViewById<ImageView>(Resource.Id.list_Author_Image);
            ViewHolder.list_entry_Advert = _NewView.FindViewById<LinearLayout>(Resource.Id.list_entry_Advert);
            ViewHolder.list_entry_Advert_Layout = _NewView.FindViewById<LinearLayout>(Resource.Id.list_entry_Advert_Layout);
            ViewHolder.list_button_ShareButton = _NewView.FindViewById<ImageView>(Resource.Id.list_button_ShareButton);

            _NewView.Tag = ViewHolder;

            return _NewView;
        }
        /// <summary>
        /// Prepares a recycled row for rebinding. Images are hidden, texts blanked and the like
        /// count reset to "0". Image loads still running for the previous item are cancelled so
        /// they do not finish into this row.
        /// </summary>
        private Holder ClearHolder(View _View)
        {
            Holder _ViewHolder = (Holder)_View.Tag;
            if (_ViewHolder == null)
            {
                CreateView(ref _ViewHolder);
                return _ViewHolder;
            }
            else
            {
                _ViewHolder.list_entry_thumbimg.Visibility = ViewStates.Invisible;
                _ViewHolder.list_Author_Image.Visibility = ViewStates.Invisible;
                _ViewHolder.list_entry_title.SetText("", TextView.BufferType.Normal);
                _ViewHolder.list_text_description.SetText("", TextView.BufferType.Normal);
                _ViewHolder.list_like_number.SetText("0", TextView.BufferType.Normal);
                if (_ViewHolder._ImageTask != null)
                {
                    _ViewHolder._ImageTask.Cancel();
                }
                if (_ViewHolder._AuthorImageTask != null)
                {
                    _ViewHolder._AuthorImageTask.Cancel();
                }
                return _ViewHolder;
            }
        }
        /// <summary>
        /// Binds one row. The whole body is guarded, so any exception, such as a position beyond
        /// the list, yields an empty View instead of a crash.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            try
            {
                View _View = convertView;
                ClubDataModel _ClubData = _ClubViewlist[position];
                Holder ViewHolder = null;
                if (_View == null)
                {
                    _View = CreateView(ref ViewHolder);
                }
                else
                {
                    ViewHolder = ClearHolder(_View);
                }
                // Advert rows hide every content widget except the title and host the shared
                // banner in list_entry_Advert.
                if (_ClubData.ID == "Advert")
                {
                    // If the banner sits in another row's container, that container is emptied so
                    // the banner can be given this row as its new parent.
                    if (_PreAdvertOwner != null)
                    {
                        if (_PreAdvertOwner != ViewHolder.list_entry_Advert)
                        {
                            _PreAdvertOwner.RemoveAllViews();
                        }
                    }
                    ViewHolder.list_entry_thumbimg.Visibility = ViewStates.Gone;
                    ViewHolder.list_Author_Image.Visibility = ViewStates.Gone;
                    ViewHolder.list_like_number.Visibility = ViewStates.Gone;
                    ViewHolder.list_text_description.Visibility = ViewStates.Gone;
                    ViewHolder.list_button_ShareButton.Visibility = ViewStates.Gone;
                    ViewHolder.list_entry_title.Visibility = ViewStates.Visible;

                    // Adds the banner only when this container does not already hold it, so
                    // rebinding the same advert row leaves it in place. Example: the advert is
                    // drawn in row view V1, then after scrolling V2 receives the advert position;
                    // V1's container is emptied above, and the banner is built and added to V2.
                    if (_PreAdvertOwner == null || _PreAdvertOwner != ViewHolder.list_entry_Advert)
                    {
                        ViewHolder.list_entry_Advert.SetHorizontalGravity(GravityFlags.CenterHorizontal);
                        if (_AdviewItem1 == null)
                        {
                            InitializeAdvertisement();
                        }
                        Advertisement.BannerBuild(_AdviewItem1);
                        ViewHolder.list_entry_Advert.AddView(_AdviewItem1);
                    }
                    // Recorded after the add, so the next advert bind can tell whether the banner
                    // has to move.
                    _PreAdvertOwner = ViewHolder.list_entry_Advert;
                    ViewHolder.list_entry_Advert_Layout.Visibility = ViewStates.Visible;
                    ViewHolder.list_entry_Advert.Visibility = ViewStates.Visible;
                }
                else
                {
                    if (_ClubData != null)
                    {
                        // A recycled view may have been an advert row, so content rows hide the
                        // advert containers and restore the widgets that the advert branch set to
                        // Gone.
                        ViewHolder.list_entry_Advert.Visibility = ViewStates.Gone;
                        ViewHolder.list_entry_Advert_Layout.Visibility = ViewStates.Gone;

                        ViewHolder.list_button_ShareButton.Visibility = ViewStates.Visible;
                        ViewHolder.list_entry_title.Visibility = ViewStates.Visible;
                        ViewHolder.list_like_number.Visibility = ViewStates.Visible;
                        ViewHolder.list_text_description.Visibility = ViewStates.Visible;

                        ViewHolder.list_entry_title.SetText(_ClubViewlist[position].GameTitle, TextView.BufferType.Normal);
                        ViewHolder.list_text_description.SetText(_ClubViewlist[position].description, TextView.BufferType.Normal);
                        ViewHolder.list_like_number.SetText(_ClubViewlist[position].Like, TextView.BufferType.Normal);

                        // Each image load gets its own new token source, stored in the holder;
                        // ClearHolder cancels it when this view is reused for another item.
                        ImageMaker _ImageMaker = new ImageMaker(_ClubViewlist[position].ThumbnailImg, ViewHolder.list_entry_thumbimg);
                        CancellationTokenSource _CancelSource = new CancellationTokenSource();
                        ViewHolder._ImageTask = _CancelSource;
                        _ImageMaker.Initialize(_CancelSource, false, true);

                        ImageMaker _ImageMaker_Author = new ImageMaker(_ClubViewlist[position].authorImage, ViewHolder.list_Author_Image);
                        CancellationTokenSource _CancelSource_Author = new CancellationTokenSource();
                        ViewHolder._AuthorImageTask = _CancelSource_Author;
                        _ImageMaker_Author.Initialize(_CancelSource_Author, true, true);
                    }
                }

                return _View;
            }
            catch (Exception)
            {
                return new View(Application.Context);
            }
        }
        /// <summary>
        /// Zero until Initialize has run.
        /// </summary>
        public override int Count
        {
            get
            {
                if (_ClubViewlist == null) return 0;
                return _ClubViewlist.Count;
            }
        }
        #endregion
    }
}
