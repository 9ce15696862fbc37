/*
 * Shows a pull-to-refresh list of discounted items for one filter type; the DLC and game variants
 * pick the type by setting _GameDiscountType in their constructors. OnCreate builds the loading
 * visuals, adapter and view model, and OnCreateView binds the list, swipe widget and loading views
 * before raising the ready event. Data is fetched by starting the view model on a background task.
 * Its update callback either clears the screen or is forwarded to subscribers with the filter
 * type, and RefreshGameDiscount copies the sorted list into the adapter. Widget work is marshalled
 * to the UI thread with Application.SynchronizationContext.Send, and OnDestroyView and OnDestroy
 * undo the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.SwipeRefreshLayout.Widget;
using FFImageLoading;
using FFImageLoading.Views;
using GameTubePortable.Droid.Classes;
using GameTubePortable.Models;
using GameTubePortable.ViewModels;
using Java.Lang;

namespace GameTubePortable.Droid.Fragments
{

	/// <summary>
	/// Subclasses must set _GameDiscountType in their constructor, because OnCreate reads it to
	/// build the adapter and view model.
	/// </summary>
	public class FragmentGameDiscount : AndroidX.Fragment.App.Fragment
	{
		/// <summary>
		/// Set by Initialize from OnCreate. InitializeLoadingAnimation and
		/// InitializeGameDiscountViewList pass it on, so Initialize has to run first.
		/// </summary>
		private Activity  _ParentActivity = null;

		#region MVVM
		protected GameDiscountViewModel _GameDiscountViewModel = null;
        /// <summary>
        /// Defaults to the game list. It selects the view model and adapter, the fragment type
        /// reported when the view is ready, and the filter type sent with events.
        /// </summary>
        protected FilterType _GameDiscountType = FilterType.GameDiscountGame;
		/// <summary>
		/// Shared settings instance that HandleDiscountRecordingClicked writes the chosen item
		/// into.
		/// </summary>
		private SettingViewModel _SettingViewModel = SettingViewModel.Instance;
		private FragmentFriendProfile _FragmentFriendProfile = FragmentFriendProfile.NewInstance();
		/// <summary>
		/// Together with _PreHeaderTitle, it remembers the last top row and header text, so the
		/// sticky header is only rewritten when they change.
		/// </summary>
		protected View _PreListHeader = null;
		protected string _PreHeaderTitle = "";
		#endregion MVVM

		#region Game Discount
		private ListView listViewGameDiscount = null;
		private SwipeRefreshLayout swipeViewGameDiscount = null;
		/// <summary>
		/// Snapshot of the view model's sorted list, handed to the adapter by RefreshScreen. It
		/// stays null until GetSortedGameDiscount first runs.
		/// </summary>
		private List<GameDiscountDataModel> _GameDiscountList = null;
		private BaseGameDiscountViewAdapter GameDiscountAdapter;
		private LinearLayout _ListHeaderLayout = null;
		protected TextView _TopHeader;
		#endregion Game Discount

		#region LoadingAnimation
		private LoadingAnimation _LoadingAnimation = null;
		protected LoadingVisualManager _LoadingVisualManager = null;
		protected LinearLayout _ProgressLayout = null;
		protected RelativeLayout _LoadingLayout = null;
		protected ImageView _LoadingLayoutBackground = null;
		protected ProgressBar _ProgressBar = null;
		protected Button _ButtonRefresh = null;
		protected TextView _LoadingText = null;
		#endregion LoadingAnimation

		/// <summary>
		/// Last first-visible index seen by UpdateHeaderInformation. A value of -1 means none, so
		/// the next scroll position always counts as new.
		/// </summary>
		private int _PrePosition = -1;

		public delegate void Notify_FragmentReady(FRAGMENT_TYPE _Type);
		public event Notify_FragmentReady Delegate_Notify_FragmentReady;

		protected FRAGMENT_TYPE _FragmentType = FRAGMENT_TYPE.FRAGMENT_GAME_DISCOUNT_GAME;

		public FragmentGameDiscount() : base()
		{}

        /// <summary>
        /// Stores the owning activity, which the loading visual manager and adapter receive later.
        /// </summary>
        public void Initialize(FilterType _Type, Activity _Activity)
		{
            _ParentActivity = _Activity;
        }

		/// <summary>
		/// Subscribes to the shared loading animation and creates the visual manager whose refresh
		/// button restarts the download. FinalizeViewModel removes both handlers.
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

				_LoadingVisualManager = new LoadingVisualManager(_ParentActivity);
				if (_LoadingVisualManager != null)
				{
					_LoadingVisualManager.Delegate_Notify_Refresh_Button_Clicked += RefreshPage;
				}
			}
		}

		/// <summary>
		/// Creates the view model on demand, so it works before OnCreate. It then empties the view
		/// model's list and downloaded data and redraws the visible rows.
		/// </summary>
		public void Clear()
        {
			if(_GameDiscountViewModel == null)
            {
				InitializeViewModel();
			}

			_GameDiscountViewModel.CleanList();
			_GameDiscountViewModel.ClearDownloadData();
			if (listViewGameDiscount != null)
            {
				listViewGameDiscount.InvalidateViews();
			}
		}

		#region Game Discount

		public event Notify_GameDiscountDataUpdated Delegate_Notify_GameDiscountDataUpdated;
		/// <summary>
		/// Handler for the view model's update callback. With _ClearScreen set, it wipes the list
		/// on the UI thread and raises nothing. Otherwise it passes this fragment's filter type and
		/// the update kind to subscribers.
		/// </summary>
		public void NotifyGameDiscountDataUpdated(bool _ClearScreen, DATA_UPDATE_TYPE _Type = DATA_UPDATE_TYPE.DATA_UPDATE_COMPLETE_DOWNLOAD)
		{
			if (_ClearScreen)
			{
				ClearListOnScreen();
				return;
			}

			Delegate_Notify_GameDiscountDataUpdated?.Invoke(_GameDiscountType, _Type);
		}

		/// <summary>
		/// Each call builds a new view model and subscribes to it. Callers check for null first, so
		/// only one instance stays hooked.
		/// </summary>
		protected void InitializeViewModel()
		{
			_GameDiscountViewModel = new GameDiscountViewModel(_GameDiscountType);
			if (_GameDiscountViewModel != null)
			{
				_GameDiscountViewModel.Delegate_Notify_GameDiscount_Updated += NotifyGameDiscountDataUpdated;
			}
		}

		#endregion Game Discount

		/// <summary>
		/// Creates the adapter (on the UI thread) and the view model if either is missing, acts on
		/// the update kind, then hands _GameDiscountList to the adapter.
		/// </summary>
		public void RefreshGameDiscount(DATA_UPDATE_TYPE _Type = DATA_UPDATE_TYPE.DATA_UPDATE_REFRESH)
		{
			if(GameDiscountAdapter == null)
            {
				Application.SynchronizationContext.Send(_ =>
				{
					InitializeAdapter(_GameDiscountType);
					GameDiscountAdapter.NotifyDataSetChanged();
				}, null);
			}

			if (_GameDiscountViewModel == null)
			{
				InitializeViewModel();
			}

			// NONE changes no data, and REFRESH_CLEAR empties everything without reading a new
			// list. DATA_UPDATE_REFRESH, the default argument, matches no case and lands in
			// default, which cleans the list, shows the loading view and re-reads the sorted list.
			switch (_Type)
			{
				case DATA_UPDATE_TYPE.DATA_UPDATE_NONE:
					break;
				case DATA_UPDATE_TYPE.DATA_UPDATE_REFRESH_CLEAR:
					{
						ClearDownloadedData();
						ClearDataList();
					}
					break;
				case DATA_UPDATE_TYPE.DATA_UPDATE_COMPLETE_DOWNLOAD:
					{
						GetSortedGameDiscount(false);
					}
					break;
				case DATA_UPDATE_TYPE.DATA_UPDATE_PARTIAL_DOWNLOAD:
					{
						GetSortedGameDiscount(false);
					}
					break;
				default:
					{
						_GameDiscountViewModel.CleanList();
						_LoadingAnimation.ShowLoading(LOADING_TYPE.LOADING_LIST_GENRE_ALL_LIST, "Loading Done", MENU_ITEM.BUTTON_DISCOUNT, false, _GameDiscountViewModel.GetPageType());
						GetSortedGameDiscount();
					}
					break;
			}

			// Runs for every update kind, so even NONE and REFRESH_CLEAR rebind the current list
			// and stop the swipe spinner.
			RefreshScreen();
		}

		/// <summary>
		/// Returns early when there is no adapter. Otherwise it rebinds and redraws on the UI
		/// thread, then ends the spinner through ResetListView.
		/// </summary>
		private void RefreshScreen()
        {
			if (GameDiscountAdapter == null)
			{
				return;
			}

			Application.SynchronizationContext.Send(_ =>
			{
				GameDiscountAdapter.Initialize(_GameDiscountList);
				GameDiscountAdapter.NotifyDataSetChanged();
			}, null);

            ResetListView();
        }

        /// <summary>
        /// Redraws the visible rows and ends the swipe spinner. Nothing happens before
        /// InitializeView has found the list view.
        /// </summary>
        protected void ResetListView()
		{
			if (listViewGameDiscount != null)
			{
				Application.SynchronizationContext.Send(_ =>
				{
					listViewGameDiscount.InvalidateViews();
				}, null);

				if (swipeViewGameDiscount != null)
				{
					swipeViewGameDiscount.Refreshing = false;
				}
			}
		}

		/// <summary>
		/// Takes the view model's sorted list. An empty result switches the loading view for this
		/// page to the localized no-games-on-sale message.
		/// </summary>
		protected virtual void GetSortedGameDiscount(bool _RefreshData = true)
		{
			_GameDiscountList = _GameDiscountViewModel.GetSortedList();
            if(_GameDiscountList.Count == 0)
            {
				_LoadingAnimation.ShowLoading(LOADING_TYPE.LOADING_LIST_GENRE_ALL_EMPTY, MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_NO_GAME_ON_SALE), MENU_ITEM.BUTTON_DISCOUNT, false, _GameDiscountViewModel.GetPageType());
            }
		}

		/// <summary>
		/// Left empty here. The subclasses forward loading updates for their own page type to the
		/// visual manager.
		/// </summary>
		protected virtual void HandleLoadingUpdated(GameTubePortable.Models.LOADING_TYPE _Type, string _Label, MENU_ITEM _MenuItem, bool _UpdateTextOnly = false, PAGE_TYPE _Page = PAGE_TYPE.PAGE_FIRST)
		{
		}

		/// <summary>
		/// Wired to the loading view's refresh button; it restarts the download.
		/// </summary>
		protected void RefreshPage()
        {
			Refresh();
        }

		/// <summary>
		/// Each call creates a fresh adapter and subscribes to its two click events.
		/// FinalizeViewModel only unsubscribes the adapter held at that time.
		/// </summary>
		protected void InitializeAdapter(FilterType _FilterType)
        {
			GameDiscountAdapter = new BaseGameDiscountViewAdapter(_FilterType);
			GameDiscountAdapter.Delegate_Click_Discount_Purchase += HandleDiscountPurchaseClicked;
			GameDiscountAdapter.Delegate_Click_Discount_Recording += HandleDiscountRecordingClicked;

		}

		/// <summary>
		/// Opens the item's link, wrapped by TransformStoreURLToAffiliate, in an external viewer.
		/// NewTask is required because the activity is started from the application context rather
		/// than from an Activity.
		/// </summary>
		private void HandleDiscountPurchaseClicked(string _Tag)
		{
			Android.Net.Uri uri = Android.Net.Uri.Parse(TransformStoreURLToAffiliate(_Tag));
			Intent intent = new Intent(Intent.ActionView, uri);
			intent.SetFlags(ActivityFlags.NewTask);
			Application.Context.StartActivity(intent);
		}

		/// <summary>
		/// _ProfileData needs at least four entries, in this order: title id, image, name, store
		/// link. The method puts settings into discount mode, turns friend mode off, stores the
		/// four values and raises the switch event with the title id. A null settings instance
		/// stops it before anything is written.
		/// </summary>
		private void HandleDiscountRecordingClicked(string[] _ProfileData)
		{
			if(_GameDiscountViewModel == null)
            {
				InitializeViewModel();
			}

			if(_SettingViewModel == null)
            {
				return;
            }
			_SettingViewModel.IsGameDiscountMode = true;
			_SettingViewModel.IsFriendMode = false;
			_SettingViewModel.SetGameDiscountTitleID(_ProfileData[0]);
			_SettingViewModel.SetGameDiscountImage(_ProfileData[1]);
			_SettingViewModel.SetGameDiscountName(_ProfileData[2]);
			_SettingViewModel.SetGameDiscountStoreLink(_ProfileData[3]);

			Delegate_Notify_SwitchToGameDiscount?.Invoke(_ProfileData[0]);
		}

		/// <summary>
		/// Logs two analytics events per click, then returns a redirect link. Its murl parameter
		/// holds the store link escaped by EscapeDataString, for example ':' becomes %3A and '/'
		/// becomes %2F.
		/// </summary>
		private string TransformStoreURLToAffiliate(string _TargetStoreLink)
		{
			GameTubePortable.Droid.Classes.FirebaseAnalyticsManager.Instance.LogEvent(BEHAVIOR_TYPE.BEHAVIOR_GAME_DISCOUNT, "GAMES ON SALE");
			GameTubePortable.Droid.Classes.FirebaseAnalyticsManager.Instance.LogEvent(BEHAVIOR_TYPE.BEHAVIOR_FIND_XBOX_GAME, "Click XBOX Store");

			return "https://click.linksynergy.com/deeplink?id=YOUR_AFFILIATE_ID&mid=24542&murl=" + System.Uri.EscapeDataString(_TargetStoreLink);
		}

		/// <summary>
		/// Runs on the UI thread and does nothing while the view model is null.
		/// </summary>
		public void ResetSearch()
        {
			Application.SynchronizationContext.Send(_ => { _GameDiscountViewModel?.ResetSearch(); }, null);
		}

		public void RefreshGameProfile()
		{
		}

		#region SwipeRefresh

		/// <summary>
		/// Looks up the list and swipe widgets in the inflated layout. Either can be null if the id
		/// is missing, and the other methods check for that.
		/// </summary>
		protected void InitializeView(View _View)
		{
			listViewGameDiscount = _View.FindViewById<ListView>(Resource.Id.viewGameList);
			swipeViewGameDiscount = _View.FindViewById<SwipeRefreshLayout>(Resource.Id.viewSwipeRefreshWidget);
		}

		/// <summary>
		/// SetProgressViewOffset(false, 130, 180) gives the spinner's start and end positions in
		/// pixels, without scaling.
		/// </summary>
		protected void InitializeSwipeView()
		{
			if (swipeViewGameDiscount != null)
			{
				swipeViewGameDiscount.Refresh += NotifySwipeRefresh;
				swipeViewGameDiscount.SetProgressViewOffset(false, 130, 180);
			}
		}

		/// <summary>
		/// Removes the handler added by InitializeSwipeView when the view is torn down.
		/// </summary>
		protected void FinalizeSwipeView()
		{
			if (swipeViewGameDiscount != null)
			{
				swipeViewGameDiscount.Refresh -= NotifySwipeRefresh;
			}
		}

		/// <summary>
		/// Creates the adapter on the UI thread if OnCreate has not already done so, gives it the
		/// activity, and attaches it to the list view.
		/// </summary>
		protected void InitializeGameDiscountViewList()
        {
			if (GameDiscountAdapter == null)
            {
				Application.SynchronizationContext.Send(_ =>
				{
					InitializeAdapter(_GameDiscountType);
					GameDiscountAdapter.NotifyDataSetChanged();
				}, null);
            }

			if (listViewGameDiscount != null)
            {
				GameDiscountAdapter.SetActivity(_ParentActivity);
				if (GameDiscountAdapter != null)
				{
					GameDiscountAdapter.SetActivity(_ParentActivity);
				}

				listViewGameDiscount.Adapter = GameDiscountAdapter;


			}
		}

		/// <summary>
		/// Scroll callback. Only the first visible index is used.
		/// </summary>
		protected void HandleScrollEvent(object sender, AbsListView.ScrollEventArgs args)
		{
			UpdateHeaderInformation(args.FirstVisibleItem);
		}

		/// <summary>
		/// Exits early when the index matches the last one or there is no list view. An empty list
		/// also exits and resets the index to -1. Otherwise the index is stored, and on the UI
		/// thread the first child row is compared by reference with the last header source, so only
		/// a different row updates the header. Example: scrolling from index 3 to 4 stores 4, but
		/// if row 0 is still the same view object nothing changes.
		/// </summary>
		protected void UpdateHeaderInformation(int _NextPosition)
		{
			if (_PrePosition == _NextPosition)
			{
				return;
			}
			else if (listViewGameDiscount == null)
			{
				return;
			}

			if (listViewGameDiscount.Count <= 0)
			{
				_PrePosition = -1;
				return;
			}

			_PrePosition = _NextPosition;
			Application.SynchronizationContext.Send(_ =>
			{
				View _TopItem = listViewGameDiscount.GetChildAt(0);
				if (_TopItem == null)
                {
					return;
                }

				if (_PreListHeader != null)
                {
					if(_PreListHeader == _TopItem)
                    {
						return;
					}
				}

				UpdateListHeader(_TopItem);
				_PreListHeader = _TopItem;
			}, null);
		}

		/// <summary>
		/// Copies the given row's title into the sticky header and makes the header visible,
		/// writing only when the text differs from _PreHeaderTitle. A null row clears the text and
		/// hides the header. Without _ListHeaderLayout it reports a critical error and stops.
		/// </summary>
		protected void UpdateListHeader(View _TopItem)
		{
			if(_ListHeaderLayout == null)
            {
				DebugMessage.Instance.CriticalError("UpdateListHeader : null");
				return;
            }

			if (_TopItem != null)
			{
				TextView _HeaderText = _TopItem.FindViewById<TextView>(Resource.Id.listItemHeader_TextView_Title);
				if (_HeaderText == null)
				{
					return;
				}

				if (_PreHeaderTitle != _HeaderText.Text)
				{
                    _TopHeader.SetText(_HeaderText.Text, TextView.BufferType.Normal);
					_PreHeaderTitle = _HeaderText.Text;
					if (_ListHeaderLayout.Visibility == ViewStates.Invisible)
					{
						_ListHeaderLayout.Visibility = ViewStates.Visible;
					}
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

		protected void FinalizeFriendViewList()
		{
			if (listViewGameDiscount != null)
			{
			}
		}


		#endregion SwipeRefresh

		/// <summary>
		/// Initialize must run first, because it sets the activity that InitializeLoadingAnimation
		/// passes to LoadingVisualManager. The adapter and view model are then built for the filter
		/// type the subclass constructor already set.
		/// </summary>
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			Initialize(_GameDiscountType, Activity);
			InitializeLoadingAnimation();

			InitializeAdapter(_GameDiscountType);
			InitializeViewModel();
		}

		/// <summary>
		/// DLC maps to the DLC fragment type, and any other filter type maps to the game fragment
		/// type.
		/// </summary>
		protected void NotifyOnCreateViewReady()
		{
			FRAGMENT_TYPE _Type = FRAGMENT_TYPE.FRAGMENT_GAME_DISCOUNT_GAME;
			if (_GameDiscountType == FilterType.GameDiscountGame)
			{
				_Type = FRAGMENT_TYPE.FRAGMENT_GAME_DISCOUNT_GAME;
			}
			else if (_GameDiscountType == FilterType.GameDiscountDLC)
			{
				_Type = FRAGMENT_TYPE.FRAGMENT_GAME_DISCOUNT_DLC;
			}

			Delegate_Notify_FragmentReady?.Invoke(_Type);
		}

		/// <summary>
		/// Binds the widgets, the loading views, the adapter and the swipe handler before raising
		/// the ready event, so handlers of that event find the list already set up.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View _View = inflater.Inflate(Resource.Layout.FragmentGameDiscount, container, false);
			InitializeView(_View);

			if (_LoadingVisualManager != null)
			{
				_LoadingVisualManager.InitializeView(_View);
				_LoadingVisualManager.Initialize();
			}

			InitializeGameDiscountViewList();
			InitializeSwipeView();
			NotifyOnCreateViewReady();

			return _View;
		}

        public event Notify_SwitchToGameDiscount Delegate_Notify_SwitchToGameDiscount;

		public override void OnStart()
		{
			base.OnStart();
		}

		/// <summary>
		/// Stops the view model and removes the handlers added in OnCreate.
		/// </summary>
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
        /// Releases the loading views and the swipe handler tied to this view. The view model and
        /// adapter live on until OnDestroy.
        /// </summary>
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

		public event Notify_GameDiscountSwipeRefresh Delegate_Notify_GameDiscountSwipeRefresh;

		/// <summary>
		/// While the view model is still refreshing, the pull is ignored and the spinner hidden.
		/// Otherwise subscribers are asked to refresh this filter type.
		/// </summary>
		protected void NotifySwipeRefresh(object sender, EventArgs e)
		{
			if (_GameDiscountViewModel == null)
			{
				InitializeViewModel();
			}

			if (swipeViewGameDiscount == null)
			{
				return;
			}

			if (_GameDiscountViewModel.IsRefreshing())
			{
				swipeViewGameDiscount.Refreshing = false;
				return;
			}

			Delegate_Notify_GameDiscountSwipeRefresh?.Invoke(_GameDiscountType);
		}

		protected void FinalizeViewModel()
		{
			if (_GameDiscountViewModel != null)
			{
				_GameDiscountViewModel.Stop();
				_GameDiscountViewModel.Delegate_Notify_GameDiscount_Updated -= NotifyGameDiscountDataUpdated;
			}

			if (GameDiscountAdapter != null)
			{
				GameDiscountAdapter.Delegate_Click_Discount_Purchase -= HandleDiscountPurchaseClicked;
				GameDiscountAdapter.Delegate_Click_Discount_Recording -= HandleDiscountRecordingClicked;
			}
			if (_LoadingAnimation != null)
			{
				_LoadingAnimation.Delegate_Notify_LoadingStatus_Updated -= HandleLoadingUpdated;
			}
			if (_LoadingVisualManager != null)
			{
				_LoadingVisualManager.Delegate_Notify_Refresh_Button_Clicked -= RefreshPage;
			}
		}

		/// <summary>
		/// Clears data and lists and stops the spinner, without starting a new download.
		/// </summary>
		public void CleanScreenAndRefresh()
		{
			ClearDownloadedData();
			ClearDataList();
			ResetListView();
			StopSwipeRefreshAnimation();
		}

        /// <summary>
        /// Runs Clear and RefreshList together in one UI-thread call; NotifyGameDiscountDataUpdated
        /// reaches it when _ClearScreen is set.
        /// </summary>
        public void ClearListOnScreen()
        {
			Application.SynchronizationContext.Send(_ =>
			{
				Clear();
				RefreshList();
			}, null);
		}

		/// <summary>
		/// Does the same clearing as CleanScreenAndRefresh, then starts a fresh download through
		/// Refresh.
		/// </summary>
		public void HandleSwipeRefresh()
		{
			ClearDownloadedData();
			ClearDataList();
			RefreshList();
			StopSwipeRefreshAnimation();
			Refresh();
		}

		/// <summary>
		/// Clears the snapshot in place. A null or already empty list is left alone.
		/// </summary>
		private void ClearGameDiscountList()
		{
			if (_GameDiscountList != null)
			{
				if (_GameDiscountList.Count > 0)
				{
					_GameDiscountList.Clear();
				}
			}
		}

		private void StopSwipeRefreshAnimation()
		{
			if (swipeViewGameDiscount != null)
			{
				Application.SynchronizationContext.Send(_ =>
				{
					swipeViewGameDiscount.Refreshing = false;
				}, null);
			}
		}

		/// <summary>
		/// Empties the view model's list, the local snapshot and the adapter. The adapter is
		/// notified on the UI thread.
		/// </summary>
		public void ClearDataList()
		{
			if (_GameDiscountViewModel != null)
			{
				_GameDiscountViewModel.CleanList();
			}

			ClearGameDiscountList();

			Application.SynchronizationContext.Send(_ =>
            {
				if (GameDiscountAdapter != null)
				{
					GameDiscountAdapter.ClearList();
					GameDiscountAdapter.NotifyDataSetChanged();
				}
			}, null);
		}

		public void ClearDownloadedData()
		{
			if (_GameDiscountViewModel != null)
			{
				_GameDiscountViewModel.ClearDownloadData();
			}
		}

		/// <summary>
		/// Passes the new filter type and keyword to the view model and has no effect before it
		/// exists. The fragment's own _GameDiscountType stays unchanged.
		/// </summary>
		public void RefreshSort(FilterType _NewFilterType, string _Keyword = "")
		{
			if (_GameDiscountViewModel != null)
			{
				_GameDiscountViewModel.NotifyFilterTypeChanged(_NewFilterType, _Keyword);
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

		/// <summary>
		/// Creates the view model if needed and runs its Start on a background task, so the caller
		/// does not wait. Results return through the view model's update callback.
		/// </summary>
		protected void DownloadMediaDataFromXBOXLive()
		{
			if (_GameDiscountViewModel == null)
			{
				InitializeViewModel();
			}

			Task.Factory.StartNew(() => _GameDiscountViewModel.Start());
		}

	}
}
