/*
 * Backs an Android list of game discount entries by turning each entry of a privately held list
 * into a row view. Initialize copies the caller's entries into that list. Count, the indexer and
 * GetView read it under a static lock object that every instance of the adapter shares. GetView
 * inflates rows through CreateView or reuses recycled rows, whose Holder sits in the view's Tag,
 * and then shapes the row by the entry's tag: "Advert" shows a 320 by 250 native ad, "Tips" shows
 * localized tip text, and any other tag gives a game row with up to two price lines, badges and a
 * thumbnail loaded in the background. Row buttons carry the entry's data in their own Tag, and the
 * click handlers read it back and raise the public events. SetActivity must run before an ad row
 * is drawn, because the ad view is built from that activity.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Views;
using Android.Widget;

using GameTubePortable.Models;
using GameTubePortable.ViewModels;
using GameTubePortable;
using Android.Content.Res;
using Android.App;
using Android.Graphics;
using System.Threading;
using Android.Gms.Ads;

namespace GameTubePortable.Droid.Classes
{
    /// <summary>
    /// Adapter over GameDiscountDataModel entries; the list view asks it for Count and for row
    /// views by position.
    /// </summary>
    public class BaseGameDiscountViewAdapter : BaseAdapter<GameDiscountDataModel>
    {
        #region notification handling

        /// <summary>
        /// Raised by DownloadClicked with the entry's tag. Each handler checks for subscribers
        /// first, so an event nobody subscribed to raises nothing.
        /// </summary>
        public event GameTubePortable.Notify_Click_Download Delegate_Click_Download;
        /// <summary>
        /// Raised by ShareClicked with the entry's tag, read from the share button's Tag.
        /// </summary>
        public event GameTubePortable.Notify_Click_Share Delegate_Click_Share;
        /// <summary>
        /// Raised by both the thumbnail and the purchase button, with the entry's store_url taken
        /// from the clicked view's Tag.
        /// </summary>
        public event Notify_Click_Discount_Purchase Delegate_Click_Discount_Purchase;
        /// <summary>
        /// Raised by the recording button with the array stored on it: titleid, image_url, title
        /// and store_url, in that order.
        /// </summary>
        public event Notify_Click_Discount_Recording Delegate_Click_Discount_Recording;
        /// <summary>
        /// Raised by DismissClicked after the entry at index 0 has been removed.
        /// </summary>
        public event GameTubePortable.Notify_Click_Dismiss Delegate_Click_Dismiss;
        /// <summary>
        /// Carries no data; only QAClicked raises it.
        /// </summary>
        public event GameTubePortable.Notify_Click_QA Delegate_Click_QA;

        #endregion 

        #region member variables

        /// <summary>
        /// Activity handed to the ad banner builder; it stays null until SetActivity is called.
        /// </summary>
        private Android.App.Activity _InterAct;

        /// <summary>
        /// Settings singleton. Read for the null guard in InitializeAdvertisement and written by
        /// DismissClicked.
        /// </summary>
        private SettingViewModel _SettingViewModel = SettingViewModel.Instance;

        /// <summary>
        /// Entries shown by the list. Null until the first Initialize call; after that the same
        /// list object is only cleared and refilled.
        /// </summary>
        private List<GameDiscountDataModel> _GameDiscountDataList = null;
        /// <summary>
        /// Static, so every adapter instance locks the same object. The lock statement uses it as a
        /// plain monitor, so the mutex's own wait and release methods play no part. Guards
        /// _GameDiscountDataList.
        /// </summary>
        private static Mutex _MutexListView = new Mutex();
        /// <summary>
        /// Serializes the share, thumbnail, purchase and recording click handlers across all
        /// instances.
        /// </summary>
        private static Mutex _MutexShare = new Mutex();
        /// <summary>
        /// Serializes download clicks across all instances.
        /// </summary>
        private static Mutex _MutexDownload = new Mutex();

        /// <summary>
        /// Most recent ad view built. Each time an ad row gets its ad this is overwritten, so it
        /// only points at the newest one.
        /// </summary>
        private Android.Gms.Ads.NativeExpressAdView _AdviewItem = null;
        /// <summary>
        /// Static ad size, set again to 320 by 250 every time an ad is built.
        /// </summary>
        private static AdSize _AdSize = null;

        /// <summary>
        /// Filter type given at construction.
        /// </summary>
        private FilterType _FilterType = FilterType.Newest;

        #endregion

        #region Constructor

        /// <summary>
        /// Stores only the filter type. The list stays null until Initialize, so Count reports 0
        /// until then.
        /// </summary>
        public BaseGameDiscountViewAdapter(FilterType _Type)
        {
            _FilterType = _Type;
        }

        #endregion

        #region Variable Holder

        /// <summary>
        /// Signature of the purchase event; the argument is the store_url taken from the clicked
        /// view's Tag.
        /// </summary>
        public delegate void Notify_Click_Discount_Purchase(string _Tag);
        /// <summary>
        /// Signature of the recording event; the array holds titleid, image_url, title and
        /// store_url.
        /// </summary>
        public delegate void Notify_Click_Discount_Recording(string[] _ProfileData);

        /// <summary>
        /// Per-row cache of child views and binding state, stored in the row's Tag. It derives from
        /// Java.Lang.Object because View.Tag takes a Java object.
        /// </summary>
        private class Holder : Java.Lang.Object
        {
            /// <summary>
            /// Token source of the latest thumbnail load for this row; ClearHolder cancels it when
            /// the row is reset.
            /// </summary>
            public CancellationTokenSource _ImageTask;

            /// <summary>
            /// Id of the ad container that already received an ad view. 0 means no ad yet, so
            /// GetView adds one the first time this row shows an ad.
            /// </summary>
            public int adv_id = 0;
            public TextView list_entry_title = null;
            /// <summary>
            /// Id of the entry whose thumbnail this row last requested. GetView starts a new image
            /// load only when this differs from the entry's id.
            /// </summary>
            public string image_id = "";
            public TextView list_original_price = null;
            public TextView list_member_a_price = null;
            public TextView list_member_a_discount = null;
            public TextView list_member_a_type = null;
            public TextView list_member_a_date = null;
            public TextView list_member_b_price = null;
            public TextView list_member_b_discount = null;
            public TextView list_member_b_type = null;
            public TextView list_member_b_date = null;
            public TextView list_tag_XPA = null;
            public TextView list_tag_PRE = null;
            public TextView list_tag_XGP = null;
            public TextView list_tag_ENH = null;
            /// <summary>
            /// Tag of the entry last bound to this row. GetView compares it with the entry's tag to
            /// choose the quick rebind path for a recycled row.
            /// </summary>
            public string list_Title_ID = "";
            public LinearLayout list_entry_Advert = null;
            public LinearLayout list_entry_Advert_Layout = null;
            public ImageView list_entry_thumbimg = null;
            public ImageView list_rating_object = null;
            public LinearLayout list_rating_layout = null;
            public ImageButton list_button_ShareButton = null;
            public ImageButton list_button_DownloadButton = null;
            public Button list_button_purchase = null;
            public Button list_button_recording = null;
            public LinearLayout list_ShareButtonBorder = null;
            public TextView list_entry_header = null;
            public TextView list_tips_content = null;
            public LinearLayout list_header_layout = null;
            public LinearLayout list_header_id = null;
            public LinearLayout list_header_line = null;
        }

        #endregion 

        #region List Related Notification 

        /// <summary>
        /// Does nothing. The parameter shadows the field, so _FilterType keeps the value given to
        /// the constructor.
        /// </summary>
        public void NotifyFilterTypeChanged(FilterType _FilterType)
        {
        }

        /// <summary>
        /// Empties the list in place under the list lock. A null or already empty list is left as
        /// it is.
        /// </summary>
        public void ClearList()
        {
            lock (_MutexListView)
            {
                if (_GameDiscountDataList != null)
                {
                    if (_GameDiscountDataList.Count > 0)
                    {
                        _GameDiscountDataList.Clear();
                    }
                }
            }
        }

        #endregion 

        #region Initialize

        /// <summary>
        /// Replaces the adapter's entries with those of the given list. References are copied into
        /// the adapter's own list, so later adds or removes on the caller's list do not show here,
        /// while edits to the shared model objects do. A null argument leaves the list empty.
        /// </summary>
        public void Initialize(List<GameDiscountDataModel> _GameDiscountDataListOut)
        {
            // The list is created outside the lock; from then on the field always points at this
            // same list.
            if (_GameDiscountDataList == null)
            {
                _GameDiscountDataList = new List<GameDiscountDataModel>();
            }

            // Clearing and refilling happen under one lock, so Count and the indexer never see a
            // half-filled list from another thread.
            lock (_MutexListView)
            {
                // ClearList takes the same lock again. A C# lock is re-entrant on one thread, so
                // the nested lock does not block.
                ClearList();

                if (_GameDiscountDataListOut != null)
                {
                    // The caller's order is kept, so positions here match indexes in the argument.
                    _GameDiscountDataList.AddRange(_GameDiscountDataListOut);
                }
            }
        }

        /// <summary>
        /// Builds an ad banner into _AdviewItem. Returns early when there are no settings, and
        /// builds nothing when no activity has been set, though the size is still assigned.
        /// </summary>
        private void InitializeAdvertisement()
        {
            if (_SettingViewModel == null)
            {
                return;
            }

            // 320 by 250 matches the size GetView uses when it draws ad rows.
            _AdSize = new AdSize(320, 250); 
            if (_InterAct != null)
            {
                // Built only after SetActivity; without an activity _AdviewItem keeps its previous
                // value.
                _AdviewItem = Advertisement.ConstructStandardBanner(_InterAct, _AdSize, "ca-app-pub-0000000000000000/0000000000");
            }
        }

        #endregion

        #region Virutal Functions

        /// <summary>
        /// Returns the model at a position, or null when the position is at or past the current
        /// count. The count and the item are read in two separate locked steps.
        /// </summary>
        public override GameDiscountDataModel this[int position]
        {
            get
            {
                int _Count = 0;
                lock (_MutexListView)
                {
                    _Count = _GameDiscountDataList.Count;
                }

                if (_GameDiscountDataList == null)
                    return null;
                // Example: with 5 entries, positions 0 to 4 return models and position 5 returns
                // null.
                if (position >= _Count)
                    return null;
                if (position > _Count)
                    return null;

                GameDiscountDataModel _Result = null;
                lock (_MutexListView)
                {
                    _Result = _GameDiscountDataList[position];
                }

                return _Result;
            }
        }

        /// <summary>
        /// Returns the position itself as a Java object, not the model; callers that want the model
        /// use the indexer.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        /// <summary>
        /// Row ids are the positions, so an entry's id changes when entries before it are inserted
        /// or removed.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        #endregion

        #region Static Functions

        /// <summary>
        /// Stores the activity that ad views are built from. Call it before any ad row is drawn.
        /// </summary>
        public void SetActivity( Activity _Act)
        {
            _InterAct = _Act;
        }

        /// <summary>
        /// Inflates a fresh row, creates its Holder, caches every child view, wires the click
        /// handlers and stores the holder in the row's Tag. It returns the view and hands the
        /// holder back through the ref parameter.
        /// </summary>
        private View CreateView(ref Holder ViewHolder)
        {
            // Inflated with the application context and no parent, so layout attributes on the
            // row's root element are not applied here.
            View _NewView = LayoutInflater.From(Android.App.Application.Context).Inflate(Resource.Layout.listitem_frame, null);

            ViewHolder = new Holder();

            // If inflation produced no view, it goes back as is and the holder's view fields stay
            // null.
            if ((_NewView == null) || (ViewHolder == null))
            {
                return _NewView;
            }

            ViewHolder.list_entry_title = _NewView.FindViewById<TextView>(Resource.Id.list_entry_title);
            ViewHolder.list_original_price = _NewView.FindViewById<TextView>(Resource.Id.list_original_price);
            ViewHolder.list_member_a_price = _NewView.FindViewById<TextView>(Resource.Id.list_member_a_price);
            ViewHolder.list_member_a_discount = _NewView.FindViewById<TextView>(Resource.Id.list_member_a_discount);
            ViewHolder.list_member_a_type = _NewView.FindViewById<TextView>(Resource.Id.list_member_a_type);
            ViewHolder.list_member_a_date = _NewView.FindViewById<TextView>(Resource.Id.list_member_a_date);
            ViewHolder.list_member_b_price = _NewView.FindViewById<TextView>(Resource.Id.list_member_b_price);
            ViewHolder.list_member_b_discount = _NewView.FindViewById<TextView>(Resource.Id.list_member_b_discount);
            ViewHolder.list_member_b_type = _NewView.FindViewById<TextView>(Resource.Id.list_member_b_type);
            ViewHolder.list_member_b_date = _NewView.FindViewById<TextView>(Resource.Id.list_member_b_date);
            ViewHolder.list_tag_XPA = _NewView.FindViewById<TextView>(Resource.Id.list_tag_XPA);
            ViewHolder.list_tag_PRE = _NewView.FindViewById<TextView>(Resource.Id.list_tag_PRE);
            ViewHolder.list_tag_XGP = _NewView.FindViewById<TextView>(Resource.Id.list_tag_XGP);
            ViewHolder.list_tag_ENH = _NewView.FindViewById<TextView>(Resource.Id.list_tag_ENH);
            ViewHolder.list_entry_thumbimg = _NewView.FindViewById<ImageView>(Resource.Id.list_entry_thumbimg);
            ViewHolder.list_rating_object = _NewView.FindViewById<ImageView>(Resource.Id.list_rating_object);
            ViewHolder.list_entry_Advert = _NewView.FindViewById<LinearLayout>(Resource.Id.list_entry_Advert);
            ViewHolder.list_entry_Advert_Layout = _NewView.FindViewById<LinearLayout>(Resource.Id.list_entry_Advert_Layout);
            ViewHolder.list_rating_layout = _NewView.FindViewById<LinearLayout>(Resource.Id.list_rating_layout);
            ViewHolder.list_button_ShareButton = _NewView.FindViewById<ImageButton>(Resource.Id.list_button_Share);
            ViewHolder.list_button_DownloadButton = _NewView.FindViewById<ImageButton>(Resource.Id.list_button_Download);
            ViewHolder.list_button_purchase = _NewView.FindViewById<Button>(Resource.Id.list_button_purchase);
            ViewHolder.list_button_recording = _NewView.FindViewById<Button>(Resource.Id.list_button_recording);
            ViewHolder.list_ShareButtonBorder = _NewView.FindViewById<LinearLayout>(Resource.Id.list_ShareButtonBorder);
            ViewHolder.list_entry_header = _NewView.FindViewById<TextView>(Resource.Id.list_entry_header);
            ViewHolder.list_tips_content = _NewView.FindViewById<TextView>(Resource.Id.list_tips_content);
            ViewHolder.list_header_layout = _NewView.FindViewById<LinearLayout>(Resource.Id.list_header_layout);
            ViewHolder.list_header_id = _NewView.FindViewById<LinearLayout>(Resource.Id.list_header_id);
            ViewHolder.list_header_line = _NewView.FindViewById<LinearLayout>(Resource.Id.list_header_line);

            // Handlers are attached once per inflated row, not once per bind, so a recycled row
            // never collects duplicate subscriptions. Each handler reads the current entry's data
            // from the clicked view's Tag at click time.
            ViewHolder.list_button_ShareButton.Click += ShareClicked;
            ViewHolder.list_button_DownloadButton.Click += DownloadClicked;
            ViewHolder.list_button_purchase.Click += PurchaseClicked;
            ViewHolder.list_button_recording.Click += RecordingClicked;
            ViewHolder.list_entry_thumbimg.Click += ImageClicked;
            // The header id container is hidden for every row, and nothing in this adapter shows
            // it again.
            ViewHolder.list_header_id.Visibility = ViewStates.Gone;
            // Draws the original price struck through. Assigning the flag this way replaces any
            // other paint flags on that text view.
            ViewHolder.list_original_price.PaintFlags = PaintFlags.StrikeThruText;

            // Stores the holder so GetView can find the cached children when this row comes back
            // as convertView.
            _NewView.Tag = ViewHolder;

            return _NewView;
        }

        /// <summary>
        /// A thumbnail click raises the purchase event, like the purchase button, using the
        /// store_url set as the image's Tag.
        /// </summary>
        private void ImageClicked(object sender, EventArgs e)
        {
            lock (_MutexShare)
            {
                if (sender is ImageView)
                {
                    if (Delegate_Click_Discount_Purchase != null)
                    {
                        // Cast back to string because the binding code sets this Tag to store_url.
                        Delegate_Click_Discount_Purchase((string)(sender as Android.Views.View).Tag);
                    }
                }
            }
        }

        /// <summary>
        /// Purchase button handler; passes the store_url from the button's Tag.
        /// </summary>
        private void PurchaseClicked(object sender, EventArgs e)
        {
            lock (_MutexShare)
            {
                if (sender is Button)
                {
                    if (Delegate_Click_Discount_Purchase != null)
                    {
                        Delegate_Click_Discount_Purchase((string)(sender as Android.Views.View).Tag);
                    }
                }
            }
        }

        /// <summary>
        /// Recording button handler; passes the four-string array from the button's Tag.
        /// </summary>
        private void RecordingClicked(object sender, EventArgs e)
        {
            lock (_MutexShare)
            {
                if (sender is Button)
                {
                    if (Delegate_Click_Discount_Recording != null)
                    {
                        // The Tag is the array built during game binding: titleid, image_url,
                        // title, store_url.
                        Delegate_Click_Discount_Recording((string[])(sender as Android.Views.View).Tag);
                    }
                }
            }
        }

        /// <summary>
        /// Resets a recycled row's holder. It empties the title and price texts, hides the member
        /// type labels and the thumbnail, drops the thumbnail background and cancels any pending
        /// image load. When the view has no usable Holder, it inflates a new row instead and
        /// returns that row's holder; the new view itself is not returned.
        /// </summary>
        private Holder ClearHolder(View _View)
        {
            Holder _Result = null;
            // A missing view, a missing Tag, a Tag of another type or a null holder each lead to a
            // freshly inflated row.
            if (_View == null)
            {
                CreateView(ref _Result);
                return _Result;
            }

            if (_View.Tag == null)
            {
                CreateView(ref _Result);
                return _Result;
            }

            if (_View.Tag.GetType() != typeof(Holder))
            {
                CreateView(ref _Result);
                return _Result;
            }

            _Result = (Holder)_View.Tag;
            if (_Result == null)
            {
                CreateView(ref _Result);
                return _Result;
            }

            // Invisible rather than Gone, so the thumbnail keeps its space in the layout.
            _Result.list_entry_thumbimg.Visibility = ViewStates.Invisible;
            _Result.list_entry_title.SetText("", TextView.BufferType.Normal); 
            _Result.list_original_price.SetText("", TextView.BufferType.Normal);
            _Result.list_member_a_price.SetText("", TextView.BufferType.Normal);
            _Result.list_member_a_discount.SetText("", TextView.BufferType.Normal);
            _Result.list_member_a_type.SetText("", TextView.BufferType.Normal);
            _Result.list_member_b_date.SetText("", TextView.BufferType.Normal);
            _Result.list_member_b_price.SetText("", TextView.BufferType.Normal);
            _Result.list_member_b_discount.SetText("", TextView.BufferType.Normal);
            _Result.list_member_b_type.SetText("", TextView.BufferType.Normal);
            _Result.list_member_b_date.SetText("", TextView.BufferType.Normal);
            _Result.list_member_a_type.Visibility = ViewStates.Gone;
            _Result.list_member_b_type.Visibility = ViewStates.Gone;

            // Resource id 0 removes the background drawable.
            _Result.list_entry_thumbimg.SetBackgroundResource(0);

            // Signals cancellation to the image load started for the previous entry shown in this
            // row.
            if (_Result._ImageTask != null)
            {
                _Result._ImageTask.Cancel();
            }

            return _Result;
        }

        /// <summary>
        /// Returns the row for a position. A new row is inflated when convertView is null or the
        /// list is empty. A recycled row whose holder last showed an entry with the same tag is
        /// rebound directly and returned early. Otherwise the recycled holder is kept and bound
        /// further down according to the entry's kind. Any exception, such as a position past the
        /// end, ends in the catch, which returns an empty View.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            try
            {
                View v = convertView;
                Holder _SelectedHolder = null;

                GameDiscountDataModel _Model = null;
                // The model is read once under the lock; later steps index the list again by
                // position.
                lock (_MutexListView)
                {
                    if ((_GameDiscountDataList != null) &&
                        (_GameDiscountDataList.Count > 0))
                    {
                        _Model = _GameDiscountDataList[position];
                    }
                }

                // No recycled row, so one is inflated and its holder comes back through
                // _SelectedHolder for the binding below.
                if (v == null)
                {
                    v = CreateView(ref _SelectedHolder);
                }
                else
                {
                    if ((_GameDiscountDataList != null) &&
                        (_GameDiscountDataList.Count > 0))
                    {
                        // Checks whether the recycled row last showed an entry with the same tag.
                        // The cast expects every convertView to come from CreateView; any other
                        // Tag throws and the catch returns a blank view.
                        if (((Holder)v.Tag).list_Title_ID == _GameDiscountDataList[position].tag)
                        {
                            // Game row matched by tag: every optional part is reset to hidden,
                            // then every text, badge, button tag and the image are rebound from
                            // the current entry, and the row is returned. These are the same steps
                            // HandleGameItem performs, so a change to one path usually needs the
                            // same change in the other.
                            if ((_GameDiscountDataList[position].tag != "Advert") && (_GameDiscountDataList[position].tag != "Tips"))
                            {
                                ((Holder)v.Tag).list_entry_Advert.Visibility = ViewStates.Gone;
                                ((Holder)v.Tag).list_entry_Advert_Layout.Visibility = ViewStates.Gone;

                                ((Holder)v.Tag).list_entry_thumbimg.Visibility = ViewStates.Visible;
                                ((Holder)v.Tag).list_entry_title.Visibility = ViewStates.Visible;
                                ((Holder)v.Tag).list_original_price.Visibility = ViewStates.Visible;
                                ((Holder)v.Tag).list_member_a_price.Visibility = ViewStates.Gone;
                                ((Holder)v.Tag).list_member_a_discount.Visibility = ViewStates.Gone;
                                ((Holder)v.Tag).list_member_a_type.Visibility = ViewStates.Gone;
                                ((Holder)v.Tag).list_member_a_date.Visibility = ViewStates.Gone;
                                ((Holder)v.Tag).list_member_b_price.Visibility = ViewStates.Gone;
                                ((Holder)v.Tag).list_member_b_discount.Visibility = ViewStates.Gone;
                                ((Holder)v.Tag).list_member_b_type.Visibility = ViewStates.Gone;
                                ((Holder)v.Tag).list_member_b_date.Visibility = ViewStates.Gone;
                                ((Holder)v.Tag).list_tag_XPA.Visibility = ViewStates.Gone;
                                ((Holder)v.Tag).list_tag_PRE.Visibility = ViewStates.Gone;
                                ((Holder)v.Tag).list_tag_XGP.Visibility = ViewStates.Gone;
                                ((Holder)v.Tag).list_tag_ENH.Visibility = ViewStates.Gone;

                                ((Holder)v.Tag).list_button_ShareButton.Visibility = ViewStates.Visible;
                                ((Holder)v.Tag).list_ShareButtonBorder.Visibility = ViewStates.Visible;
                                ((Holder)v.Tag).list_button_DownloadButton.Visibility = ViewStates.Visible;
                                ((Holder)v.Tag).list_button_purchase.Visibility = ViewStates.Visible;
                                // The recording button shows only for entries whose titleid is not
                                // "0".
                                if (_GameDiscountDataList[position].titleid != "0")
                                {
                                    ((Holder)v.Tag).list_button_recording.Visibility = ViewStates.Visible;
                                    ((Holder)v.Tag).list_button_recording.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.Game_Discount_View_Record), TextView.BufferType.Normal);
                                }
                                else
                                    (v.Tag as Holder).list_button_recording.Visibility = ViewStates.Gone;

                                // The list lock is held for the whole binding, so every field read
                                // comes from one list state.
                                lock (_MutexListView)
                                {
                                    (v.Tag as Holder).list_entry_title.SetText(_GameDiscountDataList[position].title, TextView.BufferType.Normal);
                                    (v.Tag as Holder).list_original_price.SetText(_GameDiscountDataList[position].original_price, TextView.BufferType.Normal);

                                    // Two rows by four columns. Row 0 holds member A's price,
                                    // discount, type and date labels, and row 1 holds member B's.
                                    // Offers fill the rows in order.
                                    TextView[,] _Text = new TextView[2, 4] { { (v.Tag as Holder).list_member_a_price,
                                                        (v.Tag as Holder).list_member_a_discount,
                                                        (v.Tag as Holder).list_member_a_type,
                                                    (v.Tag as Holder).list_member_a_date },
                                                    { (v.Tag as Holder).list_member_b_price,
                                                        (v.Tag as Holder).list_member_b_discount,
                                                        (v.Tag as Holder).list_member_b_type,
                                                    (v.Tag as Holder).list_member_b_date} };
                                    // Index of the next free row. Each offer that is shown
                                    // advances it; at 2 both rows are taken.
                                    int _First_Member = 0;

                                    // The plain discount comes first when discount_price is not
                                    // "0". It has no type label.
                                    if (_GameDiscountDataList[position].discount_price != "0")
                                    {
                                        _Text[_First_Member, 0].SetText(_GameDiscountDataList[position].discount_price, TextView.BufferType.Normal);
                                        _Text[_First_Member, 0].Visibility = ViewStates.Visible;
                                        _Text[_First_Member, 1].SetText(_GameDiscountDataList[position].discount_message, TextView.BufferType.Normal);
                                        _Text[_First_Member, 1].Visibility = ViewStates.Visible;
                                        _Text[_First_Member, 2].Visibility = ViewStates.Gone;

                                        // _DiffDay is the whole-day span from start_date to
                                        // end_date, and _StartToNow is the whole days since
                                        // start_date. TimeSpan.Days truncates, so 23 hours counts
                                        // as 0.
                                        int _DiffDay = (new TimeSpan(_GameDiscountDataList[position].end_date.Ticks - _GameDiscountDataList[position].start_date.Ticks)).Days;
                                        int _StartToNow = (new TimeSpan(DateTime.Now.Ticks - _GameDiscountDataList[position].start_date.Ticks)).Days;

                                        // Example: an offer that started 10 days ago and runs 5
                                        // days in total gives _StartToNow 10 and _DiffDay 5, so
                                        // the label shows 5 followed by the localized days-left
                                        // text. An offer that started 6 hours ago gives
                                        // _StartToNow 0 and shows NEW. One that runs 14 days and
                                        // started 3 days ago hides the label.
                                        if (_StartToNow < 1)
                                        {
                                            _Text[_First_Member, 3].SetText("NEW", TextView.BufferType.Normal);
                                            _Text[_First_Member, 3].Visibility = ViewStates.Visible;
                                        }
                                        else if (_DiffDay <= 7)
                                        {
                                            _Text[_First_Member, 3].SetText(_DiffDay.ToString() + " " + MultipleLanguage.Description(DESCRIPTION_CONTENT.Game_Discount_View_D_LEFT), TextView.BufferType.Normal);
                                            _Text[_First_Member, 3].Visibility = ViewStates.Visible;
                                        }
                                        else
                                        {
                                            _Text[_First_Member, 3].Visibility = ViewStates.Gone;
                                        }

                                        // Moves on to row 1, so the next offer lands under member
                                        // B's labels.
                                        _First_Member += 1;
                                    }

                                    // The is_gold offer needs no row check: at most one row is
                                    // taken before it, so it always fits.
                                    if (_GameDiscountDataList[position].is_gold == "1")
                                    {
                                        _Text[_First_Member, 0].SetText(_GameDiscountDataList[position].discount_goldprice, TextView.BufferType.Normal);
                                        _Text[_First_Member, 0].Visibility = ViewStates.Visible;
                                        _Text[_First_Member, 1].SetText(_GameDiscountDataList[position].discount_goldpricemessage, TextView.BufferType.Normal);
                                        _Text[_First_Member, 1].Visibility = ViewStates.Visible;
                                        _Text[_First_Member, 2].SetText("GOLD", TextView.BufferType.Normal);
                                        _Text[_First_Member, 2].Visibility = ViewStates.Visible;
                                        _Text[_First_Member, 2].SetBackgroundResource(Resource.Drawable.BalloonA);

                                        // Same day logic as the plain discount, applied to the
                                        // gold start and end dates.
                                        int _DiffDay = (new TimeSpan(_GameDiscountDataList[position].gold_end_date.Ticks - _GameDiscountDataList[position].gold_start_date.Ticks)).Days;
                                        int _StartToNow = (new TimeSpan(DateTime.Now.Ticks - _GameDiscountDataList[position].gold_start_date.Ticks)).Days;

                                        if (_StartToNow < 1)
                                        {
                                            _Text[_First_Member, 3].SetText("NEW", TextView.BufferType.Normal);
                                            _Text[_First_Member, 3].Visibility = ViewStates.Visible;
                                        }
                                        else if (_DiffDay <= 7)
                                        {
                                            _Text[_First_Member, 3].SetText(_DiffDay.ToString() + " " + MultipleLanguage.Description(DESCRIPTION_CONTENT.Game_Discount_View_D_LEFT), TextView.BufferType.Normal);
                                            _Text[_First_Member, 3].Visibility = ViewStates.Visible;
                                        }
                                        else
                                        {
                                            _Text[_First_Member, 3].Visibility = ViewStates.Gone;
                                        }

                                        _First_Member += 1;
                                    }

                                    // The is_xgp and is_ea offers are shown only while a row is
                                    // free. Example: with a plain discount and a gold offer both
                                    // present, _First_Member is 2 and both are skipped. With only
                                    // a gold offer, an is_xgp offer takes row 1 and an is_ea offer
                                    // is then skipped.
                                    if (_First_Member < 2)
                                    {
                                        // Needs both the is_xgp flag and a price message other
                                        // than "0".
                                        if (_GameDiscountDataList[position].is_xgp == "1")
                                        {
                                            if (_GameDiscountDataList[position].discount_xgppricemessage != "0")
                                            {
                                                _Text[_First_Member, 0].SetText(_GameDiscountDataList[position].discount_xgpprice, TextView.BufferType.Normal);
                                                _Text[_First_Member, 0].Visibility = ViewStates.Visible;
                                                _Text[_First_Member, 1].SetText(_GameDiscountDataList[position].discount_xgppricemessage, TextView.BufferType.Normal);
                                                _Text[_First_Member, 1].Visibility = ViewStates.Visible;
                                                _Text[_First_Member, 2].SetText("XGP", TextView.BufferType.Normal);
                                                _Text[_First_Member, 2].Visibility = ViewStates.Visible;
                                                _Text[_First_Member, 2].SetBackgroundResource(Resource.Drawable.BalloonD);

                                                int _DiffDay = (new TimeSpan(_GameDiscountDataList[position].xgp_end_date.Ticks - _GameDiscountDataList[position].xgp_start_date.Ticks)).Days;
                                                int _StartToNow = (new TimeSpan(DateTime.Now.Ticks - _GameDiscountDataList[position].xgp_start_date.Ticks)).Days;

                                                if (_StartToNow < 1)
                                                {
                                                    _Text[_First_Member, 3].SetText("NEW", TextView.BufferType.Normal);
                                                    _Text[_First_Member, 3].Visibility = ViewStates.Visible;
                                                }
                                                else if (_DiffDay <= 7)
                                                {
                                                    _Text[_First_Member, 3].SetText(_DiffDay.ToString() + " " + MultipleLanguage.Description(DESCRIPTION_CONTENT.Game_Discount_View_D_LEFT), TextView.BufferType.Normal);
                                                    _Text[_First_Member, 3].Visibility = ViewStates.Visible;
                                                }
                                                else
                                                {
                                                    _Text[_First_Member, 3].Visibility = ViewStates.Gone;
                                                }

                                                _First_Member += 1;
                                            }
                                        }
                                    }

                                    // Last offer kind; it fills the remaining row only when the
                                    // offers above left one free.
                                    if (_First_Member < 2)
                                    {
                                        if (_GameDiscountDataList[position].is_ea == "1")
                                        {
                                            if (_GameDiscountDataList[position].discount_eapricemessage != "0")
                                            {
                                                _Text[_First_Member, 0].SetText(_GameDiscountDataList[position].discount_eaprice, TextView.BufferType.Normal);
                                                _Text[_First_Member, 0].Visibility = ViewStates.Visible;
                                                _Text[_First_Member, 1].SetText(_GameDiscountDataList[position].discount_eapricemessage, TextView.BufferType.Normal);
                                                _Text[_First_Member, 1].Visibility = ViewStates.Visible;
                                                _Text[_First_Member, 2].SetText("EA PLAY", TextView.BufferType.Normal);
                                                _Text[_First_Member, 2].Visibility = ViewStates.Visible;
                                                _Text[_First_Member, 2].SetBackgroundResource(Resource.Drawable.BalloonC);

                                                int _DiffDay = (new TimeSpan(_GameDiscountDataList[position].ea_end_date.Ticks - _GameDiscountDataList[position].ea_start_date.Ticks)).Days;
                                                int _StartToNow = (new TimeSpan(DateTime.Now.Ticks - _GameDiscountDataList[position].ea_start_date.Ticks)).Days;

                                                if (_StartToNow < 1)
                                                {
                                                    _Text[_First_Member, 3].SetText("NEW", TextView.BufferType.Normal);
                                                    _Text[_First_Member, 3].Visibility = ViewStates.Visible;
                                                }
                                                else if (_DiffDay <= 7)
                                                {
                                                    _Text[_First_Member, 3].SetText(_DiffDay.ToString() + " " + MultipleLanguage.Description(DESCRIPTION_CONTENT.Game_Discount_View_D_LEFT), TextView.BufferType.Normal);
                                                    _Text[_First_Member, 3].Visibility = ViewStates.Visible;
                                                }
                                                else
                                                {
                                                    _Text[_First_Member, 3].Visibility = ViewStates.Gone;
                                                }
                                            }
                                        }
                                    }

                                    // Badges do not depend on the price rows. Each shows when its
                                    // flag is "1", and the is_xgp badge shows even when its price
                                    // row was skipped.
                                    if (_GameDiscountDataList[position].is_xpa == "1")
                                    {
                                        (v.Tag as Holder).list_tag_XPA.Visibility = ViewStates.Visible;
                                    }

                                    if (_GameDiscountDataList[position].is_preorder == "1")
                                    {
                                        (v.Tag as Holder).list_tag_PRE.Visibility = ViewStates.Visible;
                                    }

                                    if (_GameDiscountDataList[position].is_xgp == "1")
                                    {
                                        (v.Tag as Holder).list_tag_XGP.Visibility = ViewStates.Visible;
                                    }

                                    if (_GameDiscountDataList[position].is_enhance == "1")
                                    {
                                        (v.Tag as Holder).list_tag_ENH.Visibility = ViewStates.Visible;
                                    }

                                    (v.Tag as Holder).list_button_ShareButton.Tag = _GameDiscountDataList[position].tag;
                                    (v.Tag as Holder).list_entry_thumbimg.Tag = _GameDiscountDataList[position].store_url;
                                    (v.Tag as Holder).list_button_DownloadButton.Tag = _GameDiscountDataList[position].tag;
                                    (v.Tag as Holder).list_button_purchase.Tag = _GameDiscountDataList[position].store_url;
                                    (v.Tag as Holder).list_button_recording.Tag = new string[] { _GameDiscountDataList[position].titleid,
                                                                                                    _GameDiscountDataList[position].image_url,
                                                                                                    _GameDiscountDataList[position].title,
                                                                                                _GameDiscountDataList[position].store_url};

                                    (v.Tag as Holder).list_entry_header.SetText(_GameDiscountDataList[position].start_date.ToString() + _GameDiscountDataList[position].end_date.ToString(), TextView.BufferType.Normal);

                                    if (_GameDiscountDataList[position].rating == "0")
                                    {
                                        (v.Tag as Holder).list_rating_layout.Visibility = ViewStates.Gone;
                                    }
                                    else
                                    {
                                        (v.Tag as Holder).list_rating_layout.Visibility = ViewStates.Visible;
                                        (v.Tag as Holder).list_rating_layout.LayoutParameters.Width = (int)(Convert.ToDouble(_GameDiscountDataList[position].rating) * (v.Tag as Holder).list_rating_object.LayoutParameters.Width);
                                    }
                                    (v.Tag as Holder).list_Title_ID = _GameDiscountDataList[position].tag;

                                    (v.Tag as Holder).list_header_layout.Visibility = ViewStates.Visible;
                                    (v.Tag as Holder).list_header_line.Visibility = ViewStates.Visible;
                                    (v.Tag as Holder).list_entry_header.Visibility = ViewStates.Visible;
                                    (v.Tag as Holder).list_header_layout.Visibility = ViewStates.Visible;

                                    // A new image load starts only when the row last requested a
                                    // different entry id, so rebinding the same entry keeps its
                                    // current thumbnail.
                                    if ((v.Tag as Holder).image_id.ToString() != _GameDiscountDataList[position].id)
                                    {
                                        (v.Tag as Holder).image_id = _GameDiscountDataList[position].id;

                                        ImageMaker _Maker = null;
                                        lock (_MutexListView)
                                        {
                                            _Maker = new ImageMaker(_GameDiscountDataList[position].image_url, (v.Tag as Holder).list_entry_thumbimg);
                                        }

                                        // The token source is stored on the holder so ClearHolder
                                        // can cancel this load later.
                                        CancellationTokenSource _NewTask = new CancellationTokenSource();
                                        (v.Tag as Holder)._ImageTask = _NewTask;
                                        // Starts loading image_url into list_entry_thumbimg
                                        // through ImageMaker, controlled by this token.
                                        _Maker.Initialize(_NewTask, false, true, 120, 180);
                                    }
                                }

                                // Game rows return here and never reach the kind-specific binding
                                // below.
                                return v;
                            }
                            else if (_GameDiscountDataList[position].tag == "Tips")
                            {
                                ((Holder)v.Tag).list_entry_Advert.Visibility = ViewStates.Gone;
                                ((Holder)v.Tag).list_entry_Advert_Layout.Visibility = ViewStates.Gone;
                            }
                            else if (_GameDiscountDataList[position].tag == "Advert")
                            {
                                ((Holder)v.Tag).list_entry_Advert.Visibility = ViewStates.Visible;
                                ((Holder)v.Tag).list_entry_Advert_Layout.Visibility = ViewStates.Visible;
                            }

                            // Tips and Advert rows with a matching tag only switch the ad
                            // containers; the texts and any ad view from the earlier bind stay in
                            // place.
                            return v;
                        }
                        else
                        {
                            // Recycled row that last showed a different entry: its holder is
                            // reused and fully bound below.
                            _SelectedHolder = (Holder)v.Tag;
                        }
                    }
                    else
                    {
                        // Empty list: a fresh row is inflated and returned unbound, because _Model
                        // stays null.
                        v = CreateView(ref _SelectedHolder);
                    }
                }

                // Fallback when no row or holder could be obtained.
                if ((v == null) || (_SelectedHolder == null))
                    return new View(Application.Context);

                // No model, which happens when the list was empty; the row is returned without
                // binding.
                if (_Model == null)
                {
                    return v;
                }

                // handle if item is advert
                if (_Model.tag == "Advert")
                {
                    // Ad rows hide every game-related part and show only the header and the ad
                    // containers.
                    _SelectedHolder.list_entry_thumbimg.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_entry_title.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_original_price.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_rating_layout.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_member_a_price.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_member_a_discount.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_member_a_type.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_member_a_date.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_member_b_price.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_member_b_discount.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_member_b_type.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_member_b_date.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_tag_XPA.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_tag_PRE.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_tag_XGP.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_tag_ENH.Visibility = ViewStates.Gone;

                    _SelectedHolder.list_button_ShareButton.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_ShareButtonBorder.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_button_DownloadButton.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_button_purchase.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_button_recording.Visibility = ViewStates.Gone;
                    // The header carries the localized advert label.
                    _SelectedHolder.list_entry_header.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.Game_Discount_View_ADVERT), TextView.BufferType.Normal);
                   
                    // An ad view is built and added only the first time this holder shows an ad.
                    // adv_id starts at 0 and is then set to the container's id, so later binds of
                    // the same row reuse the ad already inside the container.
                    if (_SelectedHolder.adv_id != _SelectedHolder.list_entry_Advert.Id)
                    {
                        _SelectedHolder.adv_id = _SelectedHolder.list_entry_Advert.Id;
                        _SelectedHolder.list_entry_Advert.SetHorizontalGravity(GravityFlags.CenterHorizontal);

                        // Builds the ad from the activity given to SetActivity. _AdviewItem is
                        // overwritten here, so the adapter keeps a reference only to the newest ad
                        // view.
                        _AdSize = new AdSize(320, 250);
                        _AdviewItem = Advertisement.ConstructStandardBanner(_InterAct, _AdSize
                            , "ca-app-pub-0000000000000000/0000000000");
                        Advertisement.BannerBuild(_AdviewItem);

                        _SelectedHolder.list_entry_Advert.AddView(_AdviewItem);

                    }

                    // The ad containers and the header are shown once the ad is in place.
                    _SelectedHolder.list_entry_Advert_Layout.Visibility = ViewStates.Visible;
                    _SelectedHolder.list_entry_Advert.Visibility = ViewStates.Visible;
                    _SelectedHolder.list_header_layout.Visibility = ViewStates.Visible;
                    _SelectedHolder.list_header_layout.Visibility = ViewStates.Visible;
                    _SelectedHolder.list_header_line.Visibility = ViewStates.Visible;
                    _SelectedHolder.list_entry_header.Visibility = ViewStates.Visible;
                }
                else if (_Model.tag == "Tips")
                {
                    // Tips rows show only the title, the tips content and the header; the title
                    // and the header use the same localized text.
                    _SelectedHolder.list_entry_Advert.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_entry_Advert_Layout.Visibility = ViewStates.Gone;

                    _SelectedHolder.list_entry_thumbimg.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_entry_title.Visibility = ViewStates.Visible;
                    _SelectedHolder.list_original_price.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_rating_layout.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_member_a_price.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_member_a_discount.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_member_a_type.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_member_a_date.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_member_b_price.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_member_b_discount.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_member_b_type.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_member_b_date.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_tag_XPA.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_tag_PRE.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_tag_XGP.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_tag_ENH.Visibility = ViewStates.Gone;

                    _SelectedHolder.list_button_ShareButton.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_ShareButtonBorder.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_button_DownloadButton.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_button_purchase.Visibility = ViewStates.Gone;
                    _SelectedHolder.list_button_recording.Visibility = ViewStates.Gone;

                    // Tip texts come from MultipleLanguage, so they follow the app language and
                    // not the entry's fields.
                    _SelectedHolder.list_tips_content.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.Game_Discount_View_TIPSFORR_DESC), TextView.BufferType.Normal);
                    _SelectedHolder.list_entry_title.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.Game_Discount_View_TIPSFORR_FORR), TextView.BufferType.Normal);
                    _SelectedHolder.list_entry_header.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.Game_Discount_View_TIPSFORR_FORR), TextView.BufferType.Normal);


                }
                else {
                    // Game row on the full path. HandleGameItem resets and binds all texts, badges
                    // and button tags; the thumbnail is handled next.
                    HandleGameItem(_SelectedHolder, position);

                    // If the list was emptied after the model was read, the row is returned
                    // without starting an image load.
                    lock (_MutexListView)
                    {
                        if (_GameDiscountDataList.Count == 0)
                        {
                            return v;
                        }
                    }

                    // Same rule as the quick path: load only when the row's last image id differs.
                    // The id is written through v.Tag, which holds this same holder.
                    if (_SelectedHolder.image_id.ToString() != _GameDiscountDataList[position].id)
                    {
                        (v.Tag as Holder).image_id = _GameDiscountDataList[position].id;

                        ImageMaker _Maker = null;
                        lock (_MutexListView)
                        {
                            _Maker = new ImageMaker(_GameDiscountDataList[position].image_url, _SelectedHolder.list_entry_thumbimg);
                        }

                        // Kept on the holder so a later reset can cancel this load.
                        CancellationTokenSource _NewTask = new CancellationTokenSource();
                        _SelectedHolder._ImageTask = _NewTask;

                        // Same loader arguments as the quick rebind path, so both paths produce
                        // the same thumbnail.
                        _Maker.Initialize(_NewTask, false, true, 120, 180);
                    }
                }

                return v;
            }
            catch
            {
                // Any exception while binding yields an empty View instead of reaching the list
                // view.
                return new View(Application.Context);
            }
        }

        /// <summary>
        /// Binds a game entry to a holder. It hides the ad parts, shows the action buttons, resets
        /// the price rows and badges, then fills the texts, offers, badges and button tags from the
        /// entry at the position. The rating bar is set before the list lock is taken; everything
        /// else runs inside it.
        /// </summary>
        private void HandleGameItem(Holder ViewHolder, int position)
        {
            ViewHolder.list_entry_Advert.Visibility = ViewStates.Gone;
            ViewHolder.list_entry_Advert_Layout.Visibility = ViewStates.Gone;

            ViewHolder.list_ShareButtonBorder.Visibility = ViewStates.Visible;
            ViewHolder.list_button_ShareButton.Visibility = ViewStates.Visible;
            ViewHolder.list_button_DownloadButton.Visibility = ViewStates.Visible;
            ViewHolder.list_button_purchase.Visibility = ViewStates.Visible;
            // The recording button appears only for a titleid other than "0" and gets its
            // localized caption on every bind.
            if (_GameDiscountDataList[position].titleid != "0")
            {
                (ViewHolder).list_button_recording.Visibility = ViewStates.Visible;
                (ViewHolder).list_button_recording.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.Game_Discount_View_Record), TextView.BufferType.Normal);
            }
            else
                (ViewHolder).list_button_recording.Visibility = ViewStates.Gone;

            ViewHolder.list_entry_title.Visibility = ViewStates.Visible;
            ViewHolder.list_original_price.Visibility = ViewStates.Visible;
            // Every member label starts hidden, so a row reused from an entry with two offers
            // shows nothing left over when this entry has fewer.
            ViewHolder.list_member_a_price.Visibility = ViewStates.Gone;
            ViewHolder.list_member_a_discount.Visibility = ViewStates.Gone;
            ViewHolder.list_member_a_type.Visibility = ViewStates.Gone;
            ViewHolder.list_member_a_date.Visibility = ViewStates.Gone;
            ViewHolder.list_member_b_price.Visibility = ViewStates.Gone;
            ViewHolder.list_member_b_discount.Visibility = ViewStates.Gone;
            ViewHolder.list_member_b_type.Visibility = ViewStates.Gone;
            ViewHolder.list_member_b_date.Visibility = ViewStates.Gone;
            ViewHolder.list_tag_XPA.Visibility = ViewStates.Gone;
            ViewHolder.list_tag_PRE.Visibility = ViewStates.Gone;
            ViewHolder.list_tag_XGP.Visibility = ViewStates.Gone;
            ViewHolder.list_tag_ENH.Visibility = ViewStates.Gone;

            // Same width rule as in GetView: rating "2" with a 50-pixel object gives a 100-pixel
            // bar.
            if (_GameDiscountDataList[position].rating == "0")
            {
                (ViewHolder).list_rating_layout.Visibility = ViewStates.Gone;
            }
            else
            {
                (ViewHolder).list_rating_layout.Visibility = ViewStates.Visible;
                (ViewHolder).list_rating_layout.LayoutParameters.Width = (int)(Convert.ToDouble(_GameDiscountDataList[position].rating) * (ViewHolder).list_rating_object.LayoutParameters.Width);
            }

            // Texts, offers, badges and tags are read and set inside one list lock.
            lock (_MutexListView)
            {
                ViewHolder.list_entry_title.SetText(_GameDiscountDataList[position].title, TextView.BufferType.Normal);
                ViewHolder.list_original_price.SetText(_GameDiscountDataList[position].original_price, TextView.BufferType.Normal);

                // Row 0 is member A's four labels and row 1 is member B's; each offer is written
                // to the row at _First_Member.
                TextView[,] _Text = new TextView[2, 4] { { ViewHolder.list_member_a_price,
                                                        ViewHolder.list_member_a_discount,
                                                        ViewHolder.list_member_a_type,
                                                     ViewHolder.list_member_a_date },
                                                    { ViewHolder.list_member_b_price,
                                                        ViewHolder.list_member_b_discount,
                                                        ViewHolder.list_member_b_type,
                                                     ViewHolder.list_member_b_date} };
                int _First_Member = 0;

                // Order of precedence: plain discount, gold, is_xgp, is_ea. The first two always
                // get a row when present; the last two only when a row is still free.
                if (_GameDiscountDataList[position].discount_price != "0")
                {
                    _Text[_First_Member, 0].SetText(_GameDiscountDataList[position].discount_price, TextView.BufferType.Normal);
                    _Text[_First_Member, 0].Visibility = ViewStates.Visible;
                    _Text[_First_Member, 1].SetText(_GameDiscountDataList[position].discount_message, TextView.BufferType.Normal);
                    _Text[_First_Member, 1].Visibility = ViewStates.Visible;
                    _Text[_First_Member, 2].Visibility = ViewStates.Gone;

                    // Whole days from start to end and from start to now. Days truncates toward
                    // zero, so a start date later than now gives zero or less and shows NEW.
                    int _DiffDay = (new TimeSpan(_GameDiscountDataList[position].end_date.Ticks - _GameDiscountDataList[position].start_date.Ticks)).Days;
                    int _StartToNow = (new TimeSpan(DateTime.Now.Ticks - _GameDiscountDataList[position].start_date.Ticks)).Days;

                    // NEW wins over the day count: an offer that started today shows NEW even when
                    // it lasts only 2 days.
                    if (_StartToNow < 1)
                    {
                        _Text[_First_Member, 3].SetText("NEW", TextView.BufferType.Normal);
                        _Text[_First_Member, 3].Visibility = ViewStates.Visible;
                    }
                    else if (_DiffDay <= 7)
                    {
                        _Text[_First_Member, 3].SetText(_DiffDay.ToString() + " " + MultipleLanguage.Description(DESCRIPTION_CONTENT.Game_Discount_View_D_LEFT), TextView.BufferType.Normal);
                        _Text[_First_Member, 3].Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        _Text[_First_Member, 3].Visibility = ViewStates.Gone;
                    }

                    _First_Member += 1;
                }

                // Gold offers show a fixed label on the BalloonA background. With a plain discount
                // present this is row 1, otherwise row 0.
                if (_GameDiscountDataList[position].is_gold == "1")
                {
                    _Text[_First_Member, 0].SetText(_GameDiscountDataList[position].discount_goldprice, TextView.BufferType.Normal);
                    _Text[_First_Member, 0].Visibility = ViewStates.Visible;
                    _Text[_First_Member, 1].SetText(_GameDiscountDataList[position].discount_goldpricemessage, TextView.BufferType.Normal);
                    _Text[_First_Member, 1].Visibility = ViewStates.Visible;
                    _Text[_First_Member, 2].SetText("GOLD", TextView.BufferType.Normal);
                    _Text[_First_Member, 2].Visibility = ViewStates.Visible;
                    _Text[_First_Member, 2].SetBackgroundResource(Resource.Drawable.BalloonA);

                    int _DiffDay = (new TimeSpan(_GameDiscountDataList[position].gold_end_date.Ticks - _GameDiscountDataList[position].gold_start_date.Ticks)).Days;
                    int _StartToNow = (new TimeSpan(DateTime.Now.Ticks - _GameDiscountDataList[position].gold_start_date.Ticks)).Days;

                    if (_StartToNow < 1)
                    {
                        _Text[_First_Member, 3].SetText("NEW", TextView.BufferType.Normal);
                        _Text[_First_Member, 3].Visibility = ViewStates.Visible;
                    }
                    else if (_DiffDay <= 7)
                    {
                        _Text[_First_Member, 3].SetText(_DiffDay.ToString() + " " + MultipleLanguage.Description(DESCRIPTION_CONTENT.Game_Discount_View_D_LEFT), TextView.BufferType.Normal);
                        _Text[_First_Member, 3].Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        _Text[_First_Member, 3].Visibility = ViewStates.Gone;
                    }

                    _First_Member += 1;
                }

                // Skipped when both rows are already used.
                if (_First_Member < 2)
                {
                    if (_GameDiscountDataList[position].is_xgp == "1")
                    {
                        // An is_xgp entry gets a price row only when its price message is not "0";
                        // the flag alone still shows the badge further down.
                        if (_GameDiscountDataList[position].discount_xgppricemessage != "0")
                        {
                            _Text[_First_Member, 0].SetText(_GameDiscountDataList[position].discount_xgpprice, TextView.BufferType.Normal);
                            _Text[_First_Member, 0].Visibility = ViewStates.Visible;
                            _Text[_First_Member, 1].SetText(_GameDiscountDataList[position].discount_xgppricemessage, TextView.BufferType.Normal);
                            _Text[_First_Member, 1].Visibility = ViewStates.Visible;
                            _Text[_First_Member, 2].SetText("XGP", TextView.BufferType.Normal);
                            _Text[_First_Member, 2].Visibility = ViewStates.Visible;
                            _Text[_First_Member, 2].SetBackgroundResource(Resource.Drawable.BalloonD);

                            int _DiffDay = (new TimeSpan(_GameDiscountDataList[position].xgp_end_date.Ticks - _GameDiscountDataList[position].xgp_start_date.Ticks)).Days;
                            int _StartToNow = (new TimeSpan(DateTime.Now.Ticks - _GameDiscountDataList[position].xgp_start_date.Ticks)).Days;

                            if (_StartToNow < 1)
                            {
                                _Text[_First_Member, 3].SetText("NEW", TextView.BufferType.Normal);
                                _Text[_First_Member, 3].Visibility = ViewStates.Visible;
                            }
                            else if (_DiffDay <= 7)
                            {
                                _Text[_First_Member, 3].SetText(_DiffDay.ToString() + " " + MultipleLanguage.Description(DESCRIPTION_CONTENT.Game_Discount_View_D_LEFT), TextView.BufferType.Normal);
                                _Text[_First_Member, 3].Visibility = ViewStates.Visible;
                            }
                            else
                            {
                                _Text[_First_Member, 3].Visibility = ViewStates.Gone;
                            }

                            _First_Member += 1;
                        }
                    }
                }

                // The is_ea offer is the last one checked, so it does not advance the row counter.
                if (_First_Member < 2)
                {
                    if (_GameDiscountDataList[position].is_ea == "1")
                    {
                        // Same message check as for is_xgp, with the BalloonC background.
                        if (_GameDiscountDataList[position].discount_eapricemessage != "0")
                        {
                            _Text[_First_Member, 0].SetText(_GameDiscountDataList[position].discount_eaprice, TextView.BufferType.Normal);
                            _Text[_First_Member, 0].Visibility = ViewStates.Visible;
                            _Text[_First_Member, 1].SetText(_GameDiscountDataList[position].discount_eapricemessage, TextView.BufferType.Normal);
                            _Text[_First_Member, 1].Visibility = ViewStates.Visible;
                            _Text[_First_Member, 2].SetText("EA PLAY", TextView.BufferType.Normal);
                            _Text[_First_Member, 2].Visibility = ViewStates.Visible;
                            _Text[_First_Member, 2].SetBackgroundResource(Resource.Drawable.BalloonC);

                            int _DiffDay = (new TimeSpan(_GameDiscountDataList[position].ea_end_date.Ticks - _GameDiscountDataList[position].ea_start_date.Ticks)).Days;
                            int _StartToNow = (new TimeSpan(DateTime.Now.Ticks - _GameDiscountDataList[position].ea_start_date.Ticks)).Days;

                            if (_StartToNow < 1)
                            {
                                _Text[_First_Member, 3].SetText("NEW", TextView.BufferType.Normal);
                                _Text[_First_Member, 3].Visibility = ViewStates.Visible;
                            }
                            else if (_DiffDay <= 7)
                            {
                                _Text[_First_Member, 3].SetText(_DiffDay.ToString() + " " + MultipleLanguage.Description(DESCRIPTION_CONTENT.Game_Discount_View_D_LEFT), TextView.BufferType.Normal);
                                _Text[_First_Member, 3].Visibility = ViewStates.Visible;
                            }
                            else
                            {
                                _Text[_First_Member, 3].Visibility = ViewStates.Gone;
                            }
                        }
                    }
                }

                // All badges were hidden at the top, so only flags equal to "1" end up visible.
                if (_GameDiscountDataList[position].is_xpa == "1")
                {
                    (ViewHolder).list_tag_XPA.Visibility = ViewStates.Visible;
                }

                if (_GameDiscountDataList[position].is_preorder == "1")
                {
                    (ViewHolder).list_tag_PRE.Visibility = ViewStates.Visible;
                }

                if (_GameDiscountDataList[position].is_xgp == "1")
                {
                    (ViewHolder).list_tag_XGP.Visibility = ViewStates.Visible;
                }

                if (_GameDiscountDataList[position].is_enhance == "1")
                {
                    (ViewHolder).list_tag_ENH.Visibility = ViewStates.Visible;
                }

                // Captured once, so the recording button's Tag holds this entry's values in the
                // order RecordingClicked passes them on.
                string[] _TemporaryStorageData = new string[4] {  _GameDiscountDataList[position].titleid, 
                                                                    _GameDiscountDataList[position].image_url,
                                                                    _GameDiscountDataList[position].title,
                                                                _GameDiscountDataList[position].store_url };

                (ViewHolder).list_button_ShareButton.Tag = _GameDiscountDataList[position].tag;
                (ViewHolder).list_button_DownloadButton.Tag = _GameDiscountDataList[position].tag;
                (ViewHolder).list_button_purchase.Tag = _GameDiscountDataList[position].store_url;
                (ViewHolder).list_entry_thumbimg.Tag = _GameDiscountDataList[position].store_url;
                (ViewHolder).list_button_recording.Tag = _TemporaryStorageData;

                // The header text is the default string forms of the two dates, joined with no
                // separator.
                ViewHolder.list_entry_header.SetText(_GameDiscountDataList[position].start_date.ToString() + _GameDiscountDataList[position].end_date.ToString(), TextView.BufferType.Normal);
                // Recording the tag lets GetView take the quick rebind path when this row is
                // recycled for an entry with the same tag.
                ViewHolder.list_Title_ID = _GameDiscountDataList[position].tag;

                (ViewHolder).list_header_layout.Visibility = ViewStates.Visible;
                (ViewHolder).list_header_layout.Visibility = ViewStates.Visible;
                (ViewHolder).list_header_line.Visibility = ViewStates.Visible;
                (ViewHolder).list_entry_header.Visibility = ViewStates.Visible;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Number of entries; 0 before the first Initialize.
        /// </summary>
        public override int Count
        {
            get
            {
                // Checked before locking, so an adapter that was never initialized reports 0
                // without taking the lock.
                if (_GameDiscountDataList == null)
                    return 0;

                int _Result = 0;
                 
                // Read under the same lock that Initialize and ClearList take.
                lock (_MutexListView)
                {
                    _Result = _GameDiscountDataList.Count;
                }

                return _Result;
            }
        }

        #endregion

        #region button event handling

        /// <summary>
        /// Share button handler; passes the entry's tag from the button's Tag.
        /// </summary>
        private void ShareClicked(object sender, EventArgs e)
        {
            lock (_MutexShare)
            {
                if (sender is ImageButton)
                {
                    if (Delegate_Click_Share != null)
                    {
                        // The Tag is the entry's tag string, set during game binding.
                        Delegate_Click_Share((string)(sender as Android.Views.View).Tag);
                    }
                }
            }
        }

        /// <summary>
        /// Raises the QA event with no data and without taking any lock.
        /// </summary>
        private void QAClicked(object sender, EventArgs e)
        {
            if (Delegate_Click_QA != null)
            {
                Delegate_Click_QA();
            }
        }

        /// <summary>
        /// Turns off the tips setting, removes the entry at index 0 and then raises the dismiss
        /// event. This method does not call NotifyDataSetChanged itself.
        /// </summary>
        private void DismissClicked(object sender, EventArgs e)
        {
            _SettingViewModel.ShowTips = false;

            if (_GameDiscountDataList.Count > 0)
            {
                // An empty list is left untouched.
                _GameDiscountDataList.RemoveAt(0);
            }

            if (Delegate_Click_Dismiss != null)
            {
                Delegate_Click_Dismiss();
            }
        }

        /// <summary>
        /// Download button handler: switches the button icon to the done image, then raises the
        /// download event with the entry's tag.
        /// </summary>
        private void DownloadClicked(object sender, EventArgs e)
        {
            lock (_MutexDownload)
            {
                if (sender is ImageButton)
                {
                    // Send runs the icon change on the app's synchronization context and waits for
                    // it to finish before the event is raised.
                    Application.SynchronizationContext.Send((_) =>
                    {
                        ((ImageView)sender).SetImageResource(Resource.Drawable.ic_download_done);
                    }, null);


                    // The event is raised inside the download lock, so subscribers finish before a
                    // download click from another thread can proceed.
                    if (Delegate_Click_Download != null)
                    {
                        Delegate_Click_Download((string)(sender as Android.Views.View).Tag);
                    }
                }
            }
        }

        #endregion 

    }
}
