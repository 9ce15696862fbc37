using Xunit;

namespace GameTube.Tests
{
    // Job E: a gamertag on the login page opens My media with every page of the clips and the profile with its picture;
    // an unknown one stays there.
    [Collection("App")]
    public class MyMediaTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void GamertagOpensMyMediaWithAllClipPages()
        {
            using (AppSession tApp = new AppSession())
            {
                tApp.ApplyGamertag("RocketTiger");
                // The clips come in pages, and this date header is on the last of them, so it
                // appearing means every page has loaded.
                string tScreen = tApp.DumpUntil("list_entry_header \"2024/05/22\"");
                Assert.Contains("TextView toolbar_title \"RocketTiger\"", tScreen);
                // Ending at "http" only checks that an address was set for the icon, not which
                // one.
                Assert.Contains("ImageViewAsync toolbarGamericon http", tScreen);
                Assert.Contains("TextView list_entry_title \"Skyline Racers\"", tScreen);
                Assert.Contains("TextView list_entry_title \"Pirate Tides\"", tScreen);
                Assert.Contains("TextView list_entry_header \"2024/05/22\"", tScreen);

                tApp.Run("page mediaviewpager 2");
                // The profile picture loads after the page opens, so the assert waits for it.
                Assert.Contains("ImageViewAsync UFragmentProfile_PictureProfile http", tApp.DumpUntil("UFragmentProfile_PictureProfile http"));
            }
        }

        [Fact]
        public void UnknownGamertagStaysOnTheLoginPage()
        {
            using (AppSession tApp = new AppSession())
            {
                tApp.ApplyGamertag("NoSuchGamer");
                string tScreen = tApp.DumpUntil("Invalid gamer tag");
                Assert.Contains("TextView setup_info_text \"Invalid gamer tag\"", tScreen);
                Assert.Contains("TextView toolbar_title \"Account\"", tScreen);
                // An unknown gamertag must not build the media pager at all.
                Assert.DoesNotContain("mediaviewpager", tScreen);
            }
        }
    }
}
