/*
 * Turns the signed-in player's Xbox Live club list into display rows for a club page. A static
 * stub list, shared by every instance and seeded from the player data model, is reused until the
 * settings' RefreshTime is older than the configured refresh duration. After that, Start cancels
 * pending work, raises the update event with true and downloads a new list. When the download
 * completes, the list is stored and the event is raised with false. Callers then use
 * GetSortedList, which wraps each stub, groups and flattens the rows, and inserts adverts.
 * SetClubData maps a chosen row back to its stub.
 */
using GameTubePortable.Models;
using GameTubePortable.XboxLive;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GameTubePortable.ViewModels
{
    /// <summary>
    /// Extends LoadingAnimation, yet all loading messages go through the shared
    /// LoadingAnimation.Instance held in _LoadingAnimation.
    /// </summary>
    public class ClubViewModel : LoadingAnimation
    {

        private AdvertFireWall _AdvertFireWall = new AdvertFireWall();
        private SettingViewModel _SettingViewModel = SettingViewModel.Instance;
        public ClubPlayerDataModel _PlayerDataModel = ClubPlayerDataModel.Instance;

        public XboxLiveManager _XboxToken = new XboxLiveManager();
        public LoadingAnimation _LoadingAnimation = LoadingAnimation.Instance;
        /// <summary>
        /// Spacing between advert rows: after the first advert at index 1, adverts go at indices 7,
        /// 14, 21 and so on.
        /// </summary>
        public const int _AdvertCount = 7;

        /// <summary>
        /// Raised with true just before a download starts, and with false whenever a club list is
        /// available.
        /// </summary>
        public event Notify_ClubUpdated Delegate_Notify_Club_Updated;

        public event Notify_SwitchToClubMode Delegate_Notify_SwitchToClubMode;

        #region DataModel Function
        /// <summary>
        /// Set true when a download starts. It is reset when the result is handled or when no task
        /// could be started.
        /// </summary>
        private bool _IsRefreshing = false;
        public List<ClubDataModel> DataModelList { get; set; }
        public List<ClubDataModel> CachedSortedList { get; set; }
        /// <summary>
        /// Static, so every ClubViewModel reads and clears the same list. Each constructor call
        /// repoints it at the player data model's ClubStubList.
        /// </summary>
        public static List<ClubStub> _ClubListFromXBOXLive = null;
        public ClubViewModel()
        {
            if (DataModelList == null)
            {
                DataModelList = new List<ClubDataModel>();
            }
            if (CachedSortedList == null)
            {
                CachedSortedList = new List<ClubDataModel>();
            }

            _ClubListFromXBOXLive = _PlayerDataModel.ClubStubList;
        }

        /// <summary>
        /// Drops every subscriber of the club-updated event. The switch-to-club-mode event is left
        /// as it is.
        /// </summary>
        public void ResetNotification()
        {
            Delegate_Notify_Club_Updated = null;
        }

        /// <summary>
        /// Unlike Start, this does not check whether the data is stale and never downloads. It only
        /// notifies when stubs are already held.
        /// </summary>
        public void Refresh()
        {
            if (IsCacheDataEmpty() == false)
            {
                if (Delegate_Notify_Club_Updated != null)
                {
                    Delegate_Notify_Club_Updated(false);
                }
            }
        }

        private bool IsCacheDataEmpty()
        {
            if (_ClubListFromXBOXLive == null)
            {
                return true;
            }
            if (_ClubListFromXBOXLive.Count == 0)
            {
                return true;
            }

            return false;
        }
 
        /// <summary>
        /// This has a side effect. When the data is stale it clears the shared list and both row
        /// lists, so a non-null list then has Count 0 and the method returns false.
        /// </summary>
        private bool IsClubDataReady()
        {
            if (IsTimeToRefresh() == true)
            {
                ClearDownloadData();
            }

            if (_ClubListFromXBOXLive == null)
            {
                return false;
            }
            if (_ClubListFromXBOXLive.Count == 0)
            {
                return false;
            }
           
            return true;
        }

        private bool IsTimeToRefresh()
        {
            // Example: with a duration of 600, a RefreshTime 601 seconds ago counts as stale,
            // while exactly 600 seconds does not.
            if (DateTime.Now.Subtract(_SettingViewModel.RefreshTime).TotalSeconds > GameTubeConfiguration.REFRESH_MEDIADATA_DURATION)
            {
                return true;
            }

            return false;
        }

        public void Start()
        {
            if (IsClubDataReady() == true)
            {
                if (Delegate_Notify_Club_Updated != null)
                {
                    Delegate_Notify_Club_Updated(false);
                }
                return;
            }

            // Cancels any request still in flight on _XboxToken before the new download is
            // started.
            Stop();

            if (Delegate_Notify_Club_Updated != null)
            {
                Delegate_Notify_Club_Updated(true);
            }

            DownloadDataFromXboxLive();
        }

        public void Stop()
        {
            if (_XboxToken != null)
            {
                _XboxToken.Cancel();
            }
        }

        /// <summary>
        /// Requires _ClubListFromXBOXLive to be non-null. Unlike the other checks, there is no null
        /// guard here.
        /// </summary>
        public int GetCurrentListSize()
        {
            return _ClubListFromXBOXLive.Count;
        }

        public void CleanList()
        {
            if (DataModelList != null)
            {
                DataModelList.Clear();
            }
            if (CachedSortedList != null)
            {
                CachedSortedList.Clear();
            }
        }

        /// <summary>
        /// Sets TAG to the title text on every row. SHOW_HEADER is set on the first row and on each
        /// row whose title differs from the row before it, so runs of equal titles share one
        /// header.
        /// </summary>
        private List<ClubDataModel> CreateListWithHeaderMarker(List<ClubDataModel> _List)
        {
            // List can't be empty
            if (_List == null)
            {
                return _List;
            }
            if (_List.Count == 0)
            {
                return _List;
            }

           _List.ElementAt(0).SHOW_HEADER = true;
           _List.ElementAt(0).TAG = _List.ElementAt(0).Title.ToString();

            ClubDataModel lastitem = null;
            // The first row is handled before the loop, and lastitem is null on the first pass, so
            // the loop only changes rows from index 1 on.
            foreach (ClubDataModel item in _List)
            {
                if (lastitem != null)
                {
                    int pos = _List.IndexOf(item);
                    _List.ElementAt(pos).TAG = _List.ElementAt(pos).Title.ToString();

                    if (lastitem.Title.ToString() != item.Title.ToString())
                    {
                        _List.ElementAt(pos).SHOW_HEADER = true;
                    }
                }

                lastitem = item;
            }

            return _List;
        }

        // _List must be sorted list
        private List<ClubDataModel> CreateListWithAdvert(List<ClubDataModel> _List)
        {
            if (_List == null)
            {
                return (_List);
            }
            if (_List.Count == 0)
            {
                return (_List);
            }

            // Gamertags that the firewall reports as advert-free get the list back unchanged.
            if (_AdvertFireWall != null)
            {
                if (_AdvertFireWall.IsGamertagAdvertFree(_SettingViewModel.GetGamertag()) == true)
                {
                    return (_List);
                }
            }


            int AdvertMaxCount = 100;

            ClubDataModel item = new ClubDataModel(new ClubStub());
            item.ID = "Advert";
            item.TAG = MultipleLanguage.Description(DESCRIPTION_CONTENT.ADVERTISEMENT);
            // The first advert always goes at index 1, right after the first row.
            _List.Insert(1, item);
            for (int AdvertCount = 1; AdvertCount < AdvertMaxCount; AdvertCount ++)
            {
                item = new ClubDataModel(new ClubStub());
                item.ID = "Advert";
                item.TAG = MultipleLanguage.Description(DESCRIPTION_CONTENT.ADVERTISEMENT);
                
                // The list grows with each insert, so the bound is checked against the current
                // Count. Example: 10 rows become 11 after the first insert, an advert goes at 7
                // (Count 12), then 14 >= 12 ends the loop. That gives 2 adverts. AdvertMaxCount
                // caps the total at 100.
                if (AdvertCount * _AdvertCount >= _List.Count)
                {
                    break;
                }

                _List.Insert(AdvertCount * _AdvertCount, item);
            }

            return (_List);
        }

        private void DownloadDataFromXboxLive()
        {
            _IsRefreshing = true;

            Task<List<ClubStub>> ClubTask = null;
            String LoadingMsg = MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_CLUB_LIST);

            // A null task means no request could be started. The else branch then shows the
            // unexpected-status message and clears the refreshing flag.
            ClubTask = _XboxToken.GetClubListAsync();

            if (ClubTask != null)
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.START_LOADING, LoadingMsg,
                    MENU_ITEM.CLUB);

                // TaskContinuationOptions.OnlyOnRanToCompletion means a faulted or cancelled task,
                // for example after Stop, runs neither HandleListResult nor the reset of
                // _IsRefreshing.
                ClubTask.ContinueWith(TaskList => 
                {
                    HandleListResult(TaskList);
                }, TaskContinuationOptions.OnlyOnRanToCompletion);
            }
            else
            {
                _IsRefreshing = false;
                _LoadingAnimation.ShowLoading(LOADING_TYPE.START_LOADING, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_UNEXCEPTION),
                    MENU_ITEM.CLUB);
            }
        }

        /// <summary>
        /// NO_ERROR here means the call itself succeeded, so the cause is taken to be an empty club
        /// list and the no-club message is shown. Other statuses map to the no-network,
        /// no-permission or unexpected-status messages.
        /// </summary>
        public void HandleErrorStatus(XboxLiveManager.FUNCTION_TYPE _Type)
        {
            if (_XboxToken.GetNetworkStatus(_Type) == NETWORK_STATUS.NO_ERROR)
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_MESSAGE_ONLY, MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_FAILED_NOCLUB),
                    MENU_ITEM.CLUB);
            }
            else if (_XboxToken.GetNetworkStatus(_Type) == NETWORK_STATUS.NO_NETWORK)
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_MESSAGE_ONLY, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_NONETWORK),
                    MENU_ITEM.CLUB);
            }
            else if (_XboxToken.GetNetworkStatus(_Type) == NETWORK_STATUS.NO_PERMISSION)
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_NO_PERMISSION_MESSAGE_ONLY, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_NOPERMISSION),
                    MENU_ITEM.CLUB);
            }
            else
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_MESSAGE_ONLY, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_UNEXCEPTION),
                    MENU_ITEM.CLUB);
            }
        }

        /// <summary>
        /// A null result clears any held data and shows the status message. Otherwise the shared
        /// list is replaced by the downloaded one and subscribers are told data is ready.
        /// </summary>
        private List<ClubStub> HandleListResult(Task<List<ClubStub>> _ClubTask)
        {
            if (_ClubTask.Result == null)
            {
                if (_ClubListFromXBOXLive != null)
                {
                    ClearDownloadData();
                }

                HandleErrorStatus(XboxLiveManager.FUNCTION_TYPE.CLUB);
            }
            else
            {
                _ClubListFromXBOXLive = _ClubTask.Result;

                if (Delegate_Notify_Club_Updated != null)
                {
                    Delegate_Notify_Club_Updated(false);
                }
            }

            _IsRefreshing = false;
            return _ClubTask.Result;
        }

        private void PackageList(bool InsertAdvert)
        {
            if (_ClubListFromXBOXLive == null)
            {
                return;
            }

            if (_ClubListFromXBOXLive.Count == 0)
            {
                return;
            }

            // Appends to DataModelList without clearing it, so callers must clear it first, as
            // PackageClubList does.
            foreach (ClubStub item in _ClubListFromXBOXLive)
            {
                ClubDataModel DataItem = PackageClubModel(item);
                DataItem.ShowTitle = true;

                if (DataModelList != null)
                {
                    DataModelList.Add(DataItem);
                }
            }
        }

        /// <summary>
        /// Flattens the groups in their enumeration order. Items are appended to CachedSortedList,
        /// which is not cleared here.
        /// </summary>
        public void ListBySortedOrder(IEnumerable<GroupDataModel<string, ClubDataModel>> _SortedList)
        {
            foreach (GroupDataModel<string, ClubDataModel> group in _SortedList)
            {
                foreach (ClubDataModel item in group)
                {
                    CachedSortedList.Add(item);
                }
            }

            return;
        }

        /// <summary>
        /// Deferred LINQ query, so it is re-run against DataModelList each time it is enumerated.
        /// Rows with a null Image are dropped. The query groups by TitleSort without sorting, and
        /// groups come out in the order their key first appears.
        /// </summary>
        public IEnumerable<GroupDataModel<string, ClubDataModel>> GetFilterToken()
        {
            return from GameGroup in (from DataModel in DataModelList
                                      where DataModel.Image != null
                                      group DataModel by DataModel.TitleSort)
                   select new GroupDataModel<string, ClubDataModel>(GameGroup.Key, GameGroup);
        }

        /// <summary>
        /// Both row lists are emptied first. Each failure path therefore leaves them empty and
        /// shows a status message instead of stopping the loading animation.
        /// </summary>
        public void PackageClubList(bool InsertAdvert = false)
        {
            if (DataModelList != null)
            {
                DataModelList.Clear();
            }
            if (CachedSortedList != null)
            {
                CachedSortedList.Clear();
            }
            
            if (_ClubListFromXBOXLive == null)
            {
                HandleErrorStatus(XboxLiveManager.FUNCTION_TYPE.CLUB);
                return ;
            }

            if (_ClubListFromXBOXLive.Count == 0)
            {
                HandleErrorStatus(XboxLiveManager.FUNCTION_TYPE.CLUB);
                return ;
            }

            PackageList(InsertAdvert);

            IEnumerable<GroupDataModel<string, ClubDataModel>> SortedGroup = GetFilterToken();
            if (SortedGroup == null)
            {
                HandleErrorStatus(XboxLiveManager.FUNCTION_TYPE.CLUB);
                return ;
            }

            // Count() enumerates the deferred query once, and ListBySortedOrder enumerates it
            // again.
            if (SortedGroup.Count() == 0)
            {
                HandleErrorStatus(XboxLiveManager.FUNCTION_TYPE.CLUB);
                return ;
            }

            ListBySortedOrder(SortedGroup);

            _LoadingAnimation.ShowLoading(LOADING_TYPE.STOP_LOADING, "Loading Done",
                MENU_ITEM.CLUB);

            return;
        }

        private ClubDataModel PackageClubModel(ClubStub _ClubItem)
        {
            return new ClubDataModel(_ClubItem);
        }

        public bool IsRefreshing()
        {
            return _IsRefreshing;
        }
        #endregion

        #region Data Download

        /// <summary>
        /// Clears the shared stub list in place, so every instance sees the empty list, and then
        /// empties this instance's row lists.
        /// </summary>
        public void ClearDownloadData()
        {
            if (_ClubListFromXBOXLive != null)
            {
                _ClubListFromXBOXLive.Clear();
            }
            CleanList();
        }

        // Must not return null
        public ClubStub GetStubData()
        {
            ClubStub DataModel = new ClubStub();
            if (_ClubListFromXBOXLive.Count > 0)
            {
                return _ClubListFromXBOXLive[0];
            }

            return (DataModel);
        }

        // can return null
        public ClubStub GetClipData(object _Data)
        {
            if (_Data.GetType() == typeof(ClubDataModel))
            {
                ClubDataModel _Model = (ClubDataModel)_Data;
                return _ClubListFromXBOXLive.Find(_Club => _Club.name == _Model.UserName && _Club.image == _Model.Image);
            }

            return null;
        }
        #endregion

        #region Data Manipulate
        public bool SetClubData(object _Data)
        {
            ClubStub Data = GetClipData(_Data);
            if (Data == null)
            {
                return false;
            }

            // Stores the matched stub as the player's selected club on the shared
            // ClubPlayerDataModel.
            _PlayerDataModel.ClubData = Data;

            return true;
        }
        #endregion

        #region Data Process
        /// <summary>
        /// Rebuilds the rows from the current stubs and inserts adverts into CachedSortedList in
        /// place. The same list object is then returned.
        /// </summary>
        public List<ClubDataModel> GetSortedList()
        {
            PackageClubList(true);
            CreateListWithAdvert(CachedSortedList);

            return CachedSortedList;
        }

        public void TriggerClubMode()
        {
            if (Delegate_Notify_SwitchToClubMode != null)
            {
                Delegate_Notify_SwitchToClubMode();
            }
        }

        /// <summary>
        /// Rebuilds CachedSortedList from the rows already in DataModelList. It does not repackage
        /// the stubs or insert adverts.
        /// </summary>
        public void TriggerFilter(FilterType _FilterType)
        {
            CachedSortedList.Clear();
            IEnumerable<GroupDataModel<string, ClubDataModel>> SortedGroup = GetFilterToken();
            ListBySortedOrder(SortedGroup);
            return;
        }

        #endregion
    }
}
