using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using GameTubePortable.Models;
using GameTubePortable.ViewModels;

namespace GameTubePortable.Droid.Fragments
{
    /// <summary>
    /// Screenshot tab of the media pages. Loading and message events are routed through the
    /// FragmentMedia overrides below.
    /// </summary>
    public class FragmentScreenShot : FragmentMedia
    {
        private MediaViewModel _ScreenshotViewModel = null;

        public event MediaViewModel.Notify_Message_Updated Delegate_Notify_Message_Updated;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Initialize(MEDIA_TYPE.MY_SCREENSHOT, FragmentProfile.NewInstance());
            // The view model is created once per fragment instance. Its delegates and data are
            // still set up on every OnCreate and released in OnDestroy.
            if (_ScreenshotViewModel == null)
            {
                _ScreenshotViewModel = new MediaViewModel(MEDIA_TYPE.MY_SCREENSHOT);
            }
            _ScreenshotViewModel.InitializeDelegate();
            _ScreenshotViewModel.InitializeMediaViewModel();
            InitializeViewModel(_ScreenshotViewModel, MEDIA_TYPE.MY_SCREENSHOT);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View _View = inflater.Inflate(Resource.Layout.GameClipListView, container, attachToRoot: false);
            _MediaDataListView = _View.FindViewById<ListView>(Resource.Id.GameClipsListView);
            _MediaDataSwipeView = _View.FindViewById<SwipeRefreshLayout>(Resource.Id.GameClipsSwipeRefreshLayout);
            _ListHeaderLayout = _View.FindViewById<LinearLayout>(Resource.Id.ListHeaderLayout);
            _MediaDataLayout = _View.FindViewById<LinearLayout>(Resource.Id.GameClipsMediaHeader);
            _TopHeader = _View.FindViewById<TextView>(Resource.Id.MediaHeaderTextView);
            _LoadingVisualManager.InitializeView(_View);
            _LoadingVisualManager.Initialize();
            InitializeMediaDataListView();
            InitializeSwipeView();
            return _View;
        }

        public override void OnStart()
        {
            base.OnStart();
            NotifyOnCreateViewReady(FRAGMENT_TYPE.SCREENSHOT);
        }

        protected override void NotifyMessageUpdated(string _Message, DebugLevel _Level)
        {
            // With no subscriber the message is dropped.
            Delegate_Notify_Message_Updated?.Invoke(_Message, _Level);
        }

        protected override void HandleLoadingUpdated(LOADING_TYPE _Type, string _Label, MENU_ITEM _MenuItem, bool _UpdateTextOnly, PAGE_TYPE _Page)
        {
            // Only loading updates for the captures menu on the capture-DVR page reach this
            // fragment's loading visuals. All others are ignored.
            if (_MenuItem == MENU_ITEM.IN_THE_CAPTURES && _Page == PAGE_TYPE.IN_THE_CAPTURE_DVR)
            {
                _LoadingVisualManager.HandleLoadingUpdated(_Type, _Label, _UpdateTextOnly: _UpdateTextOnly);
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // The view model outlives the view: OnDestroyView releases only view-bound objects,
            // and the view model is finalized here.
            _ScreenshotViewModel.FinalizeDelegate();
            _ScreenshotViewModel.FinalizeMediaViewModel();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _LoadingVisualManager.DestroyView();
            FinalizeMediaDataListView();
            FinalizeSwipeView();
        }
    }
}
