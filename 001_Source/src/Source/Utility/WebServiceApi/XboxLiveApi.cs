/*
 * Builds URL strings for the web service; no request is sent here. Each public Get method joins a
 * base address, a folder, and a script name or path with its parameters. GetWebServiceAPI supplies
 * the base by choosing the domain or IP host and passing it through UseServerSetting. When the
 * GAMETUBE_SERVER environment variable is set, that call swaps in the configured server. Gamertags
 * and game names are URL-encoded, while XUIDs, title IDs, regions, SCIDs and clip IDs are appended
 * as given.
 */
using System;
using System.Net;

namespace utilityWebServiceApi
{
    public class XboxLiveApi
    {
        public enum XBOX_LIVE_SERVICE
        {
            GAMERTAG_PROFILE,
            GAMERTAG_GAMECLIPS,
            GAMERTAG_SCREENSHOTS,
            GAMERTAG_FRIENDS,
            GAMERTAG_FRIEND_GAMECLIPS,
            GAMERTAG_FRIEND_SCREENSHOTS,
            GAME_TRENDING,
            GAME_GAMECLIPS,
            GAME_SCREENSHOTS,
            GAME_GAMECLIP,
            GAME_DETAIL,
            GAME_ONSALES
        }

        public enum HOSTNAME_TYPE
        {
            DOMAIN_NAME,
            IP_ADDRESS
        }

        /// <summary>
        /// Both host constants end in a slash, so the folder constants are appended directly after
        /// them.
        /// </summary>
        private const String HOSTNAME_DOMAIN = "https://www.dvrhub-service.example/";
        private const String HOSTNAME_IP = "http://203.0.113.10/~serviceuser/";

        private const String DVRHUB_FOLDER = "MainLiveServer/";
        private const String SHOWROOM_TRENDING_DATA_FOLDER = "Gameinfo/";
        private const String SHOWROOM_GAMECLIPS_DATA_FOLDER = "Gameinfo/Gameclip/";
        private const String SHOWROOM_SCREENSHOTS_DATA_FOLDER = "Gameinfo/Screenshot/";

        public enum GAME_TRENDING_TYPE
        {
            POPULAR,
            NEW_RELEASE,
            XBOX_GAME_PASS
        }

        /// <summary>
        /// Folder names appended after the trending data folder, chosen by GetTrendingFolder.
        /// </summary>
        private const String GAME_TRENDING_FOLDER_POPULAR = "Popular";
        private const String GAME_TRENDING_FOLDER_NEWRELEASE = "Release";
        private const String GAME_TRENDING_FOLDER_XBOXGAMEPASS = "GamePass";

        public XboxLiveApi()
        {

        }

        private String GetWebServiceAPI(HOSTNAME_TYPE inHostnameType)
        {
            if (inHostnameType == HOSTNAME_TYPE.DOMAIN_NAME)
            {
                return UseServerSetting(HOSTNAME_DOMAIN);
            }

            else
            {
                return UseServerSetting(HOSTNAME_IP);
            }
        }

        /// <summary>
        /// Returns inUrl unchanged when GAMETUBE_SERVER is unset or empty. Otherwise it keeps only
        /// the path after the host and appends it to the configured server, after trimming the
        /// server's trailing slashes and adding one slash.
        /// </summary>
        public static String UseServerSetting(String inUrl)
        {
            String server = Environment.GetEnvironmentVariable("GAMETUBE_SERVER");
            if (String.IsNullOrEmpty(server))
            {
                return inUrl;
            }

            // For a URL that starts with HOSTNAME_IP, pathIndex is that constant's last index, its
            // trailing slash, so the user folder is dropped along with the host. For other URLs it
            // is the first slash after "://". If there is no such slash, IndexOf gives -1 and only
            // the server and a slash remain. If "://" is missing, the search starts at index 2,
            // since IndexOf returns -1 and 3 is added.
            int pathIndex = inUrl.StartsWith(HOSTNAME_IP) ? HOSTNAME_IP.Length - 1 : inUrl.IndexOf('/', inUrl.IndexOf("://") + 3);
            return server.TrimEnd('/') + "/" + ((pathIndex < 0) ? "" : inUrl.Substring(pathIndex + 1));
        }

        public String GetGamertagProfile(
            String inGamertag,
            HOSTNAME_TYPE inHostNameType = HOSTNAME_TYPE.DOMAIN_NAME)
        {
            // The gamertag is URL-encoded, so a space, for example, becomes '+'.
            return this.GetWebServiceAPI(inHostNameType) + DVRHUB_FOLDER + "status.php?gamertag=" + WebUtility.UrlEncode(inGamertag);
        }

        public String GetBulletinBoard(
            HOSTNAME_TYPE inHostNameType = HOSTNAME_TYPE.DOMAIN_NAME)
        {
            return this.GetWebServiceAPI(inHostNameType) + DVRHUB_FOLDER + "getBulletinBoard.php";
        }

        public String GetGamertagGameclips(
            String inXUID,
            HOSTNAME_TYPE inHostNameType = HOSTNAME_TYPE.DOMAIN_NAME)
        {
            // The XUID is appended exactly as passed, with no encoding.
            return this.GetWebServiceAPI(inHostNameType) + DVRHUB_FOLDER + "getGameDVR.php?xuid=" + inXUID;
        }

        public String GetGamertagScreenshots(
            String inXUID,
            HOSTNAME_TYPE inHostNameType = HOSTNAME_TYPE.DOMAIN_NAME)
        {
            return this.GetWebServiceAPI(inHostNameType) + DVRHUB_FOLDER + "getScreenshots.php?xuid=" + inXUID;
        }

        public String GetFriends(
            String inGamertag,
            String inRegion,
            HOSTNAME_TYPE inHostNameType = HOSTNAME_TYPE.DOMAIN_NAME)
        {
            // Only the gamertag is encoded; the region is appended as given.
            return this.GetWebServiceAPI(inHostNameType) + DVRHUB_FOLDER + "getFriendList.php?gamertag=" + WebUtility.UrlEncode(inGamertag) + "&region=" + inRegion;
        }

        public String GetFriendGameclips(
            String inGamertag,
            HOSTNAME_TYPE inHostNameType = HOSTNAME_TYPE.DOMAIN_NAME)
        {
            return this.GetWebServiceAPI(inHostNameType) + DVRHUB_FOLDER + "getGameDVR.php?gamertag=" + WebUtility.UrlEncode(inGamertag);
        }

        public String GetFriendScreenshots(
            String inGamertag,
            HOSTNAME_TYPE inHostNameType = HOSTNAME_TYPE.DOMAIN_NAME)
        {
            return this.GetWebServiceAPI(inHostNameType) + DVRHUB_FOLDER + "getScreenshots.php?gamertag=" + WebUtility.UrlEncode(inGamertag);
        }

        public String GetGameShowRoomTrending(
            GAME_TRENDING_TYPE inTrendingType,
            HOSTNAME_TYPE inHostNameType = HOSTNAME_TYPE.DOMAIN_NAME)
        {
            // There is no script or query: the result is the base, the trending data folder, then
            // the folder from GetTrendingFolder, with no slash between the last two.
            return this.GetWebServiceAPI(inHostNameType) + SHOWROOM_TRENDING_DATA_FOLDER + this.GetTrendingFolder(inTrendingType);
        }

        public String GetGameShowRoomGameclips(
            String inTitleID,
            HOSTNAME_TYPE inHostNameType = HOSTNAME_TYPE.DOMAIN_NAME)
        {
            // The title ID follows straight after the folder's trailing slash.
            return this.GetWebServiceAPI(inHostNameType) + SHOWROOM_GAMECLIPS_DATA_FOLDER + inTitleID;
        }

        public String GetGameShowRoomScreenshots(
            String inTitleID,
            HOSTNAME_TYPE inHostNameType = HOSTNAME_TYPE.DOMAIN_NAME)
        {
            return this.GetWebServiceAPI(inHostNameType) + SHOWROOM_SCREENSHOTS_DATA_FOLDER + inTitleID;
        }

        public String GetGameGameclips(
            String inTitleID,
            String inRegion,
            HOSTNAME_TYPE inHostNameType = HOSTNAME_TYPE.DOMAIN_NAME)
        {
            // The title ID goes in the type parameter.
            return this.GetWebServiceAPI(inHostNameType) + DVRHUB_FOLDER + "getGameDVRByID.php?type=" + inTitleID + "&region=" + inRegion;
        }

        public String GetGameScreenshots(
            String inTitleID,
            String inRegion,
            HOSTNAME_TYPE inHostNameType = HOSTNAME_TYPE.DOMAIN_NAME)
        {
            return this.GetWebServiceAPI(inHostNameType) + DVRHUB_FOLDER + "getScreenshotByID.php?type=" + inTitleID + "&region=" + inRegion;
        }

        public String GetGameDetails(
            String inGameName,
            String inRegion,
            HOSTNAME_TYPE inHostNameType = HOSTNAME_TYPE.DOMAIN_NAME)
        {
            // The game name is encoded and the region is not; the parameters here are named gid
            // and reg.
            return this.GetWebServiceAPI(inHostNameType) + DVRHUB_FOLDER + "GetGameDetailData.php?gid=" + WebUtility.UrlEncode(inGameName) + "&reg=" + inRegion;
        }

        public String GetGameOnSale(
            String inRegion,
            HOSTNAME_TYPE inHostNameType = HOSTNAME_TYPE.DOMAIN_NAME)
        {
            return this.GetWebServiceAPI(inHostNameType) + DVRHUB_FOLDER + "getPromotionGameList.php?reg=" + inRegion;
        }

        public String GetGameGameclipLink(
            String inSCID,
            String inGameclipID,
            HOSTNAME_TYPE inHostNameType = HOSTNAME_TYPE.DOMAIN_NAME)
        {
            // Both the SCID and the clip ID are appended unencoded.
            return this.GetWebServiceAPI(inHostNameType) + DVRHUB_FOLDER + "getSingleGameDVR.php?scid=" + inSCID + "&clipid=" + inGameclipID;
        }

        /// <summary>
        /// Any value outside the three named ones, such as an integer cast to the enum, falls back
        /// to the popular folder.
        /// </summary>
        private String GetTrendingFolder(GAME_TRENDING_TYPE inTrendingType)
        {
            switch (inTrendingType)
            {
                case GAME_TRENDING_TYPE.POPULAR:
                    return GAME_TRENDING_FOLDER_POPULAR;

                case GAME_TRENDING_TYPE.NEW_RELEASE:
                    return GAME_TRENDING_FOLDER_NEWRELEASE;

                case GAME_TRENDING_TYPE.XBOX_GAME_PASS:
                    return GAME_TRENDING_FOLDER_XBOXGAMEPASS;
            }

            return GAME_TRENDING_FOLDER_POPULAR;
        }
    }
}
