using System.Text.RegularExpressions;
using Xunit;

namespace GameTube.Tests
{
    // The Show Room: each tab loads its own list, and a title opens with its profile, clips, images and store link.
    [Collection("App")]
    public class ShowRoomTests : IClassFixture<ServerFixture>
    {
        // From the login page of a new user, through the drawer, to the tab showing the cover of that title.
        private static string OpenShowRoomTab(AppSession inApp, int inTab, string inTitleId)
        {
            // A new user starts on the Account page.
            inApp.DumpUntil("toolbar_title \"Account\"");
            inApp.Run("menu nav_show_room");
            // Waits for the default tab's first cover before paging.
            inApp.DumpUntil("list_entry_thumbimgA");
            inApp.Run("page gameinfoviewpager " + inTab);
            // Covers of the tabs already shown stay in the dump, so the wait is for a cover id
            // from the requested tab only.
            return inApp.DumpUntil("thumb.png?id=" + inTitleId);
        }

        [Fact]
        public void GamePassTabShowsItsOwnCovers()
        {
            using (AppSession tApp = new AppSession())
            {
                string tScreen = OpenShowRoomTab(tApp, 2, "1700000007");
                // Four covers in slot order A to D; 1700000002 is a cover of tab 1, so its absence
                // shows this tab did not take covers from there.
                Assert.Matches("thumbimgA \\S+id=1700000001\\s+\\S+ list_entry_thumbimgB \\S+id=1700000007\\s+\\S+ list_entry_thumbimgC \\S+id=1700000006\\s+\\S+ list_entry_thumbimgD \\S+id=1700000004\\s", tScreen);
                Assert.DoesNotContain("id=1700000002", tScreen);

                tApp.Run("tap list_entry_thumbimgB");
                tApp.DumpUntil("\"Star Garden\"");
                // The store button on Star Garden gives the server-error toast.
                Assert.Contains("TOAST: Unexpected server error, please try again later", tApp.Run("tap gotoXBOXStore"));
            }
        }

        [Fact]
        public void OpeningATitleShowsItsProfileMediaAndStoreLink()
        {
            using (AppSession tApp = new AppSession())
            {
                OpenShowRoomTab(tApp, 1, "1700000002");
                tApp.Run("tap list_entry_thumbimgA");
                // Waits for the clip count, then checks each profile field filled from the title's
                // detail.
                string tProfile = tApp.DumpUntil("UFragmentProfile_TextProfileGameClip \"4\"");
                Assert.Contains("UFragmentProfile_TextProfileGameClip \"4\"", tProfile);
                Assert.Contains("UFragmentProfile_TextProfileGamertag \"Skyline Racers\"", tProfile);
                // Category and rating are shown joined by " | ".
                Assert.Contains("UFragmentProfile_TextProfilePlayer \"Racing | ESRB\"", tProfile);
                Assert.Contains("UFragmentProfile_TextProfileMessage \"Skyline Racers for Xbox.\"", tProfile);
                Assert.Contains("UFragmentProfile_TextProfileGameScore \"$29.99\"", tProfile);
                Assert.Contains("UFragmentProfile_TextProfileVIP \"Example Studios\"", tProfile);

                tApp.Run("page commonmediaviewpager 1");
                // The title's four clips, each listed under its name, match the count of 4 on the
                // profile.
                Assert.Equal(4, Regex.Matches(tApp.DumpUntil("list_entry_title \"Skyline Racers\""), "list_entry_title \"Skyline Racers\"").Count);
                tApp.Run("page commonmediaviewpager 2");
                Assert.Matches("list_entry_thumbimg \\S+/media/shot.png", tApp.DumpUntil("/media/shot.png"));

                // The store link goes out as a VIEW intent wrapping the title's store address,
                // percent-encoded in murl.
                Assert.Contains("INTENT: action=android.intent.action.VIEW type= data=https://click.linksynergy.com/deeplink?id=YOUR_AFFILIATE_ID&mid=24542&murl=https%3A%2F%2Fwww.microsoft.com%2Fp%2Fskyline-racers%2F9NSKYRACER01", tApp.Run("tap gotoXBOXStore"));
                tApp.Run("tap exitFriendPage");
                // Leaving the title returns to the Show Room pager on the same tab.
                Assert.Contains("ViewPager gameinfoviewpager", tApp.DumpUntil("thumb.png?id=1700000002"));
            }
        }
    }
}
