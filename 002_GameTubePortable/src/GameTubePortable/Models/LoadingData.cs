using System;

namespace GameTubePortable.Models
{
    public enum LOADING_TYPE
    {
        START_LOADING,
        START_LOADING_MASK,
        STOP_LOADING_MASK,
        STOP_LOADING,
        SHOW_MESSAGE_ONLY,
        SHOW_MESSAGE_ONLY_WITHOUT_BUTTON,
        SHOW_SHARE_DIALOG,
        SHOW_DIALOG_MESSAGE,
        SHOW_FRIEND_STATUS,
        SHOW_TOAST_MESSAGE,
        SHOW_DOWNLOAD_DIALOG,
        SHOW_SHARE_MESSAGE_ONLY,
        SHOW_NO_PERMISSION_MESSAGE_ONLY,
        SHOW_FRIEND_NO_PERMISSION_MESSAGE_ONLY,
        SHOW_LOGIN_FAIL_ONLY,
        SHOW_REFRESH_TOKEN_FAIL,
        SHOW_DVB_WITHOUT_LOGIN,
        SHOW_GAMERTAG_AUTHORIZATION,
        NONE,
    }

    public enum MEDIA_TYPE
    {
        SCREENSHOT,
        GAMECLIP,
        FRIEND_SCREENSHOT,
        FRIEND_GAMECLIP,
        GAMEINFO_SCREENSHOT,
        GAMEINFO_GAMECLIP,
        GAMEDISCOUNT_SCREENSHOT,
        GAMEDISCOUNT_GAMECLIP,
        GAMEINFO_DETAIL,
    }

    public enum NETWORK_STATUS
    {
        NO_CONNECT,
        NO_ERROR,
        NO_FOUND,
        NO_NETWORK,
        NO_AUTH,
        NO_ACCOUNT,
        NO_SERVER,
        NO_PERMISSION,
    }

    public enum SHARE_TYPE
    {
        IMAGE,
        VIDEO,
        TEXT,
        DOWNLOAD_IMAGE,
        DOWNLOAD_VIDEO,
        DOWNLOAD_SHOWCASE_IMAGE,
    }

    public delegate void Notify_LoadingStatusUpdated(LOADING_TYPE _Type, String _label, MENU_ITEM _MenuItem = MENU_ITEM.NONE, bool _UpdateTextOnly = false, PAGE_TYPE _Page = PAGE_TYPE.NONE);

}
