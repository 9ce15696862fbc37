using System;
using System.Threading;
using Xunit;

namespace GameTube.Tests
{
    // Search and sort on My media (RocketTiger's clips: Skyline Racers, Deep Orbit, Pirate Tides).
    [Collection("App")]
    public class SearchSortTests : IClassFixture<ServerFixture>
    {
        private static void ShowMyMedia(AppSession inApp)
        {
            inApp.DumpUntil("setup_apply_button");
            DumpUntilGone(inApp, "ViewPager"); // the start-up frame switch leaves the login page alone first
            inApp.Run("type setup_gamertag_text RocketTiger", "tap setup_apply_button");
            inApp.DumpUntil("list_entry_title \"Pirate Tides\"");
        }

        // Dumps the screen until the text is gone, for up to 20 seconds; gives back the last screen.
        private static string DumpUntilGone(AppSession inApp, string inText)
        {
            string tScreen = inApp.Run("dump");
            DateTime tEnd = DateTime.Now.AddSeconds(20);
            while (tScreen.Contains(inText) && DateTime.Now < tEnd)
            {
                Thread.Sleep(200);
                tScreen = inApp.Run("dump");
            }
            return tScreen;
        }

        [Fact]
        public void SearchFiltersTheListByTitle()
        {
            using (AppSession tApp = new AppSession())
            {
                ShowMyMedia(tApp);
                tApp.Run("tap toolbarSearch", "type toolbarSearchText deep");
                string tScreen = DumpUntilGone(tApp, "\"Skyline Racers\"");
                Assert.Contains("list_entry_title \"Deep Orbit\"", tScreen);
                Assert.DoesNotContain("\"Pirate Tides\"", tScreen);

                tApp.Run("type toolbarSearchText zzz");
                tScreen = DumpUntilGone(tApp, "\"Deep Orbit\"");
                Assert.DoesNotContain("list_entry_title", tScreen);

                tApp.Run("tap toolbarSearchClear");
                tScreen = tApp.DumpUntil("\"Skyline Racers\"");
                Assert.Contains("EditText toolbarSearchText \"\"", tScreen);

                tApp.Run("type toolbarSearchText pirate");
                DumpUntilGone(tApp, "\"Skyline Racers\"");
                tApp.Run("tap toolbarSearchBack");
                tScreen = tApp.DumpUntil("\"Skyline Racers\"");
                Assert.DoesNotContain("toolbarSearchText", tScreen);
                Assert.Contains("toolbar_title \"RocketTiger\"", tScreen);
                Assert.Contains("\"Deep Orbit\"", tScreen);
            }
        }

        [Fact]
        public void FilterTogglesGameNameAndPublishTimeOrder()
        {
            using (AppSession tApp = new AppSession())
            {
                ShowMyMedia(tApp);
                tApp.Run("tap toolbarFilter");
                string tScreen = tApp.DumpUntil("list_entry_header \"Deep Orbit\"");
                Assert.Contains("TOAST: Game Name", tApp.Output.ToString());
                Assert.Contains("toolbarFilter @drawable/ic_filter_remove", tScreen);
                Assert.True(tScreen.IndexOf("\"Deep Orbit\"") < tScreen.IndexOf("\"Pirate Tides\""));
                Assert.True(tScreen.IndexOf("\"Pirate Tides\"") < tScreen.IndexOf("\"Skyline Racers\""));

                tApp.Run("tap toolbarFilter");
                tScreen = tApp.DumpUntil("list_entry_header \"2024/05/28\"");
                Assert.Contains("TOAST: Publish Time", tApp.Output.ToString());
                Assert.Contains("toolbarFilter @drawable/ic_filter", tScreen);
                Assert.DoesNotContain("ic_filter_remove", tScreen);
                Assert.True(tScreen.IndexOf("\"Skyline Racers\"") < tScreen.IndexOf("\"Deep Orbit\""));
            }
        }
    }
}
