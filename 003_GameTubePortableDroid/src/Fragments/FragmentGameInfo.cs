/*
 * Shows a game list for one FilterType in a swipe-to-refresh ListView and passes game events on to
 * subscribers. OnCreate builds the loading manager, and it creates a BaseGameInfoViewAdapter and a
 * GameInfoViewModel for _GameInfoType. OnCreateView binds them and reports a FRAGMENT_TYPE derived
 * from that filter. Downloads run GameInfoViewModel.Start on a separate task, and updates come
 * back through NotifyGameInfoDataUpdated. RefreshGameInfo then clears, reloads or re-sorts by
 * DATA_UPDATE_TYPE before pushing _GameInfoList into the adapter on the UI thread. Tapping a game
 * image stores its details in SettingViewModel and raises Delegate_Notify_SwitchToGameInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using AndroidX.Fragment.App;
using AndroidX.SwipeRefreshLayout.Widget;

using GameTubePortable;
using GameTubePortable.Droid.Classes;
using GameTubePortable.Models;
using GameTubePortable.ViewModels;

using Xamarin.Essentials;

using XboxApi;

namespace GameTubePortable.Droid.Fragments
{
	public class FragmentGameInfo : Fragment
	{
		public delegate void Notify_FragmentReady(FRAGMENT_TYPE _Type);

		public event Notify_FragmentReady Delegate_Notify_FragmentReady = null;
		public event Notify_GameInfoDataUpdated Delegate_Notify_GameInfoDataUpdated = null;
		public event Notify_SwitchToGameInfo Delegate_Notify_SwitchToGameInfo = null;
		public event Notify_GameInfoSwipeRefresh Delegate_Notify_GameInfoSwipeRefresh = null;

		Activity _ParentActivity = null;

		protected GameInfoViewModel _GameInfoViewModel = null;

		/// <summary>
		/// Filter that selects the view model's data and the adapter type; MUTUAL_GAME by default,
		/// and protected so a subclass can set another value before OnCreate.
		/// </summary>
		protected FilterType _GameInfoType = FilterType.MUTUAL_GAME;

		private SettingViewModel _SettingViewModel = SettingViewModel.Instance;
		private FragmentFriendProfile _FragmentFriendProfile = FragmentFriendProfile.NewInstance();

		private ListView listViewGameInfo = null;
		private SwipeRefreshLayout swipeViewGameInfo = null;

		/// <summary>
		/// Latest sorted list from the view model; RefreshScreen hands it to the adapter.
		/// </summary>
		private List<GameInfoDataModel> _GameInfoList = null;

		private LinearLayout _ListHeaderLayout = null;

		LoadingAnimation _LoadingAnimation = null;
		protected LoadingVisualManager _LoadingVisualManager = null;

		protected LinearLayout _ProgressLayout = null;
		protected RelativeLayout _LoadingLayout = null;
		protected ImageView _LoadingLayoutBackground = null;
		protected ProgressBar _ProgressBar = null;
		protected Button _ButtonRefresh = null;
		protected TextView _LoadingText = null;

		protected FRAGMENT_TYPE _FragmentType = FRAGMENT_TYPE.GAMEINFO;

		public FragmentGameInfo()
		{
		}

		/// <summary>
		/// Stores the activity used by the loading manager and the adapter.
		/// </summary>
		public void Initialize(FilterType _Type, Activity _Activity)
		{
			_ParentActivity = _Activity;
		}

		/// <summary>
		/// Subscribes to the shared loading singleton and creates the visual manager, whose refresh
		/// button starts a new download through RefreshPage.
		/// </summary>
		protected void InitializeLoadingAnimation()
		{
			if (null == _LoadingAnimation)
			{
				_LoadingAnimation = Models.LoadingAnimation.Instance;
			}

			if (null != _LoadingAnimation)
			{
				_LoadingAnimation.Delegate_Notify_LoadingStatus_Updated += HandleLoadingUpdated;

				_LoadingVisualManager = new LoadingVisualManager(_ParentActivity);

				if (null != _LoadingVisualManager)
				{
					_LoadingVisualManager.Delegate_Notify_Refresh_Button_Clicked += RefreshPage;
				}
			}
		}

		/// <summary>
		/// Builds the view model for the current _GameInfoType and subscribes
		/// NotifyGameInfoDataUpdated; FinalizeViewModel removes that subscription.
		/// </summary>
		protected void InitializeViewModel()
		{
			_GameInfoViewModel = new GameInfoViewModel(_GameInfoType);

			if (null != _GameInfoViewModel)
			{
				_GameInfoViewModel.Delegate_Notify_GameInfo_Updated += NotifyGameInfoDataUpdated;
			}
		}

		/// <summary>
		/// Replaces _GameInfoList with the view model's sorted list, and an empty result shows the
		/// no-data message on the PROFILE loading overlay. _LoadingAnimation is used without a null
		/// check, so InitializeLoadingAnimation must have run.
		/// </summary>
		protected virtual void GetSortedGameInfo(bool _RefreshData = true)
		{
			_GameInfoList = _GameInfoViewModel.GetSortedList();

			if (0 == _GameInfoList.Count)
			{
				_LoadingAnimation.ShowLoading(LOADING_TYPE.CIRCLE, MultipleLanguage.Description(DESCRIPTION_CONTENT.STREAM_NO_DATA), MENU_ITEM.PROFILE);
			}
		}

		/// <summary>
		/// Empty here, so loading-status broadcasts change nothing in this fragment unless a
		/// subclass overrides it.
		/// </summary>
		protected virtual void HandleLoadingUpdated(LOADING_TYPE _Type, string _Label, MENU_ITEM _MenuItem, bool _UpdateTextOnly = false, PAGE_TYPE _Page = PAGE_TYPE.DEFAULT)
		{

		}

		protected void RefreshPage()
		{
			Refresh();
		}

		/// <summary>
		/// Empties the view model's list and downloaded data, then redraws rows, creating the view
		/// model first if it is missing.
		/// </summary>
		public void Clear()
		{
			if (null == _GameInfoViewModel)
			{
				InitializeViewModel();
			}

			_GameInfoViewModel.CleanList();
			_GameInfoViewModel.ClearDownloadData();

			if (null != listViewGameInfo)
			{
				listViewGameInfo.InvalidateViews();
			}
		}

		/// <summary>
		/// View model callback: true clears the screen on the UI thread and waits for it; otherwise
		/// subscribers receive the filter and the update type.
		/// </summary>
		public void NotifyGameInfoDataUpdated(bool _ClearScreen, DATA_UPDATE_TYPE _Type = DATA_UPDATE_TYPE.DATA_LOADED)
		{
			if (_ClearScreen)
			{
				ClearListOnScreen();
			}
			else
			{
				Delegate_Notify_GameInfoDataUpdated?.Invoke(_GameInfoType, _Type);
			}
		}

		/// <summary>
		/// DATA_NONE only redraws. DATA_CLEAR empties the model, the list and the adapter.
		/// DATA_LOADED and DATA_ADD re-read the sorted list. Any other value, including the default
		/// DATA_RESORT, cleans the model list, re-sorts and shows a Loading Done popup.
		/// RefreshScreen runs after every case.
		/// </summary>
		public void RefreshGameInfo(DATA_UPDATE_TYPE _Type = DATA_UPDATE_TYPE.DATA_RESORT)
		{
			if (null == GameInfoAdapter)
			{
				Android.App.Application.SynchronizationContext.Send(_ =>
				{
					InitializeAdapter(_GameInfoType);

					//Notify to Adapter : Data Changed
					GameInfoAdapter.NotifyDataSetChanged();

				}, null);
			}

			if (null == _GameInfoViewModel)
			{
				InitializeViewModel();
			}

			switch (_Type)
			{
				case DATA_UPDATE_TYPE.DATA_NONE:
					break;

				case DATA_UPDATE_TYPE.DATA_CLEAR:
					ClearDownloadedData();
					ClearDataList();
					break;

				case DATA_UPDATE_TYPE.DATA_LOADED:
					GetSortedGameInfo(false);
					break;

				case DATA_UPDATE_TYPE.DATA_ADD:
					GetSortedGameInfo(false);
					break;

				default:
					//Modify List
					_GameInfoViewModel.CleanList();
					GetSortedGameInfo();

					_LoadingAnimation.ShowLoading(LOADING_TYPE.POPUP, "Loading Done", MENU_ITEM.PROFILE, false, _GameInfoViewModel.GetPageType());
					break;
			}

			RefreshScreen();
		}

		/// <summary>
		/// Pushes _GameInfoList into the adapter on the UI thread, then redraws rows and stops the
		/// spinner; it returns at once while the adapter is null.
		/// </summary>
		private void RefreshScreen()
		{
			if (null == GameInfoAdapter)
			{
				return;
			}

			Android.App.Application.SynchronizationContext.Send(_ =>
			{
				//Update adapter data
				GameInfoAdapter.Initialize(_GameInfoList);

				//Notify to Adapter : Data Changed
				GameInfoAdapter.NotifyDataSetChanged();

			}, null);

			//Reset at Android UI using List View
			ResetListView();
		}

		protected void ResetListView()
		{
			if (null != listViewGameInfo)
			{
				Android.App.Application.SynchronizationContext.Send(_ =>
				{
					listViewGameInfo.InvalidateViews();

					if (null != swipeViewGameInfo)
					{
						swipeViewGameInfo.Refreshing = false;
					}
				}, null);
			}
		}

		/// <summary>
		/// ALL maps to GAMEINFO, MUTUAL_GAME to GAMEINFO_FRIEND and CLUB_GAME to GAMEINFO_CLUB; any
		/// other filter keeps GAMEINFO.
		/// </summary>
		protected void NotifyOnCreateViewReady()
		{
			FRAGMENT_TYPE Type = FRAGMENT_TYPE.GAMEINFO;

			if (_GameInfoType == FilterType.ALL)
			{
				Type = FRAGMENT_TYPE.GAMEINFO;
			}
			else if (_GameInfoType == FilterType.MUTUAL_GAME)
			{
				Type = FRAGMENT_TYPE.GAMEINFO_FRIEND;
			}
			else if (_GameInfoType == FilterType.CLUB_GAME)
			{
				Type = FRAGMENT_TYPE.GAMEINFO_CLUB;
			}

			Delegate_Notify_FragmentReady?.Invoke(Type);
		}

		/// <summary>
		/// Wires views, loading overlay, adapter and swipe handler in that order, then raises the
		/// ready event last so listeners see a bound view.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View _View = inflater.Inflate(Resource.Layout.fragmentgameinfo, container, false);

			InitializeView(_View);

			if (null != _LoadingVisualManager)
			{
				_LoadingVisualManager.InitializeView(_View);
				_LoadingVisualManager.Initialize();
			}

			InitializeGameInfoViewList();
			InitializeSwipeView();

			NotifyOnCreateViewReady();

			return _View;
		}

		protected void InitializeView(View _View)
		{
			listViewGameInfo = _View.FindViewById<ListView>(Resource.Id.listViewGameInfo);
			swipeViewGameInfo = _View.FindViewById<SwipeRefreshLayout>(Resource.Id.swipelayoutclub);

			_ListHeaderLayout = _View.FindViewById<LinearLayout>(Resource.Id.ListHeaderlayout);
		}

		protected void InitializeSwipeView()
		{
			if (null != swipeViewGameInfo)
			{
				swipeViewGameInfo.Refresh += NotifySwipeRefresh;
				// false keeps the spinner unscaled; 130 and 180 are its start and end offsets in
				// pixels.
				swipeViewGameInfo.SetProgressViewOffset(false, 130, 180);
			}
		}

		protected void FinalizeSwipeView()
		{
			if (null != swipeViewGameInfo)
			{
				swipeViewGameInfo.Refresh -= NotifySwipeRefresh;
			}
		}

		/// <summary>
		/// Empties the view model list, the local list and the adapter; the adapter step goes
		/// through Send, so it has finished when this returns.
		/// </summary>
		public void ClearDataList()
		{
			if (null != _GameInfoViewModel)
			{
				_GameInfoViewModel.CleanList();
			}

			ClearGameInfoList();

			Android.App.Application.SynchronizationContext.Send(_ =>
			{
				if (null != GameInfoAdapter)
				{
					GameInfoAdapter.ClearList();
					GameInfoAdapter.NotifyDataSetChanged();
				}

			}, null);
		}

		/// <summary>
		/// If a download is already running, the spinner is stopped at once; otherwise subscribers
		/// get the swipe request together with this fragment's filter.
		/// </summary>
		protected void NotifySwipeRefresh(object sender, EventArgs e)
		{
			if (null == _GameInfoViewModel)
			{
				InitializeViewModel();
			}

			if (null == swipeViewGameInfo)
			{
				return;
			}

			if (_GameInfoViewModel.IsRefreshing())
			{
				swipeViewGameInfo.Refreshing = false;
			}
			else
			{
				Delegate_Notify_GameInfoSwipeRefresh?.Invoke(_GameInfoType);
			}
		}

		/// <summary>
		/// Send blocks the caller until the clear and redraw have run on the UI thread.
		/// </summary>
		public void ClearListOnScreen()
		{
			Android.App.Application.SynchronizationContext.Send(_ =>
			{
				Clear();
				RefreshList();

			}, null);
		}

		/// <summary>
		/// Clears downloaded and listed data, redraws and stops the spinner before starting a new
		/// download on a separate task.
		/// </summary>
		public void HandleSwipeRefresh()
		{
			ClearDownloadedData();
			ClearDataList();

			RefreshList();

			StopSwipeRefreshAnimation();

			//New data load from server
			Refresh();
		}

		/// <summary>
		/// Clears the list in place; a null or empty list is left as it is.
		/// </summary>
		private void ClearGameInfoList()
		{
			if (null != _GameInfoList)
			{
				if (_GameInfoList.Count > 0)
				{
					_GameInfoList.Clear();
				}
			}
		}

		private void StopSwipeRefreshAnimation()
		{
			if (null != swipeViewGameInfo)
			{
				Android.App.Application.SynchronizationContext.Send(_ =>
				{
					swipeViewGameInfo.Refreshing = false;

				}, null);
			}
		}

		public void ClearDownloadedData()
		{
			if (null != _GameInfoViewModel)
			{
				_GameInfoViewModel.ClearDownloadData();
			}
		}

		/// <summary>
		/// Passes a new filter and optional search keyword to the view model; the call is ignored
		/// while no view model exists.
		/// </summary>
		public void RefreshSort(FilterType _NewFilterType, string _Keyword = "")
		{
			if (null != _GameInfoViewModel)
			{
				_GameInfoViewModel.NotifyFilterTypeChanged(_NewFilterType, _Keyword);
			}
		}

		/// <summary>
		/// Resets the view model's search on the UI thread and waits for it to finish.
		/// </summary>
		public void ResetSearch()
		{
			Android.App.Application.SynchronizationContext.Send(_ =>
			{
				if (null != _GameInfoViewModel)
				{
					_GameInfoViewModel.ResetSearch();
				}

			}, null);
		}

		public void Refresh()
		{
			DownloadMediaDataFromXBOXLive();
		}

		public void RefreshList()
		{
			ResetListView();
		}

		/// <summary>
		/// Runs GameInfoViewModel.Start on a new task; results come back through
		/// NotifyGameInfoDataUpdated.
		/// </summary>
		protected void DownloadMediaDataFromXBOXLive()
		{
			if (null == _GameInfoViewModel)
			{
				InitializeViewModel();
			}

			Task.Factory.StartNew(() => _GameInfoViewModel.Start());
		}

		public void RefreshGameProfile()
		{
		}

		/// <summary>
		/// Stops the view model and removes the model, adapter image-click, loading and
		/// refresh-button subscriptions; OnDestroy calls it.
		/// </summary>
		protected void FinalizeViewModel()
		{
			if (null != _GameInfoViewModel)
			{
				_GameInfoViewModel.Stop();

				_GameInfoViewModel.Delegate_Notify_GameInfo_Updated -= NotifyGameInfoDataUpdated;
			}

			if (null != GameInfoAdapter)
			{
				GameInfoAdapter.Delegate_Notify_GameinfoImageClicked -= HandleGameinfoImageClicked;
			}

			if (null != _LoadingAnimation)
			{
				_LoadingAnimation.Delegate_Notify_LoadingStatus_Updated -= HandleLoadingUpdated;
			}

			if (null != _LoadingVisualManager)
			{
				_LoadingVisualManager.Delegate_Notify_Refresh_Button_Clicked -= RefreshPage;
			}
		}

		/// <summary>
		/// Creates the adapter on the UI thread if needed, hands it the activity and binds it to
		/// the ListView.
		/// </summary>
		protected void InitializeGameInfoViewList()
		{
			if (null == GameInfoAdapter)
			{
				Android.App.Application.SynchronizationContext.Send(_ =>
				{
					//Set Adapter
					InitializeAdapter(_GameInfoType);

					//Notify to Adapter : Data Changed
					GameInfoAdapter.NotifyDataSetChanged();

				}, null);
			}

			if (null != listViewGameInfo)
			{
				if (null != GameInfoAdapter)
				{
					GameInfoAdapter.SetActivity(_ParentActivity);
				}
				
				//Update List with Adapter
				listViewGameInfo.Adapter = GameInfoAdapter;
			}
		}

		protected void FinalizeFriendViewList()
		{
		}

		/// <summary>
		/// Adapter shared by OnCreate, view creation and RefreshGameInfo; each of them creates it
		/// when it is still null.
		/// </summary>
		BaseGameInfoViewAdapter GameInfoAdapter = null;

		/// <summary>
		/// Each call creates a new adapter for the given filter and subscribes
		/// HandleGameinfoImageClicked to it.
		/// </summary>
		protected void InitializeAdapter(FilterType _FilterType)
		{
			GameInfoAdapter = new BaseGameInfoViewAdapter(_FilterType);

			GameInfoAdapter.Delegate_Notify_GameinfoImageClicked += HandleGameinfoImageClicked;
		}

		/// <summary>
		/// Reads _ProfileData as title id, image, name and store link at indexes 0 to 3, so it
		/// needs at least four entries. Switches settings to game-info mode and off friend mode,
		/// then passes the title id to subscribers.
		/// </summary>
		private void HandleGameinfoImageClicked(string[] _ProfileData)
		{
			if (null == _GameInfoViewModel)
			{
				InitializeViewModel();
			}

			if (null == _SettingViewModel)
			{
				return;
			}

			_SettingViewModel.IsGameInfoMode = true;
			_SettingViewModel.IsFriendMode = false;
			_SettingViewModel.SetGameInfoTitleID(_ProfileData[0]);
			_SettingViewModel.SetGameInfoImage(_ProfileData[1]);
			_SettingViewModel.SetGameInfoName(_ProfileData[2]);
			_SettingViewModel.SetGameInfoStoreLink(_ProfileData[3]);

			Delegate_Notify_SwitchToGameInfo?.Invoke(_ProfileData[0]);
		}

		/// <summary>
		/// The activity is stored before the loading manager is built from it, and the adapter and
		/// view model exist before OnCreateView binds them.
		/// </summary>
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			Initialize(_GameInfoType, Activity);
			InitializeLoadingAnimation();
			InitializeAdapter(_GameInfoType);
			InitializeViewModel();
		}

		public override void OnStart()
		{
			base.OnStart();
		}

		public override void OnDestroy()
		{
			base.OnDestroy();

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

		/// <summary>
		/// Undoes the view-level hookups from OnCreateView; the model subscriptions stay until
		/// OnDestroy.
		/// </summary>
		public override void OnDestroyView()
		{
			base.OnDestroyView();

			if (null != _LoadingVisualManager)
			{
				_LoadingVisualManager.DestroyView();
			}

			FinalizeFriendViewList();

			FinalizeSwipeView();
		}
	}
}
