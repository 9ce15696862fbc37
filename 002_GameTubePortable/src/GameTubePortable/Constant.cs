namespace GameTubePortable
{
    public enum FRAGMENT_TYPE
    {
        NONE,
        SCREENSHOT,
        GAMECLIP,
        PROFILE,
        FRIEND_SCREENSHOT,
        FRIEND_GAMECLIP,
        FRIEND_PROFILE,
        GAMEINFO_SCREENSHOT,
        GAMEINFO_GAMECLIP,
        GAMEINFO_PROFILE,
        SETUP,
        FRIENDLIST,
        CLUB,
        GAME_INFO_NEW_RELEASE,
        GAME_INFO_MOST_POPULAR,
        GAME_INFO_GAME_PASS,
        GAME_DISCOUNT_GAME,
        GAME_DISCOUNT_DLC,
    }

    public enum FilterType
    {
        PUBLISHED_DATE,
        GAME_TITLE,
        CURRENT_FILTER,
        ONLINE,
        OFFLINE,
        SEARCH_KEYWORD,
        GAMEINFO_POPULAR,
        GAMEINFO_RELEASE,
        GAMEINFO_GAMEPASS,
        GAMEDISCOUNT_DLC,
        GAMEDISCOUNT_GAME,
        GAMEINFO_GOLD,
        NONE,
    }

    public enum MENU_ITEM
    {
        NONE,
        DVRHUB,
        DVRHUB_FRIEND,
        DVRHUB_GAMEINFO,
        DVRHUB_DISCOUNT,
        CLUB,
        GAME_INFO,
        GAME_DISCOUNT,
        SETUP,
        LOGIN,
        FRIENDLIST,
        FRIENDLIST_ONLINE,
        FRIENDLIST_OFFLINE,
        FACEBOOK,
        XBOX_GAMES_DIGGER,
        IAPPURCHASE_REMOVEAD,
        IAPPURCHASE_FRIENDMODE,
        POLICY,
        HELP,
        MAIN,
        ACCOUNT,
    }

    public enum PAGE_TYPE
    {
        NONE,
        SCREENSHOT,
        GAMECLIP,
        PROFILE,
        FRIEND_SCREENSHOT,
        FRIEND_GAMECLIP,
        FRIEND_PROFILE,
        GAMEINFO_SCREENSHOT,
        GAMEINFO_GAMECLIP,
        GAMEINFO_POPULAR,
        GAMEINFO_RELEASE,
        GAMEINFO_GAMEPASS,
        GAMEINFO_GOLD,
        GAMEDISCOUNT_GAME,
        GAMEDISCOUNT_DLC,
        GAMEDISCOUNT_SCREENSHOT,
        GAMEDISCOUNT_GAMECLIP,
    }

    public enum REFRESH_TYPE
    {
        TRIGGER_REFRESH,
        IS_REFRESHING,
    }

    public enum SERVER_URL_TYPE
    {
        NONE,
        SCREENSHOT,
        GAMECLIP,
        SINGLE_GAMECLIP,
        PROFILE,
        FRIEND_SCREENSHOT,
        FRIEND_GAMECLIP,
        FRIEND_PROFILE,
        SETUP,
        FRIENDLIST,
        CLUB,
        GAME_INFO_POPULAR,
        GAME_INFO_RELEASE,
        GAME_INFO_GAMEPASS,
        GAME_INFO_GOLD,
        GAME_INFO_SCREENSHOT,
        GAME_INFO_GAMECLIP,
        GAME_INFO_DETAIL,
        GAME_DISCOUNT_GAME,
        GAME_DISCOUNT_DLC,
        MEDIADATA_SCREENSHOT_NUMBER,
        MEDIADATA_GAMECLIP_NUMBER,
        MEDIADATA_NUMBER,
    }

    public enum ShowcaseType
    {
        GAMEClip,
        SCREENSHOT,
        GAMEClipPC,
        SCREENSHOTPC,
    }

    public enum VIEWPAGER_TYPE
    {
        SCREENSHOT,
        GAMECLIP,
        PROFILE,
    }
}
