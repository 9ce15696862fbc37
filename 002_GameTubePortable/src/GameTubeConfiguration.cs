/*
 * Holds the app's tunable settings as compile-time constants: media folder paths, a client
 * identifier, side panel sizing, advertisement placement and size limits, refresh intervals,
 * timeouts, cache sizes, feature switches and support links. Because they are const, their values
 * are copied into each assembly that uses them when it is compiled, so a change only takes effect
 * after those assemblies are rebuilt.
 */
namespace GameTubePortable
{
    public class GameTubeConfiguration
    {
        public const string FOLDER_NAME_SCREENSHOT = "DVRXBOX/Screenshots";
        public const string FOLDER_NAME_GAMECLIP = "DVRXBOX/Gameclips";
        
        public const string CLIENT_ID = "YOUR_CLIENT_ID";

        public const int SIDE_PANEL_SPEED_TO_OPEN_SIDE_PANEL = 1000;
        public const int SIDE_PANEL_MAX_WIDTH = 150;

        public const int DEFAULT_CONNECTIONS_LIMITATION = 4;
        public const int FREQUENCY_ADVERTISEMENT = 5;
        public const int STARTPOSITION_ADVERTISEMENT = 0;
        public const int MAX_ADVERTISEMENT = 50;
        public const int ADVERT_BIG_SIZE_WIDTH = 320;
        public const int ADVERT_BIG_SIZE_HEIGHT = 250;
        /// <summary>
        /// The small size holds the same 320 by 250 values as the big size.
        /// </summary>
        public const int ADVERT_SMALL_SIZE_WIDTH = 320;
        public const int ADVERT_SMALL_SIZE_HEIGHT = 250;

        public const int FREQUENCY_508_RETRY = 20;

        public const int USERS_UNIT_PROMPT = 5;

        public const int REFRESH_PROFILE_DURATION = 600;
        public const int REFRESH_MEDIADATA_DURATION = 3600;
        public const int REFRESH_VIDEOCHECK_DURATION = 3600;

        /// <summary>
        /// 30 × 60 × 1000 gives 1,800,000 here and 60 × 60 × 1000 gives 3,600,000 for MAX, so MIN
        /// stays below MAX.
        /// </summary>
        public const int REFRESH_BACKGROUND_SERVICE_MIN = 30 * 60 * 1000;
        public const int REFRESH_BACKGROUND_SERVICE_MAX = 60 * 60 * 1000;

        /// <summary>
        /// 30 × 1000 gives 30,000.
        /// </summary>
        public const int PURCHASE_TIMEOUT = 30 * 1000;

        public const bool BACKGROUND_ALWAYS_RUN = false;


        public const bool ENABLE_BACKGROUND_MONITOR = false;
        public const bool ENABLE_BULLETIN_BOARD = false;

        public const int DEBUG_LEVEL_VALUE = 4096; // debug level value

        public const bool FORECE_SHOW_ADVERT = false;
        public const bool ENABLE_CLUB_MODE = false;
        public const bool ENABLE_GAMEINFO_MODE = false;
        public const bool ENABLE_GAMEDISCOUNT_MODE = false;
        public const bool ENABLE_FIREBASE = true;
        public const bool ENABLE_TOAST_DEBUG = false;
        
        public const int CACHE_LIST_NUMBER = 30;
        public const int IAP_WAIT_TIME = 100;
        public const int IAP_WAIT_COUNT = 50;
        /// <summary>
        /// 26214400 equals 25 × 1024 × 1024.
        /// </summary>
        public const int FFLOADING_IMAGE_CACHE = 26214400; // 25MB cache
        public const int CACHE_MESSAGE_DURATION = 500;
        public const int SEARCH_DELAY = 500;

        public const string TROUBLE_SHOOT_URL = "https://support.example/dvr-hub/qa/";
        public const string PERMISSION_DENIED = "permission denied";

        public const bool LIST_CACHE_ENABLE = true;
        public const bool GAME_GOLD_ENABLE = false;
    }

}
