/*
 * Keeps the app's user and session values in the key-value store that Plugin.Settings exposes
 * through CrossSettings.Current, one static property per value, each tied to a private key
 * constant and a private default. Most getters first check whether the key exists and, if it does
 * not, write the default before reading, so the first read leaves the default stored.
 * ScreenshotNumber, GameClipNumber, RefreshTime and DefaultPage skip that step and only fall back
 * in memory. Setters write straight through with AddOrUpdateValue. Reset overwrites a chosen
 * subset of the values in one pass, through the same setters.
 */
using System;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace GameTubePortable.Helpers
{
	/// <summary>
	/// Static, so every caller shares one backing store and nothing is cached here; each property
	/// access goes to the store again.
	/// </summary>
	public static class Settings
    {
        /// <summary>
        /// Expression-bodied, so CrossSettings.Current is fetched on every use; a single getter
        /// below can fetch it up to three times (Contains, AddOrUpdateValue, GetValueOrDefault).
        /// </summary>
        private static ISettings AppSettings => CrossSettings.Current;

        #region Setting Constants

        /// <summary>
        /// These strings are the stored key names. Renaming one makes an existing stored value
        /// unreachable: the getter then finds no entry and writes and returns the default instead.
        /// </summary>
        private const string SettingsKey = "settings_key";
		private const string GamerTagKey = "gamertag_key";
		private const string FriendGamerTagKey = "friendgamertag_key";
		private const string GameInfoTitleIDKey = "gameinfotitle_key";
		private const string GameClipIDKey = "gameclipid_key";
		private const string GameSCIDKey = "gamescid_key";
		private const string GameInfoStoreLinkKey = "gameinfostore_key";
		private const string GameInfoNameKey = "gameinfoname_key";
		private const string GameInfoImageKey = "gameinfoimage_key";
        private const string GamerXUIDKey = "gamerxuid_key";
        private const string TokenRefreshExpireKey = "TokenRefreshExpire_key";
        private const string RefreshTokenKey = "RefreshToken_key";
        private const string AccessTokenKey = "AccessToken_key";
        private const string FriendGamerXUIDKey = "friendgamerxuid_key";
        private const string LanguageKey = "language_key";
        private const string IsRatedKey = "israted_key";
        private const string ShowTipsKey = "showtips_key";
        private const string IsFriendModeKey = "isfriendmode_key";
		private const string DefaultPageKey = "defaultpage_key";
		private const string DefaultDialogShowKey = "defaultdialogshow_key";
		private const string DefaultDoItLaterKey = "defaultDoItLater_key";
		private const string DefaultAchievementKey = "defaultAchievement_key";
		private const string DefaultGamerProfileImageKey = "defaultGamerProfileImage_key";
		private const string DefaultFriendProfileImageKey = "defaultFriendProfileImage_key";
		private const string DefaultPlayerStatusKey = "defaultPlayerStatus_key";
		private const string DefaultOnlineStatusKey = "defaultOnlineStatus_key";
		private const string DefaultMemberStatusKey = "defaultMemberStatus_key";
		private const string DefaultConnectStatusKey = "defaultConnectStatus_key";
		/// <summary>
		/// Many Default*Key constants back properties whose names drop the Default prefix (this one
		/// backs IsNotified), so trace storage by constant rather than by property name.
		/// </summary>
		private const string DefaultNotificationKey = "defaultNotification_key";
        private const string DefaultScreenshotNumberKey = "defaultScreenshotNumber_key";
        private const string DefaultGameClipNumberKey = "defaultGameClipNumber_key";
        private const string DefaultRefreshTimeKey = "defaultRefreshTime_key";
        private const string DefaultGameClipListKey = "defaultGameClipList_key";
        private const string DefaultScreenshotListKey = "defaultScreenshotList_key";
        private const string DefaultLaunchCountKey = "defaultLaunchCount_key";
        private const string ProfileBGKey = "profilebg_key";
        private const string ProfileGameBGKey = "profilegamebg_key";
        private const string XSTSTokenKey = "XSTSToken_key";
        private const string IsTokenWorkaroundKey = "IsTokenWorkaround_key";

        #endregion

        private static readonly string SettingsDefault = string.Empty;

        /// <summary>
        /// Public and mutable. Entry 0 seeds LanguageDefault once, at type initialization, and
        /// Reset reads it again on each call, so changing that element after startup makes the two
        /// disagree. Static field initializers run in textual order, and this array must stay above
        /// LanguageDefault, which indexes it; moved below, it would still be null at that point and
        /// type initialization would fail.
        /// </summary>
        public static string[] _CultureInfo = { "System", "en-US", "zh-TW", "zh-CN", "es-ES", "pt-PT", "ru-RU", "uk-UA", "pt-BR", "fr-FR", "de-DE"};

        /// <summary>
        /// The getter falls back to ScreenshotNumberDefault without storing it, unlike most
        /// properties below, so the key stays absent until something assigns a value.
        /// </summary>
        public static int ScreenshotNumber
        {
			get => AppSettings.GetValueOrDefault(DefaultScreenshotNumberKey, ScreenshotNumberDefault);
			set => AppSettings.AddOrUpdateValue(DefaultScreenshotNumberKey, value);
        }

        /// <summary>
        /// Declared after the property, but static initializers finish before any member runs, so
        /// the getter always sees 0 here.
        /// </summary>
        private static readonly int ScreenshotNumberDefault = 0;

        public static int GameClipNumber
        {
            get => AppSettings.GetValueOrDefault(DefaultGameClipNumberKey, GameClipNumberDefault);
            set => AppSettings.AddOrUpdateValue(DefaultGameClipNumberKey, value);
        }

        private static readonly int GameClipNumberDefault = 0;

        /// <summary>
        /// Holds a DateTime as its Ticks count in decimal text rather than as a DateTime; a reader
        /// turns it back with long.Parse followed by new DateTime(ticks). Reading never stores the
        /// default.
        /// </summary>
        public static string RefreshTime
        {
            get => AppSettings.GetValueOrDefault(DefaultRefreshTimeKey, RefreshTimeDefault);
            set => AppSettings.AddOrUpdateValue(DefaultRefreshTimeKey, value);
        }

        /// <summary>
        /// Ticks counts 100-nanosecond intervals since midnight of year 1, and ToString writes that
        /// non-negative long as plain digits, so the default is a long digit string that parses
        /// straight back to this fixed past date.
        /// </summary>
        private static readonly string RefreshTimeDefault = new DateTime(2018, 1, 1).Ticks.ToString();

        /// <summary>
        /// Starts at 1, the same value Reset writes, so a reset and a fresh install read alike.
        /// </summary>
        public static int DefaultPage
        {
			get => AppSettings.GetValueOrDefault(DefaultPageKey, PageDefault);
			set => AppSettings.AddOrUpdateValue(DefaultPageKey, value);
        }
        private static readonly int PageDefault = 1;

        /// <summary>
        /// First-read pattern used by most properties from here on: the Contains check plus
        /// AddOrUpdateValue stores the empty default when the key is missing, so after any read the
        /// key exists, and GetValueOrDefault then returns the stored value.
        /// </summary>
        public static string GamerTag
        {
            get
            {
                if (!AppSettings.Contains(GamerTagKey))
                {
                    // Without this write the getter would still return the default; the write only
                    // makes the key present, so later Contains checks elsewhere see it as set.
                    AppSettings.AddOrUpdateValue(GamerTagKey, GamerTagDefault);
                }

                return AppSettings.GetValueOrDefault(GamerTagKey, GamerTagDefault);
            }
            set => AppSettings.AddOrUpdateValue(GamerTagKey, value);
        }

        /// <summary>
        /// Same pattern as GamerTag on its own key, so the friend's tag and the user's tag never
        /// overwrite each other.
        /// </summary>
        public static string FriendGamerTag
        {
            get
            {
                if (!AppSettings.Contains(FriendGamerTagKey))
                {
                    AppSettings.AddOrUpdateValue(FriendGamerTagKey, FriendGamerTagDefault);
                }

                return AppSettings.GetValueOrDefault(FriendGamerTagKey, FriendGamerTagDefault);
            }
            set => AppSettings.AddOrUpdateValue(FriendGamerTagKey, value);
        }

        /// <summary>
        /// GameInfoName, GameInfoStoreLink, GameInfoImage and GameInfoTitleID all default to an
        /// empty string, and Reset assigns none of the four, so they keep their last stored values
        /// across a Reset.
        /// </summary>
        public static string GameInfoName
        {
            get
            {
                if (!AppSettings.Contains(GameInfoNameKey))
                {
                    AppSettings.AddOrUpdateValue(GameInfoNameKey, GameInfoNameDefault);
                }

                return AppSettings.GetValueOrDefault(GameInfoNameKey, GameInfoNameDefault);
            }
            set => AppSettings.AddOrUpdateValue(GameInfoNameKey, value);
        }

        public static string GameInfoStoreLink
        {
            get
            {
                if (!AppSettings.Contains(GameInfoStoreLinkKey))
                {
                    AppSettings.AddOrUpdateValue(GameInfoStoreLinkKey, GameInfoStoreLinkDefault);
                }

                return AppSettings.GetValueOrDefault(GameInfoStoreLinkKey, GameInfoStoreLinkDefault);
            }
            set => AppSettings.AddOrUpdateValue(GameInfoStoreLinkKey, value);
        }

        public static string GameInfoImage
        {
            get
            {
                if (!AppSettings.Contains(GameInfoImageKey))
                {
                    AppSettings.AddOrUpdateValue(GameInfoImageKey, GameInfoImageDefault);
                }

                return AppSettings.GetValueOrDefault(GameInfoImageKey, GameInfoImageDefault);
            }
            set => AppSettings.AddOrUpdateValue(GameInfoImageKey, value);
        }

        public static string GameInfoTitleID
        {
            get
            {
                if (!AppSettings.Contains(GameInfoTitleIDKey))
                {
                    AppSettings.AddOrUpdateValue(GameInfoTitleIDKey, GameInfoTitleIDDefault);
                }

                return AppSettings.GetValueOrDefault(GameInfoTitleIDKey, GameInfoTitleIDDefault);
            }
            set => AppSettings.AddOrUpdateValue(GameInfoTitleIDKey, value);
        }

        /// <summary>
        /// Empty by default; Reset leaves this value untouched.
        /// </summary>
        public static string GameClipID
        {
            get
            {
                if (!AppSettings.Contains(GameClipIDKey))
                {
                    AppSettings.AddOrUpdateValue(GameClipIDKey, GameClipIDDefault);
                }

                return AppSettings.GetValueOrDefault(GameClipIDKey, GameClipIDDefault);
            }
            set => AppSettings.AddOrUpdateValue(GameClipIDKey, value);
        }

		/// <summary>
		/// Empty by default; like GameClipID, it is not assigned by Reset.
		/// </summary>
		public static string GameSCID
		{
			get
			{
				if (!AppSettings.Contains(GameSCIDKey))
				{
					AppSettings.AddOrUpdateValue(GameSCIDKey, GameSCIDDefault);
				}

				return AppSettings.GetValueOrDefault(GameSCIDKey, GameSCIDDefault);
			}
			set => AppSettings.AddOrUpdateValue(GameSCIDKey, value);
		}

        /// <summary>
        /// Empty until set. Reset writes the empty string back, which reads the same as never set,
        /// although the key then stays present.
        /// </summary>
        public static string GamerXUID
        {
            get
            {
                if (!AppSettings.Contains(GamerXUIDKey))
                {
                    AppSettings.AddOrUpdateValue(GamerXUIDKey, GamerXUIDDefault);
                }

                return AppSettings.GetValueOrDefault(GamerXUIDKey, GamerXUIDDefault);
            }
            set => AppSettings.AddOrUpdateValue(GamerXUIDKey, value);
        }

        /// <summary>
        /// Stored as a DateTime, unlike RefreshTime, which stores ticks as text. The default is a
        /// fixed past date, so any comparison with DateTime.Now finds a never-set value already in
        /// the past.
        /// </summary>
        public static DateTime TokenRefreshExpire
        {
            get
            {
                if (!AppSettings.Contains(TokenRefreshExpireKey))
                {
                    AppSettings.AddOrUpdateValue(TokenRefreshExpireKey, TokenRefreshExpireDefault);
                }

                return AppSettings.GetValueOrDefault(TokenRefreshExpireKey, TokenRefreshExpireDefault);
            }
            set => AppSettings.AddOrUpdateValue(TokenRefreshExpireKey, value);
        }

        /// <summary>
        /// An empty string is the unset value. Reset clears this together with RefreshToken and
        /// XSTSToken and moves TokenRefreshExpire in the same pass.
        /// </summary>
        public static string AccessToken
        {
            get
            {
                if (!AppSettings.Contains(AccessTokenKey))
                {
                    AppSettings.AddOrUpdateValue(AccessTokenKey, AccessTokenDefault);
                }

                return AppSettings.GetValueOrDefault(AccessTokenKey, AccessTokenDefault);
            }
            set => AppSettings.AddOrUpdateValue(AccessTokenKey, value);
        }

        /// <summary>
        /// Same empty-string default and first-read pattern as AccessToken.
        /// </summary>
        public static string RefreshToken
        {
            get
            {
                if (!AppSettings.Contains(RefreshTokenKey))
                {
                    AppSettings.AddOrUpdateValue(RefreshTokenKey, RefreshTokenDefault);
                }

                return AppSettings.GetValueOrDefault(RefreshTokenKey, RefreshTokenDefault);
            }
            set => AppSettings.AddOrUpdateValue(RefreshTokenKey, value);
        }

        /// <summary>
        /// Kept apart from GamerXUID under its own key; Reset empties both.
        /// </summary>
        public static string FriendGamerXUID
        {
            get
            {
                if (!AppSettings.Contains(FriendGamerXUIDKey))
                {
                    AppSettings.AddOrUpdateValue(FriendGamerXUIDKey, FriendGamerXUIDDefault);
                }

                return AppSettings.GetValueOrDefault(FriendGamerXUIDKey, FriendGamerXUIDDefault);
            }
            set => AppSettings.AddOrUpdateValue(FriendGamerXUIDKey, value);
        }
        
        /// <summary>
        /// Empty by default; neither this nor ProfileGameBG is assigned by Reset.
        /// </summary>
        public static string ProfileBG
        {
            get
            {
                if (!AppSettings.Contains(ProfileBGKey))
                {
                    AppSettings.AddOrUpdateValue(ProfileBGKey, ProfileBGDefault);
                }

                return AppSettings.GetValueOrDefault(ProfileBGKey, ProfileBGDefault);
            }
            set => AppSettings.AddOrUpdateValue(ProfileBGKey, value);
        }

        public static string ProfileGameBG
        {
            get
            {
                if (!AppSettings.Contains(ProfileGameBGKey))
                {
                    AppSettings.AddOrUpdateValue(ProfileGameBGKey, ProfileGameBGDefault);
                }

                return AppSettings.GetValueOrDefault(ProfileGameBGKey, ProfileGameBGDefault);
            }
            set => AppSettings.AddOrUpdateValue(ProfileGameBGKey, value);
        }

		/// <summary>
		/// The default is _CultureInfo[0], captured when the type initializes. The setter accepts
		/// any string and does not check it against _CultureInfo.
		/// </summary>
		public static string Language
		{
			get
			{
			    if (!AppSettings.Contains(LanguageKey))
			    {
			        AppSettings.AddOrUpdateValue(LanguageKey, LanguageDefault);
			    }

				return AppSettings.GetValueOrDefault(LanguageKey, LanguageDefault);
			}
			set => AppSettings.AddOrUpdateValue(LanguageKey, value);
		}

        /// <summary>
        /// Reads false until set, but Reset assigns true, so after a Reset this returns true rather
        /// than its first-read default.
        /// </summary>
        public static bool IsRated
        {
            get
            {
                if (!AppSettings.Contains(IsRatedKey))
                {
                    AppSettings.AddOrUpdateValue(IsRatedKey, IsRatedDefault);
                }

                return AppSettings.GetValueOrDefault(IsRatedKey, IsRatedDefault);
            }
            set => AppSettings.AddOrUpdateValue(IsRatedKey, value);
        }

        /// <summary>
        /// Defaults to true, and Reset writes true as well.
        /// </summary>
        public static bool ShowTips
        {
            get
            {
                if (!AppSettings.Contains(ShowTipsKey))
                {
                    AppSettings.AddOrUpdateValue(ShowTipsKey, ShowTipsDefault);
                }

                return AppSettings.GetValueOrDefault(ShowTipsKey, ShowTipsDefault);
            }
            set => AppSettings.AddOrUpdateValue(ShowTipsKey, value);
        }

        /// <summary>
        /// Backed by DefaultNotificationKey. Its default, NotificationDefault, is declared just
        /// below rather than with the other defaults, and is true.
        /// </summary>
        public static bool IsNotified
        {
            get
            {
                if (!AppSettings.Contains(DefaultNotificationKey))
                {
                    AppSettings.AddOrUpdateValue(DefaultNotificationKey, NotificationDefault);
                }

                return AppSettings.GetValueOrDefault(DefaultNotificationKey, NotificationDefault);
            }
            set => AppSettings.AddOrUpdateValue(DefaultNotificationKey, value);
        }

        private static readonly bool NotificationDefault = true;

        /// <summary>
        /// Defaults to false, and Reset writes false.
        /// </summary>
        public static bool IsFriendMode
        {
            get
            {
                if (!AppSettings.Contains(IsFriendModeKey))
                {
                    AppSettings.AddOrUpdateValue(IsFriendModeKey, IsFriendModeDefault);
                }

                return AppSettings.GetValueOrDefault(IsFriendModeKey, IsFriendModeDefault);
            }
            set => AppSettings.AddOrUpdateValue(IsFriendModeKey, value);
        }

        /// <summary>
        /// Defaults to false and is not assigned by Reset, so it keeps its last stored value.
        /// </summary>
        public static bool IsDoItLater
        {
            get
            {
                if (!AppSettings.Contains(DefaultDoItLaterKey))
                {
                    AppSettings.AddOrUpdateValue(DefaultDoItLaterKey, IsDoItLaterDefault);
                }

                return AppSettings.GetValueOrDefault(DefaultDoItLaterKey, IsDoItLaterDefault);
            }
            set => AppSettings.AddOrUpdateValue(DefaultDoItLaterKey, value);
        }

        /// <summary>
        /// Defaults to true, and Reset writes true.
        /// </summary>
        public static bool IsDialogShow
	    {
			get
			{
				if (!AppSettings.Contains(DefaultDialogShowKey))
				{
					AppSettings.AddOrUpdateValue(DefaultDialogShowKey, IsDialogShowDefault);
				}

				return AppSettings.GetValueOrDefault(DefaultDialogShowKey, IsDialogShowDefault);
			}
			set => AppSettings.AddOrUpdateValue(DefaultDialogShowKey, value);
		}

		/// <summary>
		/// A number kept as text with default "0"; callers must parse it, and Reset writes the same
		/// "0".
		/// </summary>
		public static string Achievement
		{
			get
			{
				if (!AppSettings.Contains(DefaultAchievementKey))
				{
					AppSettings.AddOrUpdateValue(DefaultAchievementKey, AchievementDefault);
				}

				return AppSettings.GetValueOrDefault(DefaultAchievementKey, AchievementDefault);
			}
			set => AppSettings.AddOrUpdateValue(DefaultAchievementKey, value);
		}

		/// <summary>
		/// Empty by default; this and FriendProfileImage are not assigned by Reset.
		/// </summary>
		public static string GamerProfileImage
		{
			get
			{
				if (!AppSettings.Contains(DefaultGamerProfileImageKey))
				{
					AppSettings.AddOrUpdateValue(DefaultGamerProfileImageKey, GamerProfileImageDefault);
				}

				return AppSettings.GetValueOrDefault(DefaultGamerProfileImageKey, GamerProfileImageDefault);
			}
			set => AppSettings.AddOrUpdateValue(DefaultGamerProfileImageKey, value);
		}

		public static string FriendProfileImage
		{
			get
			{
				if (!AppSettings.Contains(DefaultFriendProfileImageKey))
				{
					AppSettings.AddOrUpdateValue(DefaultFriendProfileImageKey, FriendProfileImageDefault);
				}

				return AppSettings.GetValueOrDefault(DefaultFriendProfileImageKey, FriendProfileImageDefault);
			}
			set => AppSettings.AddOrUpdateValue(DefaultFriendProfileImageKey, value);
		}

		/// <summary>
		/// PlayerStatus, OnlineStatus, MemberStatus and ConnectStatus are free-text values with the
		/// defaults "GoodPlayer", "Offline", "Silver" and "fail". Reset writes those same strings,
		/// so each matches a fresh install's first read.
		/// </summary>
		public static string PlayerStatus
		{
			get
			{
				if (!AppSettings.Contains(DefaultPlayerStatusKey))
				{
					AppSettings.AddOrUpdateValue(DefaultPlayerStatusKey, PlayerStatusDefault);
				}

				return AppSettings.GetValueOrDefault(DefaultPlayerStatusKey, PlayerStatusDefault);
			}
			set => AppSettings.AddOrUpdateValue(DefaultPlayerStatusKey, value);
		}

		public static string OnlineStatus
		{
			get
			{
				if (!AppSettings.Contains(DefaultOnlineStatusKey))
				{
					AppSettings.AddOrUpdateValue(DefaultOnlineStatusKey, OnlineStatusDefault);
				}

				return AppSettings.GetValueOrDefault(DefaultOnlineStatusKey, OnlineStatusDefault);
			}
			set => AppSettings.AddOrUpdateValue(DefaultOnlineStatusKey, value);
		}

		public static string MemberStatus
		{
			get
			{
				if (!AppSettings.Contains(DefaultMemberStatusKey))
				{
					AppSettings.AddOrUpdateValue(DefaultMemberStatusKey, MemberStatusDefault);
				}

				return AppSettings.GetValueOrDefault(DefaultMemberStatusKey, MemberStatusDefault);
			}
			set => AppSettings.AddOrUpdateValue(DefaultMemberStatusKey, value);
		}

		public static string ConnectStatus
		{
			get
			{
				if (!AppSettings.Contains(DefaultConnectStatusKey))
				{
					AppSettings.AddOrUpdateValue(DefaultConnectStatusKey, ConnectStatusDefault);
				}

				return AppSettings.GetValueOrDefault(DefaultConnectStatusKey, ConnectStatusDefault);
			}
			set => AppSettings.AddOrUpdateValue(DefaultConnectStatusKey, value);
		}

        /// <summary>
        /// Empty by default; Reset clears it along with the other token values.
        /// </summary>
        public static string XSTSToken
		{
			get
			{
				if (!AppSettings.Contains(XSTSTokenKey))
				{
                    AppSettings.AddOrUpdateValue(XSTSTokenKey, XSTSTokenDefault);
				}

                return AppSettings.GetValueOrDefault(XSTSTokenKey, XSTSTokenDefault);
			}
            set => AppSettings.AddOrUpdateValue(XSTSTokenKey, value);
		}

        /// <summary>
        /// A string, not a bool, with default "authorizedMode", so callers compare text. Reset does
        /// not assign it.
        /// </summary>
        public static string IsTokenWorkaround
		{
			get
			{
				if (!AppSettings.Contains(IsTokenWorkaroundKey))
				{
					AppSettings.AddOrUpdateValue(IsTokenWorkaroundKey, IsTokenWorkaroundDefault);
				}

				return AppSettings.GetValueOrDefault(IsTokenWorkaroundKey, IsTokenWorkaroundDefault);
			}
			set => AppSettings.AddOrUpdateValue(IsTokenWorkaroundKey, value);
		}
		
		/// <summary>
		/// A list held as one string, empty by default; the layout of its contents is set by
		/// whatever writes it, and Reset empties it.
		/// </summary>
		public static string GameClipList
		{
			get 
			{
                if (!AppSettings.Contains(DefaultGameClipListKey))
                {
                    AppSettings.AddOrUpdateValue(DefaultGameClipListKey, GameClipListDefault);
                }

				return AppSettings.GetValueOrDefault(DefaultGameClipListKey, GameClipListDefault);
			}
			set => AppSettings.AddOrUpdateValue(DefaultGameClipListKey, value);
		}

        /// <summary>
        /// Same shape as GameClipList: one string, empty by default, emptied by Reset.
        /// </summary>
        public static string ScreenshotList
        {
            get
            {
                if (!AppSettings.Contains(DefaultScreenshotListKey))
                {
                    AppSettings.AddOrUpdateValue(DefaultScreenshotListKey, ScreenshotListDefault);
                }

                return AppSettings.GetValueOrDefault(DefaultScreenshotListKey, ScreenshotListDefault);
            }
            set => AppSettings.AddOrUpdateValue(DefaultScreenshotListKey, value);
        }

        /// <summary>
        /// A caller's LaunchCount++ expands to a get and then a set, which means two separate store
        /// calls. On first use the get also stores the 0 default.
        /// </summary>
        public static int LaunchCount
        {
            get
            {
                if (!AppSettings.Contains(DefaultLaunchCountKey))
                {
                    AppSettings.AddOrUpdateValue(DefaultLaunchCountKey, LaunchCountDefault);
                }

                return AppSettings.GetValueOrDefault(DefaultLaunchCountKey, LaunchCountDefault);
            }
            set => AppSettings.AddOrUpdateValue(DefaultLaunchCountKey, value);
        }
        
        /// <summary>
        /// Static readonly initializers run in declaration order when the class is first used,
        /// before any getter runs, so placing them after the properties does no harm; only
        /// LanguageDefault depends on another field.
        /// </summary>
        private static readonly string GamerTagDefault = "";
		private static readonly string FriendGamerTagDefault = string.Empty;
		private static readonly string GameInfoTitleIDDefault = string.Empty;
		private static readonly string GameClipIDDefault = string.Empty;
		private static readonly string GameSCIDDefault = string.Empty;
		private static readonly string GameInfoStoreLinkDefault = string.Empty;
		private static readonly string GameInfoNameDefault = string.Empty;
		private static readonly string GameInfoImageDefault = string.Empty;
        private static readonly string GamerXUIDDefault = string.Empty;
        /// <summary>
        /// A fixed past date that TokenRefreshExpire returns until something sets it.
        /// </summary>
        private static readonly DateTime TokenRefreshExpireDefault = new DateTime(2018, 1, 1);
        private static readonly string RefreshTokenDefault = string.Empty;
        private static readonly string AccessTokenDefault = string.Empty;
        private static readonly string FriendGamerXUIDDefault = string.Empty;
        /// <summary>
        /// Indexes _CultureInfo, which is already filled in because it is declared earlier in the
        /// class.
        /// </summary>
        private static readonly string LanguageDefault = _CultureInfo[0];
        private static readonly bool IsRatedDefault = false;
        private static readonly bool ShowTipsDefault = true;
        private static readonly bool IsFriendModeDefault = false;
        private static readonly bool IsDialogShowDefault = true;
        private static readonly bool IsDoItLaterDefault = false;
        private static readonly string AchievementDefault = "0";
        private static readonly string GamerProfileImageDefault = "";
        private static readonly string FriendProfileImageDefault = "";
        private static readonly string PlayerStatusDefault = "GoodPlayer";
        private static readonly string OnlineStatusDefault = "Offline";
        private static readonly string MemberStatusDefault = "Silver";
        private static readonly string ConnectStatusDefault = "fail";
        private static readonly string GameClipListDefault = "";
        private static readonly string ScreenshotListDefault = "";
        private static readonly int LaunchCountDefault = 0;
        private static readonly string ProfileBGDefault = "";
        private static readonly string ProfileGameBGDefault = "";
        private static readonly string XSTSTokenDefault = "";
        /// <summary>
        /// The only non-empty string default among the token-related values; Reset leaves the
        /// stored value as it is.
        /// </summary>
        private static readonly string IsTokenWorkaroundDefault = "authorizedMode";

        /// <summary>
        /// Assigns each listed property through its setter, one store write each, in the order
        /// shown. Keys not listed (the GameInfo values, GameClipID, GameSCID, ProfileBG,
        /// ProfileGameBG, IsDoItLater, both profile images and IsTokenWorkaround) keep their stored
        /// values. Most writes equal the field defaults, but IsRated becomes true, and RefreshTime
        /// and TokenRefreshExpire get a fixed date later than their defaults.
        /// </summary>
        public static void Reset()
		{
			// The writes do not happen as a group: if one throws, the ones before it have already
			// been applied.
			ScreenshotList = "";
			GameClipList = "";
			ScreenshotNumber = 0;
			GameClipNumber = 0;
			DefaultPage = 1;
			GamerTag = "";
			FriendGamerTag = "";
            GamerXUID = "";
            FriendGamerXUID = "";
			// Reads _CultureInfo[0] at call time, so if that entry has been changed, the changed
			// value is written rather than the captured LanguageDefault.
			Language = _CultureInfo[0];
			IsRated = true;
			ShowTips = true;
			IsNotified = true;
			IsFriendMode = false;
			IsDialogShow = true;
			Achievement = "0";
			// Stored as ticks text in the same form as RefreshTimeDefault, so one long.Parse path
			// handles both.
			RefreshTime = new DateTime(2018, 1, 17).Ticks.ToString();
			PlayerStatus = "GoodPlayer";
			OnlineStatus = "Offline";
			MemberStatus = "Silver";
			ConnectStatus = "fail";
			LaunchCount = 0;
            XSTSToken = "";
            AccessToken = "";
            RefreshToken = "";
            // Stored as a DateTime, matching TokenRefreshExpire's type, and kept in step with the
            // RefreshTime date written above.
            TokenRefreshExpire = new DateTime(2018, 1, 17);
		}
    }
}
