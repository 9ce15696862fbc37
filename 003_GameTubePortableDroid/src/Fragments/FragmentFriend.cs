/*
 * A fragment listing friends filtered as either online or offline, with _FriendStatus choosing
 * which side every method uses. Each instance holds one view model per filter, but the adapters
 * and friend lists are static, so fragments with the same filter share them. A download starts
 * through Refresh on a background task. The view model reports back through
 * Delegate_Notify_Friend_Updated, which is passed outward as Delegate_Notify_FriendDataUpdated,
 * and RefreshFriend then pulls the sorted list into the static list and pushes it to the adapter
 * on the UI thread with SynchronizationContext.Send. A swipe-to-refresh is raised outward as
 * Delegate_Notify_FriendSwipeRefresh, and HandleSwipeRefresh clears the data and downloads again.
 * The filter must be set through Initialize before OnCreate, because OnCreate reuses _FriendStatus
 * to pick the adapter and view model.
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
using GameTubePortable.Droid.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AndroidX.SwipeRefreshLayout.Widget;

namespace GameTubePortable.Droid.Fragments
{
    public class FragmentFriend : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// These static lists are shared by every instance, one per filter. GetSortedFriendList
        /// replaces them, and IsDisplayDataReady, GetFriendList and ListItemClicked read them.
        /// </summary>
        private static List<FriendDataModel> _OnlineFriendList = null;
        private static List<FriendDataModel> _OfflineFriendList = null;
        private Activity _ParentActivity = null;
        private FriendViewModel _FriendViewModel = null;
        /// <summary>
        /// Both view models are created lazily, and only the one matching _FriendStatus is ever
        /// assigned to _FriendViewModel.
        /// </summary>
        private FriendViewModel _FriendOnlineViewModel = null;
        private FriendViewModel _FriendOfflineViewModel = null;
        /// <summary>
        /// The setting singleton is captured when the fragment is constructed.
        /// </summary>
        private SettingViewModel _SettingViewModel = SettingViewModel.Instance;
        private BaseFriendViewAdapter FriendAdapter = null;
        /// <summary>
        /// The static adapters are created once per filter and then reused by every instance with
        /// that filter.
        /// </summary>
        private static BaseFriendViewAdapter FriendOnlineAdapter = null;
        private static BaseFriendViewAdapter FriendOfflineAdapter = null;
        private ListView listViewFriend = null;
        private SwipeRefreshLayout swipeViewFriend = null;
        private LinearLayout _ListHeaderLayout = null;
        /// <summary>
        /// The filter defaults to Online until Initialize or InitializeStatus changes it.
        /// </summary>
        protected FilterType _FriendStatus = FilterType.Online;
        private LoadingAnimation _LoadingAnimation = null;
        private LoadingVisualManager _LoadingVisualManager = null;

        public delegate void Notify_DVB_Dismiss_Button_Clicked(bool _Go_to_Gameinfo);
        public event Notify_DVB_Dismiss_Button_Clicked Delegate_Notify_DVB_Dismiss_Button_Clicked;

        public delegate void Notify_FragmentReady(FRAGMENT_TYPE _Type);
        public event Notify_FragmentReady Delegate_Notify_FragmentReady;

        public event Notify_FriendDataUpdated Delegate_Notify_FriendDataUpdated;

        public event Notify_SwitchToFriendMode Delegate_Notify_SwitchToFriendMode;

        public event Notify_FriendSwipeRefresh Delegate_Notify_FriendSwipeRefresh;

        public FragmentFriend() { }

        public void Initialize(FilterType _Status, Activity _Activity)
        {
            _ParentActivity = _Activity;
            // _ParentActivity must be set before InitializeLoadingAnimation, because the loading
            // manager is built with it.
            InitializeStatus(_Status);
        }

        /// <summary>
        /// The subscriptions added here are removed in FinalizeViewModel, which runs in OnDestroy.
        /// </summary>
        protected void InitializeLoadingAnimation()
        {
            if (_LoadingAnimation == null)
            {
                _LoadingAnimation = LoadingAnimation.Instance;
            }

            if (_LoadingAnimation != null)
            {
                _LoadingAnimation.Delegate_Notify_LoadingStatus_Updated += HandleLoadingUpdated;

                // A new manager is created on each call, bound to the activity stored by
                // Initialize.
                _LoadingVisualManager = new LoadingVisualManager(_ParentActivity);

                if (_LoadingVisualManager != null)
                {
                    _LoadingVisualManager.Delegate_Notify_Refresh_Button_Clicked += RefreshPage;
                    _LoadingVisualManager.Delegate_Notify_DVB_Dismiss_Button_Clicked += Handle_DVB_Dismiss_Button_Clicked;
                }
            }
        }

        private void Handle_DVB_Dismiss_Button_Clicked(bool _Go_to_Gameinfo)
        {
            Delegate_Notify_DVB_Dismiss_Button_Clicked?.Invoke(_Go_to_Gameinfo);
        }

        protected void HandleLoadingUpdated(LOADING_TYPE _Type, string _Label, MENU_ITEM _MenuItem, bool _UpdateTextOnly = false, PAGE_TYPE _Page = PAGE_TYPE.NONE)
        {
            // The loading animation is a shared singleton, so updates meant for the other filter
            // are dropped: an offline fragment ignores FRIEND_ONLINE, and an online fragment
            // ignores FRIEND_OFFLINE.
            if (_FriendStatus == FilterType.Offline && _MenuItem == MENU_ITEM.FRIEND_ONLINE)
            {
                return;
            }

            else if (_FriendStatus == FilterType.Online && _MenuItem == MENU_ITEM.FRIEND_OFFLINE)
            {
                return;
            }

            // After that filter check, only FRIEND, FRIEND_OFFLINE and FRIEND_ONLINE get through.
            // For example, an offline fragment passes on FRIEND and FRIEND_OFFLINE. _Page is not
            // checked.
            if (!(_MenuItem == MENU_ITEM.FRIEND || _MenuItem == MENU_ITEM.FRIEND_OFFLINE || _MenuItem == MENU_ITEM.FRIEND_ONLINE))
            {
                return;
            }

            if (_LoadingVisualManager != null)
            {
                _LoadingVisualManager.HandleLoadingUpdated(_Type, _Label, _UpdateTextOnly);
            }
        }

        protected void InitializeViewModel()
        {
            if (_FriendOnlineViewModel == null)
            {
                _FriendOnlineViewModel = new FriendViewModel();
            }

            if (_FriendOfflineViewModel == null)
            {
                _FriendOfflineViewModel = new FriendViewModel();
            }

            // The view model is chosen by the current filter, so InitializeStatus must run before
            // this.
            if (_FriendStatus == FilterType.Online)
            {
                _FriendViewModel = _FriendOnlineViewModel;
            }
            else
            {
                _FriendViewModel = _FriendOfflineViewModel;
            }

            if (_FriendViewModel != null)
            {
                _FriendViewModel.NotifyFilterTypeChanged(_FriendStatus);
                // Updates from the view model are passed outward by NotifyFriendDataUpdated. This
                // subscription is removed in FinalizeViewModel.
                _FriendViewModel.Delegate_Notify_Friend_Updated += NotifyFriendDataUpdated;
            }
        }

        protected void RefreshPage()
        {
            Refresh();
        }

        protected void InitializeAdapter()
        {
            // Only the static adapter for the current filter is created, and FriendAdapter is then
            // pointed at it.
            if (_FriendStatus == FilterType.Online)
            {
                if (FriendOnlineAdapter == null)
                {
                    FriendOnlineAdapter = new BaseFriendViewAdapter();
                }

                FriendAdapter = FriendOnlineAdapter;
            }
            else
            {
                if (FriendOfflineAdapter == null)
                {
                    FriendOfflineAdapter = new BaseFriendViewAdapter();
                }

                FriendAdapter = FriendOfflineAdapter;
            }

            // The filter is pushed on every call, including when a shared adapter is being reused.
            FriendAdapter.NotifyFilterTypeChanged(_FriendStatus);
        }

        protected void FinalizeViewModel()
        {
            if (_FriendViewModel != null)
            {
                // The view model is stopped before its handler is removed, and the other
                // unsubscriptions mirror InitializeLoadingAnimation.
                _FriendViewModel.Stop();
                _FriendViewModel.Delegate_Notify_Friend_Updated -= NotifyFriendDataUpdated;
            }

            if (_LoadingAnimation != null)
            {
                _LoadingAnimation.Delegate_Notify_LoadingStatus_Updated -= HandleLoadingUpdated;
            }

            if (_LoadingVisualManager != null)
            {
                _LoadingVisualManager.Delegate_Notify_Refresh_Button_Clicked -= RefreshPage;
                _LoadingVisualManager.Delegate_Notify_DVB_Dismiss_Button_Clicked -= Handle_DVB_Dismiss_Button_Clicked;
            }
        }

        protected void InitializeView(View _View)
        {
            listViewFriend = _View.FindViewById<ListView>(Resource.Id.ListView_Friend);
            swipeViewFriend = _View.FindViewById<SwipeRefreshLayout>(Resource.Id.SwipeRefreshLayout);
            _ListHeaderLayout = _View.FindViewById<LinearLayout>(Resource.Id.HeaderLayOut);
        }

        protected void InitializeSwipeView()
        {
            if (swipeViewFriend != null)
            {
                swipeViewFriend.Refresh += NotifySwipeRefresh;
                // The first argument is false, so the spinner is not scaled. It travels between
                // offsets of 130 and 180 pixels from the top.
                swipeViewFriend.SetProgressViewOffset(false, 130, 180);
            }
        }

        protected void FinalizeSwipeView()
        {
            if (swipeViewFriend != null)
            {
                swipeViewFriend.Refresh -= NotifySwipeRefresh;
            }
        }

        protected void InitializeFriendViewList()
        {
            // The adapter is created on the UI thread through a blocking Send, so it exists before
            // it is bound below.
            if (FriendAdapter == null)
            {
                Application.SynchronizationContext.Send(_ =>
                {
                    InitializeAdapter();
                    FriendAdapter.NotifyDataSetChanged();
                }, null);
            }

            if (listViewFriend != null)
            {
                // This handler is removed in FinalizeFriendViewList on OnDestroyView, so each view
                // creation adds it once.
                listViewFriend.ItemClick += ListItemClicked;

                if (FriendAdapter != null)
                {
                    FriendAdapter.SetActivity(_ParentActivity);
                }

                Application.SynchronizationContext.Send(_ =>
                {
                    // Binding the adapter and notifying it happen on the UI thread, because Send
                    // runs the delegate on the main context and waits for it.
                    listViewFriend.Adapter = FriendAdapter;
                    FriendAdapter.NotifyDataSetChanged();
                }, null);
            }
        }

        protected void FinalizeFriendViewList()
        {
            if (listViewFriend != null)
            {
                listViewFriend.ItemClick -= ListItemClicked;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // This keeps the filter already set and stores the hosting Activity, which
            // InitializeLoadingAnimation needs next.
            Initialize(_FriendStatus, Activity);
            InitializeLoadingAnimation();
            Application.SynchronizationContext.Send(_ =>
            {
                InitializeAdapter();
                FriendAdapter.NotifyDataSetChanged();
            }, null);
            InitializeViewModel();
        }

        public override void OnStart()
        {
            base.OnStart();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // The view model is finalized here rather than in OnDestroyView, so it survives view
            // recreation.
            FinalizeViewModel();
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        public override void OnStop()
        {
            base.OnStop();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            if (_LoadingVisualManager != null)
            {
                _LoadingVisualManager.DestroyView();
            }

            FinalizeFriendViewList();
            FinalizeSwipeView();
        }

        protected void InitializeStatus(FilterType _Status)
        {
            _FriendStatus = _Status;
        }

        /// <summary>
        /// Only the static list for the current filter is emptied, which every instance sharing
        /// that filter will see.
        /// </summary>
        private void ClearFriendList()
        {
            if (_FriendStatus == FilterType.Online)
            {
                _OnlineFriendList?.Clear();
            }
            else
            {
                _OfflineFriendList?.Clear();
            }
        }

        /// <summary>
        /// The data is cleared at three levels: the view model list, the static friend list, and
        /// then the adapter, which is cleared on the UI thread.
        /// </summary>
        public void ClearDataList()
        {
            if (_FriendViewModel != null)
            {
                _FriendViewModel.CleanList();
            }

            ClearFriendList();

            Application.SynchronizationContext.Send(_ =>
            {
                if (FriendAdapter != null)
                {
                    FriendAdapter.ClearList();
                    FriendAdapter.NotifyDataSetChanged();
                }
            }, null);
        }

        public void ClearDownloadedData()
        {
            if (_FriendViewModel != null)
            {
                _FriendViewModel.ClearDownloadData();
            }
        }

        public void NotifyFriendDataUpdated(bool _ClearScreen, DATA_UPDATE_TYPE _Type = DATA_UPDATE_TYPE.REPLACE_ALL)
        {
            // Only the update type is passed outward. The listener decides whether to call
            // RefreshFriend.
            Delegate_Notify_FriendDataUpdated?.Invoke(_Type);
        }

        private void RefreshScreen()
        {
            // An empty or null list leaves the adapter as it is. The blank-label state from
            // GetSortedFriendList is shown instead.
            if (!IsDisplayDataReady())
            {
                return;
            }

            if (FriendAdapter == null)
            {
                return;
            }

            Application.SynchronizationContext.Send(_ =>
            {
                // The adapter is fed the static list for the current filter, on the UI thread,
                // before the rows are redrawn.
                FriendAdapter.Initialize(GetFriendList());
                FriendAdapter.NotifyDataSetChanged();
            }, null);

            ResetListView();
        }

        /// <summary>
        /// _RefreshData is passed straight to the view model's GetSortedList. APPEND calls this
        /// with false, and REPLACE_ALL calls it with true.
        /// </summary>
        private void GetSortedFriendList(bool _RefreshData = true)
        {
            if (_FriendStatus == FilterType.Online)
            {
                _OnlineFriendList = _FriendViewModel.GetSortedList(_RefreshData);

                if (_OnlineFriendList.Count == 0)
                {
                   // An empty result shows a blank-label loading state tagged with the matching
                   // menu item, so HandleLoadingUpdated lets it through for this filter only.
                   _LoadingAnimation.ShowLoading(LOADING_TYPE.BLANK_LABEL_VISIBLE, MultipleLanguage.Description(DESCRIPTION_CONTENT.TAKE_A_LOOK_FRIEND_ONLINE),
                       MENU_ITEM.FRIEND_ONLINE, false, PAGE_TYPE.NONE);
                }
            }
            else
            {
                _OfflineFriendList = _FriendViewModel.GetSortedList(_RefreshData);

                if (_OfflineFriendList.Count == 0)
                {
                 _LoadingAnimation.ShowLoading(LOADING_TYPE.BLANK_LABEL_VISIBLE, MultipleLanguage.Description(DESCRIPTION_CONTENT.TAKE_A_LOOK_FRIEND_ONLINE), MENU_ITEM.FRIEND_OFFLINE, false, PAGE_TYPE.NONE);
                }
            }
        }

        private List<FriendDataModel> GetFriendList()
        {
            if (_FriendStatus == FilterType.Online)
            {
                return _OnlineFriendList;
            }

            return _OfflineFriendList;
        }

        public void RefreshFriend(DATA_UPDATE_TYPE _Type = DATA_UPDATE_TYPE.REPLACE_ALL)
        {
            // This lazily creates the adapter and view model, so RefreshFriend can run before
            // OnCreate finished setting them up.
            if (FriendAdapter == null)
            {
                Application.SynchronizationContext.Send(_ =>
                {
                    InitializeAdapter();
                    FriendAdapter.NotifyDataSetChanged();
                }, null);
            }

            if (_FriendViewModel == null)
            {
                InitializeViewModel();
            }

            switch (_Type)
            {
                // NONE leaves the data alone and only redraws from the current lists.
                case DATA_UPDATE_TYPE.NONE:
                    break;

                case DATA_UPDATE_TYPE.REMOVE_ALL:
                    // REMOVE_ALL empties everything, so the RefreshScreen call below returns early
                    // because no data is ready.
                    ClearDownloadedData();
                    ClearDataList();
                    break;

                case DATA_UPDATE_TYPE.APPEND:
                    GetSortedFriendList(false);
                    break;

                case DATA_UPDATE_TYPE.REPLACE_ALL:
                default:
                    // REPLACE_ALL, and any unlisted type, empties the view model list before
                    // requesting a freshly sorted one.
                    _FriendViewModel.CleanList();
                    GetSortedFriendList(true);
                    break;
            }

            RefreshScreen();
        }

        protected void ResetListView()
        {
            Application.SynchronizationContext.Send(_ =>
            {
                if (listViewFriend != null)
                {
                    // InvalidateViews forces every visible row to be redrawn.
                    listViewFriend.InvalidateViews();
                }
            }, null);
        }

        protected void NotifyOnCreateViewReady(FRAGMENT_TYPE _Type)
        {
            Delegate_Notify_FragmentReady?.Invoke(_Type);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.Fragment_Friend, container, false);
            InitializeView(view);

            if (_LoadingVisualManager != null)
            {
                _LoadingVisualManager.InitializeView(view);
                _LoadingVisualManager.Initialize();
            }

            InitializeFriendViewList();
            InitializeSwipeView();

            NotifyOnCreateViewReady(FRAGMENT_TYPE.FRIEND);

            return view;
        }

        protected void NotifySwipeRefresh(object sender, EventArgs e)
        {
            if (_FriendViewModel == null)
            {
                InitializeViewModel();
            }

            if (swipeViewFriend == null)
            {
                return;
            }

            // A swipe during a running refresh only stops the spinner, so a second download is not
            // requested.
            if (_FriendViewModel.IsRefreshing())
            {
                StopSwipeRefreshAnimation();
                return;
            }

            // The filter is passed along so the listener knows which list was pulled.
            Delegate_Notify_FriendSwipeRefresh?.Invoke(_FriendStatus);
        }

        public void HandleSwipeRefresh()
        {
            // With the lists cleared first, IsDisplayDataReady is false, so the Refresh at the end
            // calls Start(true).
            ClearDownloadedData();
            ClearDataList();

            RefreshList();
            // The spinner is stopped before the download starts, not after it ends.
            StopSwipeRefreshAnimation();
            Refresh();
        }

        private void StopSwipeRefreshAnimation()
        {
            if (swipeViewFriend != null)
            {
                Application.SynchronizationContext.Send(_ =>
                {
                    swipeViewFriend.Refreshing = false;
                }, null);
            }
        }

        public void Refresh()
        {
            DownloadMediaDataFromXBOXLive();
        }

        public void RefreshList()
        {
            ResetListView();
        }

        protected void DownloadMediaDataFromXBOXLive()
        {
            // Nothing is downloaded until a gamertag is logged in.
            if (!_SettingViewModel.IsGamertagLogined())
            {
                return;
            }

            if (_FriendViewModel == null)
            {
                InitializeViewModel();
            }

            // Start runs on a thread-pool task. Its argument is true when nothing is shown yet;
            // for example, the first load with a null list calls Start(true).
            Task.Factory.StartNew(() => _FriendViewModel.Start(!IsDisplayDataReady()));
        }

        private bool IsDisplayDataReady()
        {
            if (_FriendStatus == FilterType.Online)
            {
                // Both a null list and an empty list count as not ready.
                return _OnlineFriendList != null && _OnlineFriendList.Count != 0;
            }

            return _OfflineFriendList != null && _OfflineFriendList.Count != 0;
        }

        protected void ListItemClicked(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (_FriendViewModel == null)
            {
                InitializeViewModel();
            }

            if (_SettingViewModel == null)
            {
                return;
            }

            // Friend mode is set before the bounds check, so it stays true even when the click
            // fails below.
            _SettingViewModel.IsFriendMode = true;

            // The position must fall inside the current list: with 3 friends, position 3 logs an
            // error and does not switch.
            if (GetFriendList() == null || GetFriendList().Count <= e.Position)
            {
                DebugMessage.Instance.CriticalError(System.Reflection.MethodBase.GetCurrentMethod().Name + " : Can`t find friend gamertag");
            }
            else
            {
                // An empty gamertag skips setting the tag, but the switch to friend mode is still
                // raised.
                if (GetFriendList()[e.Position].Gamertag != "")
                {
                    _SettingViewModel.SetFriendGamerTag(GetFriendList()[e.Position].Gamertag);
                }

                Delegate_Notify_SwitchToFriendMode?.Invoke();
            }
        }
    }
}
