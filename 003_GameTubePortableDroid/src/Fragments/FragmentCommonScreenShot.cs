using GameTubePortable.Models;

namespace GameTubePortable.Droid.Fragments
{
    public class FragmentCommonScreenShot : FragmentCommonGameClip
    {
        /// <summary>
        /// Hides the base method with 'new', so calls made through a FragmentCommonGameClip
        /// reference skip this version. The base always receives COMMON_GAMESCREENSHOT, whatever
        /// _Type is.
        /// </summary>
        public new void SwitchMediaType(MENU_ITEM _Type)
        {
            base.SwitchMediaType(MENU_ITEM.COMMON_GAMESCREENSHOT);

            // Only the two MY_CHOICES entry points switch on to the showcase screenshot media
            // type.
            if (_Type == MENU_ITEM.MY_CHOICES_FROM_GAMEINFO || _Type == MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT)
            {
                SwitchMediaType(MEDIA_TYPE.GAME_SHOWCASE_SCREENSHOT);
            }
        }

        public void UpdateScreenshotByGameProfile(string[] _ImageList)
        {
            updateGameScreenshotByProfileData(_ImageList);
        }

        protected override void HandleLoadingUpdated(LOADING_TYPE _Type, string _Label = "", MENU_ITEM _MenuItem = MENU_ITEM.NONE, bool _UpdateTextOnly = false, PAGE_TYPE _Page = PAGE_TYPE.NONE)
        {
            // Loading updates reach this fragment's visuals only for the three common menu items
            // and only on the SCREEN_SHOT page.
            if ((_MenuItem == MENU_ITEM.COMMON_GAMECLIP || _MenuItem == MENU_ITEM.COMMON_GAMESCREENSHOT || _MenuItem == MENU_ITEM.COMMON_OTHERPERSON_GAMECLIP)
                && _Page == PAGE_TYPE.SCREEN_SHOT)
            {
                _LoadingVisualManager.HandleLoadingUpdated(_Type, _Label, _UpdateTextOnly);
            }
        }
    }
}
