/*
 * Holds one page of game-discount data, either games or add-ons, fetched through XboxLiveManager,
 * and turns it into the sorted, filtered list with advert rows that the UI shows. Start reuses the
 * cached stubs while they are fresh; otherwise it cancels any pending request, tells subscribers a
 * load has begun and starts an asynchronous download whose continuation stores the result and
 * notifies again. Subscribers then call GetSortedList, which rebuilds DataModelList from the
 * stubs, orders and filters it into CachedSortedList and inserts adverts. The search keyword is
 * static, so every instance shares it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System;
using GameTubePortable.Models;
using GameTubePortable.XboxLive;
using System.Threading.Tasks;
using System.Linq;

namespace GameTubePortable.ViewModels
{
    /// <summary>
    /// One instance serves one page type, fixed at construction; the stub list, the derived display
    /// lists and the event are all per instance.
    /// </summary>
    public class GameDiscountViewModel : LoadingAnimation
    {
        #region Parameters
        /// <summary>
        /// Spacing for the list-based CreateListWithAdvert: an advert goes at index 1, then at 7,
        /// 14, 21 and so on, counted in the list as it grows.
        /// </summary>
        public const Int32 _AdvertCount = 7;
        /// <summary>
        /// Raised with true as its first argument only when Start begins a new download; every
        /// other raise passes false.
        /// </summary>
        public event Notify_GameDiscountUpdated Delegate_Notify_GameDiscount_Updated;
        /// <summary>
        /// Static, so a keyword set through one instance filters every instance; an empty string
        /// means no search.
        /// </summary>
        private static string _Searchkeyword = String.Empty;
        /// <summary>
        /// Display models built from the stubs, keeping only those whose add-on flag matches the
        /// page type, in download order.
        /// </summary>
        public List<GameDiscountDataModel> DataModelList { get; set; }
        /// <summary>
        /// The ordered and filtered view plus advert rows that GetSortedList returns; for
        /// SEARCH_KEYWORD it is the same list object as DataModelList.
        /// </summary>
        public List<GameDiscountDataModel> CachedSortedList { get; set; }
        /// <summary>
        /// Starts as the same list object as the player data model's stub list and is replaced by
        /// each successful download result.
        /// </summary>
        public List<GameDiscountStub> _GameDiscountListFromXBOXLive;     // Cache for XBOXLive
        private GameTubePortable.Models.AdvertFireWall _AdvertFireWall = new AdvertFireWall();
        private SettingViewModel _SettingViewModel = SettingViewModel.Instance;
        public GameDiscountPlayerDataModel _PlayerDataModel = GameDiscountPlayerDataModel.Instance;
        /// <summary>
        /// Set when a download starts and cleared when HandleListResult finishes or no request
        /// could be made.
        /// </summary>
        private Boolean _IsRefreshing;
        public XboxLiveManager _XboxToken = new XboxLiveManager();
        public LoadingAnimation _LoadingAnimation = LoadingAnimation.Instance;
        /// <summary>
        /// Holds the enum's default value until NotifyFilterTypeChanged sets it; that method never
        /// stores SEARCH_KEYWORD here.
        /// </summary>
        private FilterType _CurrentFilterType;
        /// <summary>
        /// Chooses which stubs PackageList keeps and which page type GetPageType reports.
        /// </summary>
        private FilterType _GameDiscountType = FilterType.GAMEDISCOUNT_GAME;
        /// <summary>
        /// Used by the slot-based CreateListWithAdvert: an advert at slot 0 and at every slot that
        /// is a multiple of 5.
        /// </summary>
        public const int _AdvertFrequency = 5;
        public const int _AdvertStartPosition = 0;

        #endregion

        #region Constructor
        /// <summary>
        /// Only the constructor sets the page type, so a page showing both games and add-ons needs
        /// two instances.
        /// </summary>
        public GameDiscountViewModel(FilterType _Type)
        {
            _GameDiscountType = _Type;
            if (null == DataModelList)
                DataModelList = new List<GameDiscountDataModel>();
            if (null == CachedSortedList)
                CachedSortedList = new List<GameDiscountDataModel>();
            _GameDiscountListFromXBOXLive = _PlayerDataModel.GameDiscountStubList;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Drops every subscriber at once instead of removing handlers one by one.
        /// </summary>
        public void ResetNotification()
        {
            Delegate_Notify_GameDiscount_Updated = null;
        }

        public FilterType GetCurrentFilterType()
        {
            return _CurrentFilterType;
        }

        /// <summary>
        /// Never downloads; it only re-notifies when stubs are already cached.
        /// </summary>
        public void Refresh()
        {
            if (!IsCacheDataEmpty())
            {
                if (Delegate_Notify_GameDiscount_Updated != null)
                {
                    Delegate_Notify_GameDiscount_Updated(false, DATA_UPDATE_TYPE.REFRESH_DATA);
                }
            }
        }

        private bool IsCacheDataEmpty()
        {
            return (null == _GameDiscountListFromXBOXLive) || (0 == _GameDiscountListFromXBOXLive.Count);
        }

        /// <summary>
        /// Has a side effect: when the data is stale, it clears the cached stubs and display lists
        /// first, so it then returns false.
        /// </summary>
        private bool IsGameDiscountDataReady()
        {
            if (IsTimeToRefresh())
            {
                ClearDownloadData();
            }

            return ((null != _GameDiscountListFromXBOXLive) && (0 != _GameDiscountListFromXBOXLive.Count));
        }

        private bool IsTimeToRefresh()
        {
            // Example: with a configured duration of 600 seconds and a refresh time 660 seconds
            // ago, 660 > 600, so the data counts as stale.
            return (DateTime.Now.Subtract(_SettingViewModel.RefreshTime).TotalSeconds > GameTubeConfiguration.REFRESH_MEDIADATA_DURATION);
        }

        /// <summary>
        /// Same filtering as GetFilterToken, but the date ordering uses gold_start_date instead of
        /// global_start_date.
        /// </summary>
        private void SortDataList()
        {
            switch (_CurrentFilterType)
            {
                case FilterType.GAME_TITLE:
                    if (IsSearchMode())
                    {
                        // FindAll with FindKeyword keeps only titles containing the keyword before
                        // ordering alphabetically.
                        CachedSortedList = (from item in DataModelList.FindAll(FindKeyword)
                                            orderby item.title
                                            select item).ToList();
                    }
                    else
                    {
                        CachedSortedList = (from item in DataModelList
                                            orderby item.title
                                            select item).ToList();
                    }
                    break;
                case FilterType.PUBLISHED_DATE:
                    if (IsSearchMode())
                    {
                        // Descending ticks put the latest start date first.
                        CachedSortedList = (from item in DataModelList.FindAll(FindKeyword)
                                            orderby item.gold_start_date.Ticks descending
                                            select item).ToList();
                    }
                    else
                    {
                        CachedSortedList = (from item in DataModelList
                                            orderby item.gold_start_date.Ticks descending
                                            select item).ToList();
                    }
                    break;
                case FilterType.SEARCH_KEYWORD:
                    // Assigns the reference, so later inserts into CachedSortedList also change
                    // DataModelList.
                    CachedSortedList = DataModelList;
                    break;
            }
        }

        /// <summary>
        /// Static so it can read the static keyword and serve as a Predicate for FindAll.
        /// Uppercasing both sides makes the match case-insensitive, e.g. keyword "halo" matches
        /// title "HALO 5". A single-space keyword matches nothing.
        /// </summary>
        static bool FindKeyword(GameDiscountDataModel _item)
        {
            if (" " == _Searchkeyword)
                return false;

            if (_item.title.ToUpper().Contains(_Searchkeyword.ToUpper()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Entry point for showing the page: either reuse fresh stubs and notify, or start a new
        /// download.
        /// </summary>
        public void Start()
        {
            if (IsGameDiscountDataReady())
            {
                // Re-Sort and Notify UI to Refresh
                if (Delegate_Notify_GameDiscount_Updated != null)
                {
                    Delegate_Notify_GameDiscount_Updated(false, DATA_UPDATE_TYPE.REFRESH_DATA);
                }
            }
            else
            {
                // Stop Command and clear Content to avoid duplicate
                Stop();

                if (Delegate_Notify_GameDiscount_Updated != null)
                {
                    Delegate_Notify_GameDiscount_Updated(true, DATA_UPDATE_TYPE.REFRESH_DATA);
                }

                // Start to send XBOXLive Command 
                DownloadDataFromXboxLive();
            }
        }

        /// <summary>
        /// Cancellation only reaches requests made through this instance's own XboxLiveManager.
        /// </summary>
        public void Stop()
        {
            if (_XboxToken != null)
            {
                _XboxToken.Cancel(false);
            }
        }

        /// <summary>
        /// Counts raw stubs of both kinds, not display rows, and needs the stub list to be
        /// non-null.
        /// </summary>
        public int GetCurrentListSize()
        {
            return _GameDiscountListFromXBOXLive.Count;
        }

        /// <summary>
        /// Clears the display lists in place; the downloaded stubs are kept.
        /// </summary>
        public void CleanList()
        {
            if (null != DataModelList)
                DataModelList.Clear();

            if (null != CachedSortedList)
                CachedSortedList.Clear();
        }

        /// <summary>
        /// Copies each title into comment and sets SHOW_HEADER on the first item and on every item
        /// whose title differs from the one before. Example: titles A, A, B give headers at indexes
        /// 0 and 2. Flags already set are never reset to false.
        /// </summary>
        private List<GameDiscountDataModel> CreateListWithHeaderMarker(List<GameDiscountDataModel> _List)
        {
            if ((null == _List) || (0 == _List.Count))
            {
                return _List;
            }

            _List.ElementAt(0).SHOW_HEADER = true;
            _List.ElementAt(0).comment = _List.ElementAt(0).title.ToString();

            GameDiscountDataModel previousItem = null;
            foreach (GameDiscountDataModel currentItem in _List)
            {
                if (previousItem != null)
                {
                    int currentIndex = _List.IndexOf(currentItem);
                    _List.ElementAt(currentIndex).comment = _List.ElementAt(currentIndex).title.ToString();

                    if (previousItem.title.ToString() != currentItem.title.ToString())
                    {
                        _List.ElementAt(currentIndex).SHOW_HEADER = true;
                    }
                }
                previousItem = currentItem;
            }

            return _List;
        }

        /// <summary>
        /// The keyword is stored at once; a SEARCH_KEYWORD request keeps the previous ordering, so
        /// search results use the last chosen sort.
        /// </summary>
        public void NotifyFilterTypeChanged(FilterType _FilterType, string _Keyword)
        {
            _Searchkeyword = _Keyword;
            if (FilterType.SEARCH_KEYWORD != _FilterType)
                _CurrentFilterType = _FilterType;

            // The notification is raised inside a new task, so subscribers may run on another
            // thread than the caller.
            Task.Factory.StartNew((_task) => 
            {
                if (!IsCacheDataEmpty())
                {
                    // Search raises SEARCH_DATA; every other filter type raises REFRESH_DATA.
                    // Nothing is raised while the stub cache is empty.
                    if (_FilterType == FilterType.SEARCH_KEYWORD)
                    {
                        // When SEARCH mode, no need to filer at first.
                        if (Delegate_Notify_GameDiscount_Updated != null)
                        {
                            Delegate_Notify_GameDiscount_Updated(false, DATA_UPDATE_TYPE.SEARCH_DATA);
                        }
                    }
                    else
                    {
                        if (Delegate_Notify_GameDiscount_Updated != null)
                        {
                            Delegate_Notify_GameDiscount_Updated(false, DATA_UPDATE_TYPE.REFRESH_DATA);
                        }
                    }
                }
            }, null);
        }

        /// <summary>
        /// Any non-empty keyword counts, including a single space, for which FindKeyword rejects
        /// every item and the filtered list comes out empty.
        /// </summary>
        bool IsSearchMode()
        {
            return "" != _Searchkeyword;
        }

        public void ResetSearch()
        {
            _Searchkeyword = "";
        }

        /// <summary>
        /// Modifies and returns the list passed in. Example with 20 items: inserts at 1 (21 items),
        /// 7 (22), 14 (23), 21 (24), then 28 &gt;= 24 stops the loop.
        /// </summary>
        private List<GameDiscountDataModel> CreateListWithAdvert(List<GameDiscountDataModel> _List)
        {
            if ((null == _List) || (0 == _List.Count))
            {
                return _List;
            }

            if (null != _AdvertFireWall)
            {
                // Advert-free gamertags get the list back unchanged.
                if (_AdvertFireWall.IsGamertagAdvertFree(_SettingViewModel.GetGamertag()))
                {
                    return _List;
                }
            }

            // Caps the number of adverts inserted by the loop.
            int iFixedSlotIndex = 100;

            GameDiscountDataModel advert = new GameDiscountDataModel(new GameDiscountStub());
            advert.tag = "Advert";
            advert.comment = MultipleLanguage.Description(DESCRIPTION_CONTENT.ADVERTISEMENT);
            _List.Insert(1, advert);

            for (int count = 1; count < iFixedSlotIndex; count++)
            {
                advert = new GameDiscountDataModel(new GameDiscountStub());
                advert.tag = "Advert";
                advert.comment = MultipleLanguage.Description(DESCRIPTION_CONTENT.ADVERTISEMENT);

                if (count * _AdvertCount >= _List.Count)
                    break;

                _List.Insert(count * _AdvertCount, advert);
            }

            return _List;
        }
        	        
        /// <summary>
        /// Any type other than GAMEDISCOUNT_GAME maps to the DLC page.
        /// </summary>
        public PAGE_TYPE GetPageType()
        {
            PAGE_TYPE _EnumPage = PAGE_TYPE.GAMEDISCOUNT_GAME;

            if (_GameDiscountType == FilterType.GAMEDISCOUNT_GAME)
            {
                _EnumPage = PAGE_TYPE.GAMEDISCOUNT_GAME;
            }
            else
            {
                _EnumPage = PAGE_TYPE.GAMEDISCOUNT_DLC;
            }

            return _EnumPage;
        }
        
        /// <summary>
        /// The loading message is shown only when a request task exists; otherwise the
        /// unexpected-status message is shown instead.
        /// </summary>
        private void DownloadDataFromXboxLive()
        {
            _IsRefreshing = true;

            Task<List<GameDiscountStub>> _DownloadTask = null;
            String loadingText = MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_GAMEINFO);
            
            _DownloadTask = _XboxToken.GetGameDiscountListAsync(_GameDiscountType);
            if (null != _DownloadTask)
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.START_LOADING, loadingText, MENU_ITEM.GAME_DISCOUNT, false, GetPageType());

                // NotOnCanceled means a request cancelled through Stop never reaches
                // HandleListResult, so neither the stub list nor subscribers hear from it.
                _DownloadTask.ContinueWith((TaskList) =>
                {
                    HandleListResult(TaskList);
                }
                , TaskContinuationOptions.NotOnCanceled);
            }
            else
            {
                _IsRefreshing = false;
                _LoadingAnimation.ShowLoading(LOADING_TYPE.START_LOADING, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_UNEXCEPTION), MENU_ITEM.GAME_DISCOUNT, false, GetPageType());
            }
        }

        /// <summary>
        /// Maps the manager's network status for the given function to a message: NO_ERROR shows
        /// the loading-failed text, NO_NETWORK and NO_PERMISSION have their own texts, and any
        /// other status shows the unexpected text. The status is read again for each branch tested.
        /// </summary>
        public void HandleErrorStatus(XboxLiveManager.FUNCTION_TYPE _Type)
        {
            if (_XboxToken.GetNetworkStatus(_Type) == NETWORK_STATUS.NO_ERROR)
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_MESSAGE_ONLY, MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_FAILED_NOCLUB), MENU_ITEM.GAME_DISCOUNT, false, PAGE_TYPE.NONE);
            }
            else if (_XboxToken.GetNetworkStatus(_Type) == NETWORK_STATUS.NO_NETWORK)
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_MESSAGE_ONLY, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_NONETWORK), MENU_ITEM.GAME_DISCOUNT, false, PAGE_TYPE.NONE);
            }
            else if (_XboxToken.GetNetworkStatus(_Type) == NETWORK_STATUS.NO_PERMISSION)
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_NO_PERMISSION_MESSAGE_ONLY, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_NOPERMISSION), MENU_ITEM.GAME_DISCOUNT, false, PAGE_TYPE.NONE);
            }
            else
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_MESSAGE_ONLY, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_UNEXCEPTION), MENU_ITEM.GAME_DISCOUNT, false, PAGE_TYPE.NONE);
            }
        }

        /// <summary>
        /// A null result clears stale stubs and display lists, then reports the status; otherwise
        /// the result list replaces the cache by reference and subscribers are told to refresh.
        /// </summary>
        private List<GameDiscountStub> HandleListResult(Task<List<GameDiscountStub>> _GameDiscountTask)
        {
            if (_GameDiscountTask.Result == null)
            {
                if (_GameDiscountListFromXBOXLive != null)
                {
                    ClearDownloadData();
                }

                HandleErrorStatus(XboxLiveManager.FUNCTION_TYPE.GAMEDISCOUNT);
            }
            else
            {
                _GameDiscountListFromXBOXLive = _GameDiscountTask.Result;

                // Re-Sort and Notify UI to Refresh
                if (Delegate_Notify_GameDiscount_Updated != null)
                {
                    Delegate_Notify_GameDiscount_Updated(false, DATA_UPDATE_TYPE.REFRESH_DATA);
                }
            }

            _IsRefreshing = false;

            return _GameDiscountTask.Result;
        }

        /// <summary>
        /// Appends to DataModelList without clearing it, so PackageGameDiscountList clears it
        /// first. Games keep is_addon "0", add-ons keep "1"; any other flag value, or any other
        /// page type, adds nothing.
        /// </summary>
        private void PackageList(bool InsertAdvert)
        {
            if ((null == _GameDiscountListFromXBOXLive) || (0 == _GameDiscountListFromXBOXLive.Count))
            {
                return;
            }

            foreach (var stubItem in _GameDiscountListFromXBOXLive)
            {
                GameDiscountDataModel _GameDiscountItem = PackageGameDiscountModel(stubItem);
                
                if (DataModelList != null)
                {
                    if (_GameDiscountType == FilterType.GAMEDISCOUNT_GAME)
                    {
                        if (_GameDiscountItem.is_addon == "0")
                        {
                            DataModelList.Add(_GameDiscountItem);
                        }
                    }
                    
                    else if (_GameDiscountType == FilterType.GAMEDISCOUNT_DLC)
                    {
                        if (_GameDiscountItem.is_addon == "1")
                        {
                            DataModelList.Add(_GameDiscountItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The bound is the count before any insertion. Example with 12 rows: adverts go in at 0, 5
        /// and 10 of the growing list, giving 15 rows.
        /// </summary>
        private void InsertAdvert()
        {
            int count = CachedSortedList.Count;
            
            for (int index = 0; index < count; index++)
            {
                //(index == 0): Show Advert at first item
                //(index % 5): Show Advert for all item every 5 countings

                GameDiscountStub _MediaItem = new GameDiscountStub();
                if (_MediaItem != null)
                {
                    CreateListWithAdvert(index, _MediaItem);
                }
            }
        }
        
        /// <summary>
        /// Returns without inserting when the gamertag is advert-free or no advert firewall exists.
        /// Slot 0 and each positive multiple of 5 get an advert row with SHOW_HEADER set, tag
        /// "Advert" and the localized advert text as its id.
        /// </summary>
        private void CreateListWithAdvert(int _CurrentSlotPosition, GameDiscountStub _Item)
        {
            bool AdvertOnceEnable = false;

            if (null != _AdvertFireWall)
            {
                if (_AdvertFireWall.IsGamertagAdvertFree(_SettingViewModel.GetGamertag()))
                {
                    //Advert Free List don't need to insert Advert
                    return;
                }
            }
            else
            {
                return;
            }

            //Show Advert at first item of List
            if (0 == _CurrentSlotPosition)
            {
                AdvertOnceEnable = true;
            }
            //Show Advert for all item every 5 items
            else if ((0 == _CurrentSlotPosition % _AdvertFrequency) && (_CurrentSlotPosition > _AdvertStartPosition))
            {
                AdvertOnceEnable = true;
            }

            if (AdvertOnceEnable)
            {
                GameDiscountDataModel advert = PackageMediaDataModel(_Item);
                advert.SHOW_HEADER = true;
                advert.tag = "Advert";
                advert.id = (MultipleLanguage.Description(DESCRIPTION_CONTENT.ADVERTISEMENT));
                CachedSortedList.Insert(_CurrentSlotPosition, advert);
            }
        }

        private GameDiscountDataModel PackageMediaDataModel(GameDiscountStub _MediaDataItem)
        {
            return new GameDiscountDataModel(_MediaDataItem);
        }

        /// <summary>
        /// Appends each group's items in enumeration order after whatever CachedSortedList already
        /// holds; it does not clear it first.
        /// </summary>
        public void ListBySortedOrder(IEnumerable<GroupDataModel<string, GameDiscountDataModel>> _SortedList)
        {
            foreach (var key in _SortedList)
            {
                // Populate Items within a Group
                foreach (GameDiscountDataModel model in key)
                {
                    CachedSortedList.Add(model);
                }
            }
        }

        /// <summary>
        /// Rebuilds CachedSortedList from DataModelList; LINQ orderby is stable, so equal titles or
        /// dates keep their download order. A filter type matching no case leaves CachedSortedList
        /// as it was.
        /// </summary>
        public void GetFilterToken()
        {
            switch (_CurrentFilterType)
            {
                case FilterType.GAME_TITLE:
                    if (IsSearchMode())
                    {
                        CachedSortedList = (from item in DataModelList.FindAll(FindKeyword)
                                            orderby item.title
                                            select item).ToList();
                    }
                    else
                    {
                        CachedSortedList = (from item in DataModelList
                                            orderby item.title
                                            select item).ToList();
                    }
                    break;

                case FilterType.PUBLISHED_DATE:
                    if (IsSearchMode())
                    {
                        CachedSortedList = (from item in DataModelList.FindAll(FindKeyword)
                                            orderby item.global_start_date.Ticks descending
                                            select item).ToList();
                    }
                    else
                    {
                        CachedSortedList = (from item in DataModelList
                                            orderby item.global_start_date.Ticks descending
                                            select item).ToList();
                    }
                    break;
                case FilterType.SEARCH_KEYWORD:
                    // Shares the reference, so adverts that InsertAdvert adds also land in
                    // DataModelList.
                    CachedSortedList = DataModelList;
                    break;
            }
        }
        /// <summary>
        /// Order matters: clear both lists, stop if no stubs, package, filter and sort, then insert
        /// adverts. If the filtered list is empty, InsertAdvert adds nothing, so the final check
        /// still reports the error status.
        /// </summary>
        public void PackageGameDiscountList(bool bInsertAdvert = false)
        {
            if (null != DataModelList)
                DataModelList.Clear();

            if (null != CachedSortedList)
                CachedSortedList.Clear();


            if ((null == _GameDiscountListFromXBOXLive) || (0 == _GameDiscountListFromXBOXLive.Count))
            {
                HandleErrorStatus(XboxLiveManager.FUNCTION_TYPE.GAMEDISCOUNT);
                return;
            }

            PackageList(bInsertAdvert);
            GetFilterToken();
            InsertAdvert();

            if ((null == CachedSortedList) || (0 == CachedSortedList.Count()))
            {
                HandleErrorStatus(XboxLiveManager.FUNCTION_TYPE.GAMEDISCOUNT);
                return;
            }
        }

        private GameDiscountDataModel PackageGameDiscountModel(GameDiscountStub _GameDiscountItem)
        {
            return new GameDiscountDataModel(_GameDiscountItem);
        }

        public Boolean IsRefreshing()
        {
            return _IsRefreshing;
        }

        /// <summary>
        /// Clears the stub list in place, so any other holder of the same list object, such as the
        /// player data model, sees it empty too.
        /// </summary>
        public void ClearDownloadData()
        {
            //Clean whole LIST is more clear when we switch TAB
            if (null != _GameDiscountListFromXBOXLive)
            {
                _GameDiscountListFromXBOXLive.Clear();
            }
            CleanList();
        }

        /// <summary>
        /// Returns the first cached stub, or a new empty stub when none are cached; the stub list
        /// must be non-null.
        /// </summary>
        public GameDiscountStub GetStubData()
        {
            GameDiscountStub _Stub = new GameDiscountStub();

            if (_GameDiscountListFromXBOXLive.Count > 0)
            {
                return _GameDiscountListFromXBOXLive[0];
            }
            return _Stub;
        }

        /// <summary>
        /// Matches the exact type only, so derived types return null. Returns the first stub whose
        /// id equals the model's id, or null if none does. _Data must be non-null.
        /// </summary>
        public GameDiscountStub GetClipData(Object _Data)
        {
            if (_Data.GetType() == typeof(GameDiscountDataModel))
            {
                GameDiscountDataModel model = (GameDiscountDataModel)_Data;

                return _GameDiscountListFromXBOXLive.Find(_Stub => _Stub.id == model.id);
            }
            return null;
        }
        /// <summary>
        /// Stores the matched stub in the shared player data model for other views; returns false
        /// and changes nothing when no stub matches.
        /// </summary>
        public Boolean SetGameDiscountData(Object _Data)
        {
            GameDiscountStub _Stub = GetClipData(_Data);
            
            if (_Stub == null)
                return false;

            _PlayerDataModel.GameDiscountData = _Stub;

            return true;
        }

        /// <summary>
        /// Rebuilds the whole display list on every call, so it reflects the current keyword,
        /// filter type and cached stubs.
        /// </summary>
        public List<GameDiscountDataModel> GetSortedList()
        {
            PackageGameDiscountList(true);
            return CachedSortedList;
        }

        #endregion
    }
}
