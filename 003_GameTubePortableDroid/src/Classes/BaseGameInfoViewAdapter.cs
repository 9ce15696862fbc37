/*
 * Shows game info entries as list rows that hold up to nine thumbnails each. Initialize splits the
 * flat input into groups of nine under a static lock, so Count is the number of groups and GetView
 * binds one group per row. The row layout and the number of image slots depend on the FilterType
 * fixed in the constructor. Each shown thumbnail carries its game's ID, image, name and web link
 * in its Tag, and a tap raises Delegate_Notify_GameinfoImageClicked with that array. All image
 * loads of a row share one CancellationTokenSource, which ClearHolder cancels when the row view is
 * recycled.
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
    public class BaseGameInfoViewAdapter : BaseAdapter<List<GameInfoDataModel>>
    {
        #region Public Members
        
        /// <summary>
        /// Receives the four strings stored by InitializeImage, in this order: game ID, image, name
        /// and web link.
        /// </summary>
        public delegate void Notify_GameinfoImageClicked(string[] _ProfileData);
        
        /// <summary>
        /// Starts with an empty handler, so it can be invoked without a null check even when
        /// nothing has subscribed.
        /// </summary>
        public event Notify_GameinfoImageClicked Delegate_Notify_GameinfoImageClicked = delegate { };
        
        #endregion

        #region Local Members

        /// <summary>
        /// Static and shared by all instances; lock uses it to guard _GameInfoViewlist while it is
        /// cleared and refilled.
        /// </summary>
        private static readonly Mutex _MutexListView = new Mutex();

        private Activity _InterAct = null;

        private SettingViewModel _SettingViewModel = SettingViewModel.Instance;

        /// <summary>
        /// Groups of at most nine entries; every group except possibly the last holds exactly nine.
        /// </summary>
        private List<List<GameInfoDataModel>> _GameInfoViewlist = null;

        private static AdSize _AdSize = null;

        private AssetManager _AssetManager = null;

        private FilterType _FilterType = FilterType.TYPE_COUNT;

        #endregion

        #region Local Class

        /// <summary>
        /// Cached row widgets stored in the view's Tag, plus the one token source that all of the
        /// row's image loads share.
        /// </summary>
        class Holder : Java.Lang.Object
        {
            public CancellationTokenSource _ImageTask = null;

            public ImageView list_entry_thumbimgA = null;
            public ImageView list_entry_thumbimgB = null;
            public ImageView list_entry_thumbimgC = null;
            public ImageView list_entry_thumbimgD = null;
            public ImageView list_entry_thumbimgE = null;
            public ImageView list_entry_thumbimgF = null;
            public ImageView list_entry_thumbimgG = null;
            public ImageView list_entry_thumbimgH = null;
            public ImageView list_entry_thumbimgI = null;

            public TextView list_entry_TextA = null;
            public TextView list_entry_TextB = null;
            public TextView list_entry_TextC = null;
            public TextView list_entry_TextD = null;
            public TextView list_entry_TextE = null;
            public TextView list_entry_TextF = null;

            public TextView list_entry_NameA = null;
            public TextView list_entry_NameB = null;
            public TextView list_entry_NameC = null;
            public TextView list_entry_NameD = null;
            public TextView list_entry_NameE = null;
            public TextView list_entry_NameF = null;
        }

        #endregion

        #region Class Initialize & Finalize

        public BaseGameInfoViewAdapter(FilterType _Type)
        {
            _FilterType = _Type;
        }

        #endregion

        #region Override Methods
        public void NotifyFilterTypeChanged(FilterType _FilterType)
        {
        }
        /// <summary>
        /// Empties the groups in place; has no effect before Initialize has created the list.
        /// </summary>
        public void ClearList()
        {
            if(_GameInfoViewlist != null)
            {
                lock(_MutexListView)
                {
                    if(_GameInfoViewlist.Count > 0)
                    {
                        _GameInfoViewlist.Clear();
                    }
                }
            }
        }
        /// <summary>
        /// Regroups the input into rows of nine. Example: 20 entries give groups of 9, 9 and 2, so
        /// Count becomes 3; exactly 18 entries give two full groups and no empty trailing group.
        /// ClearList takes the same lock again, which Monitor allows.
        /// </summary>
        public void Initialize(List<GameInfoDataModel> _GameInfoDataList)
        {
            if(_GameInfoViewlist == null)
            {
                _GameInfoViewlist = new List<List<GameInfoDataModel>>();
            }
            lock (_MutexListView)
            {
                ClearList();

                List<GameInfoDataModel> _DataList = new List<GameInfoDataModel>();
                foreach (GameInfoDataModel _DataModel in _GameInfoDataList)
                {
                    _DataList.Add(_DataModel);

                    // A full group is stored and a new list is started, so stored groups are not
                    // modified afterwards.
                    if(_DataList.Count == 9)
                    {
                        _GameInfoViewlist.Add(_DataList);
                        _DataList = new List<GameInfoDataModel>();
                    }
                }

                // Stores the partial last group; skipped when the input is empty or its length is
                // a multiple of nine.
                if (_DataList.Count != 0)
                {
                    _GameInfoViewlist.Add(_DataList);
                }
            }
        }
        /// <summary>
        /// Returns null for a missing list or a position at or past the end, rather than throwing.
        /// </summary>
        public override List<GameInfoDataModel> this[int position] 
        { 
            get 
            {
                if (_GameInfoViewlist == null) return null;
                else if (position >= _GameInfoViewlist.Count) return null;
                else if (position > _GameInfoViewlist.Count) return null;
                return _GameInfoViewlist[position];
            } 
        }
        /// <summary>
        /// Returns the boxed position, not the group.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        /// <summary>
        /// _Act must not be null, because its Assets are read immediately.
        /// </summary>
        public void SetActivity(Activity _Act)
        {
            _InterAct = _Act;
            _AssetManager = _InterAct.Assets;
        }
        /// <summary>
        /// GAMEINFO_NEW_RELEASE inflates list_item_gameinfo_1, and every other filter type uses
        /// list_item_gameinfo_2. Under INFO_YOUTUBE_REVIEW only the six image slots A to F are
        /// looked up and wired.
        /// </summary>
        private View CreateView(ref Holder ViewHolder)
        {
            View _NewView = null;

            switch (_FilterType)
            {
                case FilterType.GAMEINFO_NEW_RELEASE:
                    {
                        _NewView = LayoutInflater.From(Application.Context).Inflate(Resource.Layout.list_item_gameinfo_1, null);
                    }
                    break;
                case FilterType.INFO_YOUTUBE_REVIEW:
                    {
                        _NewView = LayoutInflater.From(Application.Context).Inflate(Resource.Layout.list_item_gameinfo_2, null);
                    }
                    break;
                default:
                    {
                        _NewView = LayoutInflater.From(Application.Context).Inflate(Resource.Layout.list_item_gameinfo_2, null);
                    }
                    break;
            }

            ViewHolder = new Holder();

            ViewHolder.list_entry_thumbimgA = _NewView.FindViewById<ImageView>(Resource.Id.list_entry_thumbimgA);
            ViewHolder.list_entry_thumbimgB = _NewView.FindViewById<ImageView>(Resource.Id.list_entry_thumbimgB);
            ViewHolder.list_entry_thumbimgC = _NewView.FindViewById<ImageView>(Resource.Id.list_entry_thumbimgC);
            ViewHolder.list_entry_thumbimgD = _NewView.FindViewById<ImageView>(Resource.Id.list_entry_thumbimgD);
            ViewHolder.list_entry_thumbimgE = _NewView.FindViewById<ImageView>(Resource.Id.list_entry_thumbimgE);
            ViewHolder.list_entry_thumbimgF = _NewView.FindViewById<ImageView>(Resource.Id.list_entry_thumbimgF);
            if (_FilterType != FilterType.INFO_YOUTUBE_REVIEW)
            {
                ViewHolder.list_entry_thumbimgG = _NewView.FindViewById<ImageView>(Resource.Id.list_entry_thumbimgG);
                ViewHolder.list_entry_thumbimgH = _NewView.FindViewById<ImageView>(Resource.Id.list_entry_thumbimgH);
                ViewHolder.list_entry_thumbimgI = _NewView.FindViewById<ImageView>(Resource.Id.list_entry_thumbimgI);
            }

            // Click handlers are attached once per inflated view. Recycled views keep them,
            // because reuse goes through ClearHolder and not through this method.
            ViewHolder.list_entry_thumbimgA.Click += HandleImageClicked;
            ViewHolder.list_entry_thumbimgB.Click += HandleImageClicked;
            ViewHolder.list_entry_thumbimgC.Click += HandleImageClicked;
            ViewHolder.list_entry_thumbimgD.Click += HandleImageClicked;
            ViewHolder.list_entry_thumbimgE.Click += HandleImageClicked;
            ViewHolder.list_entry_thumbimgF.Click += HandleImageClicked;
            if (_FilterType != FilterType.INFO_YOUTUBE_REVIEW)
            {
                ViewHolder.list_entry_thumbimgG.Click += HandleImageClicked;
                ViewHolder.list_entry_thumbimgH.Click += HandleImageClicked;
                ViewHolder.list_entry_thumbimgI.Click += HandleImageClicked;
            }

            _NewView.Tag = ViewHolder;

            return _NewView;
        }
        /// <summary>
        /// Forwards the Tag that InitializeImage stored on the tapped image view to every
        /// subscriber.
        /// </summary>
        private void HandleImageClicked(object sender, EventArgs e)
        {
            ImageView _ClickedImage = (ImageView)sender;
            if(_ClickedImage != null)
            {
                Delegate_Notify_GameinfoImageClicked((string[])_ClickedImage.Tag);
            }
        }
        /// <summary>
        /// For a recycled view that has no holder, inflates a new row and replaces the caller's
        /// view through ref, so the caller returns the new row. Otherwise it cancels the shared
        /// token source of the previous item's image loads.
        /// </summary>
        private Holder ClearHolder(ref View _View)
        {
            Holder _ViewHolder = (Holder)_View.Tag;
            if (_ViewHolder == null)
            {
                _View = CreateView(ref _ViewHolder);
                return _ViewHolder;
            }
            else
            {
                if (_ViewHolder._ImageTask != null)
                {
                    _ViewHolder._ImageTask.Cancel();
                }
                return _ViewHolder;
            }
        }
        /// <summary>
        /// Binds slot _IndexPosition of group _ListIndex to one image view, or hides the view when
        /// the group is shorter. Example: a last group of 2 entries shows A and B and sets C onward
        /// to Gone.
        /// </summary>
        private void InitializeImage(int _IndexPosition, int _ListIndex, Holder ViewHolder, ImageView _TargetImageView)
        {
            if (_IndexPosition < _GameInfoViewlist[_ListIndex].Count)
            {
                ImageMaker _ImageMaker = new ImageMaker(_GameInfoViewlist[_ListIndex][_IndexPosition].Image, _TargetImageView);
                // After ClearHolder has cancelled the shared source, the first slot bound creates
                // a new one and the later slots of the row reuse it. One cancel therefore stops
                // all of the row's loads.
                if (ViewHolder._ImageTask == null || ViewHolder._ImageTask.IsCancellationRequested)
                {
                    ViewHolder._ImageTask = new CancellationTokenSource();
                }
                _ImageMaker.Initialize(ViewHolder._ImageTask, false, true, 100, 100);
                _TargetImageView.Visibility = ViewStates.Visible;
                // HandleImageClicked passes this array to subscribers in exactly this order.
                _TargetImageView.Tag = new string[]{ _GameInfoViewlist[_ListIndex][_IndexPosition].GAMEID,
                    _GameInfoViewlist[_ListIndex][_IndexPosition].Image,
                    _GameInfoViewlist[_ListIndex][_IndexPosition].Name,
                    _GameInfoViewlist[_ListIndex][_IndexPosition].WebLink};
            }
            else
            {
                _TargetImageView.Visibility = ViewStates.Gone;
            }
        }
        /// <summary>
        /// Binds one group per row; any exception during binding returns an empty View instead.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            try
            {
                View _View = convertView;
                List<GameInfoDataModel> _GameInfoData = _GameInfoViewlist[position];
                Holder ViewHolder = null;
                if (_View == null)
                {
                    _View = CreateView(ref ViewHolder);
                }
                else
                {
                    ViewHolder = ClearHolder(ref _View);
                }
                if (_GameInfoData != null)
                {
                    InitializeImage(0, position, ViewHolder, ViewHolder.list_entry_thumbimgA);
                    InitializeImage(1, position, ViewHolder, ViewHolder.list_entry_thumbimgB);
                    InitializeImage(2, position, ViewHolder, ViewHolder.list_entry_thumbimgC);
                    InitializeImage(3, position, ViewHolder, ViewHolder.list_entry_thumbimgD);
                    InitializeImage(4, position, ViewHolder, ViewHolder.list_entry_thumbimgE);
                    InitializeImage(5, position, ViewHolder, ViewHolder.list_entry_thumbimgF);
                    if (_FilterType != FilterType.INFO_YOUTUBE_REVIEW)
                    {
                        InitializeImage(6, position, ViewHolder, ViewHolder.list_entry_thumbimgG);
                        InitializeImage(7, position, ViewHolder, ViewHolder.list_entry_thumbimgH);
                        InitializeImage(8, position, ViewHolder, ViewHolder.list_entry_thumbimgI);
                    }
                }
                return _View;
            }
            catch
            {
                return new View(Application.Context);
            }
        }
        /// <summary>
        /// The number of groups of nine, not the number of entries; zero before Initialize.
        /// </summary>
        public override int Count
        {
            get
            {
                if (_GameInfoViewlist == null) return 0;
                return _GameInfoViewlist.Count;
            }
        }
        #endregion
    }
}
