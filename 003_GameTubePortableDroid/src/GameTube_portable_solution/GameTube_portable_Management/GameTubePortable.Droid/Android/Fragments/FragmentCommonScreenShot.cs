using GameTubePortable.Models;

namespace GameTubePortable.Droid.Fragments
{
    public class FragmentCommonScreenShot : FragmentCommonGameClip
    {
        public new void SwitchMediaType(MENU_ITEM _Type)
        {
            base.SwitchMediaType(MENU_ITEM.COMMON_GAMESCREENSHOT);

            if (_Type == MENU_ITEM.MY_CHOICES_FROM_GAMEINFO || _Type == MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT)
            {
                SwitchMediaType(MEDIA_TYPE.GAME_SHOWCASE_SCREENSHOT);
            }
        }

        public void UpdateScreenshotByGameProfile(string[] _ImageList)
        {
            updateGameScreenshotByProfileData(_ImageList);
        }
    }
}
