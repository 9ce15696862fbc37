/*
 * Keeps the player's profile for display. ProfileViewModel is a static instance created when the
 * type loads. It downloads the profile through XboxLiveManager, copies it into a
 * UserProfileDataModel and into stored settings, and raises Delegate_Notify_Profile_Updated. A
 * download is skipped for an hour after the last successful refresh unless forced. InitializeCache
 * fills the model from stored settings without any network call. SidePanelViewModel has nothing
 * but an empty constructor.
 */
using System;
using System.Threading.Tasks;
using Plugin.Settings;
using GameTubePortable.Helpers;
using GameTubePortable.Models;
using GameTubePortable.XboxLive;

namespace GameTubePortable.ViewModels
{
    class SidePanelViewModel
    {
        public SidePanelViewModel()
        {
           
        }
    }

        public class ProfileViewModel
        {
            public event Notify_ProfileUpdated Delegate_Notify_Profile_Updated;
            public UserProfileDataModel _UserProfileDataModel;
            private XboxLiveManager _XboxToken = new XboxLiveManager();
            /// <summary>
            /// Created eagerly, and SettingViewModel keeps a reference to it.
            /// </summary>
            private static readonly ProfileViewModel _Instance = new ProfileViewModel();
            private ProfileStub _ProfileStub = null;
            /// <summary>
            /// MinValue means never refreshed, so the first non-forced Initialize downloads.
            /// </summary>
            private DateTime _CacheDate = DateTime.MinValue;

            public static ProfileViewModel Instance
            {
                get
                {
                    return _Instance;
                }
            }
            public ProfileViewModel()
            {
                _UserProfileDataModel = new UserProfileDataModel();
            }

            /// <summary>
            /// Within 3600 seconds of the last refresh and not forced, subscribers get the cached
            /// stub and no request is made. Example: a refresh 20 minutes ago gives 1200 seconds,
            /// so the cache is used. Returns null when XboxLiveManager gives no task.
            /// </summary>
            public Task<ProfileStub> Initialize(bool _ForceDownload)
            {
                if (!_ForceDownload && (DateTime.Now - _CacheDate).TotalSeconds < 3600)
                {
                    Delegate_Notify_Profile_Updated?.Invoke(_ProfileStub);
                    return Task.FromResult(_ProfileStub);
                }
                System.Threading.Tasks.Task<ProfileStub> _ProfileTask = _XboxToken.GetProfileAsync();
                if (_ProfileTask != null)
                {
                    return _ProfileTask.ContinueWith(
                    (System.Threading.Tasks.Task<ProfileStub> _Profile) =>
                    {
                        // Reading Result rethrows a download failure, which faults the returned
                        // task. Only a stub whose Result is true refreshes the model. The stub is
                        // returned either way, so callers can read its Error and ConnectStatus.
                        // When the download is cancelled, the returned task is cancelled too.
                        var _Stub = _ProfileTask.Result;
                        if (_Stub.Result == true)
                        {
                            RefreshProfile(_Stub);
                            Delegate_Notify_Profile_Updated?.Invoke(_Stub);
                        }
                        return _Stub;
                    },
                   System.Threading.Tasks.TaskContinuationOptions.NotOnCanceled);
                }
                return null;
            }

            public void InitializeCache()
            {
                // The gamertag comes from the stored setting, and the other fields come from the
                // last stored profile.
                _UserProfileDataModel.GameTag = Settings.GamerTag;
                _UserProfileDataModel.GameIcon = Settings.GamerProfileImage;
                _UserProfileDataModel.GameScore = Settings.Achievement;
                _UserProfileDataModel.AccountTier = Settings.MemberStatus;
                _UserProfileDataModel.State = Settings.OnlineStatus;
                _UserProfileDataModel.Reputation = Settings.PlayerStatus;
            }

            public void ClearCacheDate()
            {
                _CacheDate = DateTime.MinValue;
            }

            /// <summary>
            /// Fills the model and stored settings from a default stub. The cache date is cleared
            /// after RefreshProfile has stamped it; in the other order the empty profile would
            /// count as fresh for an hour.
            /// </summary>
            public void ResetProfile()
            {
                RefreshProfile(new ProfileStub());
                ClearCacheDate();
            }

            public void Destroy()
            {
                _XboxToken.Cancel(false);
            }

            public UserProfileDataModel GetProfile()
            {
                return _UserProfileDataModel;
            }

            public string GetGamerTag()
            {
                return Settings.GamerTag;
            }

            public bool IsFriendMode()
            {
                return SettingViewModel.Instance.IsFriendMode;
            }

            /// <summary>
            /// Every field except the gamertag is also written to settings. Then the stub and the
            /// current time become the cache that Initialize checks.
            /// </summary>
            private void RefreshProfile(ProfileStub _Stub)
            {
                _UserProfileDataModel.GameTag = _Stub.GameTag;
                _UserProfileDataModel.GameIcon = _Stub.GameDisplayPicRaw;
                _UserProfileDataModel.GameScore = _Stub.GameScore;
                _UserProfileDataModel.AccountTier = _Stub.AccountTier;
                _UserProfileDataModel.State = _Stub.State;
                _UserProfileDataModel.Reputation = _Stub.XboxOneRep;
                Settings.GamerProfileImage = _Stub.GameDisplayPicRaw;
                Settings.Achievement = _Stub.GameScore;
                Settings.MemberStatus = _Stub.AccountTier;
                Settings.OnlineStatus = _Stub.State;
                Settings.PlayerStatus = _Stub.XboxOneRep;
                _ProfileStub = _Stub;
                _CacheDate = DateTime.Now;
            }
        }
}
