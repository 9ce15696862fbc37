using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using GameTubePortable;
using GameTubePortable.Helpers;
using GameTubePortable.JSON;
using GameTubePortable.Models;
using GameTubePortable.ViewModels;
using GameTubePortable.XboxLive;
using Xunit;

namespace GameTube.Tests
{
    // Answers every request with one body, as the DVR Hub service would, so the view models run their own result handlers.
    // While the gate is closed, a request waits, as one to a slow server does.
    class BodyXboxLiveManager : XboxLiveManager
    {
        private readonly string _Body;

        /// <summary>
        /// Starts open, so requests answer at once unless a test resets it.
        /// </summary>
        public ManualResetEventSlim Gate { get; } = new ManualResetEventSlim(true);

        public BodyXboxLiveManager(string _Body)
        {
            this._Body = _Body;
        }

        protected override string SendXBOXLiveRequest(ref NETWORK_STATUS inNetworkStatus, SERVER_URL_TYPE _URLType, string _ContinueToken = "")
        {
            // Blocks the request thread, not the test, until Gate is set.
            Gate.Wait();
            return _Body;
        }
    }

    [Collection("App")]
    public class CoreRulesTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// Starts from a new data folder and reloads the language tables, so each test sees
        /// defaults: no gamertag, language "System".
        /// </summary>
        internal static string FreshPhone()
        {
            string tFolder = AppSession.NewDataFolder();
            Android.Stub.Phone.Reset(tFolder);
            MultipleLanguage.Initialize();
            return tFolder;
        }

        static string Day(int _DaysAgo)
        {
            // Day(2) gives the time two days before now as "yyyy-MM-dd HH:mm:ss".
            return DateTime.Now.AddDays(-_DaysAgo).ToString("yyyy-MM-dd HH:mm:ss");
        }

        static void WaitFor(TaskCompletionSource<bool> _Done)
        {
            Assert.True(_Done.Task.Wait(10000), "no data update from the view model");
        }

        [Fact]
        public void LanguageTextFollowsTheSettingAndSystemTakesThePhoneCulture()
        {
            FreshPhone();
            // The two arrays pair by index: tLanguages[i] should give tGameClip[i].
            string[] tLanguages = { "en-US", "zh-TW", "zh-CN", "es-ES", "pt-PT", "ru-RU", "uk-UA", "pt-BR", "fr-FR", "de-DE" };
            string[] tGameClip = { "Game Clip", "遊戲影片", "游戏影片", "Clip del juego", "Clipes de jogos", "Игровой клип", "Ігровий кліп", "Clipes de Jogos", "Extrait de jeu", "Videoaufnahmen" };
            for (int i = 0; i < tLanguages.Length; i++)
            {
                Settings.Language = tLanguages[i];
                Assert.Equal(tGameClip[i], MultipleLanguage.Description(DESCRIPTION_CONTENT.PAGE_TITLE_GAMECLIP));
            }
            // A language without its own text falls back to English.
            Settings.Language = "ja-JP";
            Assert.Equal("Game Clip", MultipleLanguage.Description(DESCRIPTION_CONTENT.PAGE_TITLE_GAMECLIP));

            CultureInfo tCulture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
                // "System" reads back as the phone culture, not as "System".
                Settings.Language = "System";
                Assert.Equal("Extrait de jeu", MultipleLanguage.Description(DESCRIPTION_CONTENT.PAGE_TITLE_GAMECLIP));
                Assert.Equal("fr-FR", Settings.Language);
                Assert.Equal("fr-FR", MultipleLanguage.GetCurrentCulture());
            }
            finally
            {
                // Put back so the culture set here does not leak into other tests.
                CultureInfo.CurrentCulture = tCulture;
            }
        }

        [Fact]
        public void MediaListSortsByDateOrTitleAndSearchesByKeyword()
        {
            FreshPhone();
            Settings.GamerTag = "Tester";
            // Dates 03-05, 03-07, 03-01, 03-06 for s1..s4; newest first gives s2, s4, s1, s3.
            string tBody = "[" + string.Join(",", new[] { ("s1", "Halo Infinite", "2024-03-05"), ("s2", "Forza Horizon 5", "2024-03-07"), ("s3", "Halo 5", "2024-03-01"), ("s4", "Gears 5", "2024-03-06") }
                .Select(s => "{\"screenshotId\":\"" + s.Item1 + "\",\"titleName\":\"" + s.Item2 + "\",\"datePublished\":\"" + s.Item3 + "T10:00:00Z\",\"state\":\"\"," +
                             "\"thumbnails\":[{\"uri\":\"http://x/" + s.Item1 + "_t.png\"}],\"screenshotUris\":[{\"uri\":\"http://x/" + s.Item1 + ".png\"}]}")) + "]";
            MediaViewModel tMedia = new MediaViewModel(MEDIA_TYPE.SCREENSHOT) { _XboxToken = new BodyXboxLiveManager(tBody) };
            TaskCompletionSource<bool> tUpdated = new TaskCompletionSource<bool>();
            tMedia.Delegate_Notify_MediaData_Updated += (_Clear, _Type) => { if (_Type == DATA_UPDATE_TYPE.REFRESH_DATA) tUpdated.TrySetResult(true); };

            tMedia.Start();
            WaitFor(tUpdated);

            tMedia.ClearDataModelList();
            var tByDate = tMedia.GetSortedList(true);
            // An Advert row comes first, ahead of the newest screenshot.
            Assert.Equal("Advert", tByDate[0].ID);
            Assert.Equal(new[] { "s2", "s4", "s1", "s3" }, tByDate.Skip(1).Select(m => m.ID));
            Assert.True(tByDate[1].SHOW_HEADER);
            Assert.Equal("2024/03/07", tByDate[1].TAG);

            tMedia.NotifyFilterTypeChanged(FilterType.GAME_TITLE);
            tMedia.ClearDataModelList();
            // Adverts are left out because only the title order is checked.
            Assert.Equal(new[] { "Forza Horizon 5", "Gears 5", "Halo 5", "Halo Infinite" }, tMedia.GetSortedList(true).Where(m => m.ID != "Advert").Select(m => m.Title));

            tMedia.NotifyFilterTypeChanged(FilterType.SEARCH_KEYWORD, "halo");
            // The lower-case "halo" finds "Halo" titles, so the keyword match ignores case.
            Assert.Equal(new[] { "Halo 5", "Halo Infinite" }, tMedia.GetSortedList(false).Where(m => m.ID != "Advert").Select(m => m.Title));
            tMedia.ResetSearch();

            // A download cancelled while the server is still answering ends the refresh, so the next one can start.
            BodyXboxLiveManager tSlow = new BodyXboxLiveManager(tBody);
            // Closed before Start, so the refresh hangs in the request until the gate opens.
            tSlow.Gate.Reset();
            MediaViewModel tCancelled = new MediaViewModel(MEDIA_TYPE.SCREENSHOT) { _XboxToken = tSlow };
            tCancelled.Delegate_Notify_MediaData_Updated += (_Clear, _Type) => { };
            tCancelled.Start();
            Assert.True(SpinWait.SpinUntil(tCancelled.IsRefreshing, 10000));
            Thread.Sleep(200);
            tCancelled.CancelHandleDownloadDataTask();
            // Opening the gate after the cancel lets the blocked request return; the refresh must
            // then end.
            tSlow.Gate.Set();
            Assert.True(SpinWait.SpinUntil(() => !tCancelled.IsRefreshing(), 10000), "the cancelled refresh never ended");
        }

        [Fact]
        public void FriendsSplitOnlineOfflineWithAnAdvertAfterEveryFifth()
        {
            FreshPhone();
            // Friends 0 to 6 are online, 7 to 9 offline.
            string tBody = "[" + string.Join(",", Enumerable.Range(0, 10).Select(i =>
                "{\"gamertag\":\"" + (i < 7 ? "on" : "off") + i + "\",\"online\":\"" + (i < 7 ? "Online" : "Offline") + "\",\"primaryinfo\":\"\",\"image\":\"\"}")) + "]";
            FriendViewModel tFriends = new FriendViewModel() { _XboxToken = new BodyXboxLiveManager(tBody) };
            TaskCompletionSource<bool> tUpdated = new TaskCompletionSource<bool>();
            tFriends.Delegate_Notify_Friend_Updated += (_Clear, _Type) => { if (_Type == DATA_UPDATE_TYPE.REFRESH_DATA) tUpdated.TrySetResult(true); };

            tFriends.Start(true);
            WaitFor(tUpdated);

            tFriends.NotifyFilterTypeChanged(FilterType.ONLINE);
            // An Advert follows the first friend, and another follows the next five.
            Assert.Equal(new[] { "on0", "Advert", "on1", "on2", "on3", "on4", "on5", "Advert", "on6" }, tFriends.GetSortedList().Select(f => f.ID));

            tFriends.CleanList();
            tFriends.NotifyFilterTypeChanged(FilterType.OFFLINE);
            // Three offline friends still get the Advert after the first.
            Assert.Equal(new[] { "off7", "Advert", "off8", "off9" }, tFriends.GetSortedList().Select(f => f.ID));
        }

        [Fact]
        public void DealsSplitGamesFromDlcAndSortByLatestStart()
        {
            FreshPhone();
            // G1 starts 10 days ago, G2 2 days ago by GoldStartDate, and G3 only has zero dates
            // ("0", "0000-00-00"). The "1" in the second field marks D1 and D2 as DLC.
            var tDeals = new[]
            {
                ("G1", "0", Day(10), "0000-00-00", "", ""),
                ("G2", "0", "0", Day(2), "0000-00-00 00:00:00", ""),
                ("G3", "0", "0000-00-00", "0", "", "0"),
                ("D1", "1", Day(1), "", "", ""),
                ("D2", "1", "", "", "", Day(3)),
            };
            string tBody = "[" + string.Join(",", tDeals.Select(d => "{\"ProductId\":\"" + d.Item1 + "\",\"Title\":\"" + d.Item1 + "\",\"IsAddon\":\"" + d.Item2 +
                "\",\"StartDate\":\"" + d.Item3 + "\",\"GoldStartDate\":\"" + d.Item4 + "\",\"EAStartDate\":\"" + d.Item5 + "\",\"XGPStartDate\":\"" + d.Item6 + "\"}")) + "]";

            GameDiscountViewModel tGames = LoadDeals(FilterType.GAMEDISCOUNT_GAME, tBody);
            var tGameRows = tGames.GetSortedList();
            Assert.Equal("Advert", tGameRows[0].tag);
            // Latest start first: G2 (2 days), G1 (10 days), then G3 with no usable date.
            Assert.Equal(new[] { "G2", "G1", "G3" }, tGameRows.Skip(1).Select(d => d.title));
            // A deal with no usable start date takes 30 days before today.
            Assert.Equal(DateTime.Now.AddDays(-30).Date, tGameRows[3].global_start_date.Date);
            Assert.True(tGames.SetGameDiscountData(tGameRows[1]));
            // The chosen deal is held in the shared player model.
            Assert.Equal("G2", GameDiscountPlayerDataModel.Instance.GameDiscountData.id);

            tGames.NotifyFilterTypeChanged(FilterType.GAME_TITLE, "");
            Assert.Equal(new[] { "G1", "G2", "G3" }, tGames.GetSortedList().Where(d => d.tag != "Advert").Select(d => d.title));

            GameDiscountViewModel tDlc = LoadDeals(FilterType.GAMEDISCOUNT_DLC, tBody);
            // D1 (1 day ago) comes before D2, whose only date is XGPStartDate 3 days ago.
            Assert.Equal(new[] { "D1", "D2" }, tDlc.GetSortedList().Where(d => d.tag != "Advert").Select(d => d.title));
        }

        static GameDiscountViewModel LoadDeals(FilterType _Type, string _Body)
        {
            GameDiscountViewModel tDeals = new GameDiscountViewModel(_Type) { _XboxToken = new BodyXboxLiveManager(_Body) };
            TaskCompletionSource<bool> tUpdated = new TaskCompletionSource<bool>();
            tDeals.Delegate_Notify_GameDiscount_Updated += (_Clear, _Kind) => { if (!_Clear) tUpdated.TrySetResult(true); };
            tDeals.Start();
            WaitFor(tUpdated);
            return tDeals;
        }

        [Fact]
        public void SettingsSurviveARestartOfTheStore()
        {
            string tFolder = FreshPhone();
            SettingViewModel tSettings = SettingViewModel.Instance;
            tSettings.SetGamerTag("Major Nelson");
            tSettings.Language = "de-DE";
            tSettings.IsRated = true;
            tSettings.LaunchCount = 7;
            tSettings.RefreshTime = new DateTime(2024, 5, 6, 7, 8, 9);
            Settings.TokenRefreshExpire = new DateTime(2025, 1, 2, 3, 4, 5);

            // Same folder, so the values must come back from what was stored there.
            Android.Stub.Phone.Reset(tFolder);
            Assert.Equal("Major Nelson", tSettings.GetGamertag());
            Assert.Equal("de-DE", tSettings.Language);
            Assert.True(tSettings.IsRated);
            Assert.Equal(7, tSettings.LaunchCount);
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), tSettings.RefreshTime);
            Assert.Equal(new DateTime(2025, 1, 2, 3, 4, 5), Settings.TokenRefreshExpire);

            // A new folder gives the defaults again.
            FreshPhone();
            Assert.Equal("", tSettings.GetGamertag());
            Assert.Equal("System", tSettings.Language);

            // A store made anew stays the one in use when the one it replaced is collected.
            SettingViewModel tLive = ReplaceStore();
            // ReplaceStore is not inlined, so nothing here still holds the first store when it is
            // collected.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.Same(tLive, SettingViewModel.Instance);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static SettingViewModel ReplaceStore()
        {
            // The result is dropped; only the second store stays referenced.
            SettingViewModel.ForceInitialize();
            return SettingViewModel.ForceInitialize();
        }

        [Fact]
        public void AChosenClubIsKeptAndFilteringKeepsTheClubs()
        {
            FreshPhone();
            ClubViewModel tClubs = new ClubViewModel();
            // The club list is put straight in, with no request.
            ClubViewModel._ClubListFromXBOXLive = new List<ClubStub>
            {
                new ClubStub(new ClubSet { title = "Halo", name = "Spartans", image = "http://x/spartans.png" }),
                new ClubStub(new ClubSet { title = "Forza", name = "Drivers", image = "http://x/drivers.png" }),
            };

            ClubDataModel tDrivers = tClubs.GetSortedList().First(c => c.UserName == "Drivers");
            Assert.True(tClubs.SetClubData(tDrivers));
            Assert.Equal("Drivers", ClubPlayerDataModel.Instance.ClubData.name);

            tClubs.TriggerFilter(FilterType.GAME_TITLE);
            // Names are sorted before comparing, so only membership is checked, not order.
            Assert.Equal(new[] { "Drivers", "Spartans" }, tClubs.CachedSortedList.Select(c => c.UserName).OrderBy(n => n));
        }

        [Fact]
        public void AMessageReadsItsUrlAsText()
        {
            XBOXAPI_MESSAGE_JSON tMessages = Newtonsoft.Json.JsonConvert.DeserializeObject<XBOXAPI_MESSAGE_JSON>("[{\"messageUrl\":\"https://x/messages/1\"}]");
            // Compared as object, so the value must equal the string itself, not some other type
            // holding the same text.
            Assert.Equal<object>("https://x/messages/1", tMessages[0].messageUrl);
        }
    }
}
