/*
 * Downloads the player's Xbox Live friend list, caches it in a static list shared by every
 * FriendViewModel, and turns it into FriendDataModel rows for the UI. Start either reuses the
 * cache or cancels, notifies CLEAR_DATA and downloads; it downloads when forced or when the cache
 * is stale or empty. The download continuation stores the list and raises
 * Delegate_Notify_Friend_Updated with REFRESH_DATA, or reports an error through the loading
 * animation. GetSortedList then filters rows by online state, inserts advert rows, marks section
 * headers and stops the loading animation. Rows are appended to DataModelList, so callers empty it
 * with CleanList before rebuilding, or rows repeat.
 */
using System.Net.Http;
using System;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Threading.Tasks;
using GameTubePortable.Helpers;
using GameTubePortable.Models;
using GameTubePortable.XboxLive;


namespace GameTubePortable.ViewModels
{
    public class FriendViewModel : LoadingAnimation
    {
        /// <summary>
        /// An advert row follows each shown friend whose zero-based slot is a multiple of 5 (slots
        /// 0, 5, 10 and so on), up to 50 adverts per build.
        /// </summary>
        public const int _AdvertFrequency = 5;
        public const int _AdvertMaxNumber = 50;
        /// <summary>
        /// Set by NotifyFilterTypeChanged. ONLINE hides friends reported "Offline", and any other
        /// filter hides friends reported "Online".
        /// </summary>
        private FilterType _CurrentFilterType = FilterType.ONLINE;
        /// <summary>
        /// Set true when a download starts and false when its result is handled or when no download
        /// task could be made.
        /// </summary>
        private bool _IsRefreshing = false;
        /// <summary>
        /// Counts the adverts added in the current build. PackageMediaDataListByLiveData resets it,
        /// and CreateListWithAdvert checks it against the cap.
        /// </summary>
        private int _AdvertItemCount = 0;
        private AdvertFireWall _AdvertFireWall = new AdvertFireWall();

        public event Notify_FriendUpdated Delegate_Notify_Friend_Updated;
        public event Notify_SwitchToFriendMode Delegate_Notify_SwitchToFriendMode;

        private SettingViewModel _SettingViewModel = SettingViewModel.Instance;

        /// <summary>
        /// Static, so every instance shares one cache. The constructor points it at
        /// PlayerDataModel.FriendStubList, and a successful download replaces the reference. While
        /// both still refer to one list, ClearDownloadData empties the PlayerDataModel list too.
        /// </summary>
        public static List<FriendStub> _FriendListFromXBOXLive = null;
        public List<FriendDataModel> DataModelList { get; set; }

        public PlayerDataModel _PlayerDataModel = PlayerDataModel.Instance;
        public XboxLiveManager _XboxToken = new XboxLiveManager();
        public LoadingAnimation _LoadingAnimation = LoadingAnimation.Instance;


        /// <summary>
        /// The auto-property starts out null, so a fresh list is always created here.
        /// </summary>
        public FriendViewModel()
        {
            if (DataModelList == null)
            {
                DataModelList = new List<FriendDataModel> { };
            }
            _FriendListFromXBOXLive = _PlayerDataModel.FriendStubList;
        }

        /// <summary>
        /// Removes every subscriber of the friend-updated event at once.
        /// </summary>
        public void ResetNotification()
        {
            Delegate_Notify_Friend_Updated = null;
        }

        /// <summary>
        /// Re-notifies subscribers from the cache without downloading, and only when the cache
        /// holds at least one friend.
        /// </summary>
        public void Refresh()
        {
            if (!IsCacheDataEmpty())
            {
                Delegate_Notify_Friend_Updated?.Invoke(false, DATA_UPDATE_TYPE.REFRESH_DATA);
            }
        }

        private bool IsCacheDataEmpty()
        {
            if (_FriendListFromXBOXLive == null || _FriendListFromXBOXLive.Count == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A stale cache is cleared first, so it reports not ready and Start downloads again.
        /// </summary>
        private bool IsFriendDataReady()
        {
            if (IsTimeToRefresh())
            {
                ClearDownloadData();
            }

            return IsDownloadedDataReady();
        }

        public bool IsDownloadedDataReady()
        {
            if (_FriendListFromXBOXLive == null || _FriendListFromXBOXLive.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// RefreshTime comes from SettingViewModel and is not set by this class. Example: a
        /// RefreshTime ten minutes ago gives 600 seconds, which refreshes only if the configured
        /// duration is below 600.
        /// </summary>
        private bool IsTimeToRefresh()
        {
            TimeSpan TimeSinceLastUpdate = (DateTime.Now - _SettingViewModel.RefreshTime);
            return (TimeSinceLastUpdate.TotalSeconds > GameTubeConfiguration.REFRESH_MEDIADATA_DURATION);
        }

        /// <summary>
        /// When the cache is ready and the download is not forced, subscribers only redraw.
        /// Otherwise any request in flight is cancelled, subscribers clear their rows, and a new
        /// download starts. IsFriendDataReady runs even when forced, so a stale cache is cleared in
        /// either case.
        /// </summary>
        public void Start(bool _ForceDownload = false)
        {
            if (IsFriendDataReady() == true && !_ForceDownload)
            {
                Delegate_Notify_Friend_Updated?.Invoke(false, DATA_UPDATE_TYPE.REFRESH_SCREEN);
                return;
            }

            Stop();
            Delegate_Notify_Friend_Updated?.Invoke(false, DATA_UPDATE_TYPE.CLEAR_DATA);
            DownloadDataFromXboxLive();
        }

        public void Stop()
        {
            if (_XboxToken != null)
            {
                _XboxToken.Cancel(false);
            }
        }


        /// <summary>
        /// Needs a non-null cache; a null list throws NullReferenceException.
        /// </summary>
        public int GetCurrentListSize()
        {
            return _FriendListFromXBOXLive.Count;
        }

        public void ClearDataModelList()
        {
            if (DataModelList != null)
            {
                DataModelList.Clear();
            }
        }

        public void CleanList()
        {
            ClearDataModelList();
        }

        /// <summary>
        /// The first row always gets a header, and each row's TAG becomes its title. Each later
        /// non-advert row gets a header when its title differs from the previous non-advert row.
        /// Advert rows are skipped and keep their advert TAG. Example: titles A, A, advert, B give
        /// headers on the first A and on B. Rows are only ever switched on, never off.
        /// </summary>
        private void CreateListWithHeaderMarker()
        {
            if (DataModelList == null || DataModelList.Count == 0)
            {
                return;
            }

            DataModelList.ElementAt(0).SHOW_HEADER = true;
            DataModelList.ElementAt(0).TAG = DataModelList.ElementAt(0).Title.ToString();

            FriendDataModel _PreviousInstance = null;

            foreach (FriendDataModel _Item in DataModelList)
            {
                if (_Item.ID == "Advert")
                {
                    continue;
                }
                if (_PreviousInstance != null)
                {
                    int index = DataModelList.IndexOf(_Item);
                    DataModelList.ElementAt(index).TAG = DataModelList.ElementAt(index).Title.ToString();
                    if (_PreviousInstance.Title.ToString() != _Item.Title.ToString())
                    {
                        DataModelList.ElementAt(index).SHOW_HEADER = true;
                    }
                }
                _PreviousInstance = _Item;
            }
        }

        /// <summary>
        /// Adds nothing when there is no firewall or the player's gamertag is ad-free. Slots count
        /// only friends that pass the filter. Example: 12 shown friends give adverts after the 1st,
        /// 6th and 11th, so 3 adverts. Each advert row is built from the same stub as the friend
        /// just added, and its ID "Advert" lets the header pass skip it.
        /// </summary>
        private void CreateListWithAdvert(int _CurrentSlotPosition, FriendStub _Item)
        {
            if (_AdvertFireWall != null)
            {
                if (_AdvertFireWall.IsGamertagAdvertFree(_SettingViewModel.GetGamertag()) == true)
                {
                    return;
                }
            }
            else
            {
                return;
            }

            if (_AdvertItemCount >= _AdvertMaxNumber)
            {
                return;
            }
            if (_CurrentSlotPosition % _AdvertFrequency == 0)
            {
                FriendDataModel _AdvertPerson = PackageFriendModel(_Item);
                _AdvertPerson.ShowTitle = true;
                _AdvertPerson.ID = "Advert";
                _AdvertPerson.TAG = MultipleLanguage.Description(DESCRIPTION_CONTENT.ADVERTISEMENT);
                DataModelList.Add(_AdvertPerson);
                _AdvertItemCount++;
            }
        }

        /// <summary>
        /// The loading animation starts only when a task exists. With NotOnCanceled, a cancelled
        /// download, for example one cancelled by Stop, runs no continuation, so neither the cache
        /// nor _IsRefreshing is touched by it.
        /// </summary>
        private void DownloadDataFromXboxLive()
        {
            _IsRefreshing = true;
            Task<List<FriendStub>> _DownloadFriendTask = null;
            string _LoadingMessage = MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_FRIEND_LIST);

            _DownloadFriendTask = _XboxToken.GetFriendListAsync();

            if (_DownloadFriendTask != null)
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.START_LOADING, _LoadingMessage, MENU_ITEM.FRIENDLIST, false, PAGE_TYPE.NONE);
                _DownloadFriendTask.ContinueWith(
                    (Task<List<FriendStub>> TaskList) =>
                    {
                        HandleListResult(TaskList);
                    },
                    TaskContinuationOptions.NotOnCanceled);
                return;
            }

            // Without a task the screen shows the unexpected-status message, and the refreshing
            // flag is dropped at once.
            _IsRefreshing = false;
            _LoadingAnimation.ShowLoading(LOADING_TYPE.START_LOADING, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_UNEXCEPTION), MENU_ITEM.FRIENDLIST, false, PAGE_TYPE.NONE);
        }

        public void NotifyFilterTypeChanged(FilterType _FilterType)
        {
            _CurrentFilterType = _FilterType;
        }

        /// <summary>
        /// OFFLINE maps to the offline menu item, and every other filter maps to the online one.
        /// </summary>
        private MENU_ITEM GetFriendMENU_ITEM()
        {
            MENU_ITEM _MenuItem = MENU_ITEM.FRIENDLIST_ONLINE;
            if (_CurrentFilterType == FilterType.OFFLINE)
            {
                _MenuItem = MENU_ITEM.FRIENDLIST_OFFLINE;
            }
            return _MenuItem;
        }

        /// <summary>
        /// Maps the last network status of the given call to a message. NO_ERROR here means the
        /// request worked but gave no friends, so a no-friends status is shown. The no-permission
        /// case always uses the plain FRIENDLIST item, not the filtered one. Any status not listed
        /// gets the unexpected-error text.
        /// </summary>
        public void HandleErrorStatus(XboxLiveManager.FUNCTION_TYPE _Type)
        {
            MENU_ITEM _MenuItem = GetFriendMENU_ITEM();
            if (_XboxToken == null)
            {
                return;
            }
            if (_LoadingAnimation == null)
            {
                return;
            }

            if (_XboxToken.GetNetworkStatus(_Type) == NETWORK_STATUS.NO_ERROR)
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_FRIEND_STATUS, MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_FAILED_NOFRIEND), _MenuItem, false, PAGE_TYPE.NONE);
                return;
            }
            if (_XboxToken.GetNetworkStatus(_Type) == NETWORK_STATUS.NO_NETWORK)
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_MESSAGE_ONLY, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_NONETWORK), _MenuItem, false, PAGE_TYPE.NONE);
                return;
            }
            if (_XboxToken.GetNetworkStatus(_Type) == NETWORK_STATUS.NO_PERMISSION)
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_NO_PERMISSION_MESSAGE_ONLY, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_FRIEND_RECORDING_NOPERMISSION), MENU_ITEM.FRIENDLIST, false, PAGE_TYPE.NONE);
                return;
            }
            _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_MESSAGE_ONLY, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_UNEXCEPTION), _MenuItem, false, PAGE_TYPE.NONE);
        }

        /// <summary>
        /// A null result means the download failed: the cache is emptied and the error is shown.
        /// Otherwise the downloaded list itself becomes the shared cache, and subscribers are told
        /// to rebuild.
        /// </summary>
        private List<FriendStub> HandleListResult(Task<List<FriendStub>> _FriendTask)
        {
            if (_FriendTask.Result == null)
            {
                ClearDownloadData();
                HandleErrorStatus(XboxLiveManager.FUNCTION_TYPE.FRIEND);
            }
            else
            {
                _FriendListFromXBOXLive = _FriendTask.Result;
                Delegate_Notify_Friend_Updated?.Invoke(false, DATA_UPDATE_TYPE.REFRESH_DATA);
            }

            _IsRefreshing = false;
            return _FriendTask.Result;
        }
        
        /// <summary>
        /// The checks compare exact strings, so any other online value, including null or different
        /// case, conflicts with neither filter and is shown under both.
        /// </summary>
        private bool IsOnlineTypeConflict(FriendStub _FriendItem)
        {
            if (_CurrentFilterType ==  FilterType.ONLINE)
            {
                if (_FriendItem.online == "Offline")
                {
                    return true;
                }
            }
            else
            {
                if (_FriendItem.online == "Online")
                {
                    return true;
                }
            }
            return false;
        }

        
        /// <summary>
        /// The slot counter advances only for friends that pass the filter. PackageFriendModel
        /// always returns a new object, so the null check never skips a row.
        /// </summary>
        private void PackageMediaDataListByLiveData()
        {
            int _CurrentSlotPosition = 0;
            _AdvertItemCount = 0;

            if (_FriendListFromXBOXLive == null)
            {
                return;
            }

            foreach (var _ItemData in _FriendListFromXBOXLive)
            {
                if (IsOnlineTypeConflict(_ItemData))
                {
                    continue;
                }

                FriendDataModel _PersonFriend = PackageFriendModel(_ItemData);
                if (_PersonFriend != null)
                {
                    _PersonFriend.ShowTitle = true;
                    DataModelList.Add(_PersonFriend);

                    CreateListWithAdvert(_CurrentSlotPosition, _ItemData);
                }
                _CurrentSlotPosition++;
            }
        }

        /// <summary>
        /// With false, nothing is rebuilt, and GetSortedList just re-marks headers on the rows
        /// already there.
        /// </summary>
        public void CreateListWithSortMediaData(bool _RefreshMediaData = true)
        {
            if (_RefreshMediaData == true)
            {
                PackageMediaDataListByLiveData();
            }
        }
        
        private FriendDataModel PackageFriendModel(FriendStub _FriendItem)
        {
            return new FriendDataModel(_FriendItem);
        }

        public bool IsRefreshing()
        {
            return _IsRefreshing;
        }

        /// <summary>
        /// Cancels first, so a request in flight doesn't refill the cache, then empties the list in
        /// place.
        /// </summary>
        public void ClearDownloadData()
        {
            Stop();
            if (_FriendListFromXBOXLive != null)
            {
                _FriendListFromXBOXLive.Clear();
            }
        }

        /// <summary>
        /// An empty cache gives a fresh FriendStub. Otherwise Find uses exact, case-sensitive
        /// matching and gives null when no gamertag matches. A null cache throws.
        /// </summary>
        public FriendStub GetStubDataByGamertag(string _Gamertag)
        {
            FriendStub _Stub = new FriendStub();

            if (_FriendListFromXBOXLive.Count > 0)
            {
                _Stub = _FriendListFromXBOXLive.Find(item => item.gamertag == _Gamertag);
            }
            return _Stub;
        }

        /// <summary>
        /// The exact type check means a subclass of FriendDataModel, like any other object, gives
        /// null.
        /// </summary>
        public FriendStub GetClipData(object _Data)
        {
            if (_Data.GetType() == typeof(FriendDataModel))
            {
                var _DataModel = (FriendDataModel)_Data;
                return GetStubDataByGamertag(_DataModel.Gamertag);
            }
            return null;
        }
        
        /// <summary>
        /// Rejects a missing stub or an empty gamertag. Otherwise the stub becomes the selected
        /// friend in PlayerDataModel.
        /// </summary>
        public bool SetFriendData(object _Data)
        {
            FriendStub _Stub = GetClipData(_Data);
            if (_Stub == null)
            {
                return false;
            }

            if (_Stub.gamertag == "")
            {
                return false;
            }
            _PlayerDataModel.FriendData = _Stub;
            return true;
        }

        /// <summary>
        /// Gives null when the cache is empty. Otherwise it builds rows, marks headers, stops the
        /// loading animation and returns the same DataModelList instance that later builds keep
        /// changing.
        /// </summary>
        public List<FriendDataModel> GetSortedList(bool _RefreshData = true)
        {
            if (IsCacheDataEmpty() == true)
            {
                return null;
            }

            CreateListWithSortMediaData(_RefreshData);
            CreateListWithHeaderMarker();
            _LoadingAnimation.ShowLoading(LOADING_TYPE.STOP_LOADING, "Loading Done", GetFriendMENU_ITEM(), false, PAGE_TYPE.NONE);
            return DataModelList;
        }


        public void TriggerFriendMode()
        {
            Delegate_Notify_SwitchToFriendMode?.Invoke();
        }

    }
}
