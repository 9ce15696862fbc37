using Xunit;

namespace GameTube.Tests
{
    // Games On Sale: the deals of the chosen language's region, games and DLC on two tabs; Purchase and Recording.
    [Collection("App")]
    public class GamesOnSaleTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void DealsOfTheRegionAreSplitIntoGamesAndDlc()
        {
            using (AppSession tApp = new AppSession())
            {
                // List item 10 gives German text; its region's deals fail to load and the loading
                // text says so.
                tApp.ChooseLanguage("10", "menu nav_gamediscount");
                Assert.Contains("txtLayout_LoadingText \"Das herunterladen der Daten von Xbox Live ist Gescheitert.\"", tApp.DumpUntil("Gescheitert"));

                tApp.ChooseLanguage("3", "menu nav_gamediscount");
                // Item 3 gives prices in HK$.
                Assert.Contains("list_original_price \"HK$468.00\"", tApp.DumpUntil("\"Pirate Tides\""));

                tApp.ChooseLanguage("1", "menu nav_gamediscount");
                tApp.DumpUntil("\"Skyline Racers\"");
                // Thumbnails arrive after the titles, so this is a second wait.
                string tGames = tApp.DumpUntil("list_entry_thumbimg http://127.0.0.1");
                Assert.Contains("list_entry_header \"Advertisement\"", tGames);
                Assert.Contains("list_entry_thumbimg http://127.0.0.1", tGames);
                Assert.Contains("list_original_price \"$59.99\"", tGames);
                Assert.Contains("list_member_b_type \"XGP\"", tGames);
                Assert.Contains("list_member_b_date \"NEW\"", tGames);
                Assert.Contains("list_member_b_type \"GOLD\"", tGames);
                Assert.Contains("list_member_b_date \"7 days\"", tGames);
                Assert.Contains("list_tag_XPA \"XPA\"", tGames);
                // DLC stays off the games tab.
                Assert.DoesNotContain("Car Pack", tGames);

                tApp.Run("page gamediscountviewpager 1");
                string tDlc = tApp.DumpUntil("Car Pack");
                Assert.Contains("list_member_b_type \"EA PLAY\"", tDlc);
                Assert.Contains("list_tag_PRE \"PRE\"", tDlc);
                // DLC rows have no Recording button.
                Assert.DoesNotContain("list_button_recording", tDlc);
                Assert.DoesNotContain("\"Skyline Racers\"", tDlc);
            }
        }

        [Fact]
        public void PurchaseOpensTheStoreAndRecordingTheTitlesClips()
        {
            using (AppSession tApp = new AppSession())
            {
                tApp.Run("tap setup_skip_button");
                Assert.Contains("list_entry_title \"Deep Orbit\"", tApp.DumpUntil("\"Deep Orbit\""));

                // The intent is printed as the reply to the tap, so it is read from Run's output
                // rather than from a dump.
                string tStore = "INTENT: action=android.intent.action.VIEW type= data=https://click.linksynergy.com/deeplink?id=YOUR_AFFILIATE_ID&mid=24542&murl=https%3A%2F%2Fwww.microsoft.com%2Fen-us%2Fp%2F9NDEEPORBIT2";
                Assert.Contains(tStore, tApp.Run("tap list_button_purchase"));
                // The thumbnail opens the same store link as Purchase.
                Assert.Contains(tStore, tApp.Run("tap list_entry_thumbimg"));

                tApp.Run("tap list_button_recording");
                // Recording opens the profile page with the title in the gamertag field.
                Assert.Contains("UFragmentProfile_TextProfileGamertag \"Deep Orbit\"", tApp.DumpUntil("UFragmentProfile_TextProfileGamertag"));
                tApp.Run("page commonmediaviewpager 1");
                string tClips = tApp.DumpUntil("list_image_play");
                // Clips are grouped under date headers, and only that title's clips show.
                Assert.Contains("list_entry_header \"2024/05/27\"", tClips);
                Assert.Contains("list_entry_header \"2024/05/24\"", tClips);
                Assert.DoesNotContain("Skyline Racers", tClips);
            }
        }
    }
}
