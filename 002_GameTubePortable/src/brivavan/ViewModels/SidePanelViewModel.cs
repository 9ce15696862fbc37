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

        public class ProfileViewModel
        {
            public UserProfileDataModel _UserProfileDataModel;
            private XboxLiveManager _XboxToken = new XboxLiveManager();
            private static readonly ProfileViewModel _Instance = new ProfileViewModel();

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

            public void Initialize()
            {
                System.Threading.Tasks.Task<ProfileStub> _ProfileTask = _XboxToken.GetProfileAsync();
                if (_ProfileTask != null)
                {
                    _ProfileTask.ContinueWith(
                    (System.Threading.Tasks.Task<ProfileStub> _Profile) =>
                    {
                        var _Stub = _ProfileTask.Result;
                    },
                   System.Threading.Tasks.TaskContinuationOptions.NotOnCanceled);
                }
            }

            private void RefreshProfile(ProfileStub _Stub)
            {
                _UserProfileDataModel.GameTag = _Stub.GameTag;
                _UserProfileDataModel.GameIcon = _Stub.GameDisplayPicRaw;
                _UserProfileDataModel.GameScore = _Stub.GameScore;
            }
        }
    }
}
