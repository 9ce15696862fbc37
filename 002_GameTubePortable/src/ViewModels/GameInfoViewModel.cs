/*
 * Holds one page's game-info list. Start either reuses stubs already held (shared at construction
 * with the GameInfoPlayerDataModel singleton) or cancels earlier work and downloads them through
 * XboxLiveManager, whose continuation stores the result and raises
 * Delegate_Notify_GameInfo_Updated. GetSortedList rebuilds DataModelList from the stubs and fills
 * CachedSortedList by sorting and keyword filtering according to _CurrentFilterType.
 * NotifyFilterTypeChanged changes the sort or keyword and raises the event again on a background
 * task. Empty or failed results become status messages through the LoadingAnimation singleton, and
 * a selected item is resolved back to its stub and handed to the singleton.
 */
using GameTubePortable.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GameTubePortable.ViewModels
{
    public class GameInfoViewModel : LoadingAnimation
    {
        /// <summary>
        /// Spacing of advert rows in CreateListWithAdvert: after the one at index 1, adverts go at
        /// indices 7, 14, 21 and so on.
        /// </summary>
        public const int _AdvertCount = 7;
        /// <summary>
        /// True from the start of DownloadDataFromXboxLive until HandleListResult finishes or the
        /// request could not be started; read through IsRefreshing.
        /// </summary>
        private bool _IsRefreshing = false;

        public List<GameInfoDataModel> DataModelList { get; set; }
        public List<GameInfoDataModel> CachedSortedList { get; set; }

        /// <summary>
        /// Raw stubs that start as the singleton's own list object, so clearing in place also
        /// empties that list; HandleListResult replaces this reference with the downloaded list.
        /// </summary>
        public List<GameInfoStub> _GameInfoListFromXBOXLive;

        private AdvertFireWall _AdvertFireWall = new AdvertFireWall();
        private SettingViewModel _SettingViewModel = SettingViewModel.Instance;
        public GameInfoPlayerDataModel _PlayerDataModel = GameInfoPlayerDataModel.Instance;

        public XboxLive.XboxLiveManager _XboxToken = new XboxLive.XboxLiveManager();
        public LoadingAnimation _LoadingAnimation = LoadingAnimation.Instance;

        /// <summary>
        /// Set only by NotifyFilterTypeChanged; until then it holds the enum's default, and a value
        /// matching no case in GetFilterToken leaves CachedSortedList empty.
        /// </summary>
        private FilterType _CurrentFilterType;
        /// <summary>
        /// Chosen in the constructor; decides which list is downloaded, which page type is reported
        /// and whether keyword search is allowed.
        /// </summary>
        private FilterType _GameInfoType = FilterType.GAMEINFO_POPULAR;

        /// <summary>
        /// Static, so a keyword set or reset through one instance applies to filtering in every
        /// instance; the empty string means no search.
        /// </summary>
        private static String _Searchkeyword = string.Empty;

        /// <summary>
        /// Raised with true only in Start on the path that begins a download; every other call
        /// passes false.
        /// </summary>
        public event Notify_GameInfoUpdated Delegate_Notify_GameInfo_Updated = null;

        public GameInfoViewModel(FilterType _Type)
        {
            _GameInfoType = _Type;

            if (DataModelList == null)
            {
                DataModelList = new List<GameInfoDataModel>();
            }

            if (CachedSortedList == null)
            {
                CachedSortedList = new List<GameInfoDataModel>();
            }

            // Shares the singleton's list object rather than copying it; if it already holds
            // stubs, Start can notify without downloading.
            _GameInfoListFromXBOXLive = _PlayerDataModel.GameInfoStubList;
        }

        public void ResetNotification()
        {
            // Drops every subscriber at once, not a single handler.
            Delegate_Notify_GameInfo_Updated = null;
        }

        public FilterType GetCurrentFilterType()
        {
            return _CurrentFilterType;
        }

        /// <summary>
        /// Raises the update event again from stubs already held; never starts a download, and does
        /// nothing when none are held.
        /// </summary>
        public void Refresh()
        {
            if (!IsCacheDataEmpty())
            {
                Delegate_Notify_GameInfo_Updated?.Invoke(false, DATA_UPDATE_TYPE.REFRESH_DATA);
            }
        }

        private bool IsCacheDataEmpty()
        {
            return ((_GameInfoListFromXBOXLive == null || _GameInfoListFromXBOXLive.Count == 0));
        }

        /// <summary>
        /// Has a side effect: once the refresh interval has passed it clears the stubs, so it
        /// returns false and Start downloads again.
        /// </summary>
        private bool IsGameInfoDataReady()
        {
            if (IsTimeToRefresh())
            {
                ClearDownloadData();
            }

            return !(_GameInfoListFromXBOXLive == null || _GameInfoListFromXBOXLive.Count == 0);
        }

        private bool IsTimeToRefresh()
        {
            // If REFRESH_MEDIADATA_DURATION were 600 and RefreshTime was 11 minutes ago, 660 > 600
            // gives true; exactly at the limit it is still false.
            return ((DateTime.Now.Subtract(_SettingViewModel.RefreshTime)).TotalSeconds > GameTubeConfiguration.REFRESH_MEDIADATA_DURATION);
        }

        /// <summary>
        /// Sorts by Title ascending or PublishedDate newest first, filtering whenever a keyword is
        /// set; unlike GetFilterToken it does not consult CanTypeDoSearch.
        /// </summary>
        private void SortDataList()
        {
            switch (_CurrentFilterType)
            {
                case FilterType.GAME_TITLE:
                    {
                        if (IsSearchMode())
                        {
                            CachedSortedList = DataModelList.FindAll(FindKeyword).OrderBy(item => item.Title).ToList();
                        }
                        else
                        {
                            CachedSortedList = DataModelList.OrderBy(item => item.Title).ToList();
                        }

                        break;
                    }
                case FilterType.PUBLISHED_DATE:
                    {
                        if (IsSearchMode())
                        {
                            CachedSortedList = DataModelList.FindAll(FindKeyword).OrderByDescending(item => item.PublishedDate.Ticks).ToList();
                        }
                        else
                        {
                            CachedSortedList = DataModelList.OrderByDescending(item => item.PublishedDate.Ticks).ToList();
                        }

                        break;
                    }
                case FilterType.SEARCH_KEYWORD:
                    {
                        // Assigns the same list object, so later changes to DataModelList show in
                        // CachedSortedList, and no keyword filter is applied.
                        CachedSortedList = DataModelList;
                        break;
                    }
            }
        }

        /// <summary>
        /// Case-insensitive substring match on Name, e.g. keyword "halo" matches "Halo Infinite"; a
        /// keyword of exactly one space matches nothing.
        /// </summary>
        private static bool FindKeyword(GameInfoDataModel _item)
        {
            if (_Searchkeyword == " ")
            {
                return false;
            }

            if (_item.Name.ToUpper().Contains(_Searchkeyword.ToUpper()))
            {
                return true;
            }

            return false;
        }

        #region Public Method
        /// <summary>
        /// Reuses fresh stubs when present; otherwise cancels earlier work, raises the event with
        /// true, then downloads, with the result arriving later through HandleListResult.
        /// </summary>
        public void Start()
        {
            if (IsGameInfoDataReady())
            {
                Delegate_Notify_GameInfo_Updated?.Invoke(false, DATA_UPDATE_TYPE.REFRESH_DATA);
            }
            else
            {
                Stop();
                Delegate_Notify_GameInfo_Updated?.Invoke(true, DATA_UPDATE_TYPE.REFRESH_DATA);
                DownloadDataFromXboxLive();
            }
        }

        /// <summary>
        /// The null check guards a public field that can be reassigned from outside.
        /// </summary>
        public void Stop()
        {
            if (_XboxToken != null)
            {
                _XboxToken.Cancel(false);
            }
        }

        /// <summary>
        /// Counts raw stubs, not rows in CachedSortedList, and expects the stub list to be
        /// non-null.
        /// </summary>
        public int GetCurrentListSize()
        {
            return _GameInfoListFromXBOXLive.Count;
        }

        /// <summary>
        /// When CachedSortedList is the same object as DataModelList (SEARCH_KEYWORD case), the
        /// second Clear finds it already empty.
        /// </summary>
        public void CleanList()
        {
            if (DataModelList != null)
            {
                DataModelList.Clear();
            }

            if (CachedSortedList!=null)
            {
                CachedSortedList.Clear();
            }
        }

        /// <summary>
        /// Marks group headers in place and returns the same list: every item's TAG becomes its
        /// Title, and SHOW_HEADER is set on the first item and each item whose Title differs from
        /// the previous one; titles A, A, B get headers at 0 and 2.
        /// </summary>
        private List<GameInfoDataModel> CreateListWithHeaderMarker(List<GameInfoDataModel> _List)
        {
            if (_List == null || _List.Count == 0)
            {
                return _List;
            }

            _List.ElementAt(0).SHOW_HEADER = true;
            _List.ElementAt(0).TAG = _List.ElementAt(0).Title.ToString();

            GameInfoDataModel _PreviousItem = null;
            foreach (var _item in _List)
            {
                if (_PreviousItem != null)
                {
                    // IndexOf returns the first position holding this object, so the lookup relies
                    // on each item appearing once in the list.
                    int _Index = _List.IndexOf(_item);

                    _List.ElementAt(_Index).TAG = _List.ElementAt(_Index).Title.ToString();

                    if (_PreviousItem.Title.ToString()!= _item.Title.ToString())
                    {
                        _List.ElementAt(_Index).SHOW_HEADER = true;
                    }             
                }

                _PreviousItem = _item;
            }

            return _List;
        }

        /// <summary>
        /// SEARCH_KEYWORD keeps the current sort type and only replaces the keyword; any other type
        /// replaces both.
        /// </summary>
        public void NotifyFilterTypeChanged(FilterType _FilterType,string _Keyword)
        {
            _Searchkeyword = _Keyword;

            if (_FilterType != FilterType.SEARCH_KEYWORD)
            {
                _CurrentFilterType = _FilterType;
            }

            // The event fires from a background task, so handlers run off the calling thread;
            // nothing fires when no stubs are held.
            Task.Factory.StartNew((_task) =>
            {
                //Validate we have something in our cached date to do the filtering
                if (!IsCacheDataEmpty())
                {
                    if (_FilterType == FilterType.SEARCH_KEYWORD)
                    {
                        Delegate_Notify_GameInfo_Updated?.Invoke(false, DATA_UPDATE_TYPE.SEARCH_DATA);
                    }
                    else
                    {
                        Delegate_Notify_GameInfo_Updated?.Invoke(false, DATA_UPDATE_TYPE.REFRESH_DATA);
                    }
                }
            }, null);
        }

        /// <summary>
        /// Only the empty string counts as no search; a single space enables search mode, but
        /// FindKeyword then rejects every item.
        /// </summary>
        private bool IsSearchMode()
        {
            return (_Searchkeyword != "");
        }

        public void ResetSearch()
        {
            _Searchkeyword = "";
        }

        /// <summary>
        /// Inserts advert rows into the given list in place; empty or null input and advert-free
        /// gamertags get the list back unchanged.
        /// </summary>
        private List<GameInfoDataModel> CreateListWithAdvert(List<GameInfoDataModel> _List)
        {
            if (_List == null || _List.Count == 0)
            {
                return _List;
            }

            if (_AdvertFireWall != null && _AdvertFireWall.IsGamertagAdvertFree(_SettingViewModel.GetGamertag()))
            {
                return _List;
            }

            // Caps adverts at 100: the one at index 1 plus up to 99 from the loop.
            int _LoopCount = 100;
            GameInfoDataModel _Item = new GameInfoDataModel(new GameInfoStub());
            _Item.ID = "Advert";
            _Item.TAG = MultipleLanguage.Description(DESCRIPTION_CONTENT.ADVERTISEMENT);

            _List.Insert(1, _Item);

            // With 10 items: inserting at 1 gives 11; i=1 inserts at 7 (12 items); i=2 needs 14,
            // which is >= 12, so it stops with adverts at 1 and 7, each position counted in the
            // list that already holds earlier adverts.
            for (int i = 1; i < _LoopCount; i++)
            {
                _Item = new GameInfoDataModel(new GameInfoStub());
                _Item.ID = "Advert";
                _Item.TAG = MultipleLanguage.Description(DESCRIPTION_CONTENT.ADVERTISEMENT);

                if ((i * (_AdvertCount)) >= (_List.Count()))
                {
                    break;
                }

                _List.Insert((i * (_AdvertCount)), _Item);
            }

            return _List;
        }
        #endregion

        #region Xbox Live Function Flow Controller
        /// <summary>
        /// Maps the constructor's filter type to a page type; any type not listed, including
        /// GAMEINFO_POPULAR, gives GAMEINFO_POPULAR.
        /// </summary>
        public PAGE_TYPE GetPageType()
        {
            PAGE_TYPE _type = PAGE_TYPE.GAMEINFO_POPULAR;

            if (_GameInfoType == FilterType.GAMEINFO_RELEASE)
            {
                _type = PAGE_TYPE.GAMEINFO_RELEASE;
            }
            else if (_GameInfoType == FilterType.GAMEINFO_GAMEPASS)
            {
                _type = PAGE_TYPE.GAMEINFO_GAMEPASS;
            }
            else if (_GameInfoType == FilterType.GAMEINFO_GOLD)
            {
                _type = PAGE_TYPE.GAMEINFO_GOLD;
            }

            return _type;
        }
        private void DownloadDataFromXboxLive()
        {
            _IsRefreshing = true;
            Task<List<GameInfoStub>> _GameInfoTask = null;

            string _LoadingMsg = MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_GAMEINFO);

            _GameInfoTask = _XboxToken.GetGameInfoListAsync(_GameInfoType);

            // A null task means no request was started, so the refreshing flag is reset at once
            // and the unexpected-status message is shown.
            if (_GameInfoTask != null)
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.START_LOADING, _LoadingMsg, MENU_ITEM.GAME_INFO, false, GetPageType());

                // NotOnCanceled skips HandleListResult if the task ends cancelled; completed or
                // faulted tasks still reach it.
                _GameInfoTask.ContinueWith(TaskList => this.HandleListResult(TaskList), TaskContinuationOptions.NotOnCanceled);
            }
            else
            {
                _IsRefreshing = false;
                _LoadingAnimation.ShowLoading(LOADING_TYPE.START_LOADING, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_UNEXCEPTION), MENU_ITEM.GAME_INFO, false, GetPageType());
            }
        }

        /// <summary>
        /// Picks the message from the manager's network status for the given function; callers here
        /// reach it when no usable list exists, so even NO_ERROR shows the LOADING_FAILED_NOCLUB
        /// text.
        /// </summary>
        public void HandleErrorStatus(XboxLive.XboxLiveManager.FUNCTION_TYPE _Type)
        {
            if (_XboxToken.GetNetworkStatus(_Type) == NETWORK_STATUS.NO_ERROR)
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_MESSAGE_ONLY, MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_FAILED_NOCLUB), MENU_ITEM.GAME_INFO, false, PAGE_TYPE.NONE);
            }
            else if (_XboxToken.GetNetworkStatus(_Type) == NETWORK_STATUS.NO_NETWORK)
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_MESSAGE_ONLY, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_NONETWORK), MENU_ITEM.GAME_INFO, false, PAGE_TYPE.NONE);
            }
            else if (_XboxToken.GetNetworkStatus(_Type) == NETWORK_STATUS.NO_PERMISSION)
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_NO_PERMISSION_MESSAGE_ONLY, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_NOPERMISSION), MENU_ITEM.GAME_INFO, false, PAGE_TYPE.NONE);
            }
            else
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_MESSAGE_ONLY, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_UNEXCEPTION), MENU_ITEM.GAME_INFO, false, PAGE_TYPE.NONE);
            }
        }

        /// <summary>
        /// A null result clears the stubs and derived lists and shows a status message; otherwise
        /// the downloaded list replaces the reference and subscribers get false. Either way the
        /// refreshing flag is reset.
        /// </summary>
        private List<GameInfoStub> HandleListResult(Task<List<GameInfoStub>> _GameInfoTask)
        {
            if (_GameInfoTask.Result == null)
            {
                if (_GameInfoListFromXBOXLive != null)
                {
                    ClearDownloadData();
                }

                HandleErrorStatus(XboxLive.XboxLiveManager.FUNCTION_TYPE.GAMEINFO);
            }
            else
            {
                _GameInfoListFromXBOXLive = _GameInfoTask.Result;

                Delegate_Notify_GameInfo_Updated?.Invoke(false, DATA_UPDATE_TYPE.REFRESH_DATA);
            }

            _IsRefreshing = false;
            return _GameInfoTask.Result;
        }
        #endregion

        #region Algorithem
        /// <summary>
        /// Wraps each stub with ShowTitle set and appends it without clearing, so
        /// PackageGameInfoList clears DataModelList first.
        /// </summary>
        private void PackageList(bool InsertAdvert)
        {
            if (_GameInfoListFromXBOXLive == null || _GameInfoListFromXBOXLive.Count == 0)
            {
                return;
            }

            foreach (var _item in _GameInfoListFromXBOXLive)
            {
                GameInfoDataModel _DataModel = PackageGameInfoModel(_item);

                _DataModel.ShowTitle = true;
                DataModelList?.Add(_DataModel);
            }
        }

        /// <summary>
        /// Appends each group's items, group by group, to CachedSortedList without clearing it
        /// first.
        /// </summary>
        public void ListBySortedOrder(IEnumerable<GroupDataModel<string, GameInfoDataModel>> _SortedList)
        {
            foreach (var _items in _SortedList)
            {
                foreach (var _item in _items)
                {
                    CachedSortedList.Add(_item);
                }
            }
        }

        /// <summary>
        /// Fills CachedSortedList from DataModelList by Name A to Z or by Date oldest first,
        /// filtering only when a keyword is set and CanTypeDoSearch allows it; any other filter
        /// type leaves the list unchanged.
        /// </summary>
        public void GetFilterToken()
        {
            switch (_CurrentFilterType)
            {
                case FilterType.GAME_TITLE:
                    {
                        if (IsSearchMode() && CanTypeDoSearch())
                        {
                            CachedSortedList = DataModelList.FindAll(FindKeyword).OrderBy(item => item.Name).ToList();
                        }
                        else
                        {
                            CachedSortedList = DataModelList.OrderBy(item => item.Name).ToList();
                        }

                        break;
                    }
                case FilterType.PUBLISHED_DATE:
                    {
                        if (IsSearchMode() && CanTypeDoSearch())
                        {
                            CachedSortedList = DataModelList.FindAll(FindKeyword).OrderBy(item => item.Date.Ticks).ToList();
                        }
                        else
                        {
                            CachedSortedList = DataModelList.OrderBy(item => item.Date.Ticks).ToList();
                        }

                        break;
                    }
                case FilterType.SEARCH_KEYWORD:
                    {
                        CachedSortedList = DataModelList;
                        break;
                    }
            }
        }

        /// <summary>
        /// Popular and release pages never filter by keyword; every other type may.
        /// </summary>
        private bool CanTypeDoSearch()
        {
            if (_GameInfoType == FilterType.GAMEINFO_POPULAR || _GameInfoType == FilterType.GAMEINFO_RELEASE)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clears both derived lists, wraps the stubs, then sorts; an empty result at either check
        /// shows a status message and leaves CachedSortedList empty.
        /// </summary>
        public void PackageGameInfoList(bool InsertAdvert = false)
        {
            if (DataModelList != null)
            {
                DataModelList.Clear();
            }

            if (CachedSortedList!=null)
            {
                CachedSortedList.Clear();
            }

            if (_GameInfoListFromXBOXLive == null || _GameInfoListFromXBOXLive.Count == 0)
            {
                HandleErrorStatus(XboxLive.XboxLiveManager.FUNCTION_TYPE.GAMEINFO);
                return;
            }

            PackageList(InsertAdvert);
            GetFilterToken();

            if (CachedSortedList == null || CachedSortedList.Count() == 0)
            {
                HandleErrorStatus(XboxLive.XboxLiveManager.FUNCTION_TYPE.GAMEINFO);
                return;
            }
        }

        private GameInfoDataModel PackageGameInfoModel(GameInfoStub _GameInfoItem)
        {
            return (new GameInfoDataModel(_GameInfoItem));
        }
        #endregion

        #region interface
        public bool IsRefreshing()
        {
            return (_IsRefreshing);
        }

        /// <summary>
        /// Clears the stub list in place, which may still be the singleton's list, and both derived
        /// lists.
        /// </summary>
        public void ClearDownloadData()
        {
            if (_GameInfoListFromXBOXLive != null)
            {
                _GameInfoListFromXBOXLive.Clear();
            }

            CleanList();
        }

        /// <summary>
        /// Returns the first stub, or a new empty stub when the list has none.
        /// </summary>
        public GameInfoStub GetStubData()
        {
            GameInfoStub _ClipItem = new GameInfoStub();

            if (_GameInfoListFromXBOXLive.Count > 0)
            {
                return _GameInfoListFromXBOXLive[0];
            }

            return _ClipItem;
        }

        public GameInfoStub GetClipData(object _Data)
        {
            // Exact type comparison: an instance of a subclass of GameInfoDataModel returns null
            // instead of matching.
            if (_Data.GetType() == typeof(GameInfoDataModel))
            {
                GameInfoDataModel _itemModel = (GameInfoDataModel)_Data;

                // Returns the stub whose id equals the model's GAMEID, or null when none matches.
                return _GameInfoListFromXBOXLive.Find(_Item => _Item.id == _itemModel.GAMEID);
            }

            return null;
        }

        /// <summary>
        /// Copies the matched stub into the singleton and reports whether a match was found; on a
        /// miss the singleton is left unchanged.
        /// </summary>
        public bool SetGameInfoData(object _Data)
        {
            GameInfoStub _GameInfoData = GetClipData(_Data);

            if (_GameInfoData == null)
            {
                return false;
            }


            _PlayerDataModel.GameInfoData = _GameInfoData;
            return true;
        }

        /// <summary>
        /// Rebuilds from the current stubs on every call, so the result reflects the latest keyword
        /// and sort type.
        /// </summary>
        public List<GameInfoDataModel> GetSortedList()
        {
            PackageGameInfoList(true);

            return CachedSortedList;
        }
        #endregion
    }
}
