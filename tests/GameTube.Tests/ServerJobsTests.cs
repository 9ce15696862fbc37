using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using GameTubePortable;
using GameTubePortable.Helpers;
using GameTubePortable.Models;
using GameTubePortable.ViewModels;
using GameTubePortable.XboxLive;
using Xunit;

namespace GameTube.Tests
{
    // The jobs of the core against the DVR Hub replacement, through the view models and XboxLiveManager.
    [Collection("App")]
    public class ServerJobsTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _Server;

        public ServerJobsTests(ServerFixture _Server)
        {
            this._Server = _Server;
            // Settings outlive a test, so each test starts from a fresh phone and English. The
            // deals test switches to zh-CN, and this resets it.
            CoreRulesTests.FreshPhone();
            Settings.Language = "en-US";
        }

        static void WaitUntil(Func<bool> _Done)
        {
            // Fails with a message after 15 seconds instead of hanging the run.
            Assert.True(SpinWait.SpinUntil(_Done, 15000), "the view model did not finish");
        }

        static (bool Success, string Message) ApplyGamertag(string _Gamertag)
        {
            // The result comes from another thread; the collection lets the test block until it
            // arrives.
            BlockingCollection<(bool, string)> tResults = new BlockingCollection<(bool, string)>();
            Notify_Setting_Updated tHandler = (_Success, _Message) => tResults.Add((_Success, _Message));
            SettingViewModel.Instance.Delegate_Notify_Login_Updated += tHandler;
            try
            {
                SettingViewModel.Instance.Initialize(_Gamertag);
                Assert.True(tResults.TryTake(out (bool, string) tResult, 15000), "no login result");
                return tResult;
            }
            finally
            {
                // The view model is a single instance, so the handler is removed here; otherwise
                // later logins would still add to this test's collection.
                SettingViewModel.Instance.Delegate_Notify_Login_Updated -= tHandler;
            }
        }

        static (LOADING_TYPE Type, string Label) FirstMessage(Action _Start, params LOADING_TYPE[] _Types)
        {
            BlockingCollection<(LOADING_TYPE, string)> tMessages = new BlockingCollection<(LOADING_TYPE, string)>();
            // Only the listed message types are kept; the view model's other loading messages are
            // ignored.
            Notify_LoadingStatusUpdated tHandler = (_Type, _Label, _Menu, _TextOnly, _Page) => { if (_Types.Contains(_Type)) tMessages.Add((_Type, _Label)); };
            LoadingAnimation.Instance.Delegate_Notify_LoadingStatus_Updated += tHandler;
            try
            {
                _Start();
                // Only the first matching message is returned.
                Assert.True(tMessages.TryTake(out (LOADING_TYPE, string) tMessage, 15000), "no message");
                return tMessage;
            }
            finally
            {
                LoadingAnimation.Instance.Delegate_Notify_LoadingStatus_Updated -= tHandler;
            }
        }

        static MediaViewModel LoadAllPages(MEDIA_TYPE _Type, Func<int> _Total)
        {
            MediaViewModel tMedia = new MediaViewModel(_Type);
            tMedia.Delegate_Notify_MediaData_Updated += (_Clear, _Kind) => { };
            tMedia.Delegate_Notify_ContinueMediaDataUpdated += () => { };
            // The view model asks for the next page through this event; starting it again with the
            // token pages through to the end.
            tMedia.Delegate_Notify_ContinueDownload += _Token => Task.Run(() => tMedia.Start(_Token));
            tMedia.Start();
            // Both must hold: a nonzero total and no refresh running.
            WaitUntil(() => _Total() > 0 && !tMedia.IsRefreshing());
            return tMedia;
        }

        [Fact]
        public void ApplyingAGamertagSavesItsProfileAndAnUnknownOneIsNotFound()
        {
            (bool Success, string Message) tResult = ApplyGamertag("rockettiger");
            Assert.True(tResult.Success);
            Assert.Equal("RocketTiger", Settings.GamerTag);
            Assert.Equal("2533274800000001", Settings.GamerXUID);

            tResult = ApplyGamertag("Nobody Here");
            Assert.False(tResult.Success);
            Assert.Equal(MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_FAILED), tResult.Message);
            // A failed lookup leaves the saved gamertag as it was.
            Assert.Equal("RocketTiger", Settings.GamerTag);

            // A network that answers every address with its own web page gives a failed login, not none.
            WebApplication tPortal = WebApplication.Create();
            tPortal.Urls.Add("http://127.0.0.1:0");
            tPortal.MapGet("/{**path}", () => Results.Content("<html><body>Sign in to the network</body></html>", "text/html"));
            tPortal.Start();
            // Points the app at the portal; the finally block points it back before stopping the
            // portal, so later tests do not reach a stopped server.
            Environment.SetEnvironmentVariable("GAMETUBE_SERVER", tPortal.Urls.First() + "/");
            try
            {
                tResult = ApplyGamertag("QuietFalcon");
                Assert.False(tResult.Success);
                Assert.Equal(MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_UNEXCEPTION), tResult.Message);
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAMETUBE_SERVER", _Server.Url);
                tPortal.StopAsync().Wait();
            }
        }

        [Fact]
        public void MyGameClipsPageThroughEveryPageAndMyScreenshotsLoadCachedInSettings()
        {
            Settings.GamerTag = "RocketTiger";
            Settings.GamerXUID = "2533274800000001";

            MediaViewModel tClips = LoadAllPages(MEDIA_TYPE.GAMECLIP, () => Settings.GameClipNumber);
            // Seven clips in all across the pages, while Settings keeps only the first three.
            Assert.Equal(7, Settings.GameClipNumber);
            Assert.Equal(Enumerable.Range(1, 7).Select(i => "clip-rt-0" + i), tClips._MediaDataListFromXBOXLive.Select(c => c.id));
            Assert.Equal(new[] { "clip-rt-01", "clip-rt-02", "clip-rt-03" }, Newtonsoft.Json.JsonConvert.DeserializeObject<MediaDataStub[]>(Settings.GameClipList).Select(c => c.id));
            Assert.StartsWith(_Server.Url + "media/", tClips._MediaDataListFromXBOXLive[0].mainUri);

            MediaViewModel tShots = LoadAllPages(MEDIA_TYPE.SCREENSHOT, () => Settings.ScreenshotNumber);
            Assert.Equal(4, Settings.ScreenshotNumber);
            // The sorted list also holds Advert entries, which are left out before comparing.
            Assert.Equal(new[] { "shot-rt-01", "shot-rt-02", "shot-rt-03", "shot-rt-04" }, tShots.GetSortedList(true).Where(s => s.ID != "Advert").Select(s => s.ID));
            Assert.Contains("shot-rt-01", Settings.ScreenshotList);
        }

        [Fact]
        public void FriendListSplitsOnlineFromOffline()
        {
            Settings.GamerTag = "RocketTiger";
            FriendViewModel tFriends = new FriendViewModel();
            TaskCompletionSource<bool> tLoaded = new TaskCompletionSource<bool>();
            // Earlier updates are ignored; only REFRESH_DATA means the list has loaded.
            tFriends.Delegate_Notify_Friend_Updated += (_Clear, _Type) => { if (_Type == DATA_UPDATE_TYPE.REFRESH_DATA) tLoaded.TrySetResult(true); };

            tFriends.Start(true);
            Assert.True(tLoaded.Task.Wait(15000));

            tFriends.NotifyFilterTypeChanged(FilterType.ONLINE);
            Assert.Equal(new[] { "QuietFalcon" }, tFriends.GetSortedList().Where(f => f.ID != "Advert").Select(f => f.ID));
            // The list is cleaned before the filter changes, so offline friends are not appended
            // after the online ones.
            tFriends.CleanList();
            tFriends.NotifyFilterTypeChanged(FilterType.OFFLINE);
            Assert.Equal(new[] { "LoneWolf 77" }, tFriends.GetSortedList().Where(f => f.ID != "Advert").Select(f => f.ID));
        }

        [Fact]
        public void ShowRoomTabsListTheirOwnTitlesAndATitleHasItsDetail()
        {
            foreach ((FilterType Type, string[] Names) tTab in new[]
            {
                (FilterType.GAMEINFO_POPULAR, new[] { "Deep Orbit", "Pirate Tides", "Skyline Racers" }),
                (FilterType.GAMEINFO_RELEASE, new[] { "Block World", "Iron Legion", "Night Runner" }),
                (FilterType.GAMEINFO_GAMEPASS, new[] { "Block World", "Iron Legion", "Skyline Racers", "Star Garden" }),
            })
            {
                GameInfoViewModel tGames = new GameInfoViewModel(tTab.Type);
                TaskCompletionSource<bool> tLoaded = new TaskCompletionSource<bool>();
                tGames.Delegate_Notify_GameInfo_Updated += (_Clear, _Kind) => { if (!_Clear) tLoaded.TrySetResult(true); };
                tGames.Start();
                Assert.True(tLoaded.Task.Wait(15000));
                // Names are sorted before comparing because only which titles a tab lists is
                // checked, not their order.
                Assert.Equal(tTab.Names, tGames.GetSortedList().Select(g => g.Name).OrderBy(n => n));

                // Picks a title other than the first one received, so detail that always follows
                // the first title fails.
                GameInfoDataModel tChosen = tGames.GetSortedList().First(g => g.GAMEID != tGames._GameInfoListFromXBOXLive[0].id);
                Assert.True(tGames.SetGameInfoData(tChosen));
                Assert.Equal(tChosen.GAMEID, GameInfoPlayerDataModel.Instance.GameInfoData.id);
            }

            // Titles whose Date is all zeros or not a date at all must still be listed on the
            // release tab.
            GameInfoViewModel tUndated = new GameInfoViewModel(FilterType.GAMEINFO_RELEASE)
            {
                _XboxToken = new BodyXboxLiveManager("[{\"id\":\"1\",\"name\":\"Zero Date\",\"Date\":\"0000-00-00\"},{\"id\":\"2\",\"name\":\"Odd Date\",\"Date\":\"soon\"}]")
            };
            TaskCompletionSource<bool> tUndatedLoaded = new TaskCompletionSource<bool>();
            tUndated.Delegate_Notify_GameInfo_Updated += (_Clear, _Kind) => { if (!_Clear) tUndatedLoaded.TrySetResult(true); };
            tUndated.Start();
            Assert.True(tUndatedLoaded.Task.Wait(15000));
            Assert.Equal(new[] { "Odd Date", "Zero Date" }, tUndated.GetSortedList().Select(g => g.Name).OrderBy(n => n));

            // The detail is looked up from the store link kept in Settings; category, price and
            // images come from the server.
            Settings.GameInfoStoreLink = "https://www.microsoft.com/en-us/p/deep-orbit/9NDEEPORBIT2";
            GameDetailStub tDetail = new XboxLiveManager().GetGameDetailAsync().Result;
            Assert.True(tDetail.Result);
            Assert.Equal("Shooter", tDetail.Category);
            Assert.Equal("$39.99", tDetail.Price);
            Assert.Equal(new[] { _Server.Url + "media/shot.png" }, tDetail.Image);
        }

        [Fact]
        public void GamesAndDlcOnSaleFollowTheRegion()
        {
            Assert.Equal(new[] { "Deep Orbit", "Skyline Racers" }, Deals(FilterType.GAMEDISCOUNT_GAME));
            Assert.Equal(new[] { "Skyline Racers Car Pack" }, Deals(FilterType.GAMEDISCOUNT_DLC));

            // Another region gives other deals; the constructor sets English back for the next
            // test.
            Settings.Language = "zh-CN";
            Assert.Equal(new[] { "Pirate Tides" }, Deals(FilterType.GAMEDISCOUNT_GAME));
            Assert.Equal(new[] { "Pirate Tides Ship Pack" }, Deals(FilterType.GAMEDISCOUNT_DLC));
        }

        static string[] Deals(FilterType _Type)
        {
            GameDiscountViewModel tDeals = new GameDiscountViewModel(_Type);
            TaskCompletionSource<bool> tLoaded = new TaskCompletionSource<bool>();
            tDeals.Delegate_Notify_GameDiscount_Updated += (_Clear, _Kind) => { if (!_Clear) tLoaded.TrySetResult(true); };
            tDeals.Start();
            Assert.True(tLoaded.Task.Wait(15000));
            return tDeals.GetSortedList().Where(d => d.tag != "Advert").Select(d => d.title).OrderBy(t => t).ToArray();
        }

        [Fact]
        public void ASingleClipResolvesToItsLink()
        {
            MediaViewModel tClips = new MediaViewModel(MEDIA_TYPE.GAMECLIP);
            Assert.Equal(_Server.Url + "media/clip.mp4", tClips.GetSingleGameclip("clip-rt-02", "00000000-0000-0000-0000-000065530002"));
            // With a different second argument, the same clip id gives an empty string, not a
            // link.
            Assert.Equal("", tClips.GetSingleGameclip("clip-rt-02", "00000000-0000-0000-0000-000065530001"));

            // A server that does not answer gives no link after the thirty seconds the lookup waits.
            BodyXboxLiveManager tSilent = new BodyXboxLiveManager(_Server.Url + "media/clip.mp4");
            // The gate is closed here and opened again in finally, so the waiting task never stays
            // blocked after the test.
            tSilent.Gate.Reset();
            MediaViewModel tWaiting = new MediaViewModel(MEDIA_TYPE.GAMECLIP) { _XboxToken = tSilent };
            Task<string> tLink = Task.Run(() => tWaiting.GetSingleGameclip("clip-rt-02", "00000000-0000-0000-0000-000065530002"));
            try
            {
                // Forty seconds leaves room above the thirty-second wait of the lookup.
                Assert.True(tLink.Wait(40000), "the lookup still waits");
                Assert.Equal("", tLink.Result);
            }
            finally
            {
                tSilent.Gate.Set();
            }
        }

        [Fact]
        public void ServerDownGivesNoNetworkAndAPrivateFriendListGivesNoPermission()
        {
            // Binding port 0 and stopping again gives a port with nothing listening, so
            // connections are refused rather than answered.
            TcpListener tListener = new TcpListener(IPAddress.Loopback, 0);
            tListener.Start();
            int tDeadPort = ((IPEndPoint)tListener.LocalEndpoint).Port;
            tListener.Stop();
            Environment.SetEnvironmentVariable("GAMETUBE_SERVER", "http://127.0.0.1:" + tDeadPort + "/");
            try
            {
                (bool Success, string Message) tResult = ApplyGamertag("RocketTiger");
                Assert.False(tResult.Success);
                Assert.Equal(NETWORK_STATUS.NO_NETWORK, SettingViewModel.Instance.GetConnectStatus());
                // EndsWith because the message can carry text before the no-network description.
                Assert.EndsWith(MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_NONETWORK), tResult.Message);

                // Signed in, my screenshots come from the metadata service; with it down the page says so.
                Settings.GamerTag = "RocketTiger";
                Settings.GamerXUID = "2533274800000001";
                // With an XSTS token set, screenshots come from the metadata service, which is
                // also at the dead address.
                Settings.XSTSToken = "XBL3.0 x=1;token";
                MediaViewModel tShots = new MediaViewModel(MEDIA_TYPE.SCREENSHOT);
                tShots.Delegate_Notify_MediaData_Updated += (_Clear, _Kind) => { };
                Assert.Equal(MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_UNEXCEPTION), FirstMessage(() => tShots.Start(), LOADING_TYPE.SHOW_MESSAGE_ONLY).Label);
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAMETUBE_SERVER", _Server.Url);
            }

            // Signed in, an empty answer of the DVR Hub for my screenshots is a failure the page shows.
            Settings.IsTokenWorkaround = "tokenMode";
            // tokenMode sends the screenshot request to the DVR Hub, which answers with nothing
            // here.
            MediaViewModel tEmpty = new MediaViewModel(MEDIA_TYPE.SCREENSHOT) { _XboxToken = new BodyXboxLiveManager("") };
            tEmpty.Delegate_Notify_MediaData_Updated += (_Clear, _Kind) => { };
            Assert.Equal(MultipleLanguage.Description(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_UNEXCEPTION), FirstMessage(() => tEmpty.Start(), LOADING_TYPE.SHOW_MESSAGE_ONLY).Label);

            // Without a token, the friend list comes from the server, where HiddenOwl's list is
            // private.
            Settings.XSTSToken = "";
            Settings.GamerTag = "HiddenOwl";
            FriendViewModel tFriends = new FriendViewModel();
            (LOADING_TYPE Type, string Label) tMessage = FirstMessage(() => tFriends.Start(true), LOADING_TYPE.SHOW_NO_PERMISSION_MESSAGE_ONLY, LOADING_TYPE.SHOW_MESSAGE_ONLY);
            Assert.Equal(LOADING_TYPE.SHOW_NO_PERMISSION_MESSAGE_ONLY, tMessage.Type);
            Assert.Equal(NETWORK_STATUS.NO_PERMISSION, tFriends._XboxToken.GetNetworkStatus(XboxLiveManager.FUNCTION_TYPE.FRIEND));
        }
    }
}
