using System.Threading;
using Android.OS;
using GameTubePortable.Droid.Classes;
using GameTubePortable.Models;
using GameTubePortable.ViewModels;

namespace GameTubePortable.Droid.Fragments
{
    /// <summary>
    /// Friend profile header. It exists as a single shared instance returned by NewInstance.
    /// </summary>
    public class FragmentFriendProfile : FragmentProfile
    {
        private static FragmentFriendProfile _FragmentFriendProfile = null;

        private FriendProfileViewModel _FriendProfileViewModel = FriendProfileViewModel.Instance;
        private GameInfoProfileViewModel _GameInfoProfileViewModel = GameInfoProfileViewModel.Instance;

        /// <summary>
        /// Hides FragmentProfile.NewInstance. Every call returns the same object, and Arguments is
        /// set only when it is first created.
        /// </summary>
        public static new FragmentFriendProfile NewInstance()
        {
            if (_FragmentFriendProfile == null)
            {
                _FragmentFriendProfile = new FragmentFriendProfile
                {
                    Arguments = new Bundle()
                };
            }
            return _FragmentFriendProfile;
        }

        public void UpdateGameDetail()
        {
            HandleProfileUpdated(null);
        }

        public override void OnStart()
        {
            base.OnStart();
            NotifyOnCreateViewReady(FRAGMENT_TYPE.FRIEND_PROFILE);
        }

        /// <summary>
        /// Intentionally empty: this page loads no cached profile.
        /// </summary>
        public override void LoadCacheProfile()
        {
        }

        /// <summary>
        /// Coming from game info or game discount, the game profile view model supplies the profile
        /// in place of the friend one.
        /// </summary>
        protected override UserProfileDataModel GetProfile()
        {
            MENU_ITEM _Item = PageManager.Instance.GetCurrentMenuItem();
            if (_Item == MENU_ITEM.MY_CHOICES_FROM_GAMEINFO || _Item == MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT)
            {
                return _GameInfoProfileViewModel.GetProfile();
            }
            return _FriendProfileViewModel.GetProfile();
        }

        protected override void RefreshProfileOnScreen()
        {
            string _GameIcon = GetProfile().GameIcon;
            // With no icon, nothing is reloaded and the images already shown stay.
            if (_GameIcon == "")
            {
                return;
            }

            new ImageMaker(_GameIcon, _ProfilePicture, null).Initialize(new CancellationTokenSource(), true, true, 120, 120);
            // The background image is loaded at 216x216, larger than the 120x120 picture.
            new ImageMaker(_GameIcon, _ProfilePictureBackground, null).Initialize(new CancellationTokenSource(), false, true, 216, 216);
        }

        protected override void InitializeEventNotification()
        {
            _FriendProfileViewModel.Delegate_Notify_Profile_Updated += HandleProfileUpdated;
            _GameInfoProfileViewModel.Delegate_Notify_Game_Profile_Updated += HandleGameProfileUpdated;
        }

        protected override void FinalizeEventNotification()
        {
            _FriendProfileViewModel.Delegate_Notify_Profile_Updated -= HandleProfileUpdated;
            _GameInfoProfileViewModel.Delegate_Notify_Game_Profile_Updated -= HandleGameProfileUpdated;
        }

        /// <summary>
        /// A game profile update takes the same path as a friend profile update.
        /// </summary>
        private void HandleGameProfileUpdated(GameDetailStub _GameDetailStub)
        {
            HandleProfileUpdated(null);
        }
    }
}
