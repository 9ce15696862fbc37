/*
 * Shows the club list in a swipe-to-refresh ListView and passes club events on to whoever
 * subscribes to its public events. OnCreate stores the parent activity and hooks up the shared
 * LoadingAnimation. It also creates a BaseClubViewAdapter and a ClubViewModel. OnCreateView then
 * finds the views, binds the adapter and swipe handler, and raises Delegate_Notify_FragmentReady
 * with CLUB. A download runs ClubViewModel.Start on a separate task, and the model's update
 * callback either clears the screen or raises Delegate_Notify_ClubDataUpdated. RefreshClub pulls
 * the sorted list into the adapter on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
	public class FragmentClub : Fragment
	{
		/// <summary>
		/// Signature of the ready notification; this fragment passes FRAGMENT_TYPE.CLUB once its
		/// view is built.
		/// </summary>
		public delegate void Notify_FragmentReady(FRAGMENT_TYPE _Type);

		public event Notify_FragmentReady Delegate_Notify_FragmentReady = null;
		/// <summary>
		/// Raised from NotifyClubDataUpdated when the view model reports new data without asking
		/// for a screen clear.
		/// </summary>
		public event Notify_ClubDataUpdated Delegate_Notify_ClubDataUpdated = null;
		/// <summary>
		/// Raised when the view model signals a switch to club mode, for example after
		/// ListItemClicked calls TriggerClubMode.
		/// </summary>
		public event Notify_SwitchToClubMode Delegate_Notify_SwitchToClubMode = null;
		/// <summary>
		/// Raised by the swipe gesture, but only while the view model is not already refreshing.
		/// </summary>
		public event Notify_ClubSwipeRefresh Delegate_Notify_ClubSwipeRefresh = null;

		Activity _ParentActivity = null;

		private ClubViewModel _ClubViewModel = null;

		/// <summary>
		/// Shared settings singleton; RefreshClub and ListItemClicked stop early if it is null.
		/// </summary>
		private SettingViewModel _SettingViewModel = SettingViewModel.Instance;

		private ListView listViewClub = null;
		private SwipeRefreshLayout swipeViewClub = null;

		/// <summary>
		/// Sorted club list last taken in RefreshClub; ListItemClicked checks the clicked position
		/// against its count.
		/// </summary>
		private List<ClubDataModel> listClub = null;

		private LinearLayout _ListHeaderLayout = null;

		LoadingAnimation _LoadingAnimation = null;
		private LoadingVisualManager _LoadingVisualManager = null;

		protected LinearLayout _ProgressLayout = null;
		protected RelativeLayout _LoadingLayout = null;
		protected ImageView _LoadingLayoutBackground = null;
		protected ProgressBar _ProgressBar = null;
		protected Button _ButtonRefresh = null;
		protected TextView _LoadingText = null;

		public FragmentClub()
		{
		}

		/// <summary>
		/// Stores the activity that InitializeLoadingAnimation builds LoadingVisualManager from and
		/// that the adapter receives, so OnCreate calls it first.
		/// </summary>
		public void Initialize(Activity _Activity)
		{
			_ParentActivity = _Activity;
		}

		/// <summary>
		/// Subscribes to the shared loading singleton and creates the visual manager, whose refresh
		/// button starts a new download through RefreshPage. Each call adds another subscription,
		/// and FinalizeViewModel removes one.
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
		/// Creates a fresh ClubViewModel and subscribes to its update and club-mode events; other
		/// methods call it lazily when the model is still null.
		/// </summary>
		protected void InitializeViewModel()
		{
			_ClubViewModel = new ClubViewModel();

			if (null != _ClubViewModel)
			{
				_ClubViewModel.Delegate_Notify_Club_Updated += NotifyClubDataUpdated;
				_ClubViewModel.Delegate_Notify_SwitchToClubMode += NotifyClubClicked;
			}
		}

		/// <summary>
		/// Forwards loading-status changes to the visual manager only for MENU_ITEM.FRIEND; updates
		/// for any other menu item are dropped.
		/// </summary>
		protected void HandleLoadingUpdated(LOADING_TYPE _Type, string _Label, MENU_ITEM _MenuItem, bool _UpdateTextOnly = false, PAGE_TYPE _Page = PAGE_TYPE.DEFAULT)
		{
			if (MENU_ITEM.FRIEND != _MenuItem)
			{
				return;
			}

			if (null == _LoadingVisualManager)
			{
				return;
			}

			_LoadingVisualManager.HandleLoadingUpdated(_Type, _Label, _UpdateTextOnly);
		}

		protected void RefreshPage()
		{
			Refresh();
		}

		/// <summary>
		/// Empties the view model's list and downloaded data, then redraws the visible rows,
		/// creating the view model first if it is missing.
		/// </summary>
		public void Clear()
		{
			if (null == _ClubViewModel)
			{
				InitializeViewModel();
			}

			_ClubViewModel.CleanList();
			_ClubViewModel.ClearDownloadData();

			if (null != listViewClub)
			{
				listViewClub.InvalidateViews();
			}
		}

		/// <summary>
		/// Callback from ClubViewModel: true posts a screen clear to the UI thread, false passes
		/// the update on to subscribers.
		/// </summary>
		public void NotifyClubDataUpdated(bool _ClearScreen)
		{
			if (_ClearScreen)
			{
				ClearListOnScreen();
			}
			else
			{
				Delegate_Notify_ClubDataUpdated?.Invoke();
			}
		}

		protected void NotifyClubClicked()
		{
			Delegate_Notify_SwitchToClubMode?.Invoke();
		}

		/// <summary>
		/// Rebuilds the displayed list from the view model. Each Send blocks until the UI thread
		/// has run its action, so listClub is already set when the count check below runs.
		/// </summary>
		public void RefreshClub()
		{
			if (null == ClubAdapter)
			{
				// Create the adapter on the UI thread if it does not exist yet.
				Android.App.Application.SynchronizationContext.Send(_ =>
				{
					InitializeAdapter();

					//Notify to Adapter : Data Changed
					ClubAdapter.NotifyDataSetChanged();

				}, null);
			}

			if (null == _ClubViewModel)
			{
				InitializeViewModel();
			}

			if (null == _SettingViewModel)
			{
				return;
			}

			Android.App.Application.SynchronizationContext.Send(_ =>
			{
				listClub = _ClubViewModel.GetSortedList();

				ClubAdapter.NotifyDataSetChanged();

			}, null);

			//Fail to load club list
			if (null == listClub || 0 == listClub.Count)
			{
				return;
			}

			//Check connect state
			if (_ClubViewModel.GetCurrentListSize() > 0)
			{
				_SettingViewModel.ConnectStatus = true;
			}

			if (null != ClubAdapter)
			{
				Android.App.Application.SynchronizationContext.Send(_ =>
				{
					//Update adapter data
					ClubAdapter.Initialize(listClub);

					//Notify to Adapter : Data Changed
					ClubAdapter.NotifyDataSetChanged();

				}, null);

				//Reset at Android UI using List View
				ResetListView();
			}
		}

		/// <summary>
		/// Redraws the list rows and stops the swipe spinner, both on the UI thread.
		/// </summary>
		protected void ResetListView()
		{
			if (null != listViewClub)
			{
				Android.App.Application.SynchronizationContext.Send(_ =>
				{
					listViewClub.InvalidateViews();

					if (null != swipeViewClub)
					{
						swipeViewClub.Refreshing = false;
					}
				}, null);
			}
		}

		protected void NotifyOnCreateViewReady(FRAGMENT_TYPE _Type)
		{
			Delegate_Notify_FragmentReady?.Invoke(_Type);
		}

		/// <summary>
		/// Wires the views in a fixed order (find views, loading overlay, adapter and item clicks,
		/// swipe handler) and raises the ready event last, so listeners see a fully bound view.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View _View = inflater.Inflate(Resource.Layout.fragmentclub, container, false);

			InitializeView(_View);

			if (null != _LoadingVisualManager)
			{
				_LoadingVisualManager.InitializeView(_View);
				_LoadingVisualManager.Initialize();
			}

			InitializeClubViewList();
			InitializeSwipeView();

			NotifyOnCreateViewReady(FRAGMENT_TYPE.CLUB);

			return _View;
		}

		protected void InitializeView(View _View)
		{
			listViewClub = _View.FindViewById<ListView>(Resource.Id.listViewclub);
			swipeViewClub = _View.FindViewById<SwipeRefreshLayout>(Resource.Id.swipelayoutclub);

			_ListHeaderLayout = _View.FindViewById<LinearLayout>(Resource.Id.ListHeaderlayout);
		}

		protected void InitializeSwipeView()
		{
			if (null != swipeViewClub)
			{
				swipeViewClub.Refresh += NotifySwipeRefresh;
				// false keeps the spinner unscaled; 130 and 180 are its start and end offsets in
				// pixels.
				swipeViewClub.SetProgressViewOffset(false, 130, 180);
			}
		}

		protected void FinalizeSwipeView()
		{
			if (null != swipeViewClub)
			{
				swipeViewClub.Refresh -= NotifySwipeRefresh;
			}
		}

		/// <summary>
		/// If a download is already running, the spinner is stopped at once instead of starting a
		/// second one; otherwise the request goes out through Delegate_Notify_ClubSwipeRefresh.
		/// </summary>
		protected void NotifySwipeRefresh(object sender, EventArgs e)
		{
			if (null == _ClubViewModel)
			{
				InitializeViewModel();
			}

			if (null == swipeViewClub)
			{
				return;
			}

			if (_ClubViewModel.IsRefreshing())
			{
				swipeViewClub.Refreshing = false;
			}
			else
			{
				Delegate_Notify_ClubSwipeRefresh?.Invoke();
			}
		}

		/// <summary>
		/// Uses Post, so the call returns at once and the clear and redraw run later on the UI
		/// thread.
		/// </summary>
		public void ClearListOnScreen()
		{
			Android.App.Application.SynchronizationContext.Post(_ =>
			{
				Clear();
				RefreshList();

			}, null);
		}

		/// <summary>
		/// Clears and redraws on the UI thread, then starts a new download, which itself runs on a
		/// separate task.
		/// </summary>
		public void HandleSwipeRefresh()
		{
			Android.App.Application.SynchronizationContext.Post(_ =>
			{
				Clear();
				RefreshList();

				//New data load from server
				Refresh();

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
		/// Runs ClubViewModel.Start on a new task; results come back through
		/// Delegate_Notify_Club_Updated into NotifyClubDataUpdated.
		/// </summary>
		protected void DownloadMediaDataFromXBOXLive()
		{
			if (null == _ClubViewModel)
			{
				InitializeViewModel();
			}

			Task.Factory.StartNew(() => _ClubViewModel.Start());
		}

		/// <summary>
		/// Stops the view model and removes the subscriptions made in InitializeViewModel and
		/// InitializeLoadingAnimation; OnDestroy calls it.
		/// </summary>
		protected void FinalizeViewModel()
		{
			if (null != _ClubViewModel)
			{
				_ClubViewModel.Stop();

				_ClubViewModel.Delegate_Notify_Club_Updated -= NotifyClubDataUpdated;
				_ClubViewModel.Delegate_Notify_SwitchToClubMode -= NotifyClubClicked;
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
		/// Binds the adapter to the ListView and subscribes ListItemClicked; FinalizeFriendViewList
		/// removes that subscription in OnDestroyView.
		/// </summary>
		protected void InitializeClubViewList()
		{
			if (null == ClubAdapter)
			{
				//Set Adapter
				InitializeAdapter();
			}

			if (null != listViewClub)
			{
				//Register to event handler - ItemClick
				listViewClub.ItemClick += ListItemClicked;

				if (null != ClubAdapter)
				{
					ClubAdapter.SetActivity(_ParentActivity);
				}
				
				//Update List with Adapter
				listViewClub.Adapter = ClubAdapter;
			}
		}

		protected void FinalizeFriendViewList()
		{
			if (null != listViewClub)
			{
				//UnRegister from event handler - ItemClick
				listViewClub.ItemClick -= ListItemClicked;
			}
		}

		/// <summary>
		/// Adapter shared by OnCreate, view creation and RefreshClub; each of them creates it when
		/// it is still null.
		/// </summary>
		BaseClubViewAdapter ClubAdapter = null;

		protected void InitializeAdapter()
		{
			ClubAdapter = new BaseClubViewAdapter();
		}

		/// <summary>
		/// Sets friend mode and, when the position lies inside listClub, posts TriggerClubMode,
		/// which leads back to Delegate_Notify_SwitchToClubMode. For example, position 5 with 3
		/// clubs goes to the error log instead.
		/// </summary>
		protected void ListItemClicked(object sender, AdapterView.ItemClickEventArgs e)
		{
			if (null == _ClubViewModel)
			{
				InitializeViewModel();
			}

			if (null == _SettingViewModel)
			{
				return;
			}

			_SettingViewModel.IsFriendMode = true;

			if (null != listClub && listClub.Count > e.Position)
			{
				Android.App.Application.SynchronizationContext.Post(_ =>
				{
					_ClubViewModel.TriggerClubMode();

				}, null);
			}
			else
			{
				DebugMessage.Instance.CriticalError(MethodBase.GetCurrentMethod().Name + " : Can`t find friend gamertag");
			}
		}

		/// <summary>
		/// The activity is stored before the loading manager is built from it, and the adapter and
		/// view model exist before OnCreateView binds them.
		/// </summary>
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			Initialize(Activity);
			InitializeLoadingAnimation();
			InitializeAdapter();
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
