using Xunit;

namespace GameTube.Tests
{
    // Drawer "Friend List" splits RocketTiger's friends online / offline; a tapped friend opens friend mode with the
    // friend's profile, clips and screenshots; exitFriendPage goes back to the list.
    [Collection("App")]
    public class FriendsTests : IClassFixture<ServerFixture>
    {
        private static void OpenFriendList(AppSession inApp)
        {
            inApp.ApplyGamertag("RocketTiger");
            // The drawer is opened only after the media list has loaded.
            inApp.DumpUntil("list_entry_title \"Pirate Tides\"");
            inApp.Run("wait 1", "menu nav_friends");
        }

        [Fact]
        public void FriendListSplitsOnlineFromOffline()
        {
            using (AppSession tApp = new AppSession())
            {
                OpenFriendList(tApp);
                tApp.DumpUntil("list_entry_gamertag \"QuietFalcon\"");
                // Images load after the text; the second wait is for the thumbnail address.
                string tOnline = tApp.DumpUntil("list_entry_thumbimg http");
                Assert.Contains("TextView toolbar_title \"Friend List\"", tOnline);
                Assert.Contains("list_entry_title \"Playing Skyline Racers\"", tOnline);
                // The image comes from the local server.
                Assert.Contains("list_entry_thumbimg http://127.0.0.1:", tOnline);
                Assert.DoesNotContain("LoneWolf 77", tOnline);

                // Page 1 is the offline tab.
                tApp.Run("page friendviewpager 1");
                string tOffline = tApp.DumpUntil("list_entry_gamertag \"LoneWolf 77\"");
                Assert.Contains("list_entry_title \"Last seen 2h ago\"", tOffline);
                Assert.DoesNotContain("QuietFalcon", tOffline);
            }
        }

        [Fact]
        public void TappedFriendOpensTheFriendsMedia()
        {
            using (AppSession tApp = new AppSession())
            {
                OpenFriendList(tApp);
                tApp.DumpUntil("list_entry_gamertag \"QuietFalcon\"");
                // Row 0 is QuietFalcon, the first online friend.
                tApp.Run("item ListView_Friend 0");
                tApp.DumpUntil("UFragmentProfile_TextProfileGameScore \"3120\"");
                // The score shows before the gamer icon, so the icon is waited for separately.
                string tProfile = tApp.DumpUntil("toolbarFriendGamericon http");
                Assert.Contains("TextView toolbar_title \"QuietFalcon\"", tProfile);
                Assert.Contains("ImageViewAsync toolbarFriendGamericon http://", tProfile);

                // Page 1 holds the friend's clips and page 2 the screenshots.
                tApp.Run("page commonmediaviewpager 1");
                Assert.Contains("list_entry_title \"Block World\"", tApp.DumpUntil("Block World"));
                tApp.Run("page commonmediaviewpager 2");
                Assert.Contains("list_entry_title \"Pirate Tides\"", tApp.DumpUntil("Pirate Tides"));

                tApp.Run("tap toolbarFriendProfile");
                Assert.Contains("UFragmentProfile_TextProfileGamertag \"QuietFalcon\"", tApp.DumpUntil("UFragmentProfile"));

                tApp.Run("page commonmediaviewpager 1", "tap exitFriendPage");
                string tList = tApp.DumpUntil("list_entry_thumbimg http");
                Assert.Contains("TextView toolbar_title \"Friend List\"", tList);
                // After exit the friend-mode toolbar items are gone.
                Assert.DoesNotContain("toolbarFriendGamericon", tList);
                Assert.DoesNotContain("toolbarFilter", tList);
            }
        }
    }
}
