using System;
using System.IO;
using System.Text;
using System.Threading;
using AndroidHost;

namespace GameTube.Tests
{
    // The app as the host plays it: a clean phone in a fresh data folder, started from the manifest's launcher
    // activity, against the server replacement of the ServerFixture. It is ready once the start-up frame switch has
    // left the login page alone on screen.
    public sealed class AppSession : IDisposable
    {
        private readonly PhoneHost _Host;

        public StringBuilder Output { get; } = new StringBuilder();

        public AppSession()
        {
            _Host = new PhoneHost(NewDataFolder());
            Output.Append(_Host.Start());
            // Ready only when the login button shows and no ViewPager does; a screen with both is
            // still in the start-up frame switch.
            DumpUntil(tScreen => tScreen.Contains("setup_apply_button") && !tScreen.Contains("ViewPager"));
        }

        // A data folder no phone has used.
        internal static string NewDataFolder()
        {
            return Path.Combine(Path.GetTempPath(), "gametube-" + Guid.NewGuid().ToString("N"));
        }

        // Runs the command lines and gives back what they printed.
        public string Run(params string[] inLines)
        {
            StringBuilder tOut = new StringBuilder();
            foreach (string tLine in inLines)
            {
                tOut.Append(_Host.Run(tLine));
            }
            // Everything the host prints gathers here, which is what Shows searches.
            Output.Append(tOut);
            return tOut.ToString();
        }

        // Dumps the screen until it shows the text, for up to 20 seconds; gives back the last screen.
        public string DumpUntil(string inText)
        {
            return DumpUntil(tScreen => tScreen.Contains(inText));
        }

        // Dumps the screen until the text is gone, for up to 20 seconds; gives back the last screen.
        public string DumpUntilGone(string inText)
        {
            return DumpUntil(tScreen => !tScreen.Contains(inText));
        }

        // Dumps the screen until the phone has printed the text since the start (a toast or an intent may come after
        // the command), for up to 20 seconds.
        public bool Shows(string inText)
        {
            // The test ignores the screen and looks at Output instead; each dump appends to
            // Output, so text printed after the command still lands in it.
            DumpUntil(tScreen => Output.ToString().Contains(inText));
            // Checked again because the loop also ends at the 20-second deadline without the text.
            return Output.ToString().Contains(inText);
        }

        private string DumpUntil(Func<string, bool> inDone)
        {
            // One dump always happens, and the deadline counts from after it. The last screen
            // comes back even if inDone never held, so callers must assert on it.
            string tScreen = Run("dump");
            DateTime tEnd = DateTime.Now.AddSeconds(20);
            while (!inDone(tScreen) && DateTime.Now < tEnd)
            {
                Thread.Sleep(200);
                tScreen = Run("dump");
            }
            return tScreen;
        }

        // Applies the gamertag on the login page.
        public void ApplyGamertag(string inGamertag)
        {
            Run("type setup_gamertag_text " + inGamertag, "tap setup_apply_button");
        }

        // Picks the n-th language in Setup, then runs the commands.
        public void ChooseLanguage(string inLanguage, params string[] inThen)
        {
            Run("menu nav_settings");
            // The item command needs the language list drawn first.
            DumpUntil("setup_language_list");
            Run("item setup_language_list " + inLanguage);
            Run(inThen);
        }

        // Ends the app and starts it again on the same phone.
        public void Restart()
        {
            Run("quit");
            // Unlike the constructor, this does not wait for the login page.
            Output.Append(_Host.Start());
        }

        public void Dispose()
        {
            _Host.Dispose();
        }
    }
}
