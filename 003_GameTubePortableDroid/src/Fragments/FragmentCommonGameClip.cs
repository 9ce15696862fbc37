/*
 * A fragment built on FragmentMedia that shows the common game-clip media list. OnCreate runs the
 * base setup and then builds a FriendMediaViewModel fixed to MEDIA_TYPE.COMMON_GAMECLIP, which is
 * handed to the base class. OnCreateView inflates the layout, binds the base class's view fields,
 * and then lets the base wire up the list and swipe views. Views are torn down in OnDestroyView,
 * while the view model lives on until OnDestroy, so the view can be rebuilt without losing its
 * data. Loading-state updates reach the loading manager only for three menu items, and only for
 * the FRIEND_GAMECLIP page.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using GameTubePortable.Models;
using GameTubePortable.ViewModels;
using AndroidX.SwipeRefreshLayout.Widget;
using GameTubePortable.Droid.Classes;

namespace GameTubePortable.Droid.Fragments
{
    public class FragmentCommonGameClip : FragmentMedia
    {
        private FriendMediaViewModel _CommonGameClipViewModel = null;

        public FragmentCommonGameClip() { }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The base class is set up before the view model exists, so InitializeViewModel below
            // can pass the view model into an already initialized base.
            Initialize(MEDIA_TYPE.COMMON_GAMECLIP, FragmentFriendProfile.NewInstance());
            InitializeViewModel();
        }

        private void InitializeViewModel()
        {
            _CommonGameClipViewModel = new FriendMediaViewModel(MEDIA_TYPE.COMMON_GAMECLIP);
            // The view model's delegates are set up before it is passed to the base class, which
            // may subscribe to them.
            _CommonGameClipViewModel.InitializeDelegate();

            InitializeViewModel(_CommonGameClipViewModel, MEDIA_TYPE.COMMON_GAMECLIP);
        }

        public override void OnStart()
        {
            base.OnStart();
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        public override void OnStop()
        {
            base.OnStop();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // The view model is released only here, after base teardown, so it outlives
            // OnDestroyView and survives a view rebuild.
            FinalizeGameClip();
        }

        public void FinalizeGameClip()
        {
            // This guard lets the method run even when OnCreate never built the view model.
            if (_CommonGameClipViewModel != null)
            {
                _CommonGameClipViewModel.ClearDownloadData();
                _CommonGameClipViewModel.ClearDataModelList();
                _CommonGameClipViewModel.ClearSortedList();
                _CommonGameClipViewModel.FinalizeMediaViewModel();
                _CommonGameClipViewModel.FinalizeDelegate();
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            if (_LoadingVisualManager != null)
            {
                _LoadingVisualManager.DestroyView();
            }

            // These undo the list and swipe setup done in OnCreateView.
            FinalizeMediaDataListView();
            FinalizeSwipeView();
        }


        private void InitializeView(View _View)
        {
            // FindViewById returns null when the id is absent from the inflated layout, so each
            // field may stay null.
            _MediaDataListView = _View.FindViewById<ListView>(Resource.Id.ListView_Media_DataList);
            _MediaDataSwipeView = _View.FindViewById<SwipeRefreshLayout>(Resource.Id.SwipeRefreshLayout);
            _ListHeaderLayout = _View.FindViewById<LinearLayout>(Resource.Id.HeaderLayOut);
            _MediaDataLayout = _View.FindViewById<LinearLayout>(Resource.Id.MediaDataLayout);
            _TopHeader = _View.FindViewById<TextView>(Resource.Id.MEDIA_HEADER);
        }

        public void SwitchMediaType(MENU_ITEM _Type)
        {
            // COMMON_GAMECLIP is the fallback, so any other menu item, including NONE, selects
            // game clips; for example, COMMON_GAMESCREENSHOT maps to
            // MEDIA_TYPE.COMMON_GAMESCREENSHOT.
            _MediaType = MEDIA_TYPE.COMMON_GAMECLIP;

            if (_Type == MENU_ITEM.COMMON_GAMESCREENSHOT)
                _MediaType = MEDIA_TYPE.COMMON_GAMESCREENSHOT;

            if (_Type == MENU_ITEM.COMMON_OTHERPERSON_GAMECLIP)
                _MediaType = MEDIA_TYPE.COMMON_OTHERPERSON_GAMECLIP;

            base.SwitchMediaType(_MediaType);
            // The base class switches before the view model. This needs OnCreate to have created
            // the view model first.
            _CommonGameClipViewModel.SwitchMediaType(_MediaType);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = null;

            {
                // attachToRoot is false because the fragment manager attaches the returned view
                // itself.
                view = inflater.Inflate(Resource.Layout.Fragment_CommonGameClip, container, false);
            }

            // The view fields must be bound before the list and swipe views are initialized below,
            // since those calls use them.
            InitializeView(view);

            if (_LoadingVisualManager != null)
            {
                _LoadingVisualManager.InitializeView(view);
                _LoadingVisualManager.Initialize();
            }

            InitializeMediaDataListView();
            InitializeSwipeView();

            // Listeners are told only after the list and swipe views are wired.
            NotifyOnCreateViewReady(FRAGMENT_TYPE.COMMON_GAMECLIP);

            return view;
        }

        public void CancelHandleDownloadDataTask()
        {
            // Like Reset, this needs OnCreate to have run so that the view model exists.
            _CommonGameClipViewModel.CancelHandleDownloadDataTask();
        }

        public void Reset()
        {
            _CommonGameClipViewModel.InitializeMediaViewModel();
        }

        protected override void HandleLoadingUpdated(LOADING_TYPE _Type, string _Label = "", MENU_ITEM _MenuItem = MENU_ITEM.NONE, bool _UpdateTextOnly = false, PAGE_TYPE _Page = PAGE_TYPE.NONE)
        {
            // Both filters must pass: for example, menu COMMON_GAMESCREENSHOT with page
            // FRIEND_GAMECLIP reaches the manager, while the same menu with the default page NONE
            // is ignored.
            if (!(_MenuItem == MENU_ITEM.COMMON_GAMECLIP || _MenuItem == MENU_ITEM.COMMON_GAMESCREENSHOT
                || _MenuItem == MENU_ITEM.COMMON_OTHERPERSON_GAMECLIP))
            {
                return;
            }

            if (_Page != PAGE_TYPE.FRIEND_GAMECLIP)
            {
                return;
            }

            if (_LoadingVisualManager != null)
            {
                _LoadingVisualManager.HandleLoadingUpdated(_Type, _Label, _UpdateTextOnly);
            }
        }
    }
}
