/*
 * Shows a list of media items (screenshots or game clips) in a ListView, keeps that list in step
 * with a MediaViewModel, and passes user actions out as events. Initialize must run before
 * InitializeViewModel, because InitializeViewModel only hooks the loading manager and loading
 * animation once Initialize has created them. Fetches run on background tasks through
 * DownloadMediaDataFromXBOXLive. The view model answers through SortMediaData or
 * HandleContinueDataUpdated, which rebuild _MediaDataList under a shared lock and push it to the
 * adapter on the UI thread. Row taps and buttons only raise events; HandleShowcase, HandleDownload
 * and HandleShareUI are the public entry points that then act on the stored position or selection.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.SwipeRefreshLayout.Widget;
using GameTubePortable.Droid.Activities;
using GameTubePortable.Droid.Classes;
using GameTubePortable.Models;
using GameTubePortable.ViewModels;
using utilityDvrHub;

namespace GameTubePortable.Droid.Fragments
{
    /// <summary>
    /// Base fragment that holds list state and the wiring logic. Derived fragments supply the views
    /// (_MediaDataListView, _MediaDataSwipeView, _ListHeaderLayout, _TopHeader) and call the
    /// Initialize and Finalize helpers around them.
    /// </summary>
    public class FragmentMedia : Fragment
    {
        /// <summary>
        /// Supplies the data and raises the update events. Most members guard against it being null
        /// and return early when it is.
        /// </summary>
        protected MediaViewModel _MediaViewModel;
        /// <summary>
        /// Shared settings instance. It decides whether a tips row or an advertisement banner is
        /// added, and it receives ConnectStatus after a refresh that returns items.
        /// </summary>
        protected SettingViewModel _SettingViewModel = SettingViewModel.Instance;
        /// <summary>
        /// Receives gameclip and screenshot counts and background URLs. It is set only through
        /// Initialize.
        /// </summary>
        protected FragmentProfile _FragmentProfile = null;

        protected MediaDataAdapter _MediaDataAdapter;
        protected LoadingVisualManager _LoadingVisualManager = null;
        protected Android.App.Activity _ParentActivity = null;

        /// <summary>
        /// The first visible row view and the title that was last copied into _TopHeader. They let
        /// the header update skip work when nothing has changed; ResetListView clears both.
        /// </summary>
        protected View _PreListHeader = null;
        protected string _PreHeaderTitle = "";
        /// <summary>
        /// Header text view that shows the title of the top visible row. It is also stored in the
        /// list view's Tag.
        /// </summary>
        protected TextView _TopHeader;

        protected LinearLayout _ListHeaderLayout = null;
        protected ListView _MediaDataListView = null;
        protected SwipeRefreshLayout _MediaDataSwipeView = null;
        protected LinearLayout _MediaDataLayout = null;
        /// <summary>
        /// The list currently shown. It is replaced as a whole by GetSortedList or
        /// updateGameScreenshotByProfileData, so references taken earlier may point to an old list.
        /// Index 0 may hold a tips row or a banner row instead of real media.
        /// </summary>
        protected List<MediaDataModel> _MediaDataList = null;
        protected LoadingAnimation _LoadingAnimation = null;

        /// <summary>
        /// Chooses the screenshot or clip paths, the page and menu mapping, and which pages skip
        /// fetching.
        /// </summary>
        protected MEDIA_TYPE _MediaType = MEDIA_TYPE.MY_SCREENSHOT;
        private PermissionRequest _PermissionRequest = null;

        /// <summary>
        /// A new source is created on every fetch. Its token is passed only to
        /// Task.Factory.StartNew, so it can stop a task only before the task starts running.
        /// </summary>
        private CancellationTokenSource _DownloadTaskCancelToken;



        /// <summary>
        /// Stops SortMediaData and HandleContinueDataUpdated from rebuilding _MediaDataList at the
        /// same time when the view model calls them from different threads.
        /// </summary>
        private readonly Object Mutex = new Object();

        DvrHubDownload gDownload = new DvrHubDownload();
        /// <summary>
        /// Last first-visible position handled by UpdateHeaderInformation. The value -1 means none,
        /// so the next call always goes ahead.
        /// </summary>
        private int _PrePosition = -1; 
        /// <summary>
        /// Position of the last tapped row. ListItemClicked writes it and HandleShowcase reads it
        /// later, so it must still match _MediaDataList when HandleShowcase runs.
        /// </summary>
        int gCurrentPosition = 0;

        public delegate void Notify_DVB_Dismiss_Button_Clicked(bool _Go_to_Gameinfo);
        public event Notify_DVB_Dismiss_Button_Clicked? Delegate_Notify_DVB_Dismiss_Button_Clicked;

        public delegate void Notify_QA_Button_Clicked();
        public event Notify_QA_Button_Clicked? Delegate_Notify_QA_Button_Clicked;

        public event Notify_MediaDownloadTriggerd? Delegate_Notify_MediaDownloadTriggerd;

        public delegate void Notify_FragmentReady(FRAGMENT_TYPE _Type);
        public event Notify_FragmentReady? Delegate_Notify_FragmentReady;

        public delegate void Notify_SwipeToRefresh(REFRESH_TYPE _Type);
        public event Notify_SwipeToRefresh? Delegate_Notify_SwipeToRefresh;

        public delegate void Notify_Click_Showcase(PAGE_TYPE inPageType, DOWNLOAD_TYPE inDownloadType);
        public event Notify_Click_Showcase? Delegate_Notify_Click_Showcase;

        public delegate void Notify_Login_Click();
        public event Notify_Login_Click? Delegate_Notify_Login_Click;

        /// <summary>
        /// Stores the media type and view model, then subscribes the fragment's handlers to the
        /// view model, the loading visual manager and the loading animation. FinalizeViewModel
        /// removes the same handlers.
        /// </summary>
        protected void InitializeViewModel(MediaViewModel _TargetViewModel, MEDIA_TYPE MediaType)
        {
            _MediaType = MediaType;
            _MediaViewModel = _TargetViewModel;
            // With no view model, only the media type is recorded and no event is hooked.
            if (_MediaViewModel == null)
                return;
            _MediaViewModel.Delegate_Notify_Download_Error += HandleDownloadError;
            _MediaViewModel.Delegate_Notify_Page_Recording_Update += HandleRecordingUpdated;
            _MediaViewModel.Delegate_Notify_MediaData_Updated += SortMediaData;
            _MediaViewModel.Delegate_Notify_ContinueMediaDataUpdated += HandleContinueDataUpdated;
            _MediaViewModel.Delegate_Notify_Message_Updated += HandleMessageUpdated;
            _MediaViewModel.Delegate_Notify_ContinueDownload += HandleContinueDownload;
            // This is non-null only if Initialize has already run; otherwise the refresh, share
            // and dismiss buttons stay unhooked.
            if (_LoadingVisualManager != null)
            {
                _LoadingVisualManager.Delegate_Notify_Refresh_Button_Clicked += RefreshPage;
                _LoadingVisualManager.Delegate_Notify_Share_Button_Clicked += HandleShareSelection;
                _LoadingVisualManager.Delegate_Notify_DVB_Dismiss_Button_Clicked += Handle_DVB_Dismiss_Button_Clicked;
            }

            if (_LoadingAnimation != null)
                _LoadingAnimation.Delegate_Notify_LoadingStatus_Updated += HandleLoadingUpdated;
        }


        /// <summary>
        /// Logs the failure as one analytics event whose text joins type and message with an
        /// underscore; for example ("Net", "Fail") becomes "Net_Fail".
        /// </summary>
        private void HandleDownloadError(string _ErrorType, string _ErrorMessage)
        {
            FirebaseAnalyticsManager.Instance.LogEvent(BEHAVIOR_TYPE.BEHAVIOR_ERROR, _ErrorType + "_" + _ErrorMessage);
        }


        private void Handle_DVB_Dismiss_Button_Clicked(bool _Go_to_Gameinfo)
        {
            Delegate_Notify_DVB_Dismiss_Button_Clicked?.Invoke(_Go_to_Gameinfo);
        }

        private void HandleRecordingUpdated()
        {
            UpdateListDataToProfile();
        }

        /// <summary>
        /// Converts the loading manager's share choice into a download type: URL maps to
        /// DOWNLOAD_TYPE_URL and any other choice to DOWNLOAD_TYPE_SHARE. Listeners then get that
        /// type with the current page.
        /// </summary>
        private void HandleShareSelection(LoadingVisualManager.SHARE_TYPE _Type)
        {
            DOWNLOAD_TYPE CurrentDownloadType = DOWNLOAD_TYPE.DOWNLOAD_TYPE_SHARE;
            if (_Type == LoadingVisualManager.SHARE_TYPE.URL)
                CurrentDownloadType = DOWNLOAD_TYPE.DOWNLOAD_TYPE_URL;
            Delegate_Notify_MediaDownloadTriggerd?.Invoke(GetCurrentPageType(), CurrentDownloadType);
        }

        /// <summary>
        /// The view model sends a continuation token, and this starts another fetch that carries
        /// it.
        /// </summary>
        private void HandleContinueDownload(string _ContinueToken)
        {
            DownloadMediaDataFromXBOXLive(_ContinueToken);
        }


        /// <summary>
        /// Installs the adapter and subscribes its row-button events. A null adapter leaves the
        /// current one and its hooks unchanged.
        /// </summary>
        protected void InitializeAdapter(MediaDataAdapter _TargetAdapter)
        {
            if (_TargetAdapter == null)
                return;

            // Send runs the lambda on the UI thread and blocks until it finishes. The field is
            // therefore set before the subscriptions below read it.
            Android.App.Application.SynchronizationContext.Send((_) =>
            {
                _MediaDataAdapter = _TargetAdapter;
                _MediaDataAdapter.NotifyDataSetChanged();
            }, null);

            _MediaDataAdapter.Delegate_Click_Download += HandleDownloadClicked;
            _MediaDataAdapter.Delegate_Click_Share += HandleShareClicked;
            _MediaDataAdapter.Delegate_Click_Dismiss += HandleDismissClicked;
            _MediaDataAdapter.Delegate_Click_QA += HandleQAClicked;
            _MediaDataAdapter.Delegate_Click_Login += HandleLoginClicked;
        }

        private void HandleLoginClicked()
        {
            Delegate_Notify_Login_Click?.Invoke();
        }

        private void HandleQAClicked()
        {
            Delegate_Notify_QA_Button_Clicked?.Invoke();
        }

        /// <summary>
        /// Removes whatever sits at index 0, which is the slot where UpdateScreenList puts the tips
        /// row. The adapter is then refreshed and the header state reset on the UI thread.
        /// </summary>
        private void HandleDismissClicked()
        {
            _MediaDataList.RemoveAt(0);
            Android.App.Application.SynchronizationContext.Send((_) =>
            {
                _MediaDataAdapter.NotifyDataSetChanged();
                ResetListView();
            }, null);
        }

        /// <summary>
        /// Called by the view model with status text. It forwards to NotifyMessageUpdated, which
        /// does nothing here, so derived classes override one of the two to show or log messages.
        /// </summary>
        protected virtual void HandleMessageUpdated(string _Message, DebugLevel _Level)
        {
            NotifyMessageUpdated(_Message, _Level);
        }

        protected virtual void NotifyMessageUpdated(string _Message, DebugLevel _Level)
        {
        }


        /// <summary>
        /// Creates the helpers bound to the hosting Activity and installs a fresh adapter for the
        /// media type. Activity is null while the fragment is detached, so this must run after it
        /// is attached.
        /// </summary>
        protected virtual void Initialize(MEDIA_TYPE MediaType, FragmentProfile _FragmentInstance)
        {
            _ParentActivity = Activity;
            _FragmentProfile = _FragmentInstance;
            _LoadingAnimation = LoadingAnimation.Instance;
            // Must exist before InitializeViewModel runs, or its button events are never
            // subscribed.
            _LoadingVisualManager = new LoadingVisualManager(_ParentActivity);
            _PermissionRequest = new PermissionRequest(_ParentActivity);
            InitializeAdapter(new MediaDataAdapter(MediaType));
        }

        /// <summary>
        /// Updates both the fragment and the adapter so that page and menu mapping and row layout
        /// agree.
        /// </summary>
        protected void SwitchMediaType(MEDIA_TYPE _InPutMediaType)
        {
            _MediaType = _InPutMediaType;
            _MediaDataAdapter.SwitchMediaType(_MediaType);
        }

        protected virtual void HandleLoadingUpdated(LOADING_TYPE _Type, string _Label = "", MENU_ITEM _MenuItem = MENU_ITEM.MENU_EMPTY_POPUP, bool _UpdateTextOnly = false, PAGE_TYPE _Page = PAGE_TYPE.ERROR_TYPE)
        {
        }

        public virtual void CancelShareUI()
        {
            if (_MediaViewModel == null)
                return;
            _MediaViewModel.CancelShareUI();
        }


        /// <summary>
        /// Tells the view model to stop its current work. Unlike CancelShareUI, it has no null
        /// check on the view model.
        /// </summary>
        public void StopDownload()
        {
            _MediaViewModel.Stop(true);
        }
        /// <summary>
        /// Reverses InitializeViewModel: it stops the view model, resets its search, and detaches
        /// every handler that was added to the view model, the loading animation and the loading
        /// visual manager.
        /// </summary>
        protected void FinalizeViewModel()
        {
            if (_MediaViewModel != null)
            {
                _MediaViewModel.Stop(true);
                _MediaViewModel.ResetSearch();

                _MediaViewModel.Delegate_Notify_Download_Error -= HandleDownloadError;
                _MediaViewModel.Delegate_Notify_MediaData_Updated -= SortMediaData;
                _MediaViewModel.Delegate_Notify_Message_Updated -= HandleMessageUpdated;

                _MediaViewModel.Delegate_Notify_ContinueDownload -= HandleContinueDownload;
                _MediaViewModel.Delegate_Notify_ContinueMediaDataUpdated -= HandleContinueDataUpdated;
                _MediaViewModel.Delegate_Notify_Page_Recording_Update -= HandleRecordingUpdated;
            }

            if (_LoadingAnimation != null)
                _LoadingAnimation.Delegate_Notify_LoadingStatus_Updated -= HandleLoadingUpdated;

            if (_LoadingVisualManager != null)
            {
                _LoadingVisualManager.Delegate_Notify_Refresh_Button_Clicked -= RefreshPage;
                _LoadingVisualManager.Delegate_Notify_Share_Button_Clicked -= HandleShareSelection;
                _LoadingVisualManager.Delegate_Notify_DVB_Dismiss_Button_Clicked -= Handle_DVB_Dismiss_Button_Clicked;
            }
        }


        /// <summary>
        /// Rebuilds the shown list from scratch, the same way as the default (refresh) branch of
        /// SortMediaData: it clears the view model's model list, takes GetSortedList(true) and
        /// pushes the result to the screen.
        /// </summary>
        private void HandleContinueDataUpdated()
        {
            lock (Mutex)
            {
                if (_MediaViewModel == null)
                {
                    DebugMessage.Instance.CriticalError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": null");
                    return;
                }
                _MediaViewModel.ClearDataModelList();
                _MediaDataList = _MediaViewModel.GetSortedList(true);
                UpdateScreenList();
            }
        }

        /// <summary>
        /// Hands _MediaDataList to the adapter and may first put a tips row at the front.
        /// </summary>
        private void UpdateScreenList()
        {
            // An empty list goes straight to the adapter without a tips row. This path does not go
            // through the UI-thread Send.
            if (_MediaDataList.Count == 0)
            {
                _MediaDataAdapter.Initialize(_MediaDataList);
                _MediaDataAdapter.NotifyDataSetChanged();
                return;
            }

            Android.App.Application.SynchronizationContext.Send((_) =>
            {
                if (_SettingViewModel != null)
                {
                    // The tips row is added only when tips are enabled and the user is not
                    // authorized; for example, 5 items become 6 with tips at index 0. The
                    // insertion changes the shared list in place.
                    if (_SettingViewModel.ShowTips && !_SettingViewModel.IsAuthorized())
                    {
                        MediaDataModel _TipsModel = _MediaViewModel.CreateTipsItem();
                        if (_TipsModel != null)
                        {
                            if (_MediaDataList != null)
                            {
                                _MediaDataList.Insert(0, _TipsModel);
                            }
                        }
                    }
                }
                _MediaDataAdapter.Initialize(_MediaDataList);
                _MediaDataAdapter.NotifyDataSetChanged();
            }, null);
        }

        protected void FinalizeAdapter()
        {
            if (_MediaDataAdapter != null)
            {
                _MediaDataAdapter.Delegate_Click_Download -= HandleDownloadClicked;
                _MediaDataAdapter.Delegate_Click_Share -= HandleShareClicked;
                _MediaDataAdapter.Delegate_Click_Dismiss -= HandleDismissClicked;
                _MediaDataAdapter.Delegate_Click_QA -= HandleQAClicked;
                _MediaDataAdapter.Delegate_Click_Login -= HandleLoginClicked;
            }
        }

        /// <summary>
        /// Connects the list view to the header, scroll and click handlers and to the adapter. Both
        /// the view and the adapter must already exist, or nothing is wired.
        /// </summary>
        protected void InitializeMediaDataListView()
        {
            
            if (_MediaDataListView == null)
                return;

            if (_MediaDataAdapter == null)
                return;

            // The header view is stored in the list view's Tag so that code holding only the list
            // can find it.
            _MediaDataListView.Tag = _TopHeader;
            _MediaDataListView.Scroll += HandleScrollEvent;
            _MediaDataListView.ItemClick += ListItemClicked;
            _MediaDataAdapter.SetActivity(_ParentActivity);
            Android.App.Application.SynchronizationContext.Send((_) =>
            {
                _MediaDataListView.Adapter = _MediaDataAdapter;
            }, null);
        }

        protected void FinalizeMediaDataListView()
        {
            if (_MediaDataListView != null)
            {
                _MediaDataListView.Scroll -= HandleScrollEvent;
                _MediaDataListView.ItemClick -= ListItemClicked;
            }
        }

        /// <summary>
        /// Records the tapped position and prepares the permission request with the page and
        /// showcase download type before raising the showcase event. The item is actually opened
        /// later, in HandleShowcase.
        /// </summary>
        private void ListItemClicked(object sender, AdapterView.ItemClickEventArgs e)
        {
            gCurrentPosition = e.Position;

            _PermissionRequest._Page_Type_Selected = GetCurrentPageType();
            _PermissionRequest._Download_Type_Selected = DOWNLOAD_TYPE.DOWNLOAD_TYPE_SHOWCASE;

            Delegate_Notify_Click_Showcase(
                GetCurrentPageType(),
                DOWNLOAD_TYPE.DOWNLOAD_TYPE_SHOWCASE);
        }
        /// <summary>
        /// Opens the item at gCurrentPosition in a full-screen viewer activity. It passes every
        /// item's URI and the selected index so the viewer can move between items.
        /// </summary>
        public void HandleShowcase()
        {
            if (_MediaDataList != null)
            {
                // Guards the index against a list that has shrunk since the tap, such as after a
                // dismiss or a reload.
                if (gCurrentPosition >= _MediaDataList.Count)
                {
                    return;
                }
                if (_MediaDataList.Count == 0)
                {
                    return;
                }
                MediaDataModel _SelectedItem = _MediaDataList[gCurrentPosition];
                // Rows with an empty MainUri are not opened, for example the banner row built in
                // updateGameScreenshotByProfileData.
                if (_SelectedItem.MainUri != "")
                {
                    Intent _VideoIntent;
                    string _LocalPath = "";
                    string _TargetId = "";
                    string _TargetLocation = "";
                    // The four screenshot types open ScreenShotActivity with a .png file name.
                    // Every other type is treated as a clip and opens GameClipActivity with a .mp4
                    // file name.
                    if ((_MediaType == MEDIA_TYPE.MY_SCREENSHOT)
                        || (_MediaType == MEDIA_TYPE.GAME_SHOWCASE_SCREENSHOT)
                        || (_MediaType == MEDIA_TYPE.GAME_MOST_POPULAR_SCREENSHOT)
                        || (_MediaType == MEDIA_TYPE.GAME_RECEMT_SCREENSHOT))
                    {
                        FirebaseAnalyticsManager.Instance.LogEvent(BEHAVIOR_TYPE.BEHAVIOR_OPEN_ITEM, _MediaType.ToString());
                        _VideoIntent = new Intent(_ParentActivity, typeof(ScreenShotActivity)).SetFlags(ActivityFlags.SingleTop);
                        _TargetId = _SelectedItem.ID + ".png";
                        _TargetLocation = GameTubeConfiguration.FOLDER_NAME_SCREENSHOT;
                    }
                    else
                    {
                        // Asks the view model for a fresh clip URI. An empty result keeps the
                        // stored MainUri.
                        string newUri = _MediaViewModel.GetSingleGameclip(_SelectedItem.ID, _SelectedItem.SCID);
                        if (newUri != "")
                        {
                            _SelectedItem.MainUri = newUri;
                        }

                        FirebaseAnalyticsManager.Instance.LogEvent(BEHAVIOR_TYPE.BEHAVIOR_OPEN_ITEM, _MediaType.ToString());
                        _VideoIntent = new Intent(_ParentActivity, typeof(GameClipActivity)).SetFlags(ActivityFlags.SingleTop);
                        _TargetId = _SelectedItem.ID + ".mp4";
                        _TargetLocation = GameTubeConfiguration.FOLDER_NAME_GAMECLIP;
                    }
                    // Without storage permission the local path stays empty. It is then replaced
                    // below unless the downloaded file exists and is finished.
                    if (CheckPermissionGranted() == true)
                    {
                        _LocalPath = gDownload.GetDownloadPath(_TargetLocation, _TargetId);
                    }

                    // A finished local file supplies both the thumbnail and the main path. A file
                    // that exists but is still downloading, or no file at all, falls back to the
                    // remote thumbnail and MainUri.
                    if (gDownload.IsFileExist(_TargetLocation, _TargetId))
                    {
                        if (gDownload.IsDownloading(_TargetId))
                        {
                            _VideoIntent.PutExtra("ThumbnailUri", _SelectedItem.ThumbnailImg);
                            _LocalPath = _SelectedItem.MainUri;
                        }
                        else
                        {
                            _VideoIntent.PutExtra("ThumbnailUri", _LocalPath);
                        }
                    }
                    else
                    {
                        _VideoIntent.PutExtra("ThumbnailUri", _SelectedItem.ThumbnailImg);
                        _LocalPath = _SelectedItem.MainUri;

                    }
                    
                    // Copies every item's MainUri in list order, including tips or banner rows, so
                    // that SelectedIndex points to the tapped item in this array.
                    string[] _UriList = new string[_MediaDataList.Count];
                    int iCount = 0; 
                    foreach (MediaDataModel _Item in _MediaDataList)
                    {
                        _UriList[iCount] = _Item.MainUri; 
                        iCount++; 
                        if (iCount >= _UriList.Length)
                        {
                            break;
                        }
                    }
                    _VideoIntent.PutExtra("UriArray", _UriList);
                    _VideoIntent.PutExtra("SelectedIndex", gCurrentPosition);
                    _VideoIntent.PutExtra("MainUri", _LocalPath);
                    _VideoIntent.PutExtra("ID", _SelectedItem.ID);
                    _VideoIntent.PutExtra("Title", _SelectedItem.Title);
                    StartActivity(_VideoIntent);
                }
            }
        }

        public void ResetSearch()
        {
            Android.App.Application.SynchronizationContext.Send((_) =>
            {
                if (_MediaViewModel != null)
                {
                    _MediaViewModel.ResetSearch();
                }
            }, null);
        }

        /// <summary>
        /// Returns true only for ALREADY_GRANTED or NO_NEED_PERMISSION. Any other result, such as a
        /// permission that is still pending or denied, returns false.
        /// </summary>
        public bool CheckPermissionGranted()
        {
            var _Result = _PermissionRequest.CheckPermission();
            if (_Result == PermissionRequest.REQUEST_RESULT.ALREADY_GRANTED ||
                _Result == PermissionRequest.REQUEST_RESULT.NO_NEED_PERMISSION)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Detaches the view-model and adapter handlers after the base teardown. List-view and
        /// swipe handlers are removed separately by FinalizeMediaDataListView and
        /// FinalizeSwipeView.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            FinalizeViewModel();
            FinalizeAdapter();
        }
        /// <summary>
        /// Logs the press, asks the view model to open the share UI for the tagged item, then shows
        /// the preparing-share overlay.
        /// </summary>
        protected void HandleShareClicked(string _Tag)
        {
            if (_MediaViewModel == null)
                return;

            FirebaseAnalyticsManager.Instance
                .LogEvent(BEHAVIOR_TYPE.BEHAVIOR_PRESS_SHARE_BUTTON, GetCurrentPageType().ToString());

            _MediaViewModel.TriggerShareUI(_Tag);
            HandleShareTypeSelection();
        }

        /// <summary>
        /// Maps the media type to the menu and page used by the preparing-share overlay. This
        /// mapping differs from GetCurrentMenuItemType; for example, GAME_MOST_POPULAR_SCREENSHOT
        /// gets MENU_GAMEINFO_TITLE_SCREENSHOT here but MENU_GAMEINFO there.
        /// </summary>
        protected void HandleShareTypeSelection()
        {
            MENU_ITEM _CurrentMenu = MENU_ITEM.MENU_EMPTY_POPUP;
            PAGE_TYPE _CurrentPage = PAGE_TYPE.ERROR_TYPE;
            if (_MediaType == MEDIA_TYPE.MY_SCREENSHOT)
            {
                _CurrentMenu = MENU_ITEM.MENU_MYPROFILE;
                _CurrentPage = PAGE_TYPE.MY_SCREENSHOT;
            }
            else if (_MediaType == MEDIA_TYPE.MY_GAMECLIP)
            {
                _CurrentMenu = MENU_ITEM.MENU_MYPROFILE;
                _CurrentPage = PAGE_TYPE.MY_GAMECLIP;
            }
            else if (_MediaType == MEDIA_TYPE.GAME_RECEMT_SCREENSHOT)
            {
                _CurrentMenu = MENU_ITEM.MENU_GAMEINFO;
                _CurrentPage = PAGE_TYPE.POPULAR_SCREENSHOT;
            }
            else if (_MediaType == MEDIA_TYPE.GAME_MOST_POPULAR_SCREENSHOT)
            {
                _CurrentMenu = MENU_ITEM.MENU_GAMEINFO_TITLE_SCREENSHOT;
                _CurrentPage = PAGE_TYPE.POPULAR_SCREENSHOT;
            }
            else if (_MediaType == MEDIA_TYPE.GAME_SHOWCASE_SCREENSHOT)
            {
                _CurrentMenu = MENU_ITEM.MENU_GAMEINFO_TITLE_SCREENSHOT;
                _CurrentPage = PAGE_TYPE.POPULAR_SCREENSHOT;
            }
            else if (_MediaType == MEDIA_TYPE.GAME_MOST_POPULAR_GAMECLIP)
            {
                _CurrentMenu = MENU_ITEM.MENU_GAMEINFO;
                _CurrentPage = PAGE_TYPE.POPULAR_GAMECLIP;
            }
            else if (_MediaType == MEDIA_TYPE.GAME_SHOWCASE_GAMECLIP)
            {
                _CurrentMenu = MENU_ITEM.MENU_GAMEINFO_TITLE_GAMECLIP;
                _CurrentPage = PAGE_TYPE.POPULAR_GAMECLIP;
            }
            else
            {
                _CurrentMenu = MENU_ITEM.MENU_GAMEINFO;
                _CurrentPage = PAGE_TYPE.POPULAR_GAMECLIP;
            }

            _LoadingAnimation.ShowLoading(LOADING_TYPE.LOADING_TYPE_PREPARING_SHARE, MultipleLanguage.Description(DESCRIPTION_CONTENT.DESCRIPTION_159),
                _CurrentMenu, false, _CurrentPage);
        }

        /// <summary>
        /// Marks the tagged item for download in the view model, then tells listeners that a
        /// single-item download started from the current page.
        /// </summary>
        protected void HandleDownloadClicked(string _Tag)
        {
            if (_MediaViewModel == null)
                return;
            FirebaseAnalyticsManager.Instance
                   .LogEvent(BEHAVIOR_TYPE.BEHAVIOR_PRESS_DOWNLOAD_BUTTON, GetCurrentPageType().ToString());

            _MediaViewModel.TriggerDownload(_Tag);
            Delegate_Notify_MediaDownloadTriggerd?.Invoke(GetCurrentPageType(), DOWNLOAD_TYPE.DOWNLOAD_TYPE_SINGLE);
        }

        /// <summary>
        /// The screenshot and clip game types map to MENU_GAMEINFO. MY_SCREENSHOT and any unmatched
        /// type, for example MY_GAMECLIP or COMMON_GAMECLIP, map to MENU_MYPROFILE.
        /// </summary>
        private MENU_ITEM GetCurrentMenuItemType()
        {
            if (_MediaType == MEDIA_TYPE.MY_SCREENSHOT)
                return MENU_ITEM.MENU_MYPROFILE;
            else if (_MediaType == MEDIA_TYPE.GAME_RECEMT_SCREENSHOT ||
                _MediaType == MEDIA_TYPE.GAME_MOST_POPULAR_SCREENSHOT ||
                _MediaType == MEDIA_TYPE.GAME_SHOWCASE_SCREENSHOT)
                return MENU_ITEM.MENU_GAMEINFO;
            else if (_MediaType == MEDIA_TYPE.GAME_RECEMT_GAMECLIP ||
                _MediaType == MEDIA_TYPE.GAME_MOST_POPULAR_GAMECLIP ||
                _MediaType == MEDIA_TYPE.GAME_SHOWCASE_GAMECLIP)
            {
                return MENU_ITEM.MENU_GAMEINFO;
            }
            return MENU_ITEM.MENU_MYPROFILE;
        }

        /// <summary>
        /// Groups media types into four pages. Anything not listed, including MY_GAMECLIP and
        /// COMMON_GAMECLIP, falls through to MY_GAMECLIP.
        /// </summary>
        private PAGE_TYPE GetCurrentPageType()
        {
            if (_MediaType == MEDIA_TYPE.MY_SCREENSHOT)
                return PAGE_TYPE.MY_SCREENSHOT;
            else if (_MediaType == MEDIA_TYPE.GAME_RECEMT_SCREENSHOT ||
                _MediaType == MEDIA_TYPE.GAME_MOST_POPULAR_SCREENSHOT ||
                _MediaType == MEDIA_TYPE.GAME_SHOWCASE_SCREENSHOT)
                return PAGE_TYPE.POPULAR_SCREENSHOT;
            else if (_MediaType == MEDIA_TYPE.GAME_RECEMT_GAMECLIP ||
                _MediaType == MEDIA_TYPE.GAME_MOST_POPULAR_GAMECLIP ||
                _MediaType == MEDIA_TYPE.GAME_SHOWCASE_GAMECLIP)
            {
                return PAGE_TYPE.POPULAR_GAMECLIP;
            }
            return PAGE_TYPE.MY_GAMECLIP;
        }


        /// <summary>
        /// Runs on a background task so the caller is not blocked. It picks the MIME type from the
        /// file extension (png for the three screenshot share types, mp4 for the others) and passes
        /// it with the share type to the view model.
        /// </summary>
        public void HandleDownload(SHARE_TYPE _Type)
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                if (_MediaViewModel == null)
                    return;
                Android.Webkit.MimeTypeMap _MimeTypeInfo = Android.Webkit.MimeTypeMap.Singleton;
                string _MineInformation = string.Empty;
                if ((_Type == SHARE_TYPE.SCREENSHOT) || (_Type == SHARE_TYPE.SCREENSHOT_NORMAL)
                    || (_Type == SHARE_TYPE.SCREENSHOT_REMOVE_ALL))
                {
                    _MineInformation = _MimeTypeInfo.GetMimeTypeFromExtension("png");
                }
                else
                {
                    _MineInformation = _MimeTypeInfo.GetMimeTypeFromExtension("mp4");
                }
                _MediaViewModel.HandleDownload(_Type, _MineInformation);
            });
        }

        /// <summary>
        /// Shows the query overlay before the view model starts, so the user sees progress while
        /// the share UI is prepared.
        /// </summary>
        public void HandleShareUI(SHARE_TYPE _Type)
        {
            if (_MediaViewModel == null)
                return;
            _LoadingAnimation.ShowLoading(LOADING_TYPE.LOADING_TYPE_QUERY_SHOWCASE, 
                MultipleLanguage.Description(DESCRIPTION_CONTENT.DESCRIPTION_158), 
                GetCurrentMenuItemType(), false, GetCurrentPageType());

            _MediaViewModel.HandleShareUI(_Type);
        }
        /// <summary>
        /// Handler for the loading manager's refresh button. It drops the view model's cache before
        /// fetching again.
        /// </summary>
        protected void RefreshPage()
        {
            if (_MediaViewModel != null)
            {
                _MediaViewModel.ClearCacheList();
            }
            Refresh();
        }

        /// <summary>
        /// Logs the refresh and starts a fetch for the current media type.
        /// </summary>
        public void Refresh()
        {
            NotifyMessageUpdated("Refresh Fragment : " + GetCurrentPageType().ToString(), DebugLevel.Reserved_6);
            // The showcase and most-popular screenshot pages return here without fetching.
            if ((_MediaType == MEDIA_TYPE.GAME_SHOWCASE_SCREENSHOT || _MediaType == MEDIA_TYPE.GAME_MOST_POPULAR_SCREENSHOT))
            {
                return; 
            }

            DownloadMediaDataFromXBOXLive();
        }
        /// <summary>
        /// Clears the view model's downloaded data, reinitializes it and empties the adapter, all
        /// in one synchronous UI-thread call.
        /// </summary>
        public void ClearDownloadedData()
        {
            Android.App.Application.SynchronizationContext.Send((_) =>
            {
                if (_MediaViewModel != null)
                {
                    _MediaViewModel.ClearDownloadData();
                    _MediaViewModel.InitializeMediaViewModel();
                }

                if (_MediaDataAdapter != null)
                {
                    _MediaDataAdapter.ClearList();
                    _MediaDataAdapter.NotifyDataSetChanged();
                }
            }, null);
        }

        public void Clear()
        {
            ClearDownloadedData();

        }

        /// <summary>
        /// Starts the view model on a background task with an optional continuation token. It also
        /// passes two flags: whether the fragment already holds a non-empty list and whether the
        /// adapter currently shows rows.
        /// </summary>
        protected virtual void DownloadMediaDataFromXBOXLive(string _ContinueToken = "")
        {
            if (_MediaViewModel == null)
            {
                NotifyMessageUpdated("_MediaViewModel is null ", DebugLevel.Reserved_6);
                return;
            }

            // Each call replaces the previous source without cancelling it, so earlier tasks keep
            // running.
            _DownloadTaskCancelToken = new CancellationTokenSource();
            System.Threading.Tasks.Task.Factory.StartNew(() 
                => _MediaViewModel.Start(_ContinueToken, IsDisplayCacheReady(), IsDataDisplayed())
            ,_DownloadTaskCancelToken.Token);
        }


        /// <summary>
        /// Swipe handler. While the view model is still refreshing, a swipe raises a stop event and
        /// hides the spinner; otherwise it raises a start event and reloads everything.
        /// </summary>
        protected void NotifySwipeRefresh(object sender, EventArgs e)
        {
            if (_MediaViewModel.IsRefreshing())
            {
                Delegate_Notify_SwipeToRefresh?.Invoke(REFRESH_TYPE.REFRSH_TYPE_STOP);
                _MediaDataSwipeView.Refreshing = false;
            }
            else
            {
                Delegate_Notify_SwipeToRefresh?.Invoke(REFRESH_TYPE.REFRSH_TYPE_START);
                CleanScreenAndRefresh();
            }
        }
        /// <summary>
        /// Full reload. Caches, downloaded data, the list and the header state are cleared first,
        /// then the spinner stops and the fetch starts last. Because the fetch comes last,
        /// IsDisplayCacheReady reports false to the view model once _MediaDataList has been
        /// emptied.
        /// </summary>
        public void CleanScreenAndRefresh()
        {
                if (_MediaViewModel != null)
                {
                    _MediaViewModel.ClearCacheList();
                }
                ClearDownloadedData();
                ClearDataList();
                ResetListView();
                StopSwipeRefreshAnimation();
                
                DownloadMediaDataFromXBOXLive();
                
        }
         

        /// <summary>
        /// True when the adapter reports rows on screen. It reads the adapter directly, so the
        /// adapter must exist.
        /// </summary>
        private bool IsDataDisplayed()
        {
            return _MediaDataAdapter.IsViewListEmpty() == false;
        }
        /// <summary>
        /// True only for a non-null list with at least one entry; a list holding only a tips row
        /// also counts.
        /// </summary>
        private bool IsDisplayCacheReady()
        {
            return (_MediaDataList != null) && (_MediaDataList.Count != 0);
        }
        /// <summary>
        /// Empties the view model's list, the fragment's list and the adapter in one synchronous
        /// UI-thread call.
        /// </summary>
        public void ClearDataList()
        {
            Android.App.Application.SynchronizationContext.Send((_) =>
            {
                if (_MediaViewModel != null)
                {
                    _MediaViewModel.CleanList();
                }

                if (_MediaDataList != null)
                {
                    _MediaDataList.Clear();
                }

                if (_MediaDataAdapter != null)
                {
                    _MediaDataAdapter.ClearList();
                    _MediaDataAdapter.NotifyDataSetChanged();
                }
            }, null);
        }

    /// <summary>
    /// Hooks pull-to-refresh. SetProgressViewOffset with scale false places the spinner's start and
    /// end positions at those pixel offsets from the top.
    /// </summary>
    protected void InitializeSwipeView()
    {
            if(_MediaDataSwipeView != null)
            {
                
            _MediaDataSwipeView.Refresh += NotifySwipeRefresh;
                _MediaDataSwipeView.SetProgressViewOffset(false, 130, 180);   
            }
    }

    protected void FinalizeSwipeView()
    {
            if (_MediaDataSwipeView != null)
            {
                _MediaDataSwipeView.Refresh -= NotifySwipeRefresh;
            }
        }
        


        /// <summary>
        /// Copies the title of the given row into _TopHeader and shows the header layout. A null
        /// row clears the text and hides the layout. The text is rewritten only when it differs
        /// from _PreHeaderTitle.
        /// </summary>
        protected void UpdateListHeader(View _TopItem)
        {
            if (_ListHeaderLayout == null)
            {
                DebugMessage.Instance.CriticalError("UpdateListHeader : null");
                return;
            }

            if (_TopItem != null)
            {
                TextView _HeaderTitle = _TopItem.FindViewById<TextView>(Resource.Id.textView_media_title);
                // Rows without this title view leave the header as it is.
                if (_HeaderTitle == null)
                {
                    return;
                }
                if (_PreHeaderTitle != _HeaderTitle.Text)
                {
                    _TopHeader.SetText(_HeaderTitle.Text, TextView.BufferType.Normal);
                    _PreHeaderTitle = _HeaderTitle.Text;
                    // Only an Invisible layout is made visible here; a layout set to Gone stays
                    // hidden.
                    if (_ListHeaderLayout.Visibility == ViewStates.Invisible)
                        _ListHeaderLayout.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                _TopHeader.SetText("", TextView.BufferType.Normal);
                _PreHeaderTitle = "";
                if (_ListHeaderLayout != null)
                    _ListHeaderLayout.Visibility = ViewStates.Invisible;
            }
        }
        /// <summary>
        /// Called with the first visible position on each scroll event. It updates the header only
        /// when that position changes and the first child view differs from the one used last time.
        /// </summary>
        protected void UpdateHeaderInformation(int _NextPosition)
        {
            // nothing changed 
            if (_PrePosition == _NextPosition)
                return;

            if (_MediaDataListView == null)
            {
                return;
            }

            // An empty list resets the stored position to -1, so the next non-empty list always
            // updates the header.
            if (_MediaDataListView.Count <= 0)
            {
                _PrePosition = -1;
                return;
            }
            _PrePosition = _NextPosition;

            Android.App.Application.SynchronizationContext.Send((_) =>
            {
                var _TopItem = _MediaDataListView.GetChildAt(0);
                if (_TopItem == null)
                    return;

                if (_PreListHeader != null)
                {
                    if (_PreListHeader == _TopItem)
                    {
                        return;
                    }
                }

                UpdateListHeader(_TopItem);
                _PreListHeader = _TopItem;
            }, null);
        }

        /// <summary>
        /// Scroll events fire often, so UpdateHeaderInformation filters out repeats by position and
        /// view.
        /// </summary>
        protected void HandleScrollEvent(object sender, AbsListView.ScrollEventArgs args)
        {
            UpdateHeaderInformation(args.FirstVisibleItem);
        }
        /// <summary>
        /// Reports the size of the view model's _MediaDataListFromXBOXLive to the profile. The
        /// three gameclip types report it as a gameclip count and every other type as a screenshot
        /// count.
        /// </summary>
        protected virtual void UpdateListDataToProfile()
        {
            if (_FragmentProfile == null)
            {
                DebugMessage.Instance.CriticalError("UpdateListDataToProfile : null");
                return;
            }

            if (_MediaType == MEDIA_TYPE.MY_GAMECLIP ||
                _MediaType == MEDIA_TYPE.GAME_RECEMT_GAMECLIP ||
                _MediaType == MEDIA_TYPE.COMMON_GAMECLIP)
            {
                _FragmentProfile.NotifyGameclipUpdate(_MediaViewModel._MediaDataListFromXBOXLive.Count);
            }
            else
            {
                _FragmentProfile.NotifyScreenshotUpdate(_MediaViewModel._MediaDataListFromXBOXLive.Count);
            }
        }

        /// <summary>
        /// Only the most-popular and showcase types pass the background URL on to the profile. The
        /// other types ignore it.
        /// </summary>
        protected virtual void MediaContentUpdated(string _ProfileBGUrl)
        {
            if ((_MediaType == MEDIA_TYPE.GAME_MOST_POPULAR_GAMECLIP) || 
                (_MediaType == MEDIA_TYPE.GAME_MOST_POPULAR_SCREENSHOT) ||
                (_MediaType == MEDIA_TYPE.GAME_SHOWCASE_SCREENSHOT) ||
                (_MediaType == MEDIA_TYPE.GAME_SHOWCASE_GAMECLIP))
            {
                _FragmentProfile.NotifyMediaContentUpdate(_ProfileBGUrl);
            }
        }
         
        /// <summary>
        /// Builds the shown list directly from image URLs instead of fetching. Each URL serves as
        /// thumbnail, main URI and full image, and IDs are sequential indices; for example, three
        /// URLs get IDs "0", "1" and "2".
        /// </summary>
        public void updateGameScreenshotByProfileData(string[] _ImageList)
        {
            _MediaDataList = new List<MediaDataModel>();
            int iCount = 0;

            foreach (string iData in _ImageList)
            {
                MediaDataModel _NewItem = new MediaDataModel(new ListViewBaseDataModel())
                {
                    ThumbnailImg = iData,
                    MainUri = iData,
                    PublishedDate = DateTime.Now,
                    Title = "",
                    FullImage = iData,
                    ID = (iCount++).ToString()
                };
                _MediaDataList.Add(_NewItem);
            }

 
            // With advertisements enabled and at least one image, a banner row with empty URIs
            // goes to index 0, so three images become four rows. RefreshScreen may then add a tips
            // row in front as well.
            if(_MediaDataList.Count > 0)
            {

            if (_SettingViewModel.RemoveAdvertisement == false)
            {
                MediaDataModel _BannerItem = new MediaDataModel(new ListViewBaseDataModel())
                {
                    ThumbnailImg = "",
                    MainUri = "",
                    ID = "Advert",
                    TAG = MultipleLanguage.Description(DESCRIPTION_CONTENT.DESCRIPTION_192),
                    PublishedDate = DateTime.Now,
                    Title = "",
                    FullImage = "",
                };
                _MediaDataList.Insert(0, _BannerItem);
            }

            }
            RefreshScreen();
        }


        /// <summary>
        /// Main update path from the view model. Under the lock it chooses how to rebuild
        /// _MediaDataList from the update type, redraws, and for most types ends with a "Loading
        /// Done" overlay.
        /// </summary>
        public void SortMediaData(bool _ClearScreen, DATA_UPDATE_TYPE _Type = DATA_UPDATE_TYPE.DATA_UPDATE_TYPE_ADD)
        {
            lock (Mutex)
            {
                if (_MediaViewModel == null)
                {
                    DebugMessage.Instance.CriticalError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": null");
                    _LoadingAnimation.ShowLoading(LOADING_TYPE.LOADING_TYPE_QUERY_SHOWCASE, "Loading Done", GetCurrentMenuItemType(), false, GetCurrentPageType());
                    _MediaViewModel?.NotifyUnexpectedEnd();
                    return;
                }

                // Every type except REPLACE stops early when the view model's cache is empty. The
                // overlay still switches to "Loading Done" so the spinner does not hang.
                if (_Type != DATA_UPDATE_TYPE.DATA_UPDATE_TYPE_REPLACE)
                {
                    if (_MediaViewModel.IsCacheDataEmpty())
                    {
                        _LoadingAnimation.ShowLoading(LOADING_TYPE.LOADING_TYPE_QUERY_SHOWCASE, "Loading Done", GetCurrentMenuItemType(), false, GetCurrentPageType());
                        _MediaViewModel.NotifyUnexpectedEnd();
                        return;
                    }
                }

                if (_SettingViewModel == null)
                {
                    _LoadingAnimation.ShowLoading(LOADING_TYPE.LOADING_TYPE_QUERY_SHOWCASE, "Loading Done", GetCurrentMenuItemType(), false, GetCurrentPageType());
                    DebugMessage.Instance.CriticalError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": null");
                    _MediaViewModel.NotifyUnexpectedEnd();
                    return;
                }

                // CHANGE_PAGE keeps the current list. REPLACE wipes everything. ADD and SEARCH
                // take GetSortedList(false). Any other type is treated as a refresh that clears
                // the model list and takes GetSortedList(true).
                switch (_Type)
                {
                    case DATA_UPDATE_TYPE.DATA_UPDATE_TYPE_CHANGE_PAGE:
                        break;
                    case DATA_UPDATE_TYPE.DATA_UPDATE_TYPE_REPLACE:
                        ClearDownloadedData();
                        ClearDataList();
                        break;
                    case DATA_UPDATE_TYPE.DATA_UPDATE_TYPE_ADD:
                        _MediaDataList = _MediaViewModel.GetSortedList(false);
                        break;
                    case DATA_UPDATE_TYPE.DATA_UPDATE_TYPE_SEARCH:
                        _MediaDataList = _MediaViewModel.GetSortedList(false);
                        break;
                    default: // refresh
                        _MediaViewModel.ClearDataModelList();
                        _MediaDataList = _MediaViewModel.GetSortedList(true);
                        if (_MediaDataList == null)
                        {
                            DebugMessage.Instance.CriticalError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": null");
                            _MediaViewModel.NotifyUnexpectedEnd();
                            return;
                        }
                        // A refresh that returns at least one item marks the connection as working
                        // in the shared settings.
                        if (_MediaViewModel.GetCurrentListSize() > 0)
                        {
                            _SettingViewModel.ConnectStatus = true;
                        }
                        break;
                }
                RefreshScreen();

                // REPLACE and SEARCH skip the final overlay update, so that both updates only
                // redraw the list and do not touch the overlay.
                if (_Type != DATA_UPDATE_TYPE.DATA_UPDATE_TYPE_REPLACE &&
                    _Type != DATA_UPDATE_TYPE.DATA_UPDATE_TYPE_SEARCH)
                {
                    _LoadingAnimation.ShowLoading(LOADING_TYPE.LOADING_TYPE_QUERY_SHOWCASE, "Loading Done", GetCurrentMenuItemType(), false, GetCurrentPageType());
                }
            }
        }
        /// <summary>
        /// Pushes the list to the adapter, then resets and recomputes the header. ResetListView
        /// sets _PrePosition to -1 first, so UpdateHeaderInformation(0) is not skipped as a repeat.
        /// </summary>
        private void RefreshScreen()
        {
            // A missing adapter or list tells the view model that the update ended early, instead
            // of drawing.
            if (_MediaDataAdapter == null)
            {
                _MediaViewModel.NotifyUnexpectedEnd();
                return;
            }
            if (_MediaDataList == null)
            {
                _MediaViewModel.NotifyUnexpectedEnd();
                return;
            }
            UpdateScreenList();
            ResetListView();
            UpdateHeaderInformation(0);
        }
         
        /// <summary>
        /// Lets derived fragments announce that their view has been created, passing their fragment
        /// type.
        /// </summary>
        protected void NotifyOnCreateViewReady(FRAGMENT_TYPE _Type)
        {
            Delegate_Notify_FragmentReady?.Invoke(_Type);
        }

        /// <summary>
        /// Turns off the pull-to-refresh spinner on the UI thread. It does nothing when no swipe
        /// view exists.
        /// </summary>
        void StopSwipeRefreshAnimation()
        {
            if (_MediaDataSwipeView != null)
            {
                Android.App.Application.SynchronizationContext.Send((_) =>
                {
                    _MediaDataSwipeView.Refreshing = false;
                }, null);
            }
        }

        /// <summary>
        /// Clears all remembered header state and hides the header, then redraws the visible rows.
        /// After this, the next header update always runs.
        /// </summary>
        public void ResetListView()
        {
            if (_MediaDataListView == null)
                return;
            Android.App.Application.SynchronizationContext.Send((_) =>
               {
                   _PrePosition = -1;
                   _PreHeaderTitle = "";
                   UpdateListHeader(null);
                   _PreListHeader = null;
                   _MediaDataListView.InvalidateViews();
               }, null);
        }

        /// <summary>
        /// Passes the new filter and keyword to the view model. This method does not change the
        /// shown list itself.
        /// </summary>
        public void RefreshSort(FilterType _NewFilterType, string _Keyword = "")
        {
            if (_MediaViewModel != null)
            {
                _MediaViewModel.NotifyFilterTypeChanged(_NewFilterType, _Keyword);
            }
        }
    }
}
