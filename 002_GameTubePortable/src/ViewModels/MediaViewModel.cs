/*
 * Loads the user's or another source's screenshot and game-clip lists from Xbox Live one response
 * at a time and keeps the raw stubs in _MediaDataListFromXBOXLive. It turns those stubs into
 * sorted MediaDataModel lists with headers and adverts for the UI. Start decides whether to reuse,
 * redraw or download. DownloadDataFromXboxLive, GetFullDataFromXboxLive and HandleDownloadData
 * then fetch a response, merge it, and raise Delegate_Notify_ContinueDownload with the next
 * continuation token. The UI learns of progress only through the Delegate_* events, several of
 * which fire from background tasks. Share and download requests go through gShare and gDownload,
 * whose state callbacks become localized messages and loading-overlay changes.
 */
using GameTubePortable.Models;
using GameTubePortable.XboxLive;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using utilityDvrHub;
using GameTubePortable.Helpers;
using Newtonsoft.Json;
using downloadlibrary;

namespace GameTubePortable.ViewModels
{
    /// <summary>
    /// The MEDIA_TYPE given to the constructor is fixed for the instance. It selects the server
    /// endpoint, the cache slot in Settings, the menu and page pair used for overlays, and whether
    /// adverts are inserted.
    /// </summary>
    public class MediaViewModel : NotifyPropertyClass
    {
        // notify delegate
        public delegate void Notify_Page_Recording_Update();
        /// <summary>
        /// HandleListResult raises this while it holds MutexForDownloadData. Handlers on the same
        /// thread may take that lock again, because Monitor locks are reentrant. Code on other
        /// threads that waits for the lock blocks until the handlers return.
        /// </summary>
        public event Notify_Page_Recording_Update Delegate_Notify_Page_Recording_Update;
        public delegate void Notify_MediaDataUpdated(bool _ClearScreen = false, DATA_UPDATE_TYPE _Type = DATA_UPDATE_TYPE.REFRESH_DATA);
        /// <summary>
        /// The flag asks the UI to clear the screen first. The DATA_UPDATE_TYPE gives the reason:
        /// CLEAR_DATA on reset or failure, REFRESH_DATA after a first response or a sort change,
        /// SEARCH_DATA after a keyword change, and REFRESH_SCREEN when held data only needs
        /// redrawing.
        /// </summary>
        public event Notify_MediaDataUpdated Delegate_Notify_MediaData_Updated;
        public delegate void Notify_ContinueMediaDataUpdated();
        /// <summary>
        /// Raised after a continuation response is merged. It is also raised once while the saved
        /// cache list is briefly loaded at the start of a fresh download.
        /// </summary>
        public event Notify_ContinueMediaDataUpdated Delegate_Notify_ContinueMediaDataUpdated;
        public delegate void Notify_ContinueDownload(string _ContinueToken);
        /// <summary>
        /// Carries the continueToken of the first stub in a response. When no handler is attached,
        /// HandleContinueToken ends the refresh instead.
        /// </summary>
        public event Notify_ContinueDownload Delegate_Notify_ContinueDownload;
        public delegate void Notify_Page_InOut_Updated(bool _EnterPage, ShowcaseType _Type);
        /// <summary>
        /// Only NavigateInOut raises this, and it passes its arguments unchanged.
        /// </summary>
        public event Notify_Page_InOut_Updated Delegate_Notify_Page_InOut_Updated;
        public delegate void Notify_DownloadError(string _ErrorType, string _ErrorMessage);
        /// <summary>
        /// The first argument is the literal "FAIL" or "PAUSE". The second is the unmodified
        /// message from DvrHubDownload.
        /// </summary>
        public event Notify_DownloadError Delegate_Notify_Download_Error;
        public delegate void Notify_Message_Updated(string _Message, DebugLevel _Level);
        /// <summary>
        /// Every call in this class passes DebugLevel.MANDATORY with a localized description.
        /// </summary>
        public event Notify_Message_Updated Delegate_Notify_Message_Updated;


        // object
        private readonly object Mutex = new object();
        /// <summary>
        /// Mutex serializes the reset and the generation check around _DownloadToken. This lock
        /// guards merging, cache loading, clearing and packaging of _MediaDataListFromXBOXLive.
        /// Merges run on continuation threads while packaging runs on whoever calls GetSortedList.
        /// </summary>
        private readonly object MutexForDownloadData = new object();

        /// <summary>
        /// Start sets this from whether the continuation token is empty. True means a fresh
        /// download: it resets state, consults the cache and shows the loading screen. False means
        /// a follow-up response that is appended to what is held.
        /// </summary>
        private bool _IsFirstTimeDownload = true;
        /// <summary>
        /// Static, so a keyword set through any instance filters the sorted lists of every
        /// instance. An empty string means no search (IsSearchMode). The static predicate
        /// FindKeyword reads it directly.
        /// </summary>
        private static string _Searchkeyword = string.Empty;

        /// <summary>
        /// InitializeDelegate attaches their callbacks and FinalizeDelegate detaches them. Calling
        /// InitializeDelegate twice without FinalizeDelegate attaches each handler twice, so every
        /// message would be shown twice.
        /// </summary>
        public DvrHubShare gShare = new DvrHubShare();
        public DvrHubDownload gDownload = new DvrHubDownload();

        /// <summary>
        /// Unsorted display items built from the stubs. PackageMediaDataListByLiveData only appends
        /// to this list, so it has to be emptied before repackaging.
        /// </summary>
        public  List<MediaDataModel> DataModelList { set; get; }
        /// <summary>
        /// The list GetSortedList hands to the UI: DataModelList sorted or keyword-filtered, with
        /// adverts inserted and header flags set. SortDataList replaces the reference on each
        /// rebuild.
        /// </summary>
        public  List<MediaDataModel> CachedSortedList { set; get; }
        /// <summary>
        /// Raw stubs from every response merged so far. UpdateMediaNumberToSetting stores its count
        /// as the expected total, and AllMediaDataDownloaded compares against that total.
        /// </summary>
        public  List<MediaDataStub> _MediaDataListFromXBOXLive = new List<MediaDataStub>();

        public LoadingAnimation _LoadingAnimation = LoadingAnimation.Instance;
        public XboxLiveManager _XboxToken;
        /// <summary>
        /// Set from the first request of a fresh download until the chain finishes, fails or is cut
        /// short. Start refuses a new fresh download while it is set; continuation calls are not
        /// blocked.
        /// </summary>
        protected bool _IsRefreshing;
        /// <summary>
        /// Id of the item picked through TriggerDownload or TriggerShareUI. HandleShareUI and
        /// PrepareDownloadPackage look it up, so one of those trigger methods must run first.
        /// </summary>
        public string _StubDataID = "";
        /// <summary>
        /// Generation counter that ResetDownload increments for each fresh download.
        /// GetFullDataFromXboxLive copies it and only issues its request if it still matches when
        /// re-read under Mutex.
        /// </summary>
        private int _DownloadToken = 0;
        private AdvertFireWall _AdvertFireWall = new AdvertFireWall();

        private int _AdvertItemCount = 0;
        /// <summary>
        /// An advert goes at slot 0 and at every slot that is a multiple of _AdvertFrequency and
        /// greater than _AdvertStartPosition. With 5 and 0 that is slots 0, 5, 10 and so on.
        /// </summary>
        public const int _AdvertFrequency = 5;
        public const int _AdvertStartPosition = 0;
        public const int _AdvertMaxNumber = 50;
        public string _GameInfoTitleID = "";

        protected MEDIA_TYPE _MediaType;
        private FilterType _CurrentFilterType;
        private SettingViewModel _SettingViewModel = SettingViewModel.Instance;

        /// <summary>
        /// Starts at -1. This class only stores the value and never reads it.
        /// </summary>
        public int SelectedIndex { set { _SelectedIndex = value; } get { return this._SelectedIndex; } }
        private int _SelectedIndex = -1;

#region Interface for Binding
        /// <summary>
        /// Plain ARGB hex strings for binding. These setters raise no property-change notification.
        /// </summary>
        public String FilterButtonColorA { set { _FilterButtonColorA = value; } get { return this._FilterButtonColorA; } }
        private String _FilterButtonColorA = "#FFFFFFFF";
        public String FilterButtonColorB { set { _FilterButtonColorB = value; } get { return this._FilterButtonColorB; } }
        private String _FilterButtonColorB = "#AA6A6972";
#endregion

        /// <summary>
        /// InitializeToken is virtual and runs before any derived constructor body. An override
        /// therefore sees only derived fields that have initializers.
        /// </summary>
        public MediaViewModel(MEDIA_TYPE MediaType)
        {
            _MediaType = MediaType;
            InitializeToken();        
            // The lists are created here unless InitializeToken already set them. The rest of the
            // class assumes both are non-null.
            if (DataModelList == null)
            {
                DataModelList = new List<MediaDataModel>();
            }
            if (CachedSortedList == null)
            {
                CachedSortedList = new List<MediaDataModel>();
            }
        }

        /// <summary>
        /// Overridable so a derived view model can supply its own XboxLiveManager. Most request and
        /// error paths dereference _XboxToken.
        /// </summary>
        protected virtual void InitializeToken()
        {
            _XboxToken = new XboxLiveManager();
        }

        /// <summary>
        /// Clears _IsRefreshing so the next Start with an empty token is free to download.
        /// </summary>
        public void InitializeMediaViewModel()
        {
            SetRefreshDone(true);
        }
        public void InitializeDelegate()
        {
            // Pairs with FinalizeDelegate, which removes exactly these three subscriptions.
            gShare.ListenShareStateChanged += HandleShareStateChanged;
            gShare.ListenShareProgress += HandleShareProgressChanged;
            gDownload.ListenDownloadStateChanged += HandleDownloadStateChanged;
        }

        /// <summary>
        /// Maps DvrHubDownload states to localized messages. FAIL, PAUSE and CANCEL also stop the
        /// loading overlay on every menu and page through HandleExitShareTypeMessage. Any other
        /// state leaves everything untouched.
        /// </summary>
        private void HandleDownloadStateChanged(DvrHubDownload.DOWNLOAD_STATE inState, string inMessage)
        {
            switch (inState)
            {
                case DvrHubDownload.DOWNLOAD_STATE.START:
                    if (Delegate_Notify_Message_Updated != null)
                    {
                        Delegate_Notify_Message_Updated(MultipleLanguage.Description(DESCRIPTION_CONTENT.DOWNLOAD_PREPARE), DebugLevel.MANDATORY);
                    }
                    break;
                case DvrHubDownload.DOWNLOAD_STATE.DOWNLOAD_AGAIN:
                    if (Delegate_Notify_Message_Updated != null)
                    {
                        Delegate_Notify_Message_Updated(MultipleLanguage.Description(DESCRIPTION_CONTENT.DOWNLOAD_REDOWNLOAD), DebugLevel.MANDATORY);
                    }
                    break;
                case DvrHubDownload.DOWNLOAD_STATE.FAIL:
					// The error event goes out before the message, with the raw message text as
					// its second argument.
					if (Delegate_Notify_Download_Error != null)
					{
						Delegate_Notify_Download_Error("FAIL", inMessage);
					}

                    // Only the exact string "1006" selects the DOWNLOAD_SPACE_FULL text; every
                    // other failure message shows DOWNLOAD_CANCELED.
                    if (inMessage == "1006")
                    {
						if (Delegate_Notify_Message_Updated != null)
						{
							Delegate_Notify_Message_Updated(MultipleLanguage.Description(DESCRIPTION_CONTENT.DOWNLOAD_SPACE_FULL), DebugLevel.MANDATORY);
						}
                    }
                    else
                    {
						if (Delegate_Notify_Message_Updated != null)
						{
							Delegate_Notify_Message_Updated(MultipleLanguage.Description(DESCRIPTION_CONTENT.DOWNLOAD_CANCELED), DebugLevel.MANDATORY);
						}
                    }
                    HandleExitShareTypeMessage();
                    break;
                case DvrHubDownload.DOWNLOAD_STATE.PAUSE:
                    {
                        // The strings "1" and "2" choose the network-unstable text and anything
                        // else the canceled text. In this branch the message is sent before the
                        // PAUSE error event.
                        if (inMessage == "1" || inMessage == "2")
                        {
							if (Delegate_Notify_Message_Updated != null)
							{
								Delegate_Notify_Message_Updated(MultipleLanguage.Description(DESCRIPTION_CONTENT.DOWNLOAD_NETWORK_UNSTABLE), DebugLevel.MANDATORY);
							}
                        }
                        else
                        {
							if (Delegate_Notify_Message_Updated != null)
							{
                            Delegate_Notify_Message_Updated(MultipleLanguage.Description(DESCRIPTION_CONTENT.DOWNLOAD_CANCELED), DebugLevel.MANDATORY);
							}
                        }

						if (Delegate_Notify_Download_Error != null)
						{
							Delegate_Notify_Download_Error("PAUSE", inMessage);
						}
                        HandleExitShareTypeMessage();
                        break;
                    }
                case DvrHubDownload.DOWNLOAD_STATE.CANCEL:
                    {
						if (Delegate_Notify_Message_Updated != null)
						{
							Delegate_Notify_Message_Updated(MultipleLanguage.Description(DESCRIPTION_CONTENT.DOWNLOAD_CANCELED), DebugLevel.MANDATORY);
						}
                        HandleExitShareTypeMessage();
                        break;
                    }
            }
        }

        /// <summary>
        /// Redraws the masked overlay with the percent appended. For example, "42" gives the
        /// LOADING_SHARE text, two spaces, then "42%". Unlike the DOWNLOAD_RUNNING overlay, it
        /// passes true as the fourth argument.
        /// </summary>
        private void HandleShareProgressChanged(string inPercent)
        {
            _LoadingAnimation.ShowLoading(LOADING_TYPE.START_LOADING_MASK, MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_SHARE) + "  " + inPercent + "%", GetCurrentMenuItemType(), true, GetCurrentPageType());
        }

        /// <summary>
        /// SHARE_FINISH stops only the overlay of this instance's menu and page, while SHARE_CANCEL
        /// stops all of them. Both download failure states show the same toast text.
        /// </summary>
        private void HandleShareStateChanged(DvrHubShare.SHARE_STATUS inStatus, string inMessage)
        {
            switch (inStatus)
            {
                case DvrHubShare.SHARE_STATUS.SHARE_DOWNLOAD:
                    if (Delegate_Notify_Message_Updated != null)
                    {
                        Delegate_Notify_Message_Updated(MultipleLanguage.Description(DESCRIPTION_CONTENT.DOWNLOAD_PREPARE), DebugLevel.MANDATORY);
                    }
                    break;
                case DvrHubShare.SHARE_STATUS.SHARE_START:
                    if (Delegate_Notify_Message_Updated != null)
                    {
                        Delegate_Notify_Message_Updated(MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_SHARE), DebugLevel.MANDATORY);
                    }
                    break;
                case DvrHubShare.SHARE_STATUS.DOWNLOAD_RUNNING:
                    _LoadingAnimation.ShowLoading(LOADING_TYPE.START_LOADING_MASK, MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_SHARE), GetCurrentMenuItemType(), false, GetCurrentPageType());
                    break;
                case DvrHubShare.SHARE_STATUS.SHARE_FINISH:
                    _LoadingAnimation.ShowLoading(LOADING_TYPE.STOP_LOADING, MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_SHARE_DONE), GetCurrentMenuItemType(), false, GetCurrentPageType());
                    break;
                case DvrHubShare.SHARE_STATUS.SHARE_CANCEL:
                    if (Delegate_Notify_Message_Updated != null)
                    {
                        Delegate_Notify_Message_Updated(MultipleLanguage.Description(DESCRIPTION_CONTENT.DOWNLOAD_CANCELED), DebugLevel.MANDATORY);
                    }
                    HandleExitShareTypeMessage();
                    break;
                case DvrHubShare.SHARE_STATUS.DOWNLOAD_IS_BUSY:
                    if (Delegate_Notify_Message_Updated != null)
                    {
                        Delegate_Notify_Message_Updated(MultipleLanguage.Description(DESCRIPTION_CONTENT.DOWNLOAD_CANNOT_SHARE), DebugLevel.MANDATORY);
                    }
                    break;
                case DvrHubShare.SHARE_STATUS.DOWNLOAD_FAIL:
                case DvrHubShare.SHARE_STATUS.DOWNLOAD_PAUSE:
                    _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_TOAST_MESSAGE, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_UNEXCEPTION), GetCurrentMenuItemType(), false, GetCurrentPageType());
                    break;
            }
        }

        // trigger
        public void NotifyUnexpectedEnd()
        {
            // Ends the refresh without storing the media count. AllMediaDataDownloaded may then
            // stay false, and the next Start downloads again.
            _IsRefreshing = false;
        }

        private void SetRefreshDone(bool _RefreshDone)
        {
            // Inverted on purpose: passing true (done) clears _IsRefreshing, passing false sets
            // it.
            _IsRefreshing = !_RefreshDone;
        }

        // destruction
        public void FinalizeDelegate()
        {
            // Each -= removes a single subscription, so it takes one call here per
            // InitializeDelegate call to detach fully.
            gShare.ListenShareStateChanged -= HandleShareStateChanged;
            gShare.ListenShareProgress -= HandleShareProgressChanged;
            gDownload.ListenDownloadStateChanged -= HandleDownloadStateChanged;
        }
        public void FinalizeMediaViewModel()
        {
            // Same as InitializeMediaViewModel. It only clears _IsRefreshing and does not cancel
            // requests; Stop or ClearDownloadData do that.
            SetRefreshDone(true);
        }

        /// <summary>
        /// Stores the keyword even for sort changes, so switching sort with the default argument
        /// also ends a search. A SEARCH_KEYWORD call keeps the current sort. The update event fires
        /// only when stubs are held.
        /// </summary>
        public void NotifyFilterTypeChanged(FilterType _FilterType, string _Keyword = "")
        {
            _Searchkeyword = _Keyword;
            if (_FilterType != FilterType.SEARCH_KEYWORD)
            {
                _CurrentFilterType = _FilterType;
            }

            // The event is raised from a task started with Task.Factory.StartNew, so handlers may
            // run off the calling thread and must marshal UI work themselves.
            Task.Factory.StartNew((object _task) =>
            {
                if (!IsCacheDataEmpty())
                {
                    if (_FilterType == FilterType.SEARCH_KEYWORD)
                    {
                        if(Delegate_Notify_MediaData_Updated != null)
                        {
                            Delegate_Notify_MediaData_Updated(false, DATA_UPDATE_TYPE.SEARCH_DATA);
                        }
                    }
                    else
                    {
                        if(Delegate_Notify_MediaData_Updated != null)
                        {
                            Delegate_Notify_MediaData_Updated(false, DATA_UPDATE_TYPE.REFRESH_DATA);
                        }
                    }
                }
            }, null);
        }

        // refreshing check
        public FilterType GetCurrentFilterType()
        {
            return _CurrentFilterType;
        }

        /// <summary>
        /// Returns true, which blocks the download, when the identifier this media type needs is
        /// empty. FRIEND_* types need the friend gamertag, GAMEINFO_* the game-info title id,
        /// GAMEDISCOUNT_* the discount title id, and all others the user's gamertag. A null
        /// SettingViewModel also counts as missing.
        /// </summary>
        private bool IsGamerTagIllegally()
        {
            if (_MediaType == MEDIA_TYPE.FRIEND_SCREENSHOT || _MediaType == MEDIA_TYPE.FRIEND_GAMECLIP)
            {
                if (_SettingViewModel == null || _SettingViewModel.GetFriendGamerTag() == string.Empty)
                {
                    return true;
                }
            }
            else if (_MediaType == MEDIA_TYPE.GAMEINFO_SCREENSHOT || _MediaType == MEDIA_TYPE.GAMEINFO_GAMECLIP)
            {
                if (_SettingViewModel == null || _SettingViewModel.GetGameInfoTitleID() == string.Empty)
                {
                    return true;
                }
            }
            else if (_MediaType == MEDIA_TYPE.GAMEDISCOUNT_SCREENSHOT || _MediaType == MEDIA_TYPE.GAMEDISCOUNT_GAMECLIP)
            {
                if (_SettingViewModel == null || _SettingViewModel.GetGameDiscountTitleID() == string.Empty)
                {
                    return true;
                }
            }
            else
            {
                if (_SettingViewModel == null || _SettingViewModel.GetGamertag() == "")
                {
                    return true;
                }
            }
            return false;
        }
        public void ClearCacheList()
        {
            // Delegates entirely to SettingViewModel.ClearListCacheForNewUser.
            _SettingViewModel.ClearListCacheForNewUser();
        }

        /// <summary>
        /// Only SCREENSHOT and GAMECLIP have a saved JSON list in Settings. Every other type
        /// returns "", which HandleCacheList treats as no cache.
        /// </summary>
        private string GetCacheListData()
        {
            if (_MediaType == MEDIA_TYPE.GAMECLIP)
            {
                return Settings.GameClipList;
            }
            else if (_MediaType == MEDIA_TYPE.SCREENSHOT)
            {
                return Settings.ScreenshotList;
            }
            return "";
        }

        /// <summary>
        /// async void, so callers cannot await it or catch its exceptions. Start returns at the
        /// first await. The 500 ms delay sits outside the lock because C# forbids await inside a
        /// lock block.
        /// </summary>
        protected virtual async void DownloadDataFromXboxLive(string _ContinueToken = "")
        {
            if (IsGamerTagIllegally())
            {
                return;
            }
            if (_IsFirstTimeDownload)
            {
                ShowLoadingMessage(true);
                await Task.Delay(500);
            }
            // The reset and the cache check run as one step under Mutex, so a concurrent
            // GetFullDataFromXboxLive cannot read the generation counter between them.
            lock (Mutex)
            {
                ResetDownload();

                bool _NoNeedDownload = false;
                // Only the user's own screenshot and game-clip lists are cached.
                if (_MediaType == MEDIA_TYPE.SCREENSHOT || _MediaType == MEDIA_TYPE.GAMECLIP)
                {
                    _NoNeedDownload = HandleCacheList();
                }

                // A loaded cache only stops the overlay after another 500 ms and forces the token
                // to "". GetFullDataFromXboxLive still runs afterwards, so the cached items are
                // shown first and a fresh request from the first response follows.
                if (_NoNeedDownload)
                {
                    Task.Factory.StartNew(async (object _task)=>
                    {
                        await Task.Delay(500);
                        _LoadingAnimation.ShowLoading(LOADING_TYPE.STOP_LOADING, MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_SHARE_DONE), GetCurrentMenuItemType(), false, GetCurrentPageType());
                    }, null);
                    _ContinueToken = "";
                }
            }

            GetFullDataFromXboxLive(_ContinueToken);
        }

        /// <summary>
        /// For a fresh download it cancels any request in flight with Stop(true) and asks the UI to
        /// clear. It also increments _DownloadToken so a GetFullDataFromXboxLive that read the old
        /// value skips its request. The only caller holds Mutex.
        /// </summary>
        private void ResetDownload()
        {
            if (_IsFirstTimeDownload)
            {
                Stop(true);
                if (Delegate_Notify_MediaData_Updated != null)
                {
                    Delegate_Notify_MediaData_Updated(true, DATA_UPDATE_TYPE.CLEAR_DATA);
                }
                _DownloadToken++;
            }
        }

        /// <summary>
        /// On a fresh download with a saved list, the JSON is deserialized into
        /// _MediaDataListFromXBOXLive just long enough for the continue handler to read it. The
        /// list is then emptied again, all under MutexForDownloadData, so a handler must copy what
        /// it needs during the call. Returns true only in that case.
        /// </summary>
        private bool HandleCacheList()
        {
            if (_IsFirstTimeDownload)
            {
                string _cache = GetCacheListData();
                if (_cache != "")
                {
                    lock (MutexForDownloadData)
                    {
                        _MediaDataListFromXBOXLive = (List<MediaDataStub>)(JsonConvert.DeserializeObject(_cache, typeof(List<MediaDataStub>)));
                        if (Delegate_Notify_ContinueMediaDataUpdated != null)
                        {
                            Delegate_Notify_ContinueMediaDataUpdated();
                        }
                        _MediaDataListFromXBOXLive.Clear();
                    }//Lock
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Picks the loading text and the menu and page pair the overlay belongs to. GAMEINFO and
        /// GAMEDISCOUNT types reuse the FRIEND_* pages under their own menu items, as
        /// GetCurrentMenuItemType and GetCurrentPageType do. Passing false instead stops loading
        /// with the unexpected-status text on no menu or page.
        /// </summary>
        private void ShowLoadingMessage(bool _Success)
        {
            if (_Success)
            {
                // ui loading
                String LoadingString = String.Empty;
                MENU_ITEM menu = MENU_ITEM.NONE;
                PAGE_TYPE page = PAGE_TYPE.NONE;
                if (_MediaType == MEDIA_TYPE.SCREENSHOT)
                {
                    LoadingString = MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_SCREENSHOT_LIST);
                    menu = MENU_ITEM.DVRHUB;
                    page = PAGE_TYPE.SCREENSHOT;
                }
                else if (_MediaType == MEDIA_TYPE.FRIEND_SCREENSHOT)
                {
                    LoadingString = MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_SCREENSHOT_LIST);
                    menu = MENU_ITEM.DVRHUB_FRIEND;
                    page = PAGE_TYPE.FRIEND_SCREENSHOT;
                }
                else if (_MediaType == MEDIA_TYPE.FRIEND_GAMECLIP)
                {
                    LoadingString = MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_GAMECLIP_LIST);
                    menu = MENU_ITEM.DVRHUB_FRIEND;
                    page = PAGE_TYPE.FRIEND_GAMECLIP;
                }
                else if (_MediaType == MEDIA_TYPE.GAMEINFO_SCREENSHOT)
                {
                    LoadingString = MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_SCREENSHOT_LIST);
                    menu = MENU_ITEM.DVRHUB_GAMEINFO;
                    page = PAGE_TYPE.FRIEND_SCREENSHOT;
                }
                else if (_MediaType == MEDIA_TYPE.GAMEINFO_GAMECLIP)
                {
                    LoadingString = MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_GAMECLIP_LIST);
                    menu = MENU_ITEM.DVRHUB_GAMEINFO;
                    page = PAGE_TYPE.FRIEND_GAMECLIP;
                }
                else if (_MediaType == MEDIA_TYPE.GAMEDISCOUNT_SCREENSHOT)
                {
                    LoadingString = MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_SCREENSHOT_LIST);
                    menu = MENU_ITEM.DVRHUB_DISCOUNT;
                    page = PAGE_TYPE.FRIEND_SCREENSHOT;
                }
                else if (_MediaType == MEDIA_TYPE.GAMEDISCOUNT_GAMECLIP)
                {
                    LoadingString = MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_GAMECLIP_LIST);
                    menu = MENU_ITEM.DVRHUB_DISCOUNT;
                    page = PAGE_TYPE.FRIEND_GAMECLIP;
                }
                else
                {
                    LoadingString = MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_GAMECLIP_LIST);
                    menu = MENU_ITEM.DVRHUB;
                    page = PAGE_TYPE.GAMECLIP;
                }
                // show loading
                _LoadingAnimation.ShowLoading(LOADING_TYPE.START_LOADING, LoadingString, menu, false, page);
            }
            else
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.STOP_LOADING, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_UNEXCEPTION), MENU_ITEM.NONE, false, PAGE_TYPE.NONE);
            }
        }


        /// <summary>
        /// Returns null only when _XboxToken is missing. GAMEINFO and GAMEDISCOUNT types of the
        /// same kind share the game-info endpoint. The returned task is not awaited here;
        /// HandleDownloadedData attaches the continuation.
        /// </summary>
        private Task<List<MediaDataStub>> AskDownloadDataFromXboxLiveByMediaType(string _ContinueToken)
        {
            if (_XboxToken == null)
            {
                DebugMessage.Instance.CriticalError("DownloadDataFromXboxLive : null");
                return null;
            }

            Task<List<MediaDataStub>> _MediaDataListTask = null;

            if (_MediaType == MEDIA_TYPE.SCREENSHOT)//Media
            {
                _MediaDataListTask = _XboxToken.GetScreenshotUriListAsync(SERVER_URL_TYPE.SCREENSHOT, _ContinueToken);
            }
            else if (_MediaType == MEDIA_TYPE.FRIEND_SCREENSHOT)
            {
                _MediaDataListTask = _XboxToken.GetScreenshotUriListAsync(SERVER_URL_TYPE.FRIEND_SCREENSHOT, _ContinueToken);
            }
            else if (_MediaType == MEDIA_TYPE.GAMEINFO_SCREENSHOT || _MediaType == MEDIA_TYPE.GAMEDISCOUNT_SCREENSHOT)
            {
                _MediaDataListTask = _XboxToken.GetScreenshotUriListAsync(SERVER_URL_TYPE.GAME_INFO_SCREENSHOT, _ContinueToken);
            }
            else if (_MediaType == MEDIA_TYPE.FRIEND_GAMECLIP)
            {
                _MediaDataListTask = _XboxToken.GetGameClipListAsync(SERVER_URL_TYPE.FRIEND_GAMECLIP, _ContinueToken);
            }
            else if (_MediaType == MEDIA_TYPE.GAMEINFO_GAMECLIP || _MediaType == MEDIA_TYPE.GAMEDISCOUNT_GAMECLIP)
            {
                _MediaDataListTask = _XboxToken.GetGameClipListAsync(SERVER_URL_TYPE.GAME_INFO_GAMECLIP, _ContinueToken);
            }
            else//Media.GAMECLIP
            {
                _MediaDataListTask = _XboxToken.GetGameClipListAsync(SERVER_URL_TYPE.GAMECLIP, _ContinueToken);
            }
            return _MediaDataListTask;
        }

        /// <summary>
        /// Reads the generation counter, marks a fresh download as refreshing, then re-checks the
        /// counter under Mutex. For example, if it read 3 and a newer ResetDownload made it 4,
        /// nothing is requested. A null task ends the refresh and shows the failure overlay.
        /// </summary>
        private void GetFullDataFromXboxLive(string _ContinueToken)
        {
            // get current download token
            int _Token = 0;
            lock (Mutex)
            {
                _Token = _DownloadToken;
            }

            if (_IsFirstTimeDownload)
            {
                SetRefreshDone(false);
            }

            lock (Mutex)
            {
                if (_Token == _DownloadToken)
                {
                    Task<List<MediaDataStub>> _MediaDataListTask = AskDownloadDataFromXboxLiveByMediaType(_ContinueToken);
                    if (_MediaDataListTask == null)
                    {
                        SetRefreshDone(true);
                        ShowLoadingMessage(false);
                        return;
                    }
                    HandleDownloadedData(_MediaDataListTask);
                }
            }//LOCK TOKEN
        }

        /// <summary>
        /// Replaced for every request, so CancelHandleDownloadDataTask affects only the newest
        /// continuation. Cancelling it does not stop the network call; Stop does that through
        /// XboxLiveManager.
        /// </summary>
        private CancellationTokenSource _TaskCancelToken = null;
        public void CancelHandleDownloadDataTask()
        {
            if ((_TaskCancelToken != null) && (!_TaskCancelToken.IsCancellationRequested))
            {
                _TaskCancelToken.Cancel();
            }
        }
        /// <summary>
        /// ContinueWith without options runs the continuation whether the task succeeded, faulted
        /// or was canceled. The try block covers only attaching it, not the work inside
        /// HandleDownloadData.
        /// </summary>
        private void HandleDownloadedData(Task<List<MediaDataStub>> _MediaDataTask)
        {
            _TaskCancelToken = new CancellationTokenSource();
            CancellationToken _CancelToken = _TaskCancelToken.Token;
            try
            {
                _MediaDataTask.ContinueWith((TaskList) => { HandleDownloadData(TaskList, _CancelToken); });
            }
            catch
            {

            }
        }

        /// <summary>
        /// Cancellation is checked twice. Before merging, it is treated as a failed download that
        /// shows the error overlay. After merging, the refresh just ends, the merged stubs are kept
        /// and no further response is requested.
        /// </summary>
        private void HandleDownloadData(Task<List<MediaDataStub>> _Task, System.Threading.CancellationToken _CancellationToken)
        {
            if (_CancellationToken.IsCancellationRequested)
            {
                HandleExceptionDownloadResult();
                return;
            }

            // Passes the field's value as it stands when the continuation runs, which a later
            // Start call may already have changed.
            HandleListResult(_Task, _IsFirstTimeDownload);

            if (_CancellationToken.IsCancellationRequested)
            {
                NotifyUnexpectedEnd();
                return;
            }

            HandleContinueToken(_Task);
        }

        /// <summary>
        /// Reads only the first stub's continueToken. Any value other than "" or "Published" means
        /// more data remains: it goes to Delegate_Notify_ContinueDownload and _IsRefreshing stays
        /// set. Otherwise the merged count is stored as the expected total and the refresh ends.
        /// </summary>
        private void HandleContinueToken(Task<List<MediaDataStub>> _MediaDataTask)
        {
            if (_MediaDataTask == null)
            {
                NotifyUnexpectedEnd();
                return;
            }

            // A null or empty response ends the refresh without storing a count; HandleListResult
            // has already shown the error for it.
            if (_MediaDataTask.Result == null || _MediaDataTask.Result.Count == 0)
            {
                NotifyUnexpectedEnd();
                return;
            }

            if (_MediaDataTask.Result[0].continueToken != "" && _MediaDataTask.Result[0].continueToken != "Published")
            {
                //hack
                if (Delegate_Notify_ContinueDownload == null)
                {
                    NotifyUnexpectedEnd();
                    return;
                }
                Delegate_Notify_ContinueDownload(_MediaDataTask.Result[0].continueToken);
            }
            else
            {
                UpdateMediaNumberToSetting();
                SetRefreshDone(true);
            }
        }

        /// <summary>
        /// Serializes the list, then stores nothing while a search keyword is active. Only
        /// SCREENSHOT and GAMECLIP have a slot; other types drop the JSON.
        /// </summary>
        private void UpdateCacheList(List<MediaDataStub> _CacheMediaDataStub)
        {
            string _cache = JsonConvert.SerializeObject(_CacheMediaDataStub);
            if (IsSearchMode())
            {
                return;
            }
            if (_MediaType == MEDIA_TYPE.SCREENSHOT)
            {
                Settings.ScreenshotList = _cache;
            }
            else if (_MediaType == MEDIA_TYPE.GAMECLIP)
            {
                Settings.GameClipList = _cache;
            }
        }

        /// <summary>
        /// Stores the merged stub count as the expected total that AllMediaDataDownloaded compares
        /// with on a later Start. For example, 40 stubs stores 40. Other media types store nothing.
        /// </summary>
        public void UpdateMediaNumberToSetting()
        {
            if (_MediaType == MEDIA_TYPE.SCREENSHOT)
            {
                _SettingViewModel.ScreenshotNumber = _MediaDataListFromXBOXLive.Count;
            }
            else if (_MediaType == MEDIA_TYPE.GAMECLIP)
            {
                _SettingViewModel.GameClipNumber = _MediaDataListFromXBOXLive.Count;
            }
        }

        public bool IsRefreshing()
        {
            return _IsRefreshing;
        }

        /// <summary>
        /// Merged stubs are dropped only on a fresh download, so a failure on a later response
        /// keeps earlier ones. Afterwards it shows the error overlay, ends the refresh and asks the
        /// UI to clear.
        /// </summary>
        private void HandleExceptionDownloadResult()
        {
            if (_IsFirstTimeDownload)
            {
                ClearDownloadData();
            }
            TriggerHandleErrorStatus();
            SetRefreshDone(true);
            if (Delegate_Notify_MediaData_Updated != null)
            {
                Delegate_Notify_MediaData_Updated(false, DATA_UPDATE_TYPE.CLEAR_DATA);
            }
        }

        /// <summary>
        /// The parameter hides the field of the same name. In "tokenMode" responses are merged with
        /// Union, which drops stubs already present by the stub type's equality; otherwise they are
        /// appended as they are. Only the first response of a fresh download is written to the
        /// cache.
        /// </summary>
        protected void HandleListResult(Task<List<MediaDataStub>> _MediaDataTask, bool _IsFirstTimeDownload = true)
        {
            if (_MediaDataTask.Result == null || _MediaDataTask.Result.Count == 0)
            {
                HandleExceptionDownloadResult();
                return;
            }
            if (_MediaDataListFromXBOXLive == null)
            {
                _MediaDataListFromXBOXLive = new List<MediaDataStub>();
            }
            lock (MutexForDownloadData)
            {
                if (Settings.IsTokenWorkaround == "tokenMode")
                {
                    _MediaDataListFromXBOXLive = _MediaDataListFromXBOXLive.Union(_MediaDataTask.Result).ToList();
                }
                else
                {
                    _MediaDataListFromXBOXLive.AddRange(_MediaDataTask.Result);
                }
                if (Delegate_Notify_Page_Recording_Update != null)
                {
                    Delegate_Notify_Page_Recording_Update();
                }
                if (_MediaType == MEDIA_TYPE.SCREENSHOT || _MediaType == MEDIA_TYPE.GAMECLIP)
                {
                    if (_IsFirstTimeDownload)
                    {
                        UpdateCacheList(_MediaDataListFromXBOXLive);
                    }
                }
            }

            // A missing handler ends the refresh state here. HandleDownloadData still goes on to
            // HandleContinueToken after this returns.
            if (_IsFirstTimeDownload)
            {
                if (Delegate_Notify_MediaData_Updated == null)
                {
                    NotifyUnexpectedEnd();
                    return;
                }
                Delegate_Notify_MediaData_Updated(false, DATA_UPDATE_TYPE.REFRESH_DATA);
            }
            else
            {
                if (Delegate_Notify_ContinueMediaDataUpdated == null)
                {
                    NotifyUnexpectedEnd();
                    return;
                }
                Delegate_Notify_ContinueMediaDataUpdated();
            }
        }

        /// <summary>
        /// The four screenshot types report under the SCREENSHOT function type; everything else
        /// reports under GAMECLIP.
        /// </summary>
        private void TriggerHandleErrorStatus()
        {
            if (_MediaType == MEDIA_TYPE.SCREENSHOT || _MediaType == MEDIA_TYPE.FRIEND_SCREENSHOT ||
                _MediaType == MEDIA_TYPE.GAMEINFO_SCREENSHOT || _MediaType == MEDIA_TYPE.GAMEDISCOUNT_SCREENSHOT)
            {
                HandleErrorStatus(XboxLiveManager.FUNCTION_TYPE.SCREENSHOT, _MediaType);
            }
            else
            {
                HandleErrorStatus(XboxLiveManager.FUNCTION_TYPE.GAMECLIP, _MediaType);
            }
        }

        /// <summary>
        /// Must stay in step with ShowLoadingMessage and GetCurrentPageType so overlays open and
        /// close on the same menu. GAMECLIP and any unlisted type fall through to DVRHUB.
        /// </summary>
        private MENU_ITEM GetCurrentMenuItemType()
        {
            if (_MediaType == MEDIA_TYPE.SCREENSHOT)
            {
                return MENU_ITEM.DVRHUB;
            }
            else if(_MediaType == MEDIA_TYPE.FRIEND_SCREENSHOT)
            {
                return MENU_ITEM.DVRHUB_FRIEND;
            }
            else if (_MediaType == MEDIA_TYPE.FRIEND_GAMECLIP)
            {
                return MENU_ITEM.DVRHUB_FRIEND;
            }
            else if (_MediaType == MEDIA_TYPE.GAMEINFO_SCREENSHOT)
            {
                return MENU_ITEM.DVRHUB_GAMEINFO;
            }
            else if (_MediaType == MEDIA_TYPE.GAMEINFO_GAMECLIP)
            {
                return MENU_ITEM.DVRHUB_GAMEINFO;
            }
            else if (_MediaType == MEDIA_TYPE.GAMEDISCOUNT_SCREENSHOT)
            {
                return MENU_ITEM.DVRHUB_DISCOUNT;
            }
            else if (_MediaType == MEDIA_TYPE.GAMEDISCOUNT_GAMECLIP)
            {
                return MENU_ITEM.DVRHUB_DISCOUNT;
            }
            return MENU_ITEM.DVRHUB;
        }

        /// <summary>
        /// GAMEINFO and GAMEDISCOUNT types map to the FRIEND_* pages, the same mapping
        /// ShowLoadingMessage uses. GAMECLIP and unlisted types get PAGE_TYPE.GAMECLIP.
        /// </summary>
        private PAGE_TYPE GetCurrentPageType()
        {
            if (_MediaType == MEDIA_TYPE.SCREENSHOT)
            {
                return PAGE_TYPE.SCREENSHOT;
            }
            else if (_MediaType == MEDIA_TYPE.FRIEND_SCREENSHOT)
            {
                return PAGE_TYPE.FRIEND_SCREENSHOT;
            }
            else if (_MediaType == MEDIA_TYPE.FRIEND_GAMECLIP)
            {
                return PAGE_TYPE.FRIEND_GAMECLIP;
            }
            else if (_MediaType == MEDIA_TYPE.GAMEINFO_SCREENSHOT)
            {
                return PAGE_TYPE.FRIEND_SCREENSHOT;
            }
            else if (_MediaType == MEDIA_TYPE.GAMEINFO_GAMECLIP)
            {
                return PAGE_TYPE.FRIEND_GAMECLIP;
            }
            else if (_MediaType == MEDIA_TYPE.GAMEDISCOUNT_SCREENSHOT)
            {
                return PAGE_TYPE.FRIEND_SCREENSHOT;
            }
            else if (_MediaType == MEDIA_TYPE.GAMEDISCOUNT_GAMECLIP)
            {
                return PAGE_TYPE.FRIEND_GAMECLIP;
            }
            return PAGE_TYPE.GAMECLIP;
        }

        private bool IsMediaDataReady()
        {
            // True when any stub is held, whether it came from a live response or was kept from an
            // earlier download.
            return (_MediaDataListFromXBOXLive != null) && (_MediaDataListFromXBOXLive.Count != 0);
        }

        /// <summary>
        /// An empty token means a fresh download. A fresh download is skipped while a refresh is
        /// running, but continuation calls always pass. For example, Start("") during a refresh
        /// does nothing unless held data can be reused, while Start(token) proceeds.
        /// </summary>
        public void Start(string _ContinueToken = "", bool _IsDisplayCachedReady = false, bool _IsDataDisplayed = false)
        {
            _IsFirstTimeDownload = (_ContinueToken == "");
            bool _FreeToDownload = ((!IsRefreshing()) || (!_IsFirstTimeDownload));
            REFRESH_TYPE refreshType = GetRefreshType( _IsDisplayCachedReady, _IsDataDisplayed);

            switch (refreshType)
            {
                case REFRESH_TYPE.DOWNLOAD_DATA:
                    if (_FreeToDownload)
                    {
                        DownloadDataFromXboxLive(_ContinueToken);
                    }
                    break;
                case REFRESH_TYPE.REFRESH_SCREEN:
                    if (Delegate_Notify_MediaData_Updated != null)
                    {
                        Delegate_Notify_MediaData_Updated(true, DATA_UPDATE_TYPE.REFRESH_SCREEN);
                    }
                    break;
                default:
                    break;
            }
        }

        private enum REFRESH_TYPE
        {
            DONOTHING,
            REFRESH_SCREEN,
            DOWNLOAD_DATA,
        }

        /// <summary>
        /// Reuses held data only on a fresh start where stubs exist, the caller reports cached
        /// items ready, and the count matches the stored total. Then it returns REFRESH_SCREEN, or
        /// DONOTHING if already displayed. Example: 40 stubs held with ScreenshotNumber 40 skips
        /// downloading, while 40 held against 41 stored downloads again.
        /// </summary>
        private REFRESH_TYPE GetRefreshType(bool _IsDisplayCachedReady, bool _IsDataDisplayed)
        {
            if (IsMediaDataReady() && _IsFirstTimeDownload && _IsDisplayCachedReady && AllMediaDataDownloaded())
            {
                if(_IsDataDisplayed)
                {
                    return REFRESH_TYPE.DONOTHING;
                }
                return REFRESH_TYPE.REFRESH_SCREEN;
            }
            return REFRESH_TYPE.DOWNLOAD_DATA;
        }

        /// <summary>
        /// Types other than SCREENSHOT and GAMECLIP store no total, so for them reuse depends only
        /// on the flags and a non-empty list.
        /// </summary>
        private bool AllMediaDataDownloaded()
        {
            if (_MediaType == MEDIA_TYPE.SCREENSHOT)
            {
                return (_MediaDataListFromXBOXLive.Count == _SettingViewModel.ScreenshotNumber);
            }
            else if (_MediaType == MEDIA_TYPE.GAMECLIP)
            {
                return (_MediaDataListFromXBOXLive.Count == _SettingViewModel.GameClipNumber);
            }
            else
                return true;
        }

        /// <summary>
        /// Stops the overlay on each of the eight menu and page pairs used by the media types, not
        /// just the pair of this instance.
        /// </summary>
        private void HandleExitShareTypeMessage()
        {
            LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.STOP_LOADING, "", MENU_ITEM.DVRHUB, false, PAGE_TYPE.SCREENSHOT);
            LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.STOP_LOADING, "", MENU_ITEM.DVRHUB, false, PAGE_TYPE.GAMECLIP);
            LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.STOP_LOADING, "", MENU_ITEM.DVRHUB_FRIEND, false, PAGE_TYPE.FRIEND_SCREENSHOT);
            LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.STOP_LOADING, "", MENU_ITEM.DVRHUB_FRIEND, false, PAGE_TYPE.FRIEND_GAMECLIP);
            LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.STOP_LOADING, "", MENU_ITEM.DVRHUB_GAMEINFO, false, PAGE_TYPE.FRIEND_SCREENSHOT);
            LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.STOP_LOADING, "", MENU_ITEM.DVRHUB_GAMEINFO, false, PAGE_TYPE.FRIEND_GAMECLIP);
            LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.STOP_LOADING, "", MENU_ITEM.DVRHUB_DISCOUNT, false, PAGE_TYPE.FRIEND_SCREENSHOT);
            LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.STOP_LOADING, "", MENU_ITEM.DVRHUB_DISCOUNT, false, PAGE_TYPE.FRIEND_GAMECLIP);
        }
        private void HandleShareProgress(int _percent)
        {
             // Same overlay as HandleShareProgressChanged, but takes the percent as an int.
             _LoadingAnimation.ShowLoading(LOADING_TYPE.START_LOADING_MASK, MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_SHARE) + "  " + _percent.ToString() + "%", GetCurrentMenuItemType(), true, GetCurrentPageType());
        }

        public void NavigateInOut(bool _NavigateIn, ShowcaseType _Type)
        {
            if (Delegate_Notify_Page_InOut_Updated != null)
            {
                Delegate_Notify_Page_InOut_Updated(_NavigateIn, _Type);
            }
        }

        /// <summary>
        /// PrepareDownloadPackage can block for up to 30 s fetching a video URL. When the selected
        /// id is not found it returns null, and that value is passed to StartDownload unchanged.
        /// </summary>
        public void HandleDownload(SHARE_TYPE _Type, string inMimeType)
        {
            gDownload.StartDownload(PrepareDownloadPackage(_Type, inMimeType));
        }
        /// <summary>
        /// For TEXT the media URI goes in Text and the title in both MainURL and Title. For video a
        /// fresh clip URL is fetched, blocking for up to 30 s. It is written into the stub found by
        /// id, so later shares or downloads of that item see the new URI. Non-text items get a
        /// folder and an id-based file name.
        /// </summary>
        public void HandleShareUI(SHARE_TYPE _Type)
        {
            DvrHubShare.SharePackage _ShareItem = new DvrHubShare.SharePackage();
            MediaDataStub _Data = GetStubDataByID(_StubDataID);
            if (_Data == null)
            {
                return;
            }
            if (_Type == SHARE_TYPE.TEXT)
            {
                _ShareItem.ShareMediaType = DvrHubShare.SHARE_TYPE.TEXT;
                _ShareItem.Text = _Data.mainUri;
                _ShareItem.MainURL = _Data.titleName;
                _ShareItem.Title = _Data.titleName;
            }
            else
            {
                if (_Type == SHARE_TYPE.DOWNLOAD_VIDEO || _Type == SHARE_TYPE.VIDEO)
                {
                    string _TempuriSource = GetSingleGameclip(_Data.id, _Data.scid);
                    if (_TempuriSource != "")
                    {
                        _Data.mainUri = _TempuriSource;
                    }
                    _ShareItem.ShareMediaType = DvrHubShare.SHARE_TYPE.VIDEO;
                }
                else if (_Type == SHARE_TYPE.IMAGE || _Type == SHARE_TYPE.DOWNLOAD_IMAGE || _Type == SHARE_TYPE.DOWNLOAD_SHOWCASE_IMAGE)
                {
                    _ShareItem.ShareMediaType = DvrHubShare.SHARE_TYPE.IMAGE;
                }

                _ShareItem.Text = _Data.id;
                _ShareItem.Title = _Data.titleName;
                _ShareItem.ThumbnailURL = _Data.thumbnailUri;
                _ShareItem.MainURL = _Data.mainUri;
                _ShareItem.FolderName = GetFolderName(_ShareItem.ShareMediaType);
                _ShareItem.FileName = GetFileName(_ShareItem.Text, _ShareItem.Title, _ShareItem.ShareMediaType);
            }
            
            gShare.StartShare(_ShareItem);
        }
        public void TriggerDownload(string _id)
        {
            // Only records the id. PrepareDownloadPackage reads it when HandleDownload runs.
            _StubDataID = _id;
        }

        public void TriggerShareUI(string _id)
        {
            // Only records the id. HandleShareUI reads it later.
            _StubDataID = _id;
        }

        /// <summary>
        /// Forwards to XboxLiveManager.Cancel with the force flag; with no manager it does nothing.
        /// </summary>
        public void Stop(bool _ForceCancel = false)
        {
            if (_XboxToken != null)
            {
                _XboxToken.Cancel(_ForceCancel);
            }
        }

        /// <summary>
        /// With no stubs, it clears CachedSortedList, shows the error overlay and returns the empty
        /// list. Otherwise it rebuilds: it optionally repackages stubs into DataModelList, sorts or
        /// filters, inserts adverts and sets headers. Pass false to re-sort the existing items.
        /// When passing true, clear DataModelList first, because packaging appends.
        /// </summary>
        public List<MediaDataModel> GetSortedList(bool _RefreshMediaData = true)
        {
            if (IsCacheDataEmpty())
            {
                CachedSortedList.Clear();
                TriggerHandleErrorStatus();
                return CachedSortedList;
            }
            else
            {
                CreateListWithSortMediaData(_RefreshMediaData);
                CreateListWithHeader();
            }
            return CachedSortedList;
        }

        /// <summary>
        /// The first non-advert item always gets a header. After that, each item other than adverts
        /// and tips gets one when its date (date sort) or title (any other sort) differs from the
        /// previous such item. Example titles A, A, B: headers on the first A and on B.
        /// </summary>
        private void CreateListWithHeader()
        {
            if ((CachedSortedList == null) || (CachedSortedList.Count == 0))
            {
                return;
            }
            // A "Tips" item is not excluded here, so it can become the first header.
            MediaDataModel _First = CachedSortedList.First(_item => _item.ID != "Advert");
            _First.SHOW_HEADER = true;
            if (_CurrentFilterType == FilterType.PUBLISHED_DATE)
            {
                _First.TAG = _First.PublishedDate.ToString("yyyy/MM/dd");
            }
            else
            {
                _First.TAG = _First.Title.ToString();
            }

            MediaDataModel _Last = null;
            foreach (MediaDataModel _item in CachedSortedList)
            {
                if ((_item.ID == "Advert") || (_item.ID == "Tips"))
                {
                    continue;
                }
                if (_Last != null)
                {
                    int _index = CachedSortedList.IndexOf(_item);
                    if (_CurrentFilterType == FilterType.PUBLISHED_DATE)
                    {
                        CachedSortedList.ElementAt(_index).TAG = CachedSortedList.ElementAt(_index).PublishedDate.ToString("yyyy/MM/dd");

                        // PublishedDate holds only the day (PackageBaseDataModel uses .Date), so
                        // items from the same day compare equal and share one header.
                        if (_Last.PublishedDate.ToString() != _item.PublishedDate.ToString())
                        {
                            CachedSortedList.ElementAt(_index).SHOW_HEADER = true;
                        }
                    }
                    else
                    {
                        CachedSortedList.ElementAt(_index).TAG = CachedSortedList.ElementAt(_index).Title.ToString();
                        if (_Last.Title.ToString() != _item.Title.ToString())
                        {
                            CachedSortedList.ElementAt(_index).SHOW_HEADER = true;
                        }
                    }
                }
                _Last = _item;

            }
        }

        /// <summary>
        /// Returns without inserting for gamertags the AdvertFireWall marks advert-free, when there
        /// is no firewall, and for the FRIEND_* types. Otherwise it inserts an advert built from
        /// the passed stub at slot 0 and at every positive multiple of _AdvertFrequency.
        /// </summary>
        private void CreateListWithAdvert(int _CurrentSlotPosition, MediaDataStub _Item)
        {
            bool _NeedInsertAdvert = false;

            if (_AdvertFireWall != null)
            {
                if (_AdvertFireWall.IsGamertagAdvertFree(_SettingViewModel.GetGamertag()))
                {
                    return;
                }
            }
            else
            {
                return;
            }
            if (_MediaType == MEDIA_TYPE.FRIEND_SCREENSHOT || _MediaType == MEDIA_TYPE.FRIEND_GAMECLIP)
            {
                return;
            }

            if (_CurrentSlotPosition == 0)
            {
                _NeedInsertAdvert = true;
            }
            else if ((_CurrentSlotPosition % _AdvertFrequency == 0) && (_CurrentSlotPosition > _AdvertStartPosition))
            {
                _NeedInsertAdvert = true;
            }
                      
            if (_NeedInsertAdvert)
            {
                MediaDataModel _Advert = PackageMediaDataModel(_Item);
                _Advert.ShowTitle = true;
                _Advert.ID = "Advert";
                _Advert.TAG = MultipleLanguage.Description(DESCRIPTION_CONTENT.ADVERTISEMENT);
                // The insert shifts later items one place; slot positions refer to the list as it
                // grows.
                CachedSortedList.Insert(_CurrentSlotPosition, _Advert);
                _AdvertItemCount++;
            }
        }

        /// <summary>
        /// Returns null for types other than SCREENSHOT and GAMECLIP. The item is built from an
        /// empty stub and marked by ID and Title "Tips", which CreateListWithHeader skips. Nothing
        /// in this class inserts it.
        /// </summary>
        public MediaDataModel CreateTipsItem()
        {
            if (_MediaType != MEDIA_TYPE.SCREENSHOT && _MediaType != MEDIA_TYPE.GAMECLIP)
            {
                return null;
            }

            MediaDataStub _TempData = new MediaDataStub();
            MediaDataModel _TipsItem = PackageMediaDataModel(_TempData);
            _TipsItem.ShowTitle = true;
            _TipsItem.ID = "Tips";
            _TipsItem.Title = "Tips";
            _TipsItem.TAG = MultipleLanguage.Description(DESCRIPTION_CONTENT.ADVERTISEMENT);

            return _TipsItem;
        }

        /// <summary>
        /// Combines the shared fields from PackageBaseDataModel, which a derived class may
        /// override, with the clip duration formatted as minutes and seconds.
        /// </summary>
        private MediaDataModel PackageMediaDataModel(MediaDataStub _MediaDataItem)
        {
            return new MediaDataModel(PackageBaseDataModel(_MediaDataItem))
            {
                Duration = ConvertToMinuteSecond(_MediaDataItem.duration)
            };
        }

        /// <summary>
        /// Splits a whole-second count into zero-padded minutes and seconds: "125" gives 2 minutes
        /// and 5 seconds, "02:05". Minutes are not capped, so "3725" gives "62:05". A non-numeric
        /// string makes Convert.ToInt32 throw FormatException.
        /// </summary>
        private string ConvertToMinuteSecond(string _TotalSecond)
        {
            int _Seconds = Convert.ToInt32(_TotalSecond);
            int _Minute = _Seconds / 60;
            int _Second = _Seconds - (_Minute * 60);
            return _Minute.ToString("00") + ":" + _Second.ToString("00");
        }

        /// <summary>
        /// Appends one model per stub to DataModelList under MutexForDownloadData, without clearing
        /// it first. The title is shown on each item only under the date sort, where headers carry
        /// dates instead of titles.
        /// </summary>
        private void PackageMediaDataListByLiveData()
        {
            int _CurrentSlotPosition = 0;

            _AdvertItemCount = 0;
            if (_MediaDataListFromXBOXLive == null)
            {
                return;
            }
            lock (MutexForDownloadData)
            {
                foreach (MediaDataStub _Item in _MediaDataListFromXBOXLive)
                {
                    MediaDataModel _MediaDataItem = PackageMediaDataModel(_Item);
                    if (_MediaDataItem != null)
                    {
                        _MediaDataItem.ShowTitle = (_CurrentFilterType == FilterType.PUBLISHED_DATE);
                        DataModelList.Add(_MediaDataItem);
                    }
                    _CurrentSlotPosition++;
                }
            }
        }

        public void CancelShareUI()
        {
            // Delegates to DvrHubShare.CancelShare; the resulting SHARE_CANCEL callback clears the
            // overlays.
            gShare.CancelShare();
        }

        /// <summary>
        /// Picks the "no screenshot" or "no game clip" toast and the overlay's menu and page. Only
        /// the user's own lists map to DVRHUB; every other type maps to the FRIEND_* menu and page.
        /// The network status then decides the message shown.
        /// </summary>
        private void HandleErrorStatus(XboxLiveManager.FUNCTION_TYPE _Type, MEDIA_TYPE _MEDIA_TYPE)
        {
            PAGE_TYPE _Page = PAGE_TYPE.NONE;
            MENU_ITEM _Menu = MENU_ITEM.NONE;
            string _ToastErrorMsg = MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_FAILED_NODATA);
            if (_Type == XboxLiveManager.FUNCTION_TYPE.SCREENSHOT)
            {
                _ToastErrorMsg = MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_FAILED_NOSCREENSHOT);
                if (_MediaType == MEDIA_TYPE.SCREENSHOT)
                {
                    _Menu = MENU_ITEM.DVRHUB;
                    _Page = PAGE_TYPE.SCREENSHOT;
                }
                else
                {
                    _Menu = MENU_ITEM.DVRHUB_FRIEND;
                    _Page = PAGE_TYPE.FRIEND_SCREENSHOT;
                }
            }
            else if (_Type == XboxLiveManager.FUNCTION_TYPE.GAMECLIP)
            {
                _ToastErrorMsg = MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_FAILED_NOGAMECLIP);
                if (_MediaType == MEDIA_TYPE.GAMECLIP)
                {
                    _Menu = MENU_ITEM.DVRHUB;
                    _Page = PAGE_TYPE.GAMECLIP;
                }
                else
                {
                    _Menu = MENU_ITEM.DVRHUB_FRIEND;
                    _Page = PAGE_TYPE.FRIEND_GAMECLIP;
                }
            }
            // With no network error, GAMEINFO and GAMEDISCOUNT types show "recording not ready"
            // without a button, and other types show the empty-list toast. Any unrecognized status
            // follows the same split but uses the unexpected-status text.
            if (_XboxToken.GetNetworkStatus(_Type) == NETWORK_STATUS.NO_ERROR)
            {
                if (_MEDIA_TYPE == MEDIA_TYPE.GAMEINFO_GAMECLIP || _MEDIA_TYPE == MEDIA_TYPE.GAMEINFO_SCREENSHOT ||
                _MEDIA_TYPE == MEDIA_TYPE.GAMEDISCOUNT_SCREENSHOT || _MEDIA_TYPE == MEDIA_TYPE.GAMEDISCOUNT_GAMECLIP)
                {
                    _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_MESSAGE_ONLY_WITHOUT_BUTTON, MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_FAILED_RECORDINGISNOTREADY), _Menu, false, _Page);
                }
                else
                {
                    _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_MESSAGE_ONLY, _ToastErrorMsg, _Menu, false, _Page);
                }

            }
            else if (_XboxToken.GetNetworkStatus(_Type) == NETWORK_STATUS.NO_NETWORK)
            {
                _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_MESSAGE_ONLY, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_NONETWORK), _Menu, false, _Page);
            }
            else if (_XboxToken.GetNetworkStatus(_Type) == NETWORK_STATUS.NO_PERMISSION)
            {
                // Friend lists get their own no-permission message and loading type, separate from
                // the user's own lists.
                if (_MediaType == MEDIA_TYPE.FRIEND_SCREENSHOT || _MediaType == MEDIA_TYPE.FRIEND_GAMECLIP)
                {
                    _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_FRIEND_NO_PERMISSION_MESSAGE_ONLY, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_FRIEND_NOPERMISSION), _Menu, false, _Page);
                }
                else
                {
                    _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_NO_PERMISSION_MESSAGE_ONLY, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_NOPERMISSION), _Menu, false, _Page);
                }
            }
            else
            {
                if (_MEDIA_TYPE == MEDIA_TYPE.GAMEINFO_GAMECLIP || _MEDIA_TYPE == MEDIA_TYPE.GAMEINFO_SCREENSHOT ||
                _MEDIA_TYPE == MEDIA_TYPE.GAMEDISCOUNT_SCREENSHOT || _MEDIA_TYPE == MEDIA_TYPE.GAMEDISCOUNT_GAMECLIP)
                {
                    _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_MESSAGE_ONLY_WITHOUT_BUTTON, MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_FAILED_RECORDINGISNOTREADY), _Menu, false, _Page);
                }
                else
                {
                    _LoadingAnimation.ShowLoading(LOADING_TYPE.SHOW_MESSAGE_ONLY, MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_UNEXCEPTION), _Menu, false, _Page);
                }
            }
        }

        /// <summary>
        /// Stores the clip id and scid in Settings before calling GetSingleGameClipAsync, which
        /// takes no arguments. An empty scid returns "" without a request, and callers then keep
        /// the URI they already have.
        /// </summary>
        public string GetSingleGameclip(string _gameclipid, string _gameclipscid)
        {
            Settings.GameClipID = _gameclipid;
            Settings.GameSCID = _gameclipscid;
            String _URL = "";
            if (_gameclipscid != "")
            {
                Task<string> _DownURL = _XboxToken.GetSingleGameClipAsync();

                // Blocks the calling thread for up to 30000 ms. On timeout _URL stays "" and "" is
                // returned.
                if (_DownURL != null && _DownURL.Wait(30000))
                {
                    _URL = _DownURL.Result;
                }

                if (_URL != "")
                {
                    return _URL;
                }
            }
            return "";

        }
        /// <summary>
        /// Only IMAGE maps to the screenshot folder; VIDEO and any other type go to the game-clip
        /// folder.
        /// </summary>
        private string GetFolderName(DvrHubShare.SHARE_TYPE inType)
        {
            if (inType == DvrHubShare.SHARE_TYPE.IMAGE)
            {
                return GameTubeConfiguration.FOLDER_NAME_SCREENSHOT;
            }
            else
            {
                return GameTubeConfiguration.FOLDER_NAME_GAMECLIP;
            }
        }
        /// <summary>
        /// The name is the id plus an extension, ".png" for IMAGE and ".mp4" for anything else. For
        /// example, id "abc" as video gives "abc.mp4". The title plays no part.
        /// </summary>
        private string GetFileName(string inID, string inTitle, DvrHubShare.SHARE_TYPE inType)
        {
            if (inType == DvrHubShare.SHARE_TYPE.IMAGE)
            {
                return (inID + @".png");
            }
            else
            {
                return (inID + @".mp4");
            }
        }

        /// <summary>
        /// Returns null when the selected id is not found. The source defaults to the stored main
        /// URI. Video types try a fresh clip URL, which can block up to 30 s, and fall back to that
        /// URI when the result is "".
        /// </summary>
        public DvrHubDownload.DownloadPackage PrepareDownloadPackage(SHARE_TYPE inType, string inMimeType)
        {
            MediaDataStub _item = GetStubDataByID(_StubDataID);
            if (_item == null)
            {
                return null;
            }

            DvrHubDownload.DownloadPackage _DownloadData = new DvrHubDownload.DownloadPackage();
            _DownloadData.SourcePath = _item.mainUri;

            if (inType == SHARE_TYPE.DOWNLOAD_VIDEO || inType == SHARE_TYPE.VIDEO)
            {
                string _TempuriSource = GetSingleGameclip(_item.id, _item.scid);
                if (_TempuriSource != "")
                {
                    _DownloadData.SourcePath = _TempuriSource;
                }
            }

            if (inType == SHARE_TYPE.DOWNLOAD_VIDEO || inType == SHARE_TYPE.VIDEO)
            {
                _DownloadData.TargetFolderName = GetFolderName(DvrHubShare.SHARE_TYPE.VIDEO);
                _DownloadData.TargetFileName = GetFileName(_item.id, _item.titleName, DvrHubShare.SHARE_TYPE.VIDEO);
            }
            else
            {
                _DownloadData.TargetFolderName = GetFolderName(DvrHubShare.SHARE_TYPE.IMAGE);
                _DownloadData.TargetFileName = GetFileName(_item.id, _item.titleName, DvrHubShare.SHARE_TYPE.IMAGE);
            }
            _DownloadData.MimeType = inMimeType;
            return _DownloadData;
        }
        
        /// <summary>
        /// The display title comes from gameName, not titleName. PublishedDate is parsed with
        /// Convert.ToDateTime and truncated to the day, so date sorting and headers group items per
        /// day.
        /// </summary>
        public virtual ListViewBaseDataModel PackageBaseDataModel(BaseStub _Item)
        {
            return new ListViewBaseDataModel()
            {
                ID = _Item.id,
                SCID = _Item.scid,
                ThumbnailImg = _Item.thumbnailUri,
                MainUri = _Item.mainUri,
                Title = _Item.gameName,
                PublishedDate = Convert.ToDateTime(_Item.publishedDate).Date,
            };
        }

        public void ClearDataModelList()
        {
            // Null-checked so it is harmless even if the list was never created.
            if (DataModelList != null)
            {
                DataModelList.Clear();
            }
        }

        public void ClearSortedList()
        {
            if (CachedSortedList != null)
            {
                CachedSortedList.Clear();
            }
        }

        public void CleanList()
        {
            // Empties both display lists but leaves the raw stubs; ClearDownloadData empties
            // those.
            ClearDataModelList();
            ClearSortedList();
        }

        public bool IsURLWorking(string _Url)
        {
            // With no manager it reports the URL as not working instead of throwing.
            if (_XboxToken == null)
            {
                DebugMessage.Instance.CriticalError("IsURLWorking : null");
                return false;
            }
            return _XboxToken.IsURLWorking(_Url);
        }

        /// <summary>
        /// Cancels requests in flight before emptying the stubs, so a response that is not
        /// cancelled in time can still arrive and be merged afterwards.
        /// </summary>
        public void ClearDownloadData()
        {
            Stop(true);
            lock (MutexForDownloadData)
            {
                if ((_MediaDataListFromXBOXLive != null) && (_MediaDataListFromXBOXLive.Count > 0))
                {
                    _MediaDataListFromXBOXLive.Clear();
                }
            }
        }

        /// <summary>
        /// Static so it can be passed as the FindAll predicate. A single-space keyword matches
        /// nothing. Otherwise it is a case-insensitive substring test through ToUpper, so "ab"
        /// matches a title "xAByz".
        /// </summary>
        private static bool FindKeyword(MediaDataModel _item)
        {
            if (_Searchkeyword == " ")
            {
                return false;
            }
            if (_item.Title.ToUpper().Contains(_Searchkeyword.ToUpper()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Title sort is ascending and date sort is newest first. While a keyword is set, both keep
        /// only matching items before sorting.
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
                    }
                    break;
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
                    }
                    break;
                case FilterType.SEARCH_KEYWORD:
                    // Here CachedSortedList becomes the same list object as DataModelList, so
                    // adverts inserted later also land in DataModelList.
                    CachedSortedList = DataModelList;
                    break;
            }//switch
        }

        private bool IsSearchMode()
        {
            // Any non-empty keyword counts, including a single space, which FindKeyword then
            // matches against nothing.
            return (_Searchkeyword != "");
        }

        public void ResetSearch()
        {
            // Clears the static keyword, which ends searching in every instance, and raises no
            // update.
            _Searchkeyword = "";
        }

        public MediaDataStub GetClipData(object _Data)
        {
            // Uses an exact type comparison, so an instance of a class derived from MediaDataModel
            // returns null.
            if (_Data.GetType() == typeof(MediaDataModel))
            {
                MediaDataModel _model = (MediaDataModel)_Data;
                return GetStubDataByID(_model.ID);
            }
            return null;
        }

        /// <summary>
        /// Returns a new empty stub when no stubs are held, but null when stubs are held and none
        /// has the id.
        /// </summary>
        private MediaDataStub GetStubDataByID(string _ID)
        {
            MediaDataStub _item = new MediaDataStub();
            if ((_MediaDataListFromXBOXLive != null) && (_MediaDataListFromXBOXLive.Count > 0))
            {
                _item = _MediaDataListFromXBOXLive.Find(_Data => _Data.id == _ID);
            }
            return _item;
        }

        public int GetCurrentListSize()
        {
            // Counts raw stubs, not the sorted list, so adverts and search filtering do not affect
            // it.
            return (IsCacheDataEmpty() == true) ? 0 : _MediaDataListFromXBOXLive.Count;
        }

        /// <summary>
        /// Adverts are inserted after sorting so they keep fixed slots, and GetSortedList sets
        /// headers after that so they can skip adverts.
        /// </summary>
        private void CreateListWithSortMediaData(bool _RefreshMediaData = true)
        {
            if (_RefreshMediaData)
            {
                PackageMediaDataListByLiveData();
            }
            SortDataList();
            InsertAdvert();
        }

        /// <summary>
        /// The loop bound is the count before any insert, while indexes refer to the growing list.
        /// With 12 items, adverts go in at 0, 5 and 10, leaving 15 entries.
        /// </summary>
        private void InsertAdvert()
        {
            lock (MutexForDownloadData)
            {
                int _CountList = CachedSortedList.Count;
                for (int i = 0; i < _CountList; i++)
                {
                    MediaDataStub _TempData = new MediaDataStub();
                    if (_TempData != null)
                    {
                        CreateListWithAdvert(i, _TempData);
                    }
                }
            }
        }

        public bool IsCacheDataEmpty()
        {
            // Checks the raw stub list, not CachedSortedList; null and empty both count as empty.
            return ((_MediaDataListFromXBOXLive == null) || (_MediaDataListFromXBOXLive.Count == 0));
        }
    }
}
