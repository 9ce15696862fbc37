using System.Threading.Tasks;
using GameTubePortable.Models;
using GameTubePortable.XboxLive;

namespace GameTubePortable.ViewModels
{
    /// <summary>
    /// A single shared instance: it keeps the last fetched game detail and the profile built from
    /// it.
    /// </summary>
    public class GameInfoProfileViewModel
    {
        public event Notify_GameProfileUpdated Delegate_Notify_Game_Profile_Updated;

        private static readonly GameInfoProfileViewModel _Instance = new GameInfoProfileViewModel();

        private XboxLiveManager _XboxToken = new XboxLiveManager();
        private SettingViewModel _SettingViewModel = SettingViewModel.Instance;
        private UserProfileDataModel _UserProfileDataModel = new UserProfileDataModel();
        private GameDetailStub _GameDetailStub = new GameDetailStub();

        public static GameInfoProfileViewModel Instance
        {
            get
            {
                return _Instance;
            }
        }

        private GameInfoProfileViewModel()
        {
        }

        public UserProfileDataModel GetProfile()
        {
            return _UserProfileDataModel;
        }

        public void ClearCacheDate()
        {
            _UserProfileDataModel = new UserProfileDataModel();
            _GameDetailStub = new GameDetailStub();
        }

        public void Refresh()
        {
            // The continuation runs only if the task ran to completion. A faulted or cancelled
            // fetch keeps the previous profile.
            _XboxToken.GetGameDetailAsync().ContinueWith(_Task =>
            {
                GameDetailStub _Stub = _Task.Result;
                _UserProfileDataModel = new UserProfileDataModel
                {
                    GameTag = _SettingViewModel.GameInfoName,
                    GameIcon = _SettingViewModel.GameInfoImage,
                    GameScore = _Stub.Price,
                    AccountTier = _Stub.Publisher,
                    GameDisplayName = _Stub.RatingDescription,
                    Reputation = (_Stub.RatingType == "") ? _Stub.Category : _Stub.Category + " | " + _Stub.RatingType,
                    State = _Stub.Description
                };
                _GameDetailStub = _Stub;
                // Subscribers are called on the continuation's thread.
                ShowProfile();
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        public void ShowProfile()
        {
            Delegate_Notify_Game_Profile_Updated?.Invoke(_GameDetailStub);
        }

        public void Destroy()
        {
            ClearCacheDate();
        }
    }
}
