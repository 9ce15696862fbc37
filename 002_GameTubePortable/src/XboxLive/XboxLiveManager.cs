/*
 * Fetches a gamer's profile, own and friends' screenshots and game clips, a friend list, game
 * listings, discounts and game details from remote endpoints, and turns the JSON replies into stub
 * objects for the UI. Each public *Async method takes TaskMutex, renews the feature's cancellation
 * token source if needed, starts a worker with Task.Factory.StartNew and stores the task so Cancel
 * can find it. Most workers call SendXBOXLiveRequest, which builds the URL with GetUriByPageType,
 * tries each hostname type through CreateGetHttpResponse and reads the body, then deserialize it
 * with Newtonsoft under the static Mutex. Each feature's outcome goes into its own NETWORK_STATUS
 * field, which callers read with GetNetworkStatus and turn into a localized text with
 * GetNetworkErrorMessage. Gamer tag, XUID, language and token come from Settings through virtual
 * accessors; for the user's own screenshots, a token can switch requests to a direct authorized
 * HttpClient call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Text;
using System.Threading.Tasks;
using utilityHTTPRequest;
using utilityWebServiceApi;
using GameTubePortable.JSON;
using GameTubePortable.Models;
using GameTubePortable.Helpers;
using Newtonsoft.Json;
using System.ComponentModel;

namespace GameTubePortable.XboxLive
{
    public class XboxLiveManager
    {
        /// <summary>
        /// Selects which per-feature status field GetNetworkStatus returns; MEDIA and PROFILE have
        /// no branch of their own there and both yield the profile status.
        /// </summary>
        public enum FUNCTION_TYPE
        {
            PROFILE,
            SCREENSHOT,
            GAMECLIP,
            FRIEND,
            MEDIA,
            CLUB,
            GAMEINFO,
            GAMEDISCOUNT
        };

        /// <summary>
        /// Static, so one lock is shared by every instance; it serializes each JSON deserialization
        /// done by the ExtractResponse* helpers.
        /// </summary>
        static readonly object Mutex = new object();
        static readonly object ConnectMutex = new object();
        /// <summary>
        /// Static lock shared by all instances; it guards replacing the task and token-source
        /// fields in the *Async starters and the token checks the workers make before building
        /// their results.
        /// </summary>
        static readonly object TaskMutex = new object();
        /// <summary>
        /// One source per feature. ResetCancelToken keeps reusing a source until it has been
        /// cancelled, so cancelling one feature's source leaves the other features' tasks running.
        /// </summary>
        private CancellationTokenSource _ScreenShotTaskCancelToken;
        private CancellationTokenSource _GameclipTaskCancelToken;
        private CancellationTokenSource _FriendTaskCancelToken;
        private CancellationTokenSource _ClubTaskCancelToken;
        private CancellationTokenSource _GameInfoTaskCancelToken;
        private CancellationTokenSource _GameDiscountTaskCancelToken;
        private CancellationTokenSource _ProfileTaskCancelToken;
        private CancellationTokenSource _GameDetailTaskCancelToken;
        private CancellationTokenSource _SingleGameClipTaskCancelToken;
        /// <summary>
        /// GetNetworkErrorMessage puts the integer value of this status in parentheses in front of
        /// the no-network message, for example "(0)" while it is still Success.
        /// </summary>
        private WebExceptionStatus _WebExceptionStatus = WebExceptionStatus.Success;
        private XboxLiveApi gXboxLiveAPI;
        private HTTPRequest gHTTPRequest;
        /// <summary>
        /// The last task started for each feature; Cancel checks whether the screenshot, game clip
        /// and profile tasks are still running before it signals their token sources.
        /// </summary>
        private Task<List<MediaDataStub>> _GetScreenshotListTask;
        private Task<List<MediaDataStub>> _GetGameClipListTask;
        private Task<List<FriendStub>> _GetFriendListTask;
        private Task<List<ClubStub>> _GetClubListTask;
        private Task<List<GameInfoStub>> _GetGameInfoListTask;
        private Task<List<GameDiscountStub>> _GetGameDiscountListTask;
        private Task<ProfileStub> _GetProfileTask;
        private Task<GameDetailStub> _GetGameDetailTask;
        private Task<string> _GetSingleGameClipTask;
        /// <summary>
        /// 200 and 201 are the only codes IsInvalidStatusCode accepts, while IsURLWorking and the
        /// HttpClient calls accept only RESPONSECODE_SUCCESS (200).
        /// </summary>
        private int RESPONSE_OK = 200;
        private int RESPONSE_CREATED = 201;
        private int RESPONSECODE_SUCCESS = 200;
        private int EP_DELAY_TIME = 300;
        /// <summary>
        /// Static, so every instance sees the same values; UpdateDefaultGameTag and IsGamerTagValid
        /// always set the default and selected pairs to the same tag and XUID.
        /// </summary>
        private static string m_DefaultGameTagXUID = "";
        private static string m_DefaultGameTag = "";
        private static string m_SelectedGameTagXUID = "";
        private static string m_SelectedGameTag = "";
        /// <summary>
        /// Each worker sets its field to NO_ERROR before requesting and passes it by ref into the
        /// request chain, so GetNetworkStatus reports the outcome of the latest call and can show
        /// NO_ERROR while a request is still in flight.
        /// </summary>
        private NETWORK_STATUS _Screenshot_Network_Status = NETWORK_STATUS.NO_ERROR;
        private NETWORK_STATUS _Gameclip_Network_Status = NETWORK_STATUS.NO_ERROR;
        private NETWORK_STATUS _Friend_Network_Status = NETWORK_STATUS.NO_ERROR;
        private NETWORK_STATUS _Club_Network_Status = NETWORK_STATUS.NO_ERROR;
        private NETWORK_STATUS _GameInfo_Network_Status = NETWORK_STATUS.NO_ERROR;
        private NETWORK_STATUS _GameDiscount_Network_Status = NETWORK_STATUS.NO_ERROR;
        private NETWORK_STATUS _Profile_Network_Status = NETWORK_STATUS.NO_ERROR;
        /// <summary>
        /// Thirty seconds; ExtractContent waits at most this long for the response body to be read.
        /// </summary>
        private TimeSpan m_RequestTimeout = new TimeSpan(0, 0, 30);
        /// <summary>
        /// Creates the URL builder and the HTTP helper that every request made through
        /// SendXBOXLiveRequest and IsURLWorking uses.
        /// </summary>
        public XboxLiveManager()
        {
            
            gXboxLiveAPI = new XboxLiveApi();
            gHTTPRequest = new HTTPRequest();
        }

        /// <summary>
        /// The virtual accessors wrap Settings so a subclass can supply other values; URL building
        /// for the user's own data and the validity checks go through them, though some paths such
        /// as IsAuthorizationMode and the HttpClient requests read Settings directly.
        /// </summary>
        protected virtual string GetGamerXUID()
        {
            return Settings.GamerXUID;
        }
        protected virtual string GetLanguage()
        {
            return Settings.Language;
        }

        protected virtual void SetGamerXUID(string _GamerXUID)
        {
            Settings.GamerXUID = _GamerXUID;
        }
        /// <summary>
        /// True when either the tag or the XUID equals the empty string; a null value is not equal
        /// to "" and so does not count as empty here.
        /// </summary>
        protected virtual bool IsGamerTagEmpty()
        {
            if ((GetGamerTag() == "") || (GetGamerXUID() == ""))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Authorization is judged only by the token string being non-empty; the token's content is
        /// not checked.
        /// </summary>
        protected virtual bool IsXTokenExisted()
        {
            if (GetXToken() != "")
            {
                return true;
            }
            return false;
        }
        protected virtual string GetGamerTag()
        {
            return Settings.GamerTag;
        }
        protected virtual string GetXToken()
        {
            return Settings.XSTSToken;
        }
        protected virtual void SetGamerTag(string _GamerTag)
        {
            Settings.GamerTag = _GamerTag;
        }
        /// <summary>
        /// Turns a page type into a full URL. _Set picks the host form: 1 gives IP_ADDRESS, any
        /// other value gives DOMAIN_NAME, so SendXBOXLiveRequest's loop tries the domain name first
        /// (0) and then the IP form (1). Paged listings append region and continuation token; the
        /// other types ignore _ContinueToken.
        /// </summary>
        protected string GetUriByPageType(SERVER_URL_TYPE _PageType, int _Set, string _ContinueToken = "")
        {
            XboxLiveApi.HOSTNAME_TYPE selectedHostNameType = XboxLiveApi.HOSTNAME_TYPE.DOMAIN_NAME;
            if (_Set == 1)
            {
                selectedHostNameType = XboxLiveApi.HOSTNAME_TYPE.IP_ADDRESS;
            }
            switch (_PageType)
            {
                case SERVER_URL_TYPE.SCREENSHOT:
                    // Region is the language setting; with no continuation token the URL still
                    // ends in "&token=" with nothing after it, which requests the first page.
                    return gXboxLiveAPI.GetGamertagScreenshots(this.GetGamerXUID(), selectedHostNameType) + "&region=" + GetLanguage() + "&token=" + _ContinueToken;
                case SERVER_URL_TYPE.GAME_INFO_SCREENSHOT:
                    return gXboxLiveAPI.GetGameScreenshots(Settings.GameInfoTitleID, MultipleLanguage.GetCurrentCulture(), selectedHostNameType);
                case SERVER_URL_TYPE.GAME_INFO_GAMECLIP:
                    return gXboxLiveAPI.GetGameGameclips(Settings.GameInfoTitleID, MultipleLanguage.GetCurrentCulture(), selectedHostNameType);
                case SERVER_URL_TYPE.GAME_INFO_DETAIL:
                    // The game id is the last path segment of the store link, e.g. "a/b/ID1" gives
                    // "ID1"; with no slash LastIndexOf returns -1 and Substring(0) keeps the whole
                    // string.
                    string GameIDString = Settings.GameInfoStoreLink;
                    int storeIDIndex = GameIDString.LastIndexOf("/");
                    GameIDString = GameIDString.Substring(storeIDIndex + 1);
                    return gXboxLiveAPI.GetGameDetails(GameIDString, MultipleLanguage.GetCurrentCulture(), selectedHostNameType);
                case SERVER_URL_TYPE.GAME_INFO_POPULAR:
                    return gXboxLiveAPI.GetGameShowRoomTrending(XboxLiveApi.GAME_TRENDING_TYPE.POPULAR, selectedHostNameType);
                case SERVER_URL_TYPE.GAME_INFO_RELEASE:
                    return gXboxLiveAPI.GetGameShowRoomTrending(XboxLiveApi.GAME_TRENDING_TYPE.NEW_RELEASE, selectedHostNameType);
                case SERVER_URL_TYPE.GAME_INFO_GAMEPASS:
                    return gXboxLiveAPI.GetGameShowRoomTrending(XboxLiveApi.GAME_TRENDING_TYPE.XBOX_GAME_PASS, selectedHostNameType);
                case SERVER_URL_TYPE.SINGLE_GAMECLIP:
                    // Clip lookup uses the service config id and clip id stored in Settings, not
                    // any value passed in.
                    return gXboxLiveAPI.GetGameGameclipLink(Settings.GameSCID, Settings.GameClipID, selectedHostNameType);
                case SERVER_URL_TYPE.GAME_DISCOUNT_GAME:
                    // Discount lookups send zh-HK in place of zh-CN; every other language is
                    // passed unchanged. The GAME and DLC cases build the same URL here.
                    return gXboxLiveAPI.GetGameOnSale((GetLanguage() == "zh-CN")? "zh-HK": GetLanguage(), selectedHostNameType);
                case SERVER_URL_TYPE.GAME_DISCOUNT_DLC:
                    return gXboxLiveAPI.GetGameOnSale((GetLanguage() == "zh-CN") ? "zh-HK" : GetLanguage(), selectedHostNameType);
                case SERVER_URL_TYPE.GAMECLIP:
                    return gXboxLiveAPI.GetGamertagGameclips(GetGamerXUID(), selectedHostNameType) + "&region=" + GetLanguage() + "&token=" + _ContinueToken;
                // Friend media and profile or friend-list URLs are keyed by the gamer tag, whereas
                // the user's own screenshots and clips are keyed by XUID.
                case SERVER_URL_TYPE.FRIEND_SCREENSHOT:
                    return gXboxLiveAPI.GetFriendScreenshots(GetGamerTag(), selectedHostNameType) + "&region=" + GetLanguage() + "&token=" + _ContinueToken;
                case SERVER_URL_TYPE.FRIEND_GAMECLIP:
                    return gXboxLiveAPI.GetFriendGameclips(GetGamerTag(), selectedHostNameType) + "&region=" + GetLanguage() + "&token=" + _ContinueToken;
                case SERVER_URL_TYPE.PROFILE:
                    return gXboxLiveAPI.GetGamertagProfile(GetGamerTag(), selectedHostNameType);
                case SERVER_URL_TYPE.FRIENDLIST:
                    return gXboxLiveAPI.GetFriends(GetGamerTag(), MultipleLanguage.GetCurrentCulture(), selectedHostNameType);
            }
            // Any page type without a case above falls back to the user's own screenshot URL.
            return gXboxLiveAPI.GetGamertagScreenshots(GetGamerXUID(), selectedHostNameType) + "&region=" + GetLanguage() + "&token=" + _ContinueToken;
        }
        /// <summary>
        /// Returns true for every code other than 200 and 201, so e.g. 204 or 304 count as invalid.
        /// </summary>
        private Boolean IsInvalidStatusCode(int _StatusCode)
        {
            if (RESPONSE_OK == _StatusCode)
            {
                return false;
            }
            if (RESPONSE_CREATED == _StatusCode)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sends a GET through HTTPRequest and translates its request state into NETWORK_STATUS
        /// through the ref parameter. The response is returned only for COMPLETE with 200 or 201;
        /// every other case returns null. A request state not listed in the switch leaves
        /// _ConnectStatus as the caller set it.
        /// </summary>
        protected HttpWebResponse CreateGetHttpResponse(string inURL, ref NETWORK_STATUS _ConnectStatus)
        {
            HttpWebResponse responseResult = null;
            var response = gHTTPRequest.HandleResponse(inURL);
            switch (response.RequestState)
            {
                case HTTPRequest.REQUEST_STATE.EXCEPTION:
                case HTTPRequest.REQUEST_STATE.CREATE_REQUEST_FAIL:
                case HTTPRequest.REQUEST_STATE.BEGIN_GET_RQUEST_FAIL:
                    _ConnectStatus = NETWORK_STATUS.NO_SERVER;
                    break;
                case HTTPRequest.REQUEST_STATE.EMPTY_RESULT:
                case HTTPRequest.REQUEST_STATE.REQUEST_TIMEOUT:
                    // Network Status
                    _ConnectStatus = NETWORK_STATUS.NO_NETWORK;
                    break;
                case HTTPRequest.REQUEST_STATE.COMPLETE:
                    if (IsInvalidStatusCode((int)response.RequestResult.StatusCode) == true)
                    {
                        // Server Status
                        if (response.RequestResult.StatusDescription == "Not Found")
                        {
                            _ConnectStatus = NETWORK_STATUS.NO_FOUND;
                        }
                        else
                        {
                            _ConnectStatus = NETWORK_STATUS.NO_AUTH;
                        }
                        
                    }
                    else
                    {
                        _ConnectStatus = NETWORK_STATUS.NO_ERROR;
                        responseResult = response.RequestResult;
                    }
                    break;
            }
            return responseResult;
        }
        public WebExceptionStatus GetNetworkException()
        {
            return _WebExceptionStatus;
        }
        /// <summary>
        /// Checked in order; any type not matched, including PROFILE and MEDIA, returns the profile
        /// status.
        /// </summary>
        public NETWORK_STATUS GetNetworkStatus(FUNCTION_TYPE _Type)
        {
            if (_Type == FUNCTION_TYPE.GAMECLIP)
            {
                return _Gameclip_Network_Status;
            }
            else if (_Type == FUNCTION_TYPE.SCREENSHOT)
            {
                return _Screenshot_Network_Status;
            }
            else if (_Type == FUNCTION_TYPE.FRIEND)
            {
                return _Friend_Network_Status;
            }
            else if (_Type == FUNCTION_TYPE.CLUB)
            {
                return _Club_Network_Status;
            }
            else if (_Type == FUNCTION_TYPE.GAMEINFO)
            {
                return _GameInfo_Network_Status;
            }
            else if (_Type == FUNCTION_TYPE.GAMEDISCOUNT)
            {
                return _GameDiscount_Network_Status;
            }
            return _Profile_Network_Status;
        }
        /// <summary>
        /// Does nothing unless Result is true; then it stores tag and XUID in Settings through the
        /// virtual setters and makes them both the default and the selected gamer.
        /// </summary>
        public void UpdateDefaultGameTag(ProfileStub _ProfileStub)
        {
            if (_ProfileStub.Result == true)
            {
                SetGamerTag(_ProfileStub.GameTag);
                SetGamerXUID(_ProfileStub.XUID);
                m_SelectedGameTag = m_DefaultGameTag = _ProfileStub.GameTag;
                m_SelectedGameTagXUID = m_DefaultGameTagXUID = _ProfileStub.XUID;
            }
        }
        public bool IsAuthorized()
        {
            return IsXTokenExisted();
        }
        /// <summary>
        /// Besides the check, when both tag and XUID are non-empty it copies them from Settings
        /// into the static default and selected fields.
        /// </summary>
        public bool IsGamerTagValid()
        {
            if (IsGamerTagEmpty() == true)
            {
                return false;
            }
            m_SelectedGameTag = m_DefaultGameTag = GetGamerTag();
            m_SelectedGameTagXUID = m_DefaultGameTagXUID = GetGamerXUID();
            return true;
        }
        /// <summary>
        /// The connected message is the starting value, so any status without a case here, such as
        /// NO_PERMISSION, is also shown as connected. NO_NETWORK prefixes the numeric
        /// WebExceptionStatus in parentheses.
        /// </summary>
        public string GetNetworkErrorMessage(NETWORK_STATUS _ConnectStatus)
        {
            string tempErrorMessage = MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_CONNECTED);
            switch (_ConnectStatus)
            {
                case NETWORK_STATUS.NO_ERROR:
                    tempErrorMessage = MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_CONNECTED);
                    break;
                case NETWORK_STATUS.NO_SERVER:
                case NETWORK_STATUS.NO_AUTH:
                    tempErrorMessage = MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_UNEXCEPTION);
                    break;
                case NETWORK_STATUS.NO_FOUND:
                    tempErrorMessage = MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_FAILED);
                    break;
                case NETWORK_STATUS.NO_NETWORK:
                    tempErrorMessage = "(" + ((int)GetNetworkException()).ToString() + ")" + MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_NONETWORK); 
                    break;
            }

            return tempErrorMessage;
        }
        /// <summary>
        /// Every *Async starter follows this pattern: under TaskMutex get or renew the token
        /// source, start the worker with that token and store the task. If the source is already
        /// cancelled when StartNew runs, the task ends cancelled without running the worker. A task
        /// started earlier is not stopped by a new call.
        /// </summary>
        public Task<ProfileStub> GetProfileAsync()
        {
            lock (TaskMutex)
            {
                ResetCancelToken(ref _ProfileTaskCancelToken, _GetProfileTask);
                _GetProfileTask = Task.Factory.StartNew<ProfileStub>(() =>
                {
                    return GetProfileStub();
                }, _ProfileTaskCancelToken.Token);

            }
            // Read outside the lock, so another call made in between may already have replaced the
            // field; the local start inside the lock is what this caller expects.
            return _GetProfileTask;
        }
        public Task<GameDetailStub> GetGameDetailAsync()
        {
            lock (TaskMutex)
            {
                ResetCancelToken(ref _GameDetailTaskCancelToken, _GetGameDetailTask);
                _GetGameDetailTask = Task.Factory.StartNew<GameDetailStub>(() =>
                {
                    return GetGameDetailStub();
                }, _GameDetailTaskCancelToken.Token);

            }
            return _GetGameDetailTask;
        }
        public Task<string> GetSingleGameClipAsync()
        {
            lock (TaskMutex)
            {
                ResetCancelToken(ref _SingleGameClipTaskCancelToken, _GetGameDetailTask);
                _GetSingleGameClipTask = Task.Factory.StartNew<string>(() =>
                {
                    return GetSingleGameClipStub();
                }, _SingleGameClipTaskCancelToken.Token);

            }
            return _GetSingleGameClipTask;
        }

        /// <summary>
        /// Creates a source only when there is none or the current one has been cancelled;
        /// otherwise the same source is kept, so tasks started one after another share it and one
        /// Cancel reaches all of them.
        /// </summary>
        private void ResetCancelToken(ref CancellationTokenSource _CancelToken, Task _Task)
        {
            if (_CancelToken != null)
            {
                if (_CancelToken.Token.IsCancellationRequested == true)
                {
                    _CancelToken = new CancellationTokenSource();
                }
            }
            else
            {
                _CancelToken = new CancellationTokenSource();
            }
        }

        /// <summary>
        /// The filter is passed to GetGameInfo, which maps it to the popular, new-release or
        /// game-pass listing.
        /// </summary>
        public Task<List<GameInfoStub>> GetGameInfoListAsync(FilterType _Type)
        {
            lock (TaskMutex)
            {
                ResetCancelToken(ref _GameInfoTaskCancelToken, _GetGameInfoListTask);
                _GetGameInfoListTask = Task.Factory.StartNew<List<GameInfoStub>>(() =>
                {
                    return GetGameInfoList(_Type);
                }, _GameInfoTaskCancelToken.Token);
            }
            return _GetGameInfoListTask;
        }

        /// <summary>
        /// Only GAMEDISCOUNT_DLC selects the DLC page in GetGameDiscount; every other filter value
        /// asks for games.
        /// </summary>
        public Task<List<GameDiscountStub>> GetGameDiscountListAsync(FilterType _Type)
        {
            lock (TaskMutex)
            {
                ResetCancelToken(ref _GameDiscountTaskCancelToken, _GetGameDiscountListTask);
                _GetGameDiscountListTask = Task.Factory.StartNew<List<GameDiscountStub>>(() =>
                {
                    return GetGameDiscountList(_Type);
                }, _GameDiscountTaskCancelToken.Token);
            }
            return _GetGameDiscountListTask;
        }

        public Task<List<ClubStub>> GetClubListAsync()
        {
            lock (TaskMutex)
            {
                ResetCancelToken(ref _ClubTaskCancelToken, _GetClubListTask);
                _GetClubListTask = Task.Factory.StartNew<List<ClubStub>>(() =>
                {
                    return GetClubList();
                }, _ClubTaskCancelToken.Token);
            }
            return _GetClubListTask;
        }

        public Task<List<FriendStub>> GetFriendListAsync()
        {
            lock (TaskMutex)
            {
                ResetCancelToken(ref _FriendTaskCancelToken, _GetFriendListTask);
                _GetFriendListTask = Task.Factory.StartNew<List<FriendStub>>(() =>
                {
                    return GetFriendList();
                }, _FriendTaskCancelToken.Token);
            }
            return _GetFriendListTask;
        }
        /// <summary>
        /// The lambda reads _GameclipTaskCancelToken when it runs, so if another call has replaced
        /// the source by then the worker checks the newer one.
        /// </summary>
        public Task<List<MediaDataStub>> GetGameClipListAsync(SERVER_URL_TYPE _URLType, string _ContinueToken = "")
        {
            lock (TaskMutex)
            {
                ResetCancelToken(ref _GameclipTaskCancelToken, _GetGameClipListTask);
                _GetGameClipListTask = Task.Factory.StartNew<List<MediaDataStub>>(() =>
                {
                    return GetGameClipList(_GameclipTaskCancelToken.Token, _URLType, _ContinueToken);
                }, _GameclipTaskCancelToken.Token);

            }
            return _GetGameClipListTask;
        }
        /// <summary>
        /// Builds the game detail stub. If GetGameDetail returns null, a stub with only Error,
        /// ConnectStatus and Result is returned; Result is true only when the status is still
        /// NO_ERROR.
        /// </summary>
        private GameDetailStub GetGameDetailStub()
        {
            NETWORK_STATUS tempConnectStatus = NETWORK_STATUS.NO_ERROR;
            GameDetailSet tempGameDetailSet = this.GetGameDetail(ref tempConnectStatus);
            if (tempGameDetailSet == null)
            {
                return new GameDetailStub()
                {               
                    Error = this.GetNetworkErrorMessage(tempConnectStatus),
                    ConnectStatus = (int)tempConnectStatus,
                    Result = (tempConnectStatus == NETWORK_STATUS.NO_ERROR),
                };
            }


            lock (TaskMutex)
            {
                if (_GameDetailTaskCancelToken.Token.IsCancellationRequested == true)
                {
                    try
                    {
                        _GameDetailTaskCancelToken.Token.ThrowIfCancellationRequested();
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.Message;
                    }

                }
            }
            GameDetailStub _GameDetailStub = new GameDetailStub();
            _GameDetailStub.Enhance = tempGameDetailSet.enhance;
            _GameDetailStub.Publisher = tempGameDetailSet.publisher;
            _GameDetailStub.Category = tempGameDetailSet.category;
            // Images may be missing from the JSON; an empty array lets consumers enumerate without
            // a null check.
            _GameDetailStub.Image = tempGameDetailSet.images ?? new string[0];
            _GameDetailStub.Description = tempGameDetailSet.description;
            _GameDetailStub.RatingDescription = tempGameDetailSet.ratingdescription;
            _GameDetailStub.RatingImage = tempGameDetailSet.ratingimage;
            _GameDetailStub.RatingType = tempGameDetailSet.ratingtype;
            _GameDetailStub.Price = tempGameDetailSet.price;
            _GameDetailStub.ConnectStatus = (int)tempConnectStatus;
            _GameDetailStub.RatingType = tempGameDetailSet.ratingtype;
            // Status comes from GetGameDetail, which returns a non-null set only after a request
            // that left NO_ERROR, so this path normally reports the connected text.
            _GameDetailStub.Error = this.GetNetworkErrorMessage(tempConnectStatus);
            _GameDetailStub.Result = (tempConnectStatus == NETWORK_STATUS.NO_ERROR);
            return _GameDetailStub;
        }


        /// <summary>
        /// Returns the raw body of the single clip request, or an empty string when no host gave a
        /// readable response; the status is kept in a local and is not exposed to the caller.
        /// </summary>
        private string GetSingleGameClipStub()
        {
            NETWORK_STATUS tempConnectStatus = NETWORK_STATUS.NO_ERROR;
            string tempGameClipUri = this.GetSingleGameClip(ref tempConnectStatus);

            lock (TaskMutex)
            {
                if (_SingleGameClipTaskCancelToken.Token.IsCancellationRequested == true)
                {
                    try
                    {
                        _SingleGameClipTaskCancelToken.Token.ThrowIfCancellationRequested();
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.Message;
                    }

                }
            }

            return tempGameClipUri;
        }
        /// <summary>
        /// Builds the profile stub. When the gamer tag is empty, GetProfile returns null without
        /// any request and the status stays NO_ERROR, so the stub returned has no profile data but
        /// Result is true.
        /// </summary>
        private ProfileStub GetProfileStub()
        {
            NETWORK_STATUS tempConnectStatus = NETWORK_STATUS.NO_ERROR;
            XuidProfileSet tempProfileSet = this.GetProfile(ref tempConnectStatus);

            if (tempProfileSet == null)
            {
                return new ProfileStub()
                {
                    Error = this.GetNetworkErrorMessage(tempConnectStatus),
                    ConnectStatus = (int)tempConnectStatus,
                    Result = (tempConnectStatus == NETWORK_STATUS.NO_ERROR),
                };
            }


            lock (TaskMutex)
            {
                if (_ProfileTaskCancelToken.Token.IsCancellationRequested == true)
                {
                    try
                    {
                        _ProfileTaskCancelToken.Token.ThrowIfCancellationRequested();
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.Message;
                    }
                    
                }
            }
            // When GetProfile found a profile whose Gamertag is empty it set NO_FOUND, so this
            // stub carries the data but has Result false and the failed message.
            ProfileStub _ProfileStub = new ProfileStub()
            {
                GameTag = tempProfileSet.Gamertag,
                GameScore = tempProfileSet.Gamerscore,
                GameDisplayName = (tempProfileSet.GameDisplayName == null)? "" : tempProfileSet.GameDisplayName,
                XboxOneRep = tempProfileSet.XboxOneRep,
                GameDisplayPicRaw = tempProfileSet.GameDisplayPicRaw, 
                AccountTier = tempProfileSet.AccountTier,
                State = tempProfileSet.state,
                ConnectStatus = (int)tempConnectStatus,
                Error = this.GetNetworkErrorMessage(tempConnectStatus),
                Result = (tempConnectStatus == NETWORK_STATUS.NO_ERROR),
                XUID = tempProfileSet.id,

            };

            return _ProfileStub;
        }
        /// <summary>
        /// The status field is reset and passed by ref, so GetGameInfo writes straight into the
        /// field GetNetworkStatus reports. Null means failure with the reason in that field; an
        /// empty server list gives an empty stub list.
        /// </summary>
        private List<GameInfoStub> GetGameInfoList(FilterType _Type)
        {
            _GameInfo_Network_Status = NETWORK_STATUS.NO_ERROR;
            List<GameInfoSet> tempGameInfoSetList = this.GetGameInfo(ref _GameInfo_Network_Status, _Type);
            if (tempGameInfoSetList == null)
            {
                return null;
            }

            lock (TaskMutex)
            {
                if (_GameInfoTaskCancelToken.Token.IsCancellationRequested == true)
                {
                    try
                    {
                        _GameInfoTaskCancelToken.Token.ThrowIfCancellationRequested();
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.Message;
                    }
                }

                List<GameInfoStub> _GameInfoStubList = new List<GameInfoStub>();
                foreach (GameInfoSet _GameInfo in tempGameInfoSetList)
                {
                    _GameInfoStubList.Add(new GameInfoStub(_GameInfo));
                }
                return _GameInfoStubList;
            }
        }

        /// <summary>
        /// Same flow as GetGameInfoList: reset the discount status, fetch by ref, return null on
        /// failure, otherwise wrap each set in a GameDiscountStub.
        /// </summary>
        private List<GameDiscountStub> GetGameDiscountList(FilterType _Type)
        {
            _GameDiscount_Network_Status = NETWORK_STATUS.NO_ERROR;
            List<GameDiscountSet> tempGameDiscountSetList = this.GetGameDiscount(ref _GameDiscount_Network_Status, _Type);
            if (tempGameDiscountSetList == null)
            {
                return null;
            }

            lock (TaskMutex)
            {
                if (_GameDiscountTaskCancelToken.Token.IsCancellationRequested == true)
                {
                    try
                    {
                        _GameDiscountTaskCancelToken.Token.ThrowIfCancellationRequested();
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.Message;
                    }
                }

                List<GameDiscountStub> _GameDiscountStubList = new List<GameDiscountStub>();
                foreach (GameDiscountSet _GameDiscount in tempGameDiscountSetList)
                {
                    _GameDiscountStubList.Add(new GameDiscountStub(_GameDiscount));
                }
                return _GameDiscountStubList;
            }
        }

        /// <summary>
        /// Same flow as GetGameInfoList, writing into the club status and wrapping each set in a
        /// ClubStub.
        /// </summary>
        private List<ClubStub> GetClubList()
        {
            _Club_Network_Status = NETWORK_STATUS.NO_ERROR;
            List<ClubSet> tempClubSetList = this.GetClub(ref _Club_Network_Status);
            if (tempClubSetList == null)
            {
                return null;
            }

            lock (TaskMutex)
            {
                if (_ClubTaskCancelToken.Token.IsCancellationRequested == true)
                {
                    try
                    {
                        _ClubTaskCancelToken.Token.ThrowIfCancellationRequested();
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.Message;
                    }
                }

                List<ClubStub> _ClubStubList = new List<ClubStub>();
                foreach (ClubSet _Club in tempClubSetList)
                {
                    _ClubStubList.Add(new ClubStub(_Club));
                }
                return _ClubStubList;
            }
        }

        /// <summary>
        /// Sends the friend-list request directly rather than through a separate fetch method. A
        /// request that succeeded but whose body deserializes to null is reported as NO_SERVER, and
        /// null is returned in every failure case.
        /// </summary>
        private List<FriendStub> GetFriendList()
        {
            List<FriendStub> _FriendResult = null;

            _Friend_Network_Status = NETWORK_STATUS.NO_ERROR;
            string resultContent = SendXBOXLiveRequest(ref _Friend_Network_Status, SERVER_URL_TYPE.FRIENDLIST);

            if (_Friend_Network_Status == NETWORK_STATUS.NO_ERROR)
            {
                List<FriendSet> friendRaw = ExtractResponseListContent<FriendSet>(resultContent);
                if (friendRaw == null)
                {
                    _Friend_Network_Status = NETWORK_STATUS.NO_SERVER;
                    return _FriendResult;
                }

                lock (TaskMutex)
                {
                    if (_FriendTaskCancelToken.Token.IsCancellationRequested == true)
                    {
                        try
                        {
                            _FriendTaskCancelToken.Token.ThrowIfCancellationRequested();
                        }
                        catch (Exception ex)
                        {
                            string msg = ex.Message;
                        }

                    }
                    _FriendResult = new List<FriendStub>();

                    foreach (FriendSet _Friend in friendRaw)
                    {
                        // An empty primary info text is shown as "Online"; a null value is left
                        // unchanged and passed to FriendStub.
                        if (_Friend.primaryinfo == "")
                        {
                            _Friend.primaryinfo = "Online";
                        }

                        _FriendResult.Add(new FriendStub(_Friend));
                    }
                    return _FriendResult;
                }
            }
            return _FriendResult;

        }
        /// <summary>
        /// Resets the game clip status, fetches the page for the given URL type and continuation
        /// token, and wraps each set in a MediaDataStub. Null is returned whenever no list could be
        /// parsed.
        /// </summary>
        private List<MediaDataStub> GetGameClipList(CancellationToken _CT, SERVER_URL_TYPE _URLType, string _ContinueToken = "")
        {
            List<MediaDataStub> _MediaDataStubList = null;
            _Gameclip_Network_Status = NETWORK_STATUS.NO_ERROR;

            List<GameclipSet> gameclipSetList = null;
            string resultContent = SendXBOXLiveRequest(ref _Gameclip_Network_Status, _URLType, _ContinueToken);
            if (_Gameclip_Network_Status == NETWORK_STATUS.NO_ERROR)
            {
                gameclipSetList = ExtractResponseListContent<GameclipSet>(resultContent);
            }


            if (gameclipSetList != null)
            {
                lock (TaskMutex)
                {
                    // With no token source the result is null and the status is left unchanged, so
                    // it still reads NO_ERROR.
                    if (_GameclipTaskCancelToken == null)
                    {
                        return _MediaDataStubList;
                    }
                    if (_GameclipTaskCancelToken.Token.IsCancellationRequested == true)
                    {
                        try
                        {
                            _GameclipTaskCancelToken.Token.ThrowIfCancellationRequested();
                        }
                        catch (Exception ex)
                        {
                            string msg = ex.Message;
                        }

                    }
                    _MediaDataStubList = new List<MediaDataStub>();
                    foreach (GameclipSet gameclipset in gameclipSetList)
                    {
                        _MediaDataStubList.Add(new MediaDataStub(gameclipset));
                    }
                    return _MediaDataStubList;
                }
            }

            // Reached only when no list was built; a request that succeeded but parsed to null is
            // reported as NO_SERVER, so callers never see NO_ERROR together with a null list from
            // this point.
            if (_Gameclip_Network_Status == NETWORK_STATUS.NO_ERROR)
            {
                _Gameclip_Network_Status = NETWORK_STATUS.NO_SERVER;
            }

            return _MediaDataStubList;

        }


        /// <summary>
        /// Signals the token sources of the screenshot, game clip and profile tasks only; the
        /// friend, club, game info, discount, detail and single-clip tasks are not affected. A
        /// cancelled source is replaced on the next start of that feature.
        /// </summary>
        public void Cancel(bool _ForceCancel=false)
        {
            if ((_GetScreenshotListTask != null) && (_GetScreenshotListTask.IsCompleted == false) && (_GetScreenshotListTask.IsCanceled == false))
            {
                if (_ScreenShotTaskCancelToken != null)
                {
                    _ScreenShotTaskCancelToken.Cancel();
                }
            }

            if (_GetGameClipListTask != null)
            {
                // With _ForceCancel the clip source is cancelled even if the last clip task has
                // finished, which makes the next GetGameClipListAsync create a fresh source.
                if (_ForceCancel | ((_GetGameClipListTask.IsCompleted == false) && (_GetGameClipListTask.IsCanceled == false)))
                {
                    if (_GameclipTaskCancelToken != null)
                    {
                        _GameclipTaskCancelToken.Cancel();
                    }
                }
            }
            if ((_GetProfileTask != null) && (_GetProfileTask.IsCompleted == false) && (_GetProfileTask.IsCanceled == false))
            {
                if (_ProfileTaskCancelToken != null)
                {
                    _ProfileTaskCancelToken.Cancel();
                }
            }
        }

        /// <summary>
        /// Starts the screenshot worker with the URL type and continuation token; the lambda reads
        /// _ScreenShotTaskCancelToken when it runs.
        /// </summary>
        public Task<List<MediaDataStub>> GetScreenshotUriListAsync(SERVER_URL_TYPE _URLType, string _ContinueToken = "")
        {
            lock (TaskMutex)
            {
                ResetCancelToken(ref _ScreenShotTaskCancelToken, _GetScreenshotListTask);
                _GetScreenshotListTask = Task.Factory.StartNew<List<MediaDataStub>>(() =>
                {
                    return GetScreenshotUriList(_ScreenShotTaskCancelToken.Token, _URLType, _ContinueToken);
                }, _ScreenShotTaskCancelToken.Token);

            }
            return _GetScreenshotListTask;
        }
        /// <summary>
        /// True only when a token is stored and the request is for the user's own screenshots or
        /// game clips; friend and game media always take the regular request path.
        /// </summary>
        private Boolean IsAuthorizationMode(SERVER_URL_TYPE inURLType)
        {
            if (Settings.XSTSToken != "")
            {
                if ((inURLType == SERVER_URL_TYPE.SCREENSHOT) || (inURLType == SERVER_URL_TYPE.GAMECLIP))
                {
                    return true;
                }
                return false;
            }

            return false;
        }
        /// <summary>
        /// Fetches the list over the regular path, writing into the screenshot status; on success
        /// it sets Settings.IsTokenWorkaround to "tokenMode", so later calls to
        /// GetScreenshotUriList leave the direct authorized branch.
        /// </summary>
        private List<ScreenshotSet> HandleTokenWorkaround(SERVER_URL_TYPE _URLType, string _ContinueToken)
        {
            List<ScreenshotSet> screenshotSetList = null;
            string resultContent = SendXBOXLiveRequest(ref _Screenshot_Network_Status, _URLType, _ContinueToken);
            if (_Screenshot_Network_Status == NETWORK_STATUS.NO_ERROR)
            {
                screenshotSetList = ExtractResponseListContent<ScreenshotSet>(resultContent);
            }

            if (screenshotSetList != null)
            {
                Settings.IsTokenWorkaround = "tokenMode";
            }
                
            return screenshotSetList;
        }
        /// <summary>
        /// Three paths: authorized types in "authorizedMode" call the service directly with the
        /// token; authorized types otherwise use the regular request and may switch the mode; all
        /// other types use the regular request only. Every path ends in the same conversion to
        /// MediaDataStub.
        /// </summary>
        private List<MediaDataStub> GetScreenshotUriList(CancellationToken _CT, SERVER_URL_TYPE _URLType, string _ContinueToken = "")
        {
            List<MediaDataStub> _MediaDataStubList = null;
            _Screenshot_Network_Status = NETWORK_STATUS.NO_ERROR;

            List<ScreenshotSet> screenshotSetList = null;

           
            if (IsAuthorizationMode(_URLType))
            {
                if (Settings.IsTokenWorkaround == "authorizedMode")
                {
                    // Blocks the worker until the direct call finishes; Wait with the token throws
                    // OperationCanceledException if the token is cancelled first, and that ends
                    // the task.
                    Task<ScreenshotPackage> myResultTask = GetUserScreenshots(_ContinueToken);
                    myResultTask.Wait(_CT);
                    // The direct call's own status is not copied into _Screenshot_Network_Status,
                    // so a rejected or failed direct call leaves the list null and the status is
                    // set to NO_SERVER further down.
                    if (myResultTask.Result != null && myResultTask.Result.Network_Status == NETWORK_STATUS.NO_ERROR)
                    {
                        screenshotSetList = myResultTask.Result.ScreenshotList;
                        // GetUserScreenshots stores the continuation token in the first item's
                        // state; when it is empty, the page is fetched again over the regular path
                        // with an empty token, and success there sets "tokenMode". An empty list
                        // skips this check.
                        if ((screenshotSetList.Count > 0) && (screenshotSetList[0].state == ""))
                        {
                            screenshotSetList = HandleTokenWorkaround(_URLType, screenshotSetList[0].state);
                        }
                    }
                }
                else
                {
                    string resultContent = SendXBOXLiveRequest(ref _Screenshot_Network_Status, _URLType, _ContinueToken);
                    if (_Screenshot_Network_Status == NETWORK_STATUS.NO_ERROR)
                    {
                        screenshotSetList = ExtractResponseListContent<ScreenshotSet>(resultContent);
                        // If the first item of a regular reply has an empty state, later calls
                        // switch to "authorizedMode"; the list already fetched is still returned
                        // this time.
                        if ((screenshotSetList != null) && (screenshotSetList.Count > 0) && (screenshotSetList[0].state == ""))
                        {
                            Settings.IsTokenWorkaround = "authorizedMode";
                        }
                    }
                }
               
            }
            else
            {
                string resultContent = SendXBOXLiveRequest(ref _Screenshot_Network_Status, _URLType, _ContinueToken);
                if (_Screenshot_Network_Status == NETWORK_STATUS.NO_ERROR)
                {
                    screenshotSetList = ExtractResponseListContent<ScreenshotSet>(resultContent);
                }
            }
                

            // Same conversion as for game clips: a null token source returns null, otherwise each
            // set becomes a MediaDataStub.
            if (screenshotSetList != null)
            {
                lock (TaskMutex)
                {
                    if (_ScreenShotTaskCancelToken == null)
                    {
                        return _MediaDataStubList;
                    }
                    if (_ScreenShotTaskCancelToken.Token.IsCancellationRequested == true)
                    {
                        try
                        {
                            _ScreenShotTaskCancelToken.Token.ThrowIfCancellationRequested();
                        }
                        catch (Exception ex)
                        {
                            string msg = ex.Message;
                        }

                    }
                    _MediaDataStubList = new List<MediaDataStub>();
                    foreach (ScreenshotSet screenshotset in screenshotSetList)
                    {
                        _MediaDataStubList.Add(new MediaDataStub(screenshotset));
                    }
                    return _MediaDataStubList;
                }
            }  

            // A list that could not be built while the status still reads NO_ERROR is reported as
            // NO_SERVER.
            if (_Screenshot_Network_Status == NETWORK_STATUS.NO_ERROR)
            {
                _Screenshot_Network_Status = NETWORK_STATUS.NO_SERVER;
            }

            return _MediaDataStubList;

        }

        /// <summary>
        /// True only when CreateGetHttpResponse returns a response whose code is 200; a 201 passes
        /// CreateGetHttpResponse but yields false here.
        /// </summary>
        public Boolean IsURLWorking(string _Url)
        {
            NETWORK_STATUS tempConnectStatus = NETWORK_STATUS.NO_ERROR;
            HttpWebResponse myResponse = this.CreateGetHttpResponse(_Url, ref tempConnectStatus);
            if (myResponse != null)
            {
                if ((int)myResponse.StatusCode == RESPONSECODE_SUCCESS)
                {
                    return true;
                }

                return false;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Tries the host forms in enum order, e.g. domain name then IP address, and stops at the
        /// first one that gives a response. The status is overwritten on each attempt, so it
        /// reflects the last one tried. A body equal to PERMISSION_DENIED sets NO_PERMISSION; with
        /// no response at all the empty string is returned.
        /// </summary>
        protected virtual string SendXBOXLiveRequest(ref NETWORK_STATUS inNetworkStatus, SERVER_URL_TYPE _URLType,string _ContinueToken="")
        {
            string resultContent = string.Empty;

            for (int setNo = 0; setNo < Enum.GetNames(typeof(XboxLiveApi.HOSTNAME_TYPE)).Length; setNo++)
            {
                HttpWebResponse myResponse = CreateGetHttpResponse(GetUriByPageType(_URLType, setNo, _ContinueToken), ref inNetworkStatus);
                if (myResponse != null)
                {
                    resultContent = this.ExtractContent(myResponse);
                    // An empty body from a timed-out read is not PERMISSION_DENIED, so it also
                    // stops the loop and is returned with NO_ERROR.
                    if (resultContent != GameTubeConfiguration.PERMISSION_DENIED)
                    {
                        break;
                    }
                    else
                    {
                        inNetworkStatus = NETWORK_STATUS.NO_PERMISSION;
                        break;
                    }
                }
            }
            return resultContent;
        }

        /// <summary>
        /// The trailing slash makes a relative request path append to the base address instead of
        /// replacing its last segment, following the standard Uri combining rule; the base passes
        /// through UseServerSetting first.
        /// </summary>
        private HttpClient ClientFactory(string baseUrl)
        {
            return new HttpClient
            {
                BaseAddress = new Uri(XboxLiveApi.UseServerSetting(baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/")),
            };
        }

        private async Task<ScreenshotPackage> GetUserScreenshots(string inContinueToken="")
        {
            var client = this.ClientFactory("https://screenshotsmetadata.xboxlive.com/");
            // Asks for at most 100 items per page, continuing from the given token; the XUID is
            // read from Settings directly rather than through GetGamerXUID.
            var request = new HttpRequestMessage(HttpMethod.Get, "users/xuid(" + Helpers.Settings.GamerXUID + ")/screenshots?maxItems=100&continuationToken=" + inContinueToken);
            request.Headers.Add("Accept-Language", "en-us");
            // The header value is the stored token from "XBL3.0" onward, so the stored string must
            // contain that marker; otherwise IndexOf gives -1, Substring throws before the try
            // block, and the returned task faults.
            request.Headers.Add("Authorization", GameTubePortable.Helpers.Settings.XSTSToken.Substring(GameTubePortable.Helpers.Settings.XSTSToken.IndexOf("XBL3.0")));
            request.Headers.Add("Accept", "application/json");
            request.Headers.Add("Pragma", "no-cache");
            request.Headers.Add("Cache-Control", "no-cache, private");

            try
            {
                

                var response = await client.SendAsync(request);


                DVRHUBScreenshotSetList screenshotSetList = null;
                var _ScreenshotPackage = new ScreenshotPackage();
                // Only a 200 reply is parsed; the next-page token is stored in the first
                // screenshot's state, with null turned into "", so GetScreenshotUriList can read
                // it without a separate field.
                if ((int)response.StatusCode == RESPONSECODE_SUCCESS)
                {
                    screenshotSetList = ExtractResponseContent<DVRHUBScreenshotSetList>(await response.Content.ReadAsStringAsync());
                    if (screenshotSetList.screenshots.Count > 0)
                    {
                        screenshotSetList.screenshots[0].state = screenshotSetList.pagingInfo.continuationToken != null ? screenshotSetList.pagingInfo.continuationToken : "";
                    }
                    _ScreenshotPackage.ScreenshotList = screenshotSetList.screenshots;
                    _ScreenshotPackage.Network_Status = NETWORK_STATUS.NO_ERROR;
                }
                else
                {
                    // Any other code is converted to NETWORK_STATUS and the list stays null.
                    _ScreenshotPackage.Network_Status = ConvertNetworkStatus(response.StatusCode);
                }

                return _ScreenshotPackage;
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            return null;

        }

        /// <summary>
        /// 401 maps to NO_PERMISSION, 402 and 403 map to NO_AUTH, and every other code, including
        /// 500, 502 and 504, maps to NO_SERVER.
        /// </summary>
        private NETWORK_STATUS ConvertNetworkStatus(System.Net.HttpStatusCode inCode)
        {
            NETWORK_STATUS tempConnectStatus = NETWORK_STATUS.NO_SERVER;
            switch(inCode)
            {
                case HttpStatusCode.Unauthorized:
                    tempConnectStatus = NETWORK_STATUS.NO_PERMISSION;
                    break;
                case HttpStatusCode.Forbidden:
                case HttpStatusCode.PaymentRequired:
                    tempConnectStatus = NETWORK_STATUS.NO_AUTH;
                    break;
                case HttpStatusCode.InternalServerError:
                case HttpStatusCode.BadGateway:
                case HttpStatusCode.GatewayTimeout:
                    tempConnectStatus = NETWORK_STATUS.NO_SERVER;
                    break;
                default:
                    tempConnectStatus = NETWORK_STATUS.NO_SERVER;
                    break;
            }
            return tempConnectStatus;
        }

        /// <summary>
        /// Mirrors GetUserScreenshots for game clips: same headers and page size, the next-page
        /// token stored in the first clip's state, null on any exception.
        /// </summary>
        private async Task<GameClipPackage> GetUserGameclips(string inContinueToken = "")
        {

            var client = this.ClientFactory("https://gameclipsmetadata.xboxlive.com/");
            var request = new HttpRequestMessage(HttpMethod.Get, "users/xuid(" + Helpers.Settings.GamerXUID + ")/clips?maxItems=100&continuationToken=" + inContinueToken);
            request.Headers.Add("Accept-Language", "en-us");
            request.Headers.Add("Authorization", GameTubePortable.Helpers.Settings.XSTSToken.Substring(GameTubePortable.Helpers.Settings.XSTSToken.IndexOf("XBL3.0")));
            request.Headers.Add("Accept", "application/json");
            request.Headers.Add("Pragma", "no-cache");
            request.Headers.Add("Cache-Control", "no-cache, private");

            try
            {
                var response = await client.SendAsync(request);

                DVRHUBGameclipSetList gameclipSetList = null;
                var _GameClipPackage = new GameClipPackage(); 
                if ((int)response.StatusCode == RESPONSECODE_SUCCESS)
                {
                    gameclipSetList = ExtractResponseContent<DVRHUBGameclipSetList>(await response.Content.ReadAsStringAsync());
                    if (gameclipSetList.gameClips.Count > 0)
                    {
                        gameclipSetList.gameClips[0].state = gameclipSetList.pagingInfo.continuationToken != null ? gameclipSetList.pagingInfo.continuationToken : "";
                    }
                    _GameClipPackage.GameClipList = gameclipSetList.gameClips;
                    _GameClipPackage.Network_Status = NETWORK_STATUS.NO_ERROR;
                }
                else
                {
                    _GameClipPackage.Network_Status = ConvertNetworkStatus(response.StatusCode);
                }
                return _GameClipPackage;
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            return null;
        }



        /// <summary>
        /// Synchronous; returns the raw body for the clip chosen by Settings.GameSCID and
        /// Settings.GameClipID, with the outcome written to the caller's status.
        /// </summary>
        public string GetSingleGameClip(ref NETWORK_STATUS _NetworkStatus)
        {
            return SendXBOXLiveRequest(ref _NetworkStatus, SERVER_URL_TYPE.SINGLE_GAMECLIP);
        }
        /// <summary>
        /// A successful request whose body deserializes to null is reported as NO_SERVER; the
        /// caller gets null in every failure case.
        /// </summary>
        private GameDetailSet GetGameDetail(ref NETWORK_STATUS _NetworkStatus)
        {
            GameDetailSet tempGameDetailSet = null;
            string resultContent = SendXBOXLiveRequest(ref _NetworkStatus, SERVER_URL_TYPE.GAME_INFO_DETAIL);
            if (_NetworkStatus == NETWORK_STATUS.NO_ERROR)
            {
                tempGameDetailSet = ExtractResponseContent<GameDetailSet>(resultContent);
                if (tempGameDetailSet == null)
                {
                    _NetworkStatus = NETWORK_STATUS.NO_SERVER;
                }
            }

            return tempGameDetailSet;
        }
        /// <summary>
        /// Makes no request when the gamer tag is empty and returns null with the status untouched.
        /// A parsed profile with an empty Gamertag is still returned, with NO_FOUND set.
        /// </summary>
        private XuidProfileSet GetProfile(ref NETWORK_STATUS _NetworkStatus)
        {
            XuidProfileSet tempProfileSet = null;
            if (GetGamerTag() == "")
            {
                return tempProfileSet;
            }

            string resultContent = SendXBOXLiveRequest(ref _NetworkStatus, SERVER_URL_TYPE.PROFILE);
            if (_NetworkStatus == NETWORK_STATUS.NO_ERROR)
            {
                tempProfileSet = ExtractResponseContent<XuidProfileSet>(resultContent);
                if (tempProfileSet == null)
                {
                    _NetworkStatus = NETWORK_STATUS.NO_SERVER;
                }
                else if (tempProfileSet.Gamertag == "")
                {
                    _NetworkStatus = NETWORK_STATUS.NO_FOUND;
                }
            }

            return tempProfileSet;
        }
        /// <summary>
        /// A filter value outside the three listed cases keeps the popular listing as default.
        /// </summary>
        private List<GameInfoSet> GetGameInfo(ref NETWORK_STATUS _NetworkStatus,FilterType _Type)
        {
            List<GameInfoSet> gameInfoSetList = null;

            SERVER_URL_TYPE _URLType = SERVER_URL_TYPE.GAME_INFO_POPULAR;
            switch (_Type)
            {
                case FilterType.GAMEINFO_POPULAR:
                    _URLType = SERVER_URL_TYPE.GAME_INFO_POPULAR;
                    break;
                case FilterType.GAMEINFO_RELEASE:
                    _URLType = SERVER_URL_TYPE.GAME_INFO_RELEASE;
                    break;
                case FilterType.GAMEINFO_GAMEPASS:
                    _URLType = SERVER_URL_TYPE.GAME_INFO_GAMEPASS;
                    break;
            }

            string resultContent = SendXBOXLiveRequest(ref _NetworkStatus, _URLType);
            if (_NetworkStatus == NETWORK_STATUS.NO_ERROR)
            {
                gameInfoSetList = ExtractResponseListContent<GameInfoSet>(resultContent);
                if (gameInfoSetList == null)
                {
                    _NetworkStatus = NETWORK_STATUS.NO_SERVER;
                }
            }
            return gameInfoSetList;
        }

        private List<GameDiscountSet> GetGameDiscount(ref NETWORK_STATUS _NetworkStatus, FilterType _Type)
        {
            List<GameDiscountSet> _GameDiscountSetList = null;
            SERVER_URL_TYPE _URLType = SERVER_URL_TYPE.GAME_DISCOUNT_GAME;

            switch (_Type)
            {
                case FilterType.GAMEDISCOUNT_DLC:
                    _URLType = SERVER_URL_TYPE.GAME_DISCOUNT_DLC;
                    break;
                default:
                    _URLType = SERVER_URL_TYPE.GAME_DISCOUNT_GAME;
                    break;
            }

            string resultContent = SendXBOXLiveRequest(ref _NetworkStatus, _URLType);
            if (_NetworkStatus == NETWORK_STATUS.NO_ERROR)
            {
                _GameDiscountSetList = ExtractResponseListContent<GameDiscountSet>(resultContent);
                if (_GameDiscountSetList == null)
                {
                    _NetworkStatus = NETWORK_STATUS.NO_SERVER;
                }
            }
            return _GameDiscountSetList;
        }

        private List<ClubSet> GetClub(ref NETWORK_STATUS _NetworkStatus)
        {
            return null;
        }
        /// <summary>
        /// Reads the body asynchronously but waits at most m_RequestTimeout; an unfinished read or
        /// any exception while opening or reading the stream gives an empty string instead of an
        /// error.
        /// </summary>
        protected string ExtractContent(HttpWebResponse _Response)
        {
            var task = default(Task<string>);

            try
            {
                using (var rd = _Response.GetResponseStream())
                using (var sr = new StreamReader(rd))
                {
                    task = (sr.ReadToEndAsync());
                    task.Wait(m_RequestTimeout);
                    if (task.IsCompleted == true)
                    {
                        return task.Result;
                    }
                    return ("");

                }
            }
            catch
            {
                return ("");
            }

        }
        private string GetResponseContent(Stream _ResponseStream)
        {
            Stream newStream = new MemoryStream();
            _ResponseStream.CopyTo(newStream);
            string content;
            using (StreamReader sr = new StreamReader(newStream, Encoding.UTF8))
            {

                content = sr.ReadToEnd();
            }
            return content;
        }

        /// <summary>
        /// Deserializes under the static Mutex; malformed JSON throws from Newtonsoft and is not
        /// caught here, so inside a worker task it faults that task.
        /// </summary>
        protected List<K> ExtractResponseListContent<K>(string _ResponseContent)
            
        {
            lock (Mutex)
             {
                return (List<K>)JsonConvert.DeserializeObject(_ResponseContent, typeof(List<K>));
            }
        }

        /// <summary>
        /// Same as the list variant but for one object; invalid JSON throws to the caller.
        /// </summary>
        protected K ExtractResponseContent<K>(string _ResponseContent)
        {
            lock (Mutex)
            {
                return (K)JsonConvert.DeserializeObject(_ResponseContent, typeof(K));
            }
        }

        /// <summary>
        /// Reads the body with DataContractJsonSerializer under the static Mutex and returns null
        /// when that deserialization throws.
        /// </summary>
        private K ExtractResponseContent<K>(HttpWebResponse _Response) where K : class, new()
        {

            var jsonSerializer = new DataContractJsonSerializer(typeof(K));
            lock (Mutex)
            {

                using (var responseStream = _Response.GetResponseStream())
                {
                    K result = new K();
                    try
                    {

                        result = jsonSerializer.ReadObject(_Response.GetResponseStream()) as K;
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.Message;
                        return null;
                    }
                    return result;
                }
            }
        }
        /// <summary>
        /// Started without a cancellation token and not stored in a field, so Cancel cannot reach
        /// this task.
        /// </summary>
        public Task<List<GameStub>> GetXboxOneGoldListAsync()
        {
            return Task.Factory.StartNew<List<GameStub>>(() =>
            {
                return GetXboxOneGoldList();
            });
        }
        /// <summary>
        /// Returns null when the source list is null; otherwise one GameStub per GameSet, in the
        /// same order.
        /// </summary>
        private List<GameStub> GetXboxOneGoldList()
        {
            List<GameSet> tempGameSetList = this.GetXboxOneGoldGamesList();
            if(tempGameSetList == null)
            {
                return null;
            }

            List<GameStub> _GameStubList = new List<GameStub>();
            foreach (GameSet _Game in tempGameSetList)
            {
                _GameStubList.Add(new GameStub(_Game));
            }
            return _GameStubList;
        }
        private List<GameSet> GetXboxOneGoldGamesList()
        { 
            return null;    
        }
    }
}
