using System.Threading.Tasks;
using GameTubePortable.Models;
using GameTubePortable.XboxLive;

namespace GameTubePortable.ViewModels
{
    /// <summary>
    /// Singleton holding the most recently fetched friend profile.
    /// </summary>
    public class FriendProfileViewModel
    {
        public event Notify_ProfileUpdated Delegate_Notify_Profile_Updated;

        private static readonly FriendProfileViewModel _Instance = new FriendProfileViewModel();

        private XboxLiveFriendManager _XboxToken = new XboxLiveFriendManager();
        private SettingViewModel _SettingViewModel = SettingViewModel.Instance;
        private UserProfileDataModel _UserProfileDataModel = new UserProfileDataModel();
        private ProfileStub _ProfileStub = new ProfileStub();

        public static FriendProfileViewModel Instance
        {
            get
            {
                return _Instance;
            }
        }

        private FriendProfileViewModel()
        {
        }

        public UserProfileDataModel GetProfile()
        {
            return _UserProfileDataModel;
        }

        public string GetGamerTag()
        {
            return _SettingViewModel.GetFriendGamerTag();
        }

        public void ClearCacheDate()
        {
            // Replaced with new empty objects, never null, so GetProfile always returns an object.
            _UserProfileDataModel = new UserProfileDataModel();
            _ProfileStub = new ProfileStub();
        }

        public void Refresh()
        {
            // Runs only after successful completion. A faulted or cancelled fetch keeps the
            // previous data and raises no notification.
            _XboxToken.GetProfileAsync().ContinueWith(_Task =>
            {
                ProfileStub _Stub = _Task.Result;
                // The profile model and saved XUID change only for a successful stub with a
                // gamertag.
                if (_Stub.Result && _Stub.GameTag != "")
                {
                    _SettingViewModel.SaveFriendXUID(_Stub.XUID);
                    _UserProfileDataModel = new UserProfileDataModel
                    {
                        GameTag = _Stub.GameTag,
                        GameScore = _Stub.GameScore,
                        GameIcon = _Stub.GameDisplayPicRaw,
                        GameDisplayName = _Stub.GameDisplayName,
                        AccountTier = _Stub.AccountTier,
                        State = _Stub.State,
                        Reputation = _Stub.XboxOneRep
                    };
                }
                // Stored and shown even on failure, so handlers also receive unsuccessful stubs.
                _ProfileStub = _Stub;
                ShowProfile();
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        public void ShowProfile()
        {
            Delegate_Notify_Profile_Updated?.Invoke(_ProfileStub);
        }

        public void Destroy()
        {
            ClearCacheDate();
        }
    }
}
