using Xunit;

namespace GameTube.Tests
{
    // Search and sort on My media (RocketTiger's clips: Skyline Racers, Deep Orbit, Pirate Tides).
    [Collection("App")]
    public class SearchSortTests : IClassFixture<ServerFixture>
    {
        private static void ShowMyMedia(AppSession inApp)
        {
            inApp.ApplyGamertag("RocketTiger");
            // All three titles must be listed before searching; otherwise the filters below test a
            // list that is still filling.
            inApp.DumpUntil("list_entry_title \"Pirate Tides\"");
        }

        [Fact]
        public void SearchFiltersTheListByTitle()
        {
            using (AppSession tApp = new AppSession())
            {
                ShowMyMedia(tApp);
                tApp.Run("tap toolbarSearch", "type toolbarSearchText deep");
                // The filter applies after the typing, so the wait is for a title to leave; a dump
                // taken at once could still show the full list.
                string tScreen = tApp.DumpUntilGone("\"Skyline Racers\"");
                Assert.Contains("list_entry_title \"Deep Orbit\"", tScreen);
                Assert.DoesNotContain("\"Pirate Tides\"", tScreen);

                tApp.Run("type toolbarSearchText zzz");
                tScreen = tApp.DumpUntilGone("\"Deep Orbit\"");
                // A text that matches no title leaves no entries at all.
                Assert.DoesNotContain("list_entry_title", tScreen);

                tApp.Run("tap toolbarSearchClear");
                tScreen = tApp.DumpUntil("\"Skyline Racers\"");
                // Clearing empties the field and brings back every title.
                Assert.Contains("EditText toolbarSearchText \"\"", tScreen);

                tApp.Run("type toolbarSearchText pirate");
                tApp.DumpUntilGone("\"Skyline Racers\"");
                // Back closes the search bar and brings back the full list, not the last "pirate"
                // filter.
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
                // The first tap sorts by game name, so the headers are titles in A to Z order:
                // Deep Orbit, Pirate Tides, Skyline Racers.
                string tScreen = tApp.DumpUntil("list_entry_header \"Deep Orbit\"");
                Assert.Contains("TOAST: Game Name", tApp.Output.ToString());
                Assert.Contains("toolbarFilter @drawable/ic_filter_remove", tScreen);
                Assert.True(tScreen.IndexOf("\"Deep Orbit\"") < tScreen.IndexOf("\"Pirate Tides\""));
                Assert.True(tScreen.IndexOf("\"Pirate Tides\"") < tScreen.IndexOf("\"Skyline Racers\""));

                tApp.Run("tap toolbarFilter");
                // The second tap brings back the date headers.
                tScreen = tApp.DumpUntil("list_entry_header \"2024/05/28\"");
                Assert.Contains("TOAST: Publish Time", tApp.Output.ToString());
                Assert.Contains("toolbarFilter @drawable/ic_filter", tScreen);
                // "ic_filter" is a prefix of "ic_filter_remove", so only this check proves the
                // icon changed back.
                Assert.DoesNotContain("ic_filter_remove", tScreen);
                Assert.True(tScreen.IndexOf("\"Skyline Racers\"") < tScreen.IndexOf("\"Deep Orbit\""));
            }
        }
    }
}
