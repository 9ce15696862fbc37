/*
 * Holds application settings as a singleton. Most properties read and write values through
 * Helpers.Settings. The purchase flags are plain instance fields, and the friend, game-info and
 * discount mode flags are static fields. Initialize shows a masked loading screen and runs
 * ApplyGamertag on a background task. That task stores the new gamertag, forces a profile download
 * through ProfileViewModel and waits up to 30 seconds. On success it keeps the tag and clears
 * cached clip and screenshot lists; on failure it restores the old tag. Either way it raises
 * Delegate_Notify_Login_Updated. The network status of the last profile attempt backs
 * GetConnectStatus and GetNetworkErrorMessage.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
using Plugin.Settings;
using GameTubePortable.Helpers;
using GameTubePortable.Models;
using GameTubePortable.XboxLive;

namespace GameTubePortable.ViewModels
{
    public class SettingViewModel : NotifyPropertyClass
    {
        private bool _RemoveAdvertisement = false;
        private bool _BuyFriendMode = false;
        /// <summary>
        /// Mutex guards lazy creation in Instance, and MutexDateTime guards reads and writes of
        /// RefreshTime.
        /// </summary>
        private static readonly object Mutex = new object();
        private static readonly object MutexDateTime = new object();
        private static SettingViewModel _Instance = null;
        /// <summary>
        /// Milliseconds, so ApplyGamertag waits at most 30 seconds for the profile.
        /// </summary>
        private const int _ProfileTimeout = 30000;
      
        private LoadingAnimation _LoadingAnimation = LoadingAnimation.Instance;
        public event Notify_Setting_Updated Delegate_Notify_Login_Updated;
        public event Notify_Language_Updated Delegate_Notify_Language_Updated;

        private XboxLiveManager _XboxToken = new XboxLiveManager();
        private ProfileViewModel _ProfileViewModel = ProfileViewModel.Instance;
        private string _MessageColor = "#FFFFFF";
        private string _GamerTagStatus = "";
        private NETWORK_STATUS _NetworkStatus;

        /// <summary>
        /// Replaces the singleton without taking Mutex. Objects that saved Instance in a field
        /// earlier, such as FriendViewModel and AdvertFireWall, keep the old instance and its
        /// purchase flags.
        /// </summary>
        public static SettingViewModel ForceInitialize()
        {
            _Instance = new SettingViewModel();
            return _Instance;
        }

        /// <summary>
        /// Only creation happens under the lock, so concurrent first calls still produce a single
        /// instance.
        /// </summary>
        public static SettingViewModel Instance
        {
            get
            {
                lock (Mutex)
                {
                    if (_Instance == null)
                    {
                        _Instance = new SettingViewModel();
                    }
                }
                return _Instance;
            }
        }

        private string GamerTag { get => GameTubePortable.Helpers.Settings.GamerTag; set => GameTubePortable.Helpers.Settings.GamerTag = value; }
        public bool IsDoItLater { get => GameTubePortable.Helpers.Settings.IsDoItLater; set => GameTubePortable.Helpers.Settings.IsDoItLater = value; }
        public string MessageColor { get => _MessageColor; set => _MessageColor = value; }
        public string GamerTagStatus { get => _GamerTagStatus; set => _GamerTagStatus = value; }
        public bool RemoveAdvertisement { get => _RemoveAdvertisement; set => _RemoveAdvertisement = value; }
        public bool BuyFriendMode { get => _BuyFriendMode; set => _BuyFriendMode = value; }
        public string ProfileBG { get => GameTubePortable.Helpers.Settings.ProfileBG; set => GameTubePortable.Helpers.Settings.ProfileBG = value; }
        public string GameInfoName { get => GameTubePortable.Helpers.Settings.GameInfoName; set => GameTubePortable.Helpers.Settings.GameInfoName = value; }
        /// <summary>
        /// Removes every "/en-us" and cuts the link at the first "?" when that is past index 0.
        /// Example: "store/en-us/p/abc?x=1" becomes "store/p/abc". A "?" at index 0 is kept.
        /// </summary>
        public string GameInfoStoreLink
        {
            get
            {
                string _Link = GameTubePortable.Helpers.Settings.GameInfoStoreLink.Replace("/en-us", "");
                int _Index = _Link.IndexOf("?");
                if (_Index > 0)
                {
                    return _Link.Remove(_Index);
                }
                else
                {
                    return _Link;
                }
            }
            set => GameTubePortable.Helpers.Settings.GameInfoStoreLink = value;
        }
        public string GameInfoImage { get => GameTubePortable.Helpers.Settings.GameInfoImage; set => GameTubePortable.Helpers.Settings.GameInfoImage = value; }
        /// <summary>
        /// Stored as an int, and any stored int is cast back to the enum without a range check.
        /// </summary>
        public PAGE_TYPE DefaultFunctionPage { get => (PAGE_TYPE)GameTubePortable.Helpers.Settings.DefaultPage; set => GameTubePortable.Helpers.Settings.DefaultPage = Convert.ToInt32(value); }
        
        
        public NETWORK_STATUS GetConnectStatus()
        {
            return _NetworkStatus;
        }

        /// <summary>
        /// Empty while the last status is NO_ERROR; otherwise XboxLiveManager supplies the message
        /// for that status.
        /// </summary>
        public string GetNetworkErrorMessage()
        {
            if (_NetworkStatus == NETWORK_STATUS.NO_ERROR)
            {
                return string.Empty;
            }
            return _XboxToken.GetNetworkErrorMessage(_NetworkStatus);
        }



        public int ScreenshotNumber { get => GameTubePortable.Helpers.Settings.ScreenshotNumber; set => GameTubePortable.Helpers.Settings.ScreenshotNumber = value; }
        public int GameClipNumber { get => GameTubePortable.Helpers.Settings.GameClipNumber; set => GameTubePortable.Helpers.Settings.GameClipNumber = value; }
        /// <summary>
        /// This setter and the similar ones below skip the write when the value is unchanged.
        /// </summary>
        public string GamerXUID
        {
            get
            {
                return GameTubePortable.Helpers.Settings.GamerXUID;
            }
            set
            {
                if (GameTubePortable.Helpers.Settings.GamerXUID == value)
                    return;
                GameTubePortable.Helpers.Settings.GamerXUID = value;
            }
        }

        /// <summary>
        /// Stored as a tick count in a string. A null value converts to 0, giving
        /// DateTime.MinValue. A non-numeric value throws, and the catch returns a fixed old date.
        /// Either way the time is old, so FriendViewModel sees a stale cache.
        /// </summary>
        public DateTime RefreshTime
        {
            get
            {
                try
                {
                    lock (MutexDateTime)
                    {
                        return new DateTime(Convert.ToInt64(GameTubePortable.Helpers.Settings.RefreshTime));
                    }
                }
                catch
                {
                    return new DateTime(2018, 1, 17);
                }
            }
            set
            {
                try
                {
                    lock (MutexDateTime)
                    {
                        // Write errors are swallowed, so a failed write leaves the previous value
                        // in place.
                        GameTubePortable.Helpers.Settings.RefreshTime = value.Ticks.ToString();
                    }
                }
                catch
                {
                }
            }
        }

        public string Language { get => GameTubePortable.Helpers.Settings.Language; set => GameTubePortable.Helpers.Settings.Language = value; }

        /// <summary>
        /// Only the exact string "pass" reads as true. Any other stored value, including an unset
        /// one, reads as false.
        /// </summary>
        public bool ConnectStatus
        {
            get
            {
                if (GameTubePortable.Helpers.Settings.ConnectStatus == "pass")
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (value == true)
                {
                    GameTubePortable.Helpers.Settings.ConnectStatus = "pass";
                }
                else
                {
                    GameTubePortable.Helpers.Settings.ConnectStatus = "fail";
                }
            }
        }

        public bool IsShowDialog
        {
            get
            {
                return GameTubePortable.Helpers.Settings.IsDialogShow;
            }
            set
            {
                if (GameTubePortable.Helpers.Settings.IsDialogShow == value)
                    return;
                GameTubePortable.Helpers.Settings.IsDialogShow = value;
            }
        }

        public bool IsRated
        {
            get
            {
                return GameTubePortable.Helpers.Settings.IsRated;
            }
            set
            {
                if (GameTubePortable.Helpers.Settings.IsRated == value)
                    return;
                GameTubePortable.Helpers.Settings.IsRated = value;
            }
        }

        public bool ShowTips
        {
            get
            {
                return GameTubePortable.Helpers.Settings.ShowTips;
            }
            set
            {
                if (GameTubePortable.Helpers.Settings.ShowTips == value)
                    return;
                GameTubePortable.Helpers.Settings.ShowTips = value;
            }
        }

        public string GetGamertag()
        {
            return GamerTag;
        }

        /// <summary>
        /// This and the next two flags use static fields, so they are shared by every instance,
        /// survive ForceInitialize and are not stored in settings.
        /// </summary>
        public bool IsFriendMode
        {
            get
            {
                return _IsFriendMode;
            }
            set
            {
                if (_IsFriendMode == value)
                    return;
                _IsFriendMode = value;
            }
        }

        public bool IsGameInfoMode
        {
            get
            {
                return _IsGameInfoMode;
            }
            set
            {
                if (_IsGameInfoMode == value)
                    return;
                _IsGameInfoMode = value;
            }
        }

        public bool IsGameDiscountMode
        {
            get
            {
                return _IsGameDiscountMode;
            }
            set
            {
                if (_IsGameDiscountMode == value)
                    return;
                _IsGameDiscountMode = value;
            }
        }

        public bool IsNotification
        {
            get
            {
                return GameTubePortable.Helpers.Settings.IsNotified;
            }
            set
            {
                if (GameTubePortable.Helpers.Settings.IsNotified == value)
                    return;
                GameTubePortable.Helpers.Settings.IsNotified = value;
            }
        }

        
        

        

        public void CancelLoading()
        {
            _LoadingAnimation.ShowLoading(LOADING_TYPE.STOP_LOADING, "", MENU_ITEM.SETUP, false, PAGE_TYPE.NONE);
        }


        private SettingViewModel()
        {
            
        }

        ~SettingViewModel()
        {
            if (_Instance == this)
            {
                _Instance = null;
            }
        }


        public void SetGamerTag(string _Gamertag)
        {
            GamerTag = _Gamertag;
        }

        private static bool _IsFriendMode = false;
        private static bool _IsGameInfoMode = false;
        private static bool _IsGameDiscountMode = false;
         

        public string GetFriendGamerTag()
        {
            return GameTubePortable.Helpers.Settings.FriendGamerTag;
        }

        public void SetFriendGamerTag(string _FriendTag)
        {
            GameTubePortable.Helpers.Settings.FriendGamerTag = _FriendTag;
        }

        public string GetGameInfoTitleID()
        {
            return GameTubePortable.Helpers.Settings.GameInfoTitleID;
        }

        /// <summary>
        /// Discount and game-info getters and setters use the same stored keys, so setting either
        /// one overwrites the other.
        /// </summary>
        public string GetGameDiscountTitleID()
        {
            return GameTubePortable.Helpers.Settings.GameInfoTitleID;
        }

        public void SetGameInfoTitleID(string _TitleID)
        {
            GameTubePortable.Helpers.Settings.GameInfoTitleID = _TitleID;
        }

        public void SetGameInfoName(string _Name)
        {
            GameTubePortable.Helpers.Settings.GameInfoName = _Name;
        }

        public void SetGameInfoStoreLink(string _Link)
        {
            GameTubePortable.Helpers.Settings.GameInfoStoreLink = _Link;
        }

        public void SetGameInfoImage(string _Image)
        {
            GameTubePortable.Helpers.Settings.GameInfoImage = _Image;
        }

        public void SetGameDiscountTitleID(string _TitleID)
        {
            GameTubePortable.Helpers.Settings.GameInfoTitleID = _TitleID;
        }

        public void SetGameDiscountName(string _Name)
        {
            GameTubePortable.Helpers.Settings.GameInfoName = _Name;
        }

        public void SetGameDiscountStoreLink(string _Link)
        {
            GameTubePortable.Helpers.Settings.GameInfoStoreLink = _Link;
        }

        public void SetGameDiscountImage(string _Image)
        {
            GameTubePortable.Helpers.Settings.GameInfoImage = _Image;
        }


        public void SaveFriendXUID(string _FriendXUID)
        {
            GameTubePortable.Helpers.Settings.FriendGamerXUID = _FriendXUID;
        }

        public void SetTokenWorkaround(string inState)
        {
            GameTubePortable.Helpers.Settings.IsTokenWorkaround = inState;
        }

        public string GetTokenWorkaround()
        {
            return GameTubePortable.Helpers.Settings.IsTokenWorkaround;
        }

        public void ResetSettings()
        {
            GameTubePortable.Helpers.Settings.Reset();
        }

        public int LaunchCount
        {
            get
            {
                return GameTubePortable.Helpers.Settings.LaunchCount;
            }
            set
            {
                if (GameTubePortable.Helpers.Settings.LaunchCount == value)
                    return;
                GameTubePortable.Helpers.Settings.LaunchCount = value;
            }
        }

        /// <summary>
        /// Only the message is kept, as GamerTagStatus.
        /// </summary>
        public void UpdateLoginStatus(bool _LoginSuccess, string _ConnectMessage)
        {
            GamerTagStatus = _ConnectMessage;
        }

        /// <summary>
        /// True when a gamertag is valid but Xbox Live has not authorized the account.
        /// </summary>
        public bool ShowAuthorizePrompt()
        {
            return !IsAuthorized() && IsGamertagLogined();
        }

        /// <summary>
        /// A missing XboxLiveManager is recreated before the check.
        /// </summary>
        public bool IsAuthorized()
        {
            if (_XboxToken == null)
            {
                _XboxToken = new XboxLiveManager();
            }
            return _XboxToken.IsAuthorized();
        }

        public bool IsGamertagLogined()
        {
            if (_XboxToken == null)
            {
                DebugMessage.Instance.CriticalError("IsGamertagLogined : null");
                _XboxToken = new XboxLiveManager();
            }
            return _XboxToken.IsGamerTagValid();
        }

        /// <summary>
        /// Exceptions from language subscribers are swallowed. A handler that throws still stops
        /// the handlers after it in the invocation list.
        /// </summary>
        public void NotifySetupLanguageChanged()
        {
            try
            {
                 Delegate_Notify_Language_Updated?.Invoke();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Blocks its thread for up to 30 seconds, so Initialize runs it on a background task. The
        /// new tag is stored before the profile request and restored if the request fails.
        /// </summary>
        public void ApplyGamertag(string _Gamertag)
        {
            string _OldGamertag = GetGamertag();
            SetGamerTag(_Gamertag);
            Task<ProfileStub> _ProfileTask = _ProfileViewModel.Initialize(true);

            bool _IsValidForAPICall = false;
            string _ConnectResultMsg = MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_UNEXCEPTION);
            if (_ProfileTask != null)
            {
                // A timeout doesn't cancel the profile task. Its continuation may still refresh
                // the profile later, even after the old tag is restored.
                Task.WhenAny(_ProfileTask, Task.Delay(_ProfileTimeout)).Wait();
                // A faulted, cancelled or unfinished task gives null here, which counts as
                // failure.
                ProfileStub _Data = (_ProfileTask.Status == TaskStatus.RanToCompletion) ? _ProfileTask.Result : null;

                if (_Data != null)
                {
                    _ConnectResultMsg = _Data.Error;
                    _IsValidForAPICall = _Data.Result;
                    // The profile's integer status is cast to NETWORK_STATUS and kept for
                    // GetConnectStatus.
                    _NetworkStatus = (NETWORK_STATUS)_Data.ConnectStatus;

                    if (_IsValidForAPICall == true)
                    {
                        // The forced download has just stamped the profile cache. Clearing the
                        // stamp makes the next non-forced ProfileViewModel.Initialize download
                        // again.
                        _ProfileViewModel.ClearCacheDate();
                        _XboxToken.UpdateDefaultGameTag(_Data);
                    }
                }
            }

            if (_IsValidForAPICall == true)
            {
                UpdateLoginStatus(_IsValidForAPICall, _ConnectResultMsg);
                // Clears only the cached clip and screenshot lists; the stored counts stay as they
                // are.
                ClearListCacheForNewUser();
                CancelLoading();
            }
            else
            {
                // The message stays the default unexpected-status text unless the profile returned
                // its own error.
                SetGamerTag(_OldGamertag);
            }
            // Raised on the background thread in both outcomes. Subscribers get the success flag
            // and the message.
            Delegate_Notify_Login_Updated?.Invoke(_IsValidForAPICall, _ConnectResultMsg);
        }

        
        public void ClearListCacheForNewUser()
        {
            GameTubePortable.Helpers.Settings.GameClipList = "";
            GameTubePortable.Helpers.Settings.ScreenshotList = "";
        }

        private void ClearListNumberForNewUser()
        {
            GameTubePortable.Helpers.Settings.ScreenshotNumber = 0;
            GameTubePortable.Helpers.Settings.GameClipNumber = 0;
        }

        /// <summary>
        /// The loading mask is shown before the work starts. The method returns at once, and the
        /// result comes later through Delegate_Notify_Login_Updated.
        /// </summary>
        public void Initialize(string _Gamertag)
        {
            _LoadingAnimation.ShowLoading(LOADING_TYPE.START_LOADING_MASK, MultipleLanguage.Description(DESCRIPTION_CONTENT.LOADING_LOGIN), MENU_ITEM.SETUP, false, PAGE_TYPE.NONE);
            
            Task.Factory.StartNew(() => ApplyGamertag(_Gamertag));
        }
    }
}
