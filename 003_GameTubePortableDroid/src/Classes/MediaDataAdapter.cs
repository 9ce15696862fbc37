/*
 * Supplies the rows of an Android list of media entries. Each MediaDataModel becomes a recycled
 * row view, and taps on a row's buttons are passed on to subscribers as events. Callers load data
 * with Initialize and may change the media type; the list widget then asks for Count, the indexer
 * and GetView. GetView either refreshes a recycled row in place, when its Holder already shows the
 * same ID, or rebinds it fully through HandleGameItem. The IDs "Tips" and "Advert" select a notice
 * row or a banner ad row instead of a media row. Row widgets are looked up once in CreateView and
 * cached in a Holder stored on the view's Tag, and a shared lock object guards the item list.
 */
namespace GameTubePortable.Droid.Classes
{
    using Android.App;
    using Android.Content;
    using Android.Gms.Ads;
    using Android.Graphics;
    using Android.Views;
    using Android.Widget;
    using FFImageLoading;
    using GameTubePortable.Models;
    using GameTubePortable.ViewModels;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using utilityDvrHub;

    /// <summary>
    /// Extends the typed BaseAdapter, so the list widget reads rows through Count, GetView and the
    /// MediaDataModel indexer below.
    /// </summary>
    public class MediaDataAdapter : BaseAdapter<MediaDataModel>
    {
        #region Private Static Members
        /// <summary>
        /// These are static, so every adapter instance shares them. They are used only as lock
        /// targets, so they act as plain monitors and are never waited on as OS mutexes. This one
        /// guards every read and write of _ScreenViewlist that is made under a lock.
        /// </summary>
        private static readonly Mutex _MutexListView = new Mutex();
        /// <summary>
        /// Serializes share taps so that only one Delegate_Click_Share raise runs at a time.
        /// </summary>
        private static readonly Mutex _MutexShare = new Mutex();
        /// <summary>
        /// Serializes download taps, covering both the icon swap and the raise of
        /// Delegate_Click_Download.
        /// </summary>
        private static readonly Mutex _MutexDownload = new Mutex();
        /// <summary>
        /// Reassigned to a new 320x250 size each time an ad row builds a banner in GetView.
        /// </summary>
        private static AdSize _AdSize = null;
        #endregion

        #region Public Events

        /// <summary>
        /// Download and share subscribers receive the item ID that GetView or HandleGameItem stored
        /// on the tapped button's Tag.
        /// </summary>
        public event Notify_Click_Download Delegate_Click_Download;
        public event Notify_Click_Share Delegate_Click_Share;
        /// <summary>
        /// Raised only after DismissClicked has removed the first list entry and turned off
        /// ShowTips.
        /// </summary>
        public event Notify_Click_Dismiss Delegate_Click_Dismiss;
        public event Notify_Click_QA Delegate_Click_QA;
        /// <summary>
        /// Raised instead of the dismiss path when the settings say the authorization prompt should
        /// be shown.
        /// </summary>
        public event Notify_Click_Login Delegate_Click_Login;
        #endregion

        #region Private Members
        /// <summary>
        /// Used as the context for building banner ads, so SetActivity must be called before any
        /// "Advert" row is bound.
        /// </summary>
        private Activity _InterAct;
        /// <summary>
        /// Points at the shared settings singleton. The tips row and DismissClicked both read
        /// ShowAuthorizePrompt from it.
        /// </summary>
        private SettingViewModel _SettingViewModel = SettingViewModel.Instance;
        /// <summary>
        /// Stays null until the first Initialize call. Count and IsViewListEmpty treat null as an
        /// empty list.
        /// </summary>
        private List<MediaDataModel> _ScreenViewlist = null;
        /// <summary>
        /// Holds the banner built most recently. Each new ad row overwrites it, and earlier banners
        /// stay attached to their own rows.
        /// </summary>
        private NativeExpressAdView _AdviewItem = null;
        /// <summary>
        /// Chooses which buttons and icons a media row shows. GAME matches none of the media-type
        /// branches, so GAME rows keep the defaults: title, share and download visible.
        /// </summary>
        private MEDIA_TYPE _MediaType = MEDIA_TYPE.GAME;
        /// <summary>
        /// Used only to check whether an item's file already exists locally, which decides the
        /// download icon.
        /// </summary>
        private DvrHubDownload gDownload = new DvrHubDownload();
        #endregion
        public MediaDataAdapter(MEDIA_TYPE MediaType)
        {
            _MediaType = MediaType;
        }

        /// <summary>
        /// Only stores the new type. Rows pick up the new layout the next time the list calls
        /// GetView for them.
        /// </summary>
        public void SwitchMediaType(MEDIA_TYPE _InPutMediaType)
        {
            _MediaType = _InPutMediaType;
        }

        /// <summary>
        /// Empties the list but keeps the same instance, so a later Initialize can refill it.
        /// </summary>
        public void ClearList()
        {
            lock (_MutexListView)
            {
                if (_ScreenViewlist != null)
                {
                    if (_ScreenViewlist.Count > 0)
                    {
                        _ScreenViewlist.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Reads the list without taking the lock; a null list counts as empty.
        /// </summary>
        public bool IsViewListEmpty()
        {
            if (_ScreenViewlist == null)
            {
                return true;
            }

            return _ScreenViewlist.Count == 0;
        }

        /// <summary>
        /// Creates the backing list on first use and then replaces its contents with the caller's
        /// items. The items are copied into the adapter's own list, so adding to or removing from
        /// the caller's list later has no effect here. A null argument leaves the list empty.
        /// </summary>
        public void Initialize(List<MediaDataModel> _MediaDataList)
        {
            if (_ScreenViewlist == null)
            {
                _ScreenViewlist = new List<MediaDataModel>();
            }

            lock (_MutexListView)
            {
                // ClearList locks the same object again. C# lock is reentrant on the same thread,
                // so this nested lock does not block.
                ClearList();
                if (_MediaDataList != null)
                {
                    _ScreenViewlist.AddRange(_MediaDataList);
                }
            }
        }

        /// <summary>
        /// Returns null when the list is missing or the position is at or beyond the count. For
        /// example, with 3 items position 3 gives null and position 2 gives the third item. The
        /// count and the item are read under two separate locks.
        /// </summary>
        public override MediaDataModel this[int position]
        {
            get
            {
                int ListCount = 0;
                lock (_MutexListView)
                {
                    ListCount = _ScreenViewlist == null ? 0 : _ScreenViewlist.Count;
                }

                if (_ScreenViewlist == null)
                    return null;
                if (position >= ListCount)
                    return null;
                if (position > ListCount)
                    return null;

                MediaDataModel item = null;
                lock (_MutexListView)
                {
                    item = _ScreenViewlist[position];
                }

                return item;
            }
        }

        /// <summary>
        /// Returns the position itself, wrapped as a Java object, rather than the model. Callers
        /// that need the model use the indexer instead.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        /// <summary>
        /// The row ID equals the position, so an ID identifies a place in the list rather than a
        /// particular item once the list changes.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public void SetActivity(Activity _Act)
        {
            _InterAct = _Act;
        }

        /// <summary>
        /// Inflates a list_game_item row with no parent, finds its widgets and returns the new
        /// Holder through the ref argument. Click handlers are attached only here, once per
        /// inflated view, so recycled rows never get the same handler twice. The Holder is stored
        /// in the view's Tag, which lets GetView recover it when the row comes back as convertView.
        /// </summary>
        private View CreateView(ref Holder ViewHolder)
        {
            View newView = LayoutInflater.From(Application.Context).Inflate(Resource.Layout.list_game_item, null);
            ViewHolder = new Holder();

            // A Holder was just created, so only a failed inflate takes this exit. In that case
            // the Holder is returned with its widgets unset and is not attached to any view.
            if (newView == null || ViewHolder == null)
            {
                return newView;
            }

            ViewHolder.list_entry_title = newView.FindViewById<TextView>(Resource.Id.list_entry_title);
            ViewHolder.list_entry_thumbimg = newView.FindViewById<ImageView>(Resource.Id.list_entry_thumbimg);
            ViewHolder.list_entry_Advert = newView.FindViewById<LinearLayout>(Resource.Id.list_entry_Advert);
            ViewHolder.list_entry_Advert_Layout = newView.FindViewById<LinearLayout>(Resource.Id.list_entry_Advert_Layout);
            ViewHolder.list_button_ShareButton = newView.FindViewById<ImageButton>(Resource.Id.list_button_ShareButton);
            ViewHolder.list_button_DownloadButton = newView.FindViewById<ImageButton>(Resource.Id.list_button_DownloadButton);
            ViewHolder.list_DownloadButtonBorder = newView.FindViewById<LinearLayout>(Resource.Id.list_DownloadButtonBorder);
            ViewHolder.list_ShareButtonBorder = newView.FindViewById<LinearLayout>(Resource.Id.list_ShareButtonBorder);
            ViewHolder.list_button_DismissButton = newView.FindViewById<Button>(Resource.Id.list_button_DismissButton);
            ViewHolder.list_button_QAButton = newView.FindViewById<Button>(Resource.Id.list_button_QAButton);
            ViewHolder.list_image_play = newView.FindViewById<ImageView>(Resource.Id.list_image_play);
            ViewHolder.list_entry_header = newView.FindViewById<TextView>(Resource.Id.list_entry_header);
            ViewHolder.list_tips_content = newView.FindViewById<TextView>(Resource.Id.list_tips_content);
            ViewHolder.list_header_layout = newView.FindViewById<LinearLayout>(Resource.Id.list_header_layout);
            ViewHolder.list_header_id = newView.FindViewById<LinearLayout>(Resource.Id.list_header_id);
            ViewHolder.list_header_line = newView.FindViewById<LinearLayout>(Resource.Id.list_header_line);

            // All rows share these four handlers. The tapped button is told apart by the item ID
            // in its Tag, not by which row it belongs to.
            ViewHolder.list_button_ShareButton.Click += ShareClicked;
            ViewHolder.list_button_DownloadButton.Click += DownloadClicked;
            ViewHolder.list_button_DismissButton.Click += DismissClicked;
            ViewHolder.list_button_QAButton.Click += QAClicked;

            ViewHolder.list_entry_Tips = newView.FindViewById<LinearLayout>(Resource.Id.list_entry_Tips);
            ViewHolder.list_entry_Tips_Layout = newView.FindViewById<LinearLayout>(Resource.Id.list_entry_Tips_Layout);

            // No code in this adapter makes this section visible again.
            ViewHolder.list_header_id.Visibility = ViewStates.Gone;

            newView.Tag = ViewHolder;

            return newView;
        }

        /// <summary>
        /// Passes no item ID; the subscriber gets only the notification.
        /// </summary>
        private void QAClicked(object sender, EventArgs e)
        {
            Delegate_Click_QA?.Invoke();
        }

        /// <summary>
        /// When the authorization prompt applies, the button shows the QA-button label (set in
        /// GetView), and tapping it asks for login. Otherwise the tips are switched off in settings
        /// and the first list entry is removed, on the expectation that the "Tips" item is at
        /// position 0. Dismiss is raised only after the entry has been removed. The adapter sends
        /// no data-changed notice here.
        /// </summary>
        private void DismissClicked(object sender, EventArgs e)
        {
            if (_SettingViewModel.ShowAuthorizePrompt() == true)
            {
                Delegate_Click_Login?.Invoke();
            }
            else
            {
                _SettingViewModel.ShowTips = false;
                if (_ScreenViewlist.Count > 0)
                {
                    _ScreenViewlist.RemoveAt(0);
                }
                Delegate_Click_Dismiss?.Invoke();
            }
        }

        /// <summary>
        /// Swaps the icon to the downloaded drawable through
        /// Application.SynchronizationContext.Send, which waits until the UI thread has applied the
        /// change. After that it raises the event with the item ID from the button's Tag. The type
        /// check guards the casts.
        /// </summary>
        private void DownloadClicked(object sender, EventArgs e)
        {
            lock (_MutexDownload)
            {
                if (sender is ImageButton)
                {
                    Application.SynchronizationContext.Send(_ =>
                    {
                        ((ImageButton)sender).SetImageResource(Resource.Drawable.button_Clip_Downloaded);
                    }, null);
                    Delegate_Click_Download?.Invoke(((ImageButton)sender).Tag.ToString());
                }
            }
        }

        /// <summary>
        /// Returns the Holder of a view and resets it: title cleared, thumbnail and tips hidden,
        /// pending thumbnail load cancelled. When the view is null, has no Tag, or carries a Tag of
        /// another type, CreateView builds a fresh row. Only that new row's Holder is returned; the
        /// freshly inflated view itself is dropped.
        /// </summary>
        private Holder ClearHolder(View _View)
        {
            Holder _Holder = null;
            if (_View == null)
            {
                CreateView(ref _Holder);
                return _Holder;
            }

            if (_View.Tag == null)
            {
                CreateView(ref _Holder);
                return _Holder;
            }

            if (_View.Tag.GetType() != typeof(Holder))
            {
                CreateView(ref _Holder);
                return _Holder;
            }

            _Holder = (Holder)_View.Tag;

            if (_Holder == null)
            {
                CreateView(ref _Holder);
                return _Holder;
            }

            _Holder.list_entry_thumbimg.Visibility = ViewStates.Invisible;
            _Holder.list_entry_title.SetText("", TextView.BufferType.Normal);
            _Holder.list_entry_Tips.Visibility = ViewStates.Gone;
            _Holder.list_entry_Tips_Layout.Visibility = ViewStates.Gone;
            _Holder.list_entry_thumbimg.SetBackgroundResource(0);
            if (_Holder._ImageTask != null)
            {
                _Holder._ImageTask.Cancel();
            }
            return _Holder;
        }

        /// <summary>
        /// Builds or refreshes one row, either by reusing a recycled row through a fast path or by
        /// falling through to a full bind. Any exception in either path, such as a position beyond
        /// the list or a Tag that is not a Holder, is caught and turned into an empty View, so the
        /// list still draws.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            try
            {
                View v = convertView;
                Holder ViewHolder = null;
                MediaDataModel item = null;
                lock (_MutexListView)
                {
                    if (_ScreenViewlist != null && _ScreenViewlist.Count > 0)
                    {
                        // Any position past the end makes the list indexer throw, and the catch at
                        // the end of this method handles it.
                        item = _ScreenViewlist[position];
                    }
                }

                // A new row always gets a new Holder and then goes through the full bind below.
                if (v == null)
                {
                    v = CreateView(ref ViewHolder);
                }
                else
                {
                    if (_ScreenViewlist != null && _ScreenViewlist.Count > 0)
                    {
                        // The recycled row was last bound to this same item ID, so its Holder is
                        // reused in place. Visibility and text are set again, because _MediaType
                        // may have changed since the last bind.
                        if (((Holder)v.Tag).list_Title_ID == _ScreenViewlist[position].ID)
                        {
                            // Media rows: this block repeats the work of HandleGameItem. For
                            // GAMEPICTURE and BEATATN it differs in one way: the title is made
                            // Invisible here, which keeps its space, but Gone in HandleGameItem,
                            // which collapses it.
                            if (_ScreenViewlist[position].ID != "Tips" && _ScreenViewlist[position].ID != "Advert")
                            {
                                ((Holder)v.Tag).list_entry_Advert.Visibility = ViewStates.Gone;
                                ((Holder)v.Tag).list_entry_Advert_Layout.Visibility = ViewStates.Gone;
                                ((Holder)v.Tag).list_entry_Tips.Visibility = ViewStates.Gone;
                                ((Holder)v.Tag).list_entry_Tips_Layout.Visibility = ViewStates.Gone;

                                ((Holder)v.Tag).list_entry_thumbimg.Visibility = ViewStates.Visible;
                                ((Holder)v.Tag).list_entry_title.Visibility = ViewStates.Visible;

                                ((Holder)v.Tag).list_button_ShareButton.Visibility = ViewStates.Visible;
                                ((Holder)v.Tag).list_DownloadButtonBorder.Visibility = ViewStates.Visible;
                                ((Holder)v.Tag).list_ShareButtonBorder.Visibility = ViewStates.Visible;
                                ((Holder)v.Tag).list_button_DownloadButton.Visibility = ViewStates.Visible;

                                if (_MediaType == MEDIA_TYPE.VIDEO)
                                {
                                    ((Holder)v.Tag).list_image_play.Visibility = ViewStates.Visible;
                                }
                                else if (_MediaType == MEDIA_TYPE.GAMECLIP)
                                {
                                    ((Holder)v.Tag).list_image_play.Visibility = ViewStates.Visible;
                                    ((Holder)v.Tag).list_DownloadButtonBorder.Visibility = ViewStates.Gone;
                                    ((Holder)v.Tag).list_ShareButtonBorder.Visibility = ViewStates.Visible;
                                    ((Holder)v.Tag).list_button_ShareButton.Visibility = ViewStates.Visible;
                                    ((Holder)v.Tag).list_button_DownloadButton.Visibility = ViewStates.Gone;
                                    ((Holder)v.Tag).list_entry_title.Visibility = ViewStates.Visible;
                                }
                                else if (_MediaType == MEDIA_TYPE.GAMEPICTURE || _MediaType == MEDIA_TYPE.BEATATN)
                                {
                                    ((Holder)v.Tag).list_image_play.Visibility = ViewStates.Visible;
                                    ((Holder)v.Tag).list_DownloadButtonBorder.Visibility = ViewStates.Gone;
                                    ((Holder)v.Tag).list_ShareButtonBorder.Visibility = ViewStates.Visible;
                                    ((Holder)v.Tag).list_button_ShareButton.Visibility = ViewStates.Visible;
                                    ((Holder)v.Tag).list_button_DownloadButton.Visibility = ViewStates.Gone;
                                    ((Holder)v.Tag).list_entry_title.Visibility = ViewStates.Invisible;
                                }
                                else if (_MediaType == MEDIA_TYPE.PICTURE)
                                {
                                    ((Holder)v.Tag).list_DownloadButtonBorder.Visibility = ViewStates.Gone;
                                    ((Holder)v.Tag).list_ShareButtonBorder.Visibility = ViewStates.Visible;
                                    ((Holder)v.Tag).list_button_ShareButton.Visibility = ViewStates.Visible;
                                    ((Holder)v.Tag).list_button_DownloadButton.Visibility = ViewStates.Gone;
                                    ((Holder)v.Tag).list_entry_title.Visibility = ViewStates.Visible;
                                }
                                else if (_MediaType == MEDIA_TYPE.HIGHLIGHT || _MediaType == MEDIA_TYPE.SESSION)
                                {
                                    ((Holder)v.Tag).list_DownloadButtonBorder.Visibility = ViewStates.Gone;
                                    ((Holder)v.Tag).list_ShareButtonBorder.Visibility = ViewStates.Visible;
                                    ((Holder)v.Tag).list_button_ShareButton.Visibility = ViewStates.Visible;
                                    ((Holder)v.Tag).list_button_DownloadButton.Visibility = ViewStates.Gone;
                                    ((Holder)v.Tag).list_entry_title.Visibility = ViewStates.Gone;
                                }

                                // Text, tags and header state are read from the list under the
                                // lock. The buttons' Tags receive the item ID that the click
                                // handlers pass on.
                                lock (_MutexListView)
                                {
                                    ((Holder)v.Tag).list_entry_title.SetText(_ScreenViewlist[position].TitleSort, TextView.BufferType.Normal);
                                    ((Holder)v.Tag).list_button_ShareButton.Tag = _ScreenViewlist[position].ID;
                                    ((Holder)v.Tag).list_button_DownloadButton.Tag = _ScreenViewlist[position].ID;
                                    HandleDownloadIconStatus(((Holder)v.Tag).list_button_DownloadButton, ((Holder)v.Tag).list_button_DownloadButton.Tag.ToString(), _ScreenViewlist[position].TitleSort, _MediaType);

                                    // These four types show the item's Title in the header; every
                                    // other type shows its TAG as text.
                                    if (_MediaType == MEDIA_TYPE.HIGHLIGHT || _MediaType == MEDIA_TYPE.GAMEPICTURE || _MediaType == MEDIA_TYPE.SESSION || _MediaType == MEDIA_TYPE.BEATATN)
                                    {
                                        ((Holder)v.Tag).list_entry_header.SetText(_ScreenViewlist[position].Title, TextView.BufferType.Normal);
                                    }
                                    else
                                    {
                                        ((Holder)v.Tag).list_entry_header.SetText((_ScreenViewlist[position].TAG).ToString(), TextView.BufferType.Normal);
                                    }

                                    ((Holder)v.Tag).list_Title_ID = _ScreenViewlist[position].ID;
                                    // SHOW_HEADER controls the header layout, the divider line and
                                    // the header text together.
                                    if (_ScreenViewlist[position].SHOW_HEADER == false)
                                    {
                                        ((Holder)v.Tag).list_header_layout.Visibility = ViewStates.Gone;
                                        ((Holder)v.Tag).list_header_line.Visibility = ViewStates.Gone;
                                        ((Holder)v.Tag).list_entry_header.Visibility = ViewStates.Gone;
                                    }
                                    else
                                    {
                                        ((Holder)v.Tag).list_header_layout.Visibility = ViewStates.Visible;
                                        ((Holder)v.Tag).list_header_line.Visibility = ViewStates.Visible;
                                        ((Holder)v.Tag).list_entry_header.Visibility = ViewStates.Visible;
                                    }
                                }
                                // The thumbnail is reloaded only when the Holder last requested a
                                // different image. Any earlier load is cancelled first, so a late
                                // result cannot land in this row.
                                if ((((Holder)v.Tag).image_id).ToString() != _ScreenViewlist[position].ID)
                                {
                                    ((Holder)v.Tag).image_id = _ScreenViewlist[position].ID;
                                    ImageMaker _ImageMaker = null;
                                    lock (_MutexListView)
                                    {
                                        _ImageMaker = new ImageMaker(_ScreenViewlist[position].ThumbnailImg, ((Holder)v.Tag).list_entry_thumbimg, null);
                                    }
                                    var _Source = new CancellationTokenSource();
                                    ((Holder)v.Tag)._ImageTask?.Cancel();
                                    ((Holder)v.Tag)._ImageTask = _Source;
                                    // The requested thumbnail size is 120 by 120. Keeping the
                                    // token source on the Holder lets a later rebind cancel this
                                    // load.
                                    _ImageMaker.Initialize(_Source, false, true, 120, 120);
                                }
                                return v;
                            }
                            else
                            {
                                // The fast path for "Tips" and "Advert" rows only toggles which
                                // section is visible. It does not change any text or build a
                                // banner.
                                if (_ScreenViewlist[position].ID == "Tips")
                                {
                                    ((Holder)v.Tag).list_entry_Tips.Visibility = ViewStates.Visible;
                                    ((Holder)v.Tag).list_entry_Tips_Layout.Visibility = ViewStates.Visible;
                                    ((Holder)v.Tag).list_entry_Advert.Visibility = ViewStates.Gone;
                                    ((Holder)v.Tag).list_entry_Advert_Layout.Visibility = ViewStates.Gone;
                                }
                                else if (_ScreenViewlist[position].ID == "Advert")
                                {
                                    ((Holder)v.Tag).list_entry_Advert.Visibility = ViewStates.Visible;
                                    ((Holder)v.Tag).list_entry_Advert_Layout.Visibility = ViewStates.Visible;
                                    ((Holder)v.Tag).list_entry_Tips.Visibility = ViewStates.Gone;
                                    ((Holder)v.Tag).list_entry_Tips_Layout.Visibility = ViewStates.Gone;
                                }

                                return v;
                            }
                        }
                        else
                        {
                            // The recycled row showed a different item. Its Holder is kept, but
                            // the pending thumbnail is cancelled so the old image cannot appear in
                            // the new row.
                            ViewHolder = (Holder)v.Tag;
                            ViewHolder._ImageTask?.Cancel();
                        }
                    }
                    else
                    {
                        // The list is empty while the row is recycled, so a new row is inflated
                        // instead of reusing the old one.
                        v = CreateView(ref ViewHolder);
                    }
                }

                // A null Holder is possible here only on the recycled path, if the stored Tag was
                // null.
                if (v == null || ViewHolder == null)
                {
                    return new View(Application.Context);
                }

                // The item is null when the list was empty at read time; the blank row is returned
                // without any binding.
                if (item == null)
                {
                    return v;
                }

                // Ad row: the media widgets are hidden and only the header, with its localized
                // advert label, and the banner container are shown.
                if (item.ID == "Advert")
                {
                    ViewHolder.list_entry_Tips.Visibility = ViewStates.Gone;
                    ViewHolder.list_entry_Tips_Layout.Visibility = ViewStates.Gone;
                    ViewHolder.list_entry_title.Visibility = ViewStates.Gone;
                    ViewHolder.list_entry_thumbimg.Visibility = ViewStates.Gone;
                    ViewHolder.list_button_ShareButton.Visibility = ViewStates.Gone;
                    ViewHolder.list_DownloadButtonBorder.Visibility = ViewStates.Gone;
                    ViewHolder.list_ShareButtonBorder.Visibility = ViewStates.Gone;
                    ViewHolder.list_button_DownloadButton.Visibility = ViewStates.Gone;
                    ViewHolder.list_image_play.Visibility = ViewStates.Gone;
                    ViewHolder.list_entry_header.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT._Advert), TextView.BufferType.Normal);

                    // adv_id starts at 0. The first time a Holder becomes an ad row, a banner is
                    // built and added, and the container's view Id is recorded. Later binds of the
                    // same Holder then skip this block, so one row never gets two banners.
                    if (ViewHolder.adv_id != ViewHolder.list_entry_Advert.Id)
                    {
                        ViewHolder.adv_id = ViewHolder.list_entry_Advert.Id;
                        ViewHolder.list_entry_Advert.SetHorizontalGravity(GravityFlags.CenterHorizontal);
                        _AdSize = new AdSize(320, 250);
                        // Uses _InterAct as the context, so SetActivity must have been called
                        // before this point.
                        _AdviewItem = Advertisement.ConstructStandardBanner(_InterAct, _AdSize, "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
                        Advertisement.BannerBuild(_AdviewItem);
                        ViewHolder.list_entry_Advert.AddView(_AdviewItem);
                    }
                    ViewHolder.list_entry_Advert_Layout.Visibility = ViewStates.Visible;
                    ViewHolder.list_entry_Advert.Visibility = ViewStates.Visible;
                    ViewHolder.list_header_layout.Visibility = ViewStates.Visible;
                    ViewHolder.list_header_line.Visibility = ViewStates.Visible;
                    ViewHolder.list_entry_header.Visibility = ViewStates.Visible;
                }
                else if (item.ID == "Tips")
                {
                    // Notice row: only the title, header and tips section are used; the thumbnail,
                    // buttons and play icon are hidden.
                    ViewHolder.list_entry_Advert.Visibility = ViewStates.Gone;
                    ViewHolder.list_entry_Advert_Layout.Visibility = ViewStates.Gone;
                    ViewHolder.list_entry_thumbimg.Visibility = ViewStates.Gone;
                    ViewHolder.list_entry_title.Visibility = ViewStates.Visible;
                    ViewHolder.list_button_ShareButton.Visibility = ViewStates.Gone;
                    ViewHolder.list_DownloadButtonBorder.Visibility = ViewStates.Gone;
                    ViewHolder.list_ShareButtonBorder.Visibility = ViewStates.Gone;
                    ViewHolder.list_button_DownloadButton.Visibility = ViewStates.Gone;
                    ViewHolder.list_image_play.Visibility = ViewStates.Gone;

                    // When the authorization prompt applies, the tips section shows a login
                    // message. The dismiss button carries the QA-button text, and DismissClicked
                    // then raises Login. The QA button's label is blanked.
                    if (_SettingViewModel != null && _SettingViewModel.ShowAuthorizePrompt())
                    {
                        ViewHolder.list_entry_Tips.Visibility = ViewStates.Visible;
                        ViewHolder.list_entry_Tips_Layout.Visibility = ViewStates.Visible;
                        ViewHolder.list_button_DismissButton.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT._QA_Button), TextView.BufferType.Normal);
                        ViewHolder.list_button_QAButton.SetText("", TextView.BufferType.Normal);
                        ViewHolder.list_tips_content.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT._XBLLogin), TextView.BufferType.Normal);
                    }
                    else
                    {
                        // Otherwise the tips section is hidden, while the discard and Q&A labels
                        // and the hint text are still set on its widgets.
                        ViewHolder.list_entry_Tips.Visibility = ViewStates.Gone;
                        ViewHolder.list_entry_Tips_Layout.Visibility = ViewStates.Gone;
                        ViewHolder.list_button_DismissButton.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT._Discard), TextView.BufferType.Normal);
                        ViewHolder.list_button_QAButton.SetText("Q&A", TextView.BufferType.Normal);
                        ViewHolder.list_tips_content.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT._BtnHint), TextView.BufferType.Normal);
                    }
                    ViewHolder.list_entry_title.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT._Notice), TextView.BufferType.Normal);
                    ViewHolder.list_entry_header.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT._Notice), TextView.BufferType.Normal);
                }
                else
                {
                    // HandleGameItem indexes the list directly. A position beyond the list throws
                    // there, and the outer catch handles it.
                    HandleGameItem(ViewHolder, position);
                    lock (_MutexListView)
                    {
                        // An empty list at this point means there is no item to load a thumbnail
                        // for, so the row is returned as it is.
                        if (_ScreenViewlist.Count == 0)
                        {
                            return v;
                        }
                    }

                    // A new Holder has image_id "", so for an item "abc" the test fails to match
                    // and a load starts, and image_id becomes "abc". A recycled Holder had its
                    // previous load cancelled above.
                    if ((ViewHolder.image_id).ToString() != _ScreenViewlist[position].ID)
                    {
                        ViewHolder.image_id = _ScreenViewlist[position].ID;
                        ImageMaker _ImageMaker = null;
                        lock (_MutexListView)
                        {
                            _ImageMaker = new ImageMaker(_ScreenViewlist[position].ThumbnailImg, ViewHolder.list_entry_thumbimg, null);
                        }
                        var _Source = new CancellationTokenSource();
                        ViewHolder._ImageTask = _Source;
                        _ImageMaker.Initialize(_Source, false, true, 120, 120);
                    }
                }
                return v;
            }
            catch
            {
                // Returning a bare View keeps the list widget working after a bad row instead of
                // letting the exception reach it.
                return new View(Application.Context);
            }
        }

        /// <summary>
        /// Fully binds a media row. It first hides the tips and ad sections and shows title, share
        /// and download. The media type then trims these; for example, GAMECLIP shows the play icon
        /// and share but hides download. The play icon is only ever set visible here and never
        /// hidden. The method records the bound ID so that the next GetView for this row can use
        /// the fast path.
        /// </summary>
        private void HandleGameItem(Holder ViewHolder, int position)
        {
            ViewHolder.list_entry_Tips.Visibility = ViewStates.Gone;
            ViewHolder.list_entry_Tips_Layout.Visibility = ViewStates.Gone;
            ViewHolder.list_entry_Advert.Visibility = ViewStates.Gone;
            ViewHolder.list_entry_Advert_Layout.Visibility = ViewStates.Gone;

            ViewHolder.list_DownloadButtonBorder.Visibility = ViewStates.Visible;
            ViewHolder.list_ShareButtonBorder.Visibility = ViewStates.Visible;
            ViewHolder.list_button_ShareButton.Visibility = ViewStates.Visible;
            ViewHolder.list_button_DownloadButton.Visibility = ViewStates.Visible;
            ViewHolder.list_entry_title.Visibility = ViewStates.Visible;

            if (_MediaType == MEDIA_TYPE.VIDEO)
            {
                ViewHolder.list_image_play.Visibility = ViewStates.Visible;
            }
            else if (_MediaType == MEDIA_TYPE.GAMECLIP)
            {
                ViewHolder.list_image_play.Visibility = ViewStates.Visible;
                ViewHolder.list_DownloadButtonBorder.Visibility = ViewStates.Gone;
                ViewHolder.list_ShareButtonBorder.Visibility = ViewStates.Visible;
                ViewHolder.list_button_ShareButton.Visibility = ViewStates.Visible;
                ViewHolder.list_button_DownloadButton.Visibility = ViewStates.Gone;
                ViewHolder.list_entry_title.Visibility = ViewStates.Visible;
            }
            else if (_MediaType == MEDIA_TYPE.GAMEPICTURE || _MediaType == MEDIA_TYPE.BEATATN)
            {
                ViewHolder.list_image_play.Visibility = ViewStates.Visible;
                ViewHolder.list_DownloadButtonBorder.Visibility = ViewStates.Gone;
                ViewHolder.list_ShareButtonBorder.Visibility = ViewStates.Visible;
                ViewHolder.list_button_ShareButton.Visibility = ViewStates.Visible;
                ViewHolder.list_button_DownloadButton.Visibility = ViewStates.Gone;
                ViewHolder.list_entry_title.Visibility = ViewStates.Gone;
            }
            else if (_MediaType == MEDIA_TYPE.PICTURE)
            {
                ViewHolder.list_DownloadButtonBorder.Visibility = ViewStates.Gone;
                ViewHolder.list_ShareButtonBorder.Visibility = ViewStates.Visible;
                ViewHolder.list_button_ShareButton.Visibility = ViewStates.Visible;
                ViewHolder.list_button_DownloadButton.Visibility = ViewStates.Gone;
                ViewHolder.list_entry_title.Visibility = ViewStates.Visible;
            }
            else if (_MediaType == MEDIA_TYPE.HIGHLIGHT || _MediaType == MEDIA_TYPE.SESSION)
            {
                ViewHolder.list_DownloadButtonBorder.Visibility = ViewStates.Gone;
                ViewHolder.list_ShareButtonBorder.Visibility = ViewStates.Visible;
                ViewHolder.list_button_ShareButton.Visibility = ViewStates.Visible;
                ViewHolder.list_button_DownloadButton.Visibility = ViewStates.Gone;
                ViewHolder.list_entry_title.Visibility = ViewStates.Gone;
            }
            // Reads position straight from the list, so the caller must pass a valid position.
            lock (_MutexListView)
            {
                ViewHolder.list_entry_title.SetText(_ScreenViewlist[position].TitleSort, TextView.BufferType.Normal);
                ViewHolder.list_button_ShareButton.Tag = _ScreenViewlist[position].ID;
                ViewHolder.list_button_DownloadButton.Tag = _ScreenViewlist[position].ID;
                // Chooses the download icon from whether the item's file is already stored on the
                // device.
                HandleDownloadIconStatus(ViewHolder.list_button_DownloadButton, ViewHolder.list_button_DownloadButton.Tag.ToString(), _ScreenViewlist[position].TitleSort, _MediaType);

                // Same header rule as the fast path: these four types show Title, the rest show
                // TAG.
                if (_MediaType == MEDIA_TYPE.GAMEPICTURE || _MediaType == MEDIA_TYPE.BEATATN || _MediaType == MEDIA_TYPE.HIGHLIGHT || _MediaType == MEDIA_TYPE.SESSION)
                {
                    ViewHolder.list_entry_header.SetText(_ScreenViewlist[position].Title, TextView.BufferType.Normal);
                }
                else
                {
                    ViewHolder.list_entry_header.SetText((_ScreenViewlist[position].TAG).ToString(), TextView.BufferType.Normal);
                }

                // Recording the ID here is what lets a later GetView for the same item take the
                // in-place path.
                ViewHolder.list_Title_ID = _ScreenViewlist[position].ID;

                if (_ScreenViewlist[position].SHOW_HEADER == false)
                {
                    ViewHolder.list_header_layout.Visibility = ViewStates.Gone;
                    ViewHolder.list_header_line.Visibility = ViewStates.Gone;
                    ViewHolder.list_entry_header.Visibility = ViewStates.Gone;
                }
                else
                {
                    ViewHolder.list_header_layout.Visibility = ViewStates.Visible;
                    ViewHolder.list_header_line.Visibility = ViewStates.Visible;
                    ViewHolder.list_entry_header.Visibility = ViewStates.Visible;
                }

            }
        }

        /// <summary>
        /// Maps the media type to a file name and folder and sets the icon from whether that file
        /// exists. Only VIDEO maps to the ".mp4" case; every other type falls to UNKNOW. For
        /// example, ID "abc" as VIDEO checks "abc.mp4" in the game clip folder, while as GAMECLIP
        /// it checks "abc.png" in the screenshot folder.
        /// </summary>
        private void HandleDownloadIconStatus(ImageButton _ImageButton, string _GameID, string _GameName, MEDIA_TYPE _Type)
        {
            SHARE_TYPE _ShareType = SHARE_TYPE.UNKNOW;
            if (_Type == MEDIA_TYPE.VIDEO)
            {
                _ShareType = SHARE_TYPE.VIDEO;
            }
            string _Id = "";
            string _Path = "";
            switch (_ShareType)
            {
                case SHARE_TYPE.UNKNOW:
                case SHARE_TYPE.PICTURE:
                case SHARE_TYPE.PICTURE_S:
                case SHARE_TYPE.BEAT_ATN:
                    _Id = _GameID + ".png";
                    _Path = GameTubeConfiguration.FOLDER_NAME_SCREENSHOT;
                    break;
                default:
                    _Id = _GameID + ".mp4";
                    _Path = GameTubeConfiguration.FOLDER_NAME_GAMECLIP;
                    break;
            }

            // Shows the downloaded drawable when the file exists, and the stored drawable
            // otherwise.
            if (gDownload.IsFileExist(_Path, _Id))
            {
                _ImageButton.SetImageResource(Resource.Drawable.button_Clip_Downloaded);
            }
            else
            {
                _ImageButton.SetImageResource(Resource.Drawable.button_Clip_DownloadStored);
            }
        }

        /// <summary>
        /// Passes the item ID from the tapped button's Tag. The lock keeps the raises from
        /// overlapping.
        /// </summary>
        private void ShareClicked(object sender, EventArgs e)
        {
            lock (_MutexShare)
            {
                if (sender is ImageButton)
                {
                    Delegate_Click_Share?.Invoke(((ImageButton)sender).Tag.ToString());
                }
            }
        }

        /// <summary>
        /// Returns 0 before the first Initialize. Otherwise the list size is read under the lock.
        /// </summary>
        public override int Count
        {
            get
            {
                if (_ScreenViewlist == null)
                    return 0;

                int i = 0;
                lock (_MutexListView)
                {
                    i = _ScreenViewlist.Count;
                }
                return i;
            }
        }

        #region Inner Class
        /// <summary>
        /// Derives from Java.Lang.Object so it can be stored in a view's Tag and recovered when the
        /// row is recycled.
        /// </summary>
        class Holder : Java.Lang.Object
        {
            /// <summary>
            /// The token source of this row's latest thumbnail load, cancelled before a new load
            /// starts or when the row is rebound.
            /// </summary>
            public CancellationTokenSource _ImageTask;
            public TextView list_entry_title = null;
            /// <summary>
            /// The ID this row was last bound to. GetView compares it with the item's ID to choose
            /// the in-place path.
            /// </summary>
            public string list_Title_ID = "";
            /// <summary>
            /// The ID whose thumbnail was last requested, so the same image is not loaded again on
            /// a refresh.
            /// </summary>
            public string image_id = "";
            /// <summary>
            /// The ad container's view Id once a banner has been attached; 0 means no banner yet.
            /// </summary>
            public int adv_id = 0;
            public LinearLayout list_entry_Advert = null;
            public LinearLayout list_entry_Advert_Layout = null;
            public ImageView list_entry_thumbimg = null;
            public LinearLayout list_entry_Tips = null;
            public LinearLayout list_entry_Tips_Layout = null;
            public ImageButton list_button_ShareButton = null;
            public ImageButton list_button_DownloadButton = null;
            public Button list_button_DismissButton = null;
            public Button list_button_QAButton = null;
            public LinearLayout list_ShareButtonBorder = null;
            public LinearLayout list_DownloadButtonBorder = null;
            public ImageView list_image_play = null;
            public TextView list_entry_header = null;
            public TextView list_tips_content = null;
            public LinearLayout list_header_layout = null;
            public LinearLayout list_header_id = null;
            public LinearLayout list_header_line = null;
        }
        #endregion
    }
}
