/*
 * Shows game clips as a media list in an Android fragment, built on a shared media fragment base.
 * OnCreate sets the game clip media type and a profile fragment, then builds the clip view model
 * and starts it. OnCreateView inflates the layout, fills the base view fields, prepares the
 * optional loading visual, and sets up the list and the pull-to-refresh view. Loading and message
 * updates from the base are passed on to the loading visual or to subscribers. OnDestroyView frees
 * view parts, while OnDestroy shuts down the view model.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.SwipeRefreshLayout.Widget;

using GameTubePortable;
using GameTubePortable.Droid;
using GameTubePortable.Models;
using static GameTubePortable.MENU_ITEM;
using static GameTubePortable.Models.MEDIA_TYPE;
using static GameTubePortable.Models.LOADING_TYPE;
using static GameTubePortable.PAGE_TYPE;
using static GameTubePortable.FRAGMENT_TYPE;
using GameTubePortable.ViewModels;


namespace GameTubePortable.Droid.Fragments
{
    public class FragmentGameClip : FragmentMedia
    {
        /// <summary>
        /// Created once and reused if OnCreate runs again; OnDestroy finalizes it but leaves the
        /// reference set.
        /// </summary>
        private MediaViewModel _MainGameClipViewModel = null;

        public FragmentGameClip() : base() { }

        public delegate void Notify_Message_Updated(string _Message, DebugLevel _Level = DebugLevel.INFO);
        public event Notify_Message_Updated Delegate_Notify_Message_Updated;

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // OnCreate runs before OnCreateView, so this setup and the view model are ready before
            // any view is bound.
            Initialize(MEDIA_TYPE_GAME_CLIP, FragmentProfile.NewInstance());
            InitializeViewModel();
        }

        private void InitializeView(View _View)
        {
            // These are inherited fields; they are filled here before InitializeMediaDataListView
            // and InitializeSwipeView run.
            _MediaDataListView = _View.FindViewById<ListView>(Resource.Id.GameClipsListView);
            _MediaDataSwipeView = _View.FindViewById<SwipeRefreshLayout>(Resource.Id.GameClipsSwipeRefreshLayout);
            _ListHeaderLayout = _View.FindViewById<LinearLayout>(Resource.Id.ListHeaderLayout);
            _MediaDataLayout = _View.FindViewById<LinearLayout>(Resource.Id.GameClipsMediaHeader);
            _TopHeader = (TextView)_View.FindViewById(Resource.Id.MediaHeaderTextView);
        }

        private void InitializeViewModel()
        {
            if (_MainGameClipViewModel == null)
            {
                _MainGameClipViewModel = new MediaViewModel(MEDIA_TYPE_GAME_CLIP);
            }
            // Both start calls run on every OnCreate, even for a reused object, pairing with the
            // finalize calls in OnDestroy.
            _MainGameClipViewModel.InitializeDelegate();
            _MainGameClipViewModel.InitializeMediaViewModel();
            InitializeViewModel(_MainGameClipViewModel, MEDIA_TYPE_GAME_CLIP);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // With attachToRoot false, the fragment manager adds the returned view to the
            // container itself.
            View _View = inflater.Inflate(Resource.Layout.GameClipListView, container, attachToRoot: false);
            InitializeView(_View);
            // The loading visual is optional, so a null manager skips its setup.
            if (_LoadingVisualManager != null)
            {
                _LoadingVisualManager.InitializeView(_View);
                _LoadingVisualManager.Initialize();
            }
            InitializeMediaDataListView();
            InitializeSwipeView();
            return _View;
        }

        protected override void NotifyMessageUpdated(string _Message, DebugLevel _Level)
        {
            // With no subscribers, the message is dropped.
            Delegate_Notify_Message_Updated?.Invoke(_Message, _Level);
            return;
        }

        protected override void HandleLoadingUpdated(LOADING_TYPE _Type, string _Label, MENU_ITEM _MenuItem, Boolean _UpdateTextOnly = false, PAGE_TYPE _Page = PAGE_TYPE_NONE)
        {
            // Only MENU_ITEM_MAIN with PAGE_TYPE_GAME_CLIP reaches the loading visual; for example
            // MAIN with another page, or INTRODUCTION, does nothing.
            switch (_MenuItem)
            {
                case MENU_ITEM_INTRODUCTION:
                    break;
                case MENU_ITEM_MAIN:
                    switch (_Page)
                    {
                        case PAGE_TYPE_GAME_CLIP:
                            if (_LoadingVisualManager != null) _LoadingVisualManager.HandleLoadingUpdated(_Type, _Label, _UpdateTextOnly: _UpdateTextOnly);
                            break;
                    }
                    break;
                default:
                    break;
            }
        }
        public override void OnStart()
        {
            base.OnStart();
            // Sent on every start, after base.OnStart, tagged as the main media fragment.
            NotifyOnCreateViewReady(FRAGMENT_TYPE_MAIN_MEDIA);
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
            if (_MainGameClipViewModel != null)
            {
                _MainGameClipViewModel.FinalizeDelegate();
                _MainGameClipViewModel.FinalizeMediaViewModel();
            }
        }
        public override void OnDestroyView()
        {
            // Only view parts are freed here; the view model outlives the view and is finalized in
            // OnDestroy.
            base.OnDestroyView();
            if (_LoadingVisualManager != null) _LoadingVisualManager.DestroyView();
            FinalizeMediaDataListView();
            FinalizeSwipeView();
        }
    }
}
