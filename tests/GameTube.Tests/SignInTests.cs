using System;
using Xunit;
using AppSettings = GameTubePortable.Helpers.Settings;

namespace GameTube.Tests
{
    // Xbox Live sign-in against the server's sign-in stand-in: tokens, the authorised screenshots, the token refresh.
    [Collection("App")]
    public class SignInTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void SignInBringsTheAuthorisedScreenshots()
        {
            using (AppSession tApp = new AppSession())
            {
                tApp.ApplyGamertag("RocketTiger");
                // The dismiss button must be tapped before the sign-in button appears.
                tApp.DumpUntil("list_button_DismissButton");
                tApp.Run("tap list_button_DismissButton");
                tApp.DumpUntil("setup_signin_button");
                SignIn(tApp);
                Assert.DoesNotContain("Gamertag search is deprecated", tApp.Run("dump"));
                Assert.StartsWith("XBL3.0 x=", AppSettings.XSTSToken);
                Assert.NotEqual("", AppSettings.AccessToken);
                Assert.NotEqual("", AppSettings.RefreshToken);
                tApp.Run("page mediaviewpager 1");
                string tScreen = tApp.DumpUntil("list_button_DownloadButton");
                Assert.Equal("RocketTiger", AppSettings.GamerTag);
                Assert.Equal("2533274800000001", AppSettings.GamerXUID);
                Assert.Contains("TextView toolbar_title \"RocketTiger\"", tScreen);
                Assert.Contains("list_button_DownloadButton", tScreen);
            }
        }

        [Fact]
        public void ExpiredTokenIsRefreshedBeforeMyMedia()
        {
            using (AppSession tApp = new AppSession())
            {
                SignIn(tApp);
                // Kept so the later check can show the refresh issued a new token.
                string tRefreshToken = AppSettings.RefreshToken;
                // An expiry a minute in the past makes the next start treat the token as stale, so
                // the restart must go through the refresh.
                AppSettings.TokenRefreshExpire = DateTime.Now.AddMinutes(-1);
                tApp.Restart();
                string tScreen = tApp.DumpUntil("list_entry_title");
                Assert.Contains("TextView toolbar_title \"RocketTiger\"", tScreen);
                Assert.NotEqual(tRefreshToken, AppSettings.RefreshToken);
                Assert.True(AppSettings.TokenRefreshExpire > DateTime.Now);
            }
        }

        [Fact]
        public void RefusedRefreshShowsTheLoginPage()
        {
            using (AppSession tApp = new AppSession())
            {
                SignIn(tApp);
                // The test expects the server to reject this token, sending the app back to the
                // login page.
                AppSettings.RefreshToken = "refused";
                AppSettings.TokenRefreshExpire = DateTime.Now.AddMinutes(-1);
                tApp.Restart();
                string tScreen = tApp.DumpUntil("Refresh Authorization Failed");
                Assert.Contains("TextView setup_info_text \"Refresh Authorization Failed\"", tScreen);
                Assert.Contains("LinearLayout setup_login_page", tScreen);
                Assert.DoesNotContain("mediaviewpager", tScreen);
            }
        }

        private static void SignIn(AppSession inApp)
        {
            inApp.Run("tap setup_signin_button");
            // Sign-in counts as finished only once a list entry is on screen.
            inApp.DumpUntil("list_entry_title");
        }
    }
}
