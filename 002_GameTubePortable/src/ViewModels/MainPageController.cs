/*
 * Central singleton for the main page: it keeps the gamer tag ready flag and the per-page
 * visibility flags, holds references to the clip player, profile, showcase and setting view
 * models, and forwards page actions to them. State changes reach the view only through its three
 * events, because the page flag properties are plain fields with no change notification.
 * CheckDefaultGamerTag is the entry point that marks the tag ready and starts a profile refresh
 * when the settings report a login.
 */
using GameTubePortable.Models;
using System;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
namespace GameTubePortable.ViewModels
{
    public class MainPageController : NotifyPropertyClass
    {
        //events
        public event Notify_EnterFullScreen_Updated Delegate_EnterFullScreen_Updated;
        public event Notify_GamerTag_Changed Delegate_GamerTag_Changed;
        public event Notify_Setting_Language_Updated Delegate_Notify_Setting_Language_Updated;

        //private
        private static readonly MainPageController _Instance = new MainPageController();
        /// <summary>
        /// One media view model per media type; unlike the other references, these are new
        /// instances rather than shared singletons.
        /// </summary>
        private MediaViewModel _ScreenShotViewModel = new MediaViewModel(MEDIA_TYPE.SCREENSHOT);
        private MediaViewModel _GameClipViewModel = new MediaViewModel(MEDIA_TYPE.GAMECLIP);
        private ClipPlayerViewModel _ClipPlayerViewModel = ClipPlayerViewModel.Instance; 
        private ProfileViewModel _ProfileViewModel = ProfileViewModel.Instance;
        private ScreenShotShowcaseViewModel _ScreenShotShowcaseViewModel = ScreenShotShowcaseViewModel.Instance;
        private SettingViewModel _SettingViewModel = SettingViewModel.Instance;
        /// <summary>
        /// Set only through SetGameTagReadyStatus, so every change also raises
        /// Delegate_GamerTag_Changed.
        /// </summary>
        private bool _IsGameTagReady = false;
        private bool _MainTitle = true;
        private string _PageName;
        private bool _ScreenShotPage = false;
        private bool _ScreenShotShowcasePage = false;
        private bool _GameClipPage = false;
        private bool _ClipPlayerPage = false;
        private bool _SettingPage = false;
        private bool _AboutUSPage = false;

        //public support type
        public enum MAINPAGE_TYPE
        {
            /// <summary>
            /// The members after SCREENSHOT take implicit values: GAMECLIP is 1, SETTING 2, ABOUTUS
            /// 3, CLIPPLAYER 4 and SCREENSHOTSHOWCASE 5, while NONE at -1 marks no page.
            /// </summary>
            NONE = -1,
            SCREENSHOT = 0,
            GAMECLIP,
            SETTING,
            ABOUTUS,
            CLIPPLAYER,
            SCREENSHOTSHOWCASE,
        }

        //public 
        public static MainPageController Instance { get { return _Instance; } }
        public string PageName { get { return _PageName; } set { _PageName = value; } }
        public bool MainTitle { get { return _MainTitle; } set { _MainTitle = value; } }
        public bool SCREENSHOTPAGE { get { return _ScreenShotPage; } set { _ScreenShotPage = value; } }
        public bool SCREENSHOTSHOWCASEPAGE { get { return _ScreenShotShowcasePage; } set { _ScreenShotShowcasePage = value; } }
        public bool GAMECLIPPAGE { get { return _GameClipPage; } set { _GameClipPage = value; } }
        public bool CLIPPLAYERPAGE { get { return _ClipPlayerPage; } set { _ClipPlayerPage = value; } }
        public bool SETTINGPAGE { get { return _SettingPage; } set { _SettingPage = value; } }
        public bool ABOUTUSPAGE { get { return _AboutUSPage; } set { _AboutUSPage = value; } }

        //Initialize
        private MainPageController() {}

        //handle language
        private void HandleLanguageUpdate()
        {
            Delegate_Notify_Setting_Language_Updated?.Invoke();
        }

        //update text
        public String UpdateMenuLanguage(DESCRIPTION_CONTENT _Item)
        {
            return MultipleLanguage.Description(_Item);
        }

        //handle setting update
        private void HandleSettingUpdate(Boolean _Success,String _Message){
            // The message is ignored; a failed setting update clears the ready flag and a
            // successful one sets it.
            SetGameTagReadyStatus(_Success);
        }

        //handle clip player
        private void HandleClipPlayerInOut(Boolean _EnterClipPlayer,ShowcaseType _Type)
        {
            //raise up
            Delegate_EnterFullScreen_Updated?.Invoke(_EnterClipPlayer,_Type);
        }

        //Refresh Profile
        public void RefreshProfile()
        {
            _ProfileViewModel.Initialize(false);
        }

        //get default page
        public ShowcaseType GetDefaultPage()
        {
            // Only SCREENSHOT maps to the screenshot showcase; any other default page value falls
            // back to GAMEClip.
            if (_SettingViewModel.DefaultFunctionPage == PAGE_TYPE.SCREENSHOT)
            {
                return ShowcaseType.SCREENSHOT;
            }
            else
            {
                return ShowcaseType.GAMEClip;
            }
        }

        //reset clip player state
        public void ResetClipPlayer()
        {
            _ClipPlayerViewModel.Reset();
        }


        //check default gamer tag exist.
        public bool CheckDefaultGamerTag()
        {
            if (_SettingViewModel.IsGamertagLogined())
            {
                // The flag and its event fire before the profile refresh starts, so gamer tag
                // subscribers run first.
                SetGameTagReadyStatus(true);
                RefreshProfile();
                return true;
            }
            else
            {
                // The ready flag is left untouched here, so an earlier true value survives a
                // failed check.
                return false;
            }
        }

        //handle showcase
        public void ResetShowcase()
        {
            _ScreenShotShowcaseViewModel.Reset();
        }

        //update gamertag ready status
        public void SetGameTagReadyStatus(Boolean _Ready)
        {
            _IsGameTagReady = _Ready;
            // Raised on every call, even when the value does not change.
            Delegate_GamerTag_Changed?.Invoke(_IsGameTagReady);
        }
        //get gamertag status
        public Boolean GetGameTagReadyStatus()
        {
            return _IsGameTagReady;
        }
    }
}
