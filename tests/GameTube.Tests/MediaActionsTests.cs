using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using GameTubePortable.ViewModels;
using Xunit;

namespace GameTube.Tests
{
    // My media of RocketTiger: play a clip, view a screenshot, download a screenshot, share a clip or a screenshot.
    [Collection("App")]
    public class MediaActionsTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// Shared by every test in the class; its Url is the base of every media link the asserts
        /// expect.
        /// </summary>
        private readonly ServerFixture _Server;

        public MediaActionsTests(ServerFixture inServer)
        {
            _Server = inServer;
        }

        // Sets the gamertag and waits for the last of the clips.
        private static void ShowMyMedia(AppSession inApp)
        {
            inApp.ApplyGamertag("RocketTiger");
            // The quoted date is matched as a list header, so a bare date elsewhere on the screen
            // does not end the wait.
            inApp.DumpUntil("\"2024/05/22\"");
        }

        [Fact]
        public void TappingAClipPlaysItAndTheClipsAfterItAndTappingAScreenshotShowsIt()
        {
            using (AppSession tApp = new AppSession())
            {
                ShowMyMedia(tApp);
                Assert.Contains("START: GameClipActivity", tApp.Run("item GameClipsListView 3"));
                string tPlayer = tApp.Run("dump").Split('\n').First(l => l.Contains("PlayerView videoView_view"));
                // Every clip is served from the same file, so the number of times its URL appears
                // is the number of clips queued from the tapped one on.
                Assert.Equal(6, Regex.Matches(tPlayer, Regex.Escape(_Server.Url + "media/clip.mp4")).Count);
                Assert.Contains("FINISH: GameClipActivity", tApp.Run("tap imagebutton_closeSingle"));

                tApp.Run("page mediaviewpager 1");
                // Waits until the screenshot list has drawn, so the item tap below does not land
                // on the clip list.
                tApp.DumpUntil("list_button_DownloadButton");
                Assert.Contains("START: ScreenShotActivity", tApp.Run("item GameClipsListView 2"));
                Assert.Contains("ImageViewAsync image_thumbnail " + _Server.Url + "media/shot.png", tApp.Run("dump"));
                Assert.Contains("FINISH: ScreenShotActivity", tApp.Run("tap imagebutton_closeSingle"));
                Assert.StartsWith("MainActivity", tApp.Run("dump"));

                // The player view model is one instance for the whole process; after Reset it must
                // hold no target, or a later session would open with this clip.
                ClipPlayerViewModel.Instance.Reset();
                Assert.Null(ClipPlayerViewModel.Instance.VideoTargetUri);
            }
        }

        [Fact]
        public void DownloadingAScreenshotStoresTheServersFileAndAgainDownloadsItAnew()
        {
            using (AppSession tApp = new AppSession())
            {
                ShowMyMedia(tApp);
                tApp.Run("page mediaviewpager 1");
                tApp.DumpUntil("list_button_DownloadButton");
                tApp.Run("tap list_button_DownloadButton");
                Assert.True(tApp.Shows("TOAST: Adding file to download queue"));
                // The download goes under the phone stub's data folder, named after the screenshot
                // id.
                string tFile = Path.Combine(Android.Stub.Phone.DataFolder, "Pictures", "DVRXBOX", "Screenshots", "shot-rt-01.png");
                byte[] tServerBytes = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "data", "media", "shot.png"));
                // Reading can throw while the file is open for writing, which counts as not done
                // yet. Comparing with the served bytes also rejects a partial file; the wait gives
                // up after ten seconds.
                Assert.True(SpinWait.SpinUntil(() => { try { return File.ReadAllBytes(tFile).SequenceEqual(tServerBytes); } catch (IOException) { return false; } }, 10000)); // still being written
                string tScreen = tApp.Run("dump");
                // Only one row may carry the downloaded icon, so marking every row as downloaded
                // fails here.
                Assert.Equal(1, Regex.Matches(tScreen, "list_button_DownloadButton @drawable/button_Clip_Downloaded").Count);
                Assert.Contains("list_button_DownloadButton @drawable/button_Clip_DownloadStored", tScreen);
                tApp.Run("tap list_button_DownloadButton");
                Assert.True(tApp.Shows("TOAST: File existed"));

                // With the network off the download stays paused until the tries run out, then it has failed.
                Android.Stub.Phone.NetworkConnected = false;
                tApp.Run("tap list_button_DownloadButton");
                Assert.True(tApp.Shows("TOAST: Download is canceled"));
                // The network flag lives on the static phone stub and stays off unless it is set
                // back here.
                Android.Stub.Phone.NetworkConnected = true;
            }
        }

        [Fact]
        public void SharingGivesTheLinkOrTheFileThroughTheFileProvider()
        {
            using (AppSession tApp = new AppSession())
            {
                ShowMyMedia(tApp);
                // The second command picks the share option: refresh_page shares the link as text,
                // troubleshoot_page shares the file through the provider.
                tApp.Run("tap list_button_ShareButton", "tap refresh_page");
                Assert.True(tApp.Shows("type=text/plain data= extras={android.intent.extra.TEXT=" + _Server.Url + "media/clip.mp4,"));
                tApp.Run("tap list_button_ShareButton", "tap troubleshoot_page");
                Assert.True(tApp.Shows("type=video/* data= extras={android.intent.extra.STREAM=content://com.soltetrodesign.fileprovider/"));
                // The shared file is the local copy named after the clip id, under Gameclips.
                Assert.Contains("/Pictures/DVRXBOX/Gameclips/clip-rt-01.mp4}", tApp.Output.ToString());

                tApp.Run("page mediaviewpager 1");
                tApp.DumpUntil("list_button_DownloadButton");
                tApp.Run("tap list_button_ShareButton", "tap troubleshoot_page");
                Assert.True(tApp.Shows("type=image/* data= extras={android.intent.extra.STREAM=content://com.soltetrodesign.fileprovider/"));
                Assert.Contains("/Pictures/DVRXBOX/Screenshots/shot-rt-01.png}", tApp.Output.ToString());
            }
        }
    }
}
