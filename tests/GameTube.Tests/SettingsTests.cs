using Android.BillingClient.Api;
using Xunit;

namespace GameTube.Tests
{
    // Drawer "Setup" and "Remove Ads": the chosen language relabels the drawer; the ads stay until the product is paid.
    [Collection("App")]
    public class SettingsTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void LanguageChangeRelabelsTheMenu()
        {
            using (AppSession tApp = new AppSession())
            {
                tApp.Run("tap home");
                // The chosen language entry relabels the drawer; the asserts expect the Spanish
                // labels.
                tApp.ChooseLanguage("4", "wait 1", "tap home");
                string tScreen = tApp.DumpUntil("\"Sistema\"");
                Assert.Contains("MenuItem nav_settings \"Sistema\"", tScreen);
                Assert.Contains("MenuItem nav_mymedia \"Tablero\"", tScreen);
                Assert.Contains("MenuItem nav_removead \"Eliminar anuncio\"", tScreen);
            }
        }

        [Fact]
        public void RemoveAdsStaysUnpaidUntilPaid()
        {
            using (AppSession tApp = new AppSession())
            {
                tApp.ApplyGamertag("RocketTiger");
                tApp.DumpUntil("list_entry_Advert");
                // The wait gives the purchase flow time to end unpaid; the menu item and the
                // adverts must stay.
                tApp.Run("tap home", "menu nav_removead", "wait 2", "tap home");
                string tScreen = tApp.DumpUntil("Skyline Racers");
                Assert.Contains("MenuItem nav_removead", tScreen);
                Assert.Contains("list_entry_Advert", tScreen);
                // Switching away and back rebuilds My media, which still belongs to the same
                // gamertag.
                tApp.Run("menu nav_friend_center", "menu nav_mymedia");
                Assert.Contains("toolbar_title \"RocketTiger\"", tApp.DumpUntil("toolbar_title \"RocketTiger\""));

                // Marks the product as bought in the billing stub; opening the item again then
                // hides it and removes the adverts.
                BillingClient.SetPurchasedForTest("remove_ads");
                tApp.Run("menu nav_removead", "wait 2", "tap home");
                tScreen = tApp.DumpUntil("Skyline Racers");
                Assert.DoesNotContain("MenuItem nav_removead", tScreen);
                Assert.DoesNotContain("list_entry_Advert", tScreen);
            }
        }
    }
}
