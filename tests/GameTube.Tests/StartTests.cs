using Xunit;

namespace GameTube.Tests
{
    // The host starts MainActivity from the manifest; on a first run the first screen is the login page.
    [Collection("App")]
    public class StartTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void FirstRunShowsTheLoginPage()
        {
            using (AppSession tApp = new AppSession())
            {
                // Checked on captured output, showing MainActivity was launched.
                Assert.Contains("START: MainActivity", tApp.Output.ToString());
                // Waits for the title, since the page may render after start.
                string tScreen = tApp.DumpUntil("toolbar_title \"Account\"");
                Assert.Contains("Button setup_apply_button", tScreen);
                Assert.Contains("TextView toolbar_title \"Account\"", tScreen);
                Assert.DoesNotContain("mediaviewpager", tScreen);
            }
        }
    }
}
