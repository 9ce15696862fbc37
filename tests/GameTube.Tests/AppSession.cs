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
            _Host = new PhoneHost(Path.Combine(Path.GetTempPath(), "gametube-" + Guid.NewGuid().ToString("N")));
            Output.Append(_Host.Start());
            DumpUntil(tScreen => tScreen.Contains("setup_apply_button") && !tScreen.Contains("ViewPager"));
        }

        // Runs the command lines and gives back what they printed.
        public string Run(params string[] inLines)
        {
            StringBuilder tOut = new StringBuilder();
            foreach (string tLine in inLines)
            {
                tOut.Append(_Host.Run(tLine));
            }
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

        private string DumpUntil(Func<string, bool> inDone)
        {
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

        // Ends the app and starts it again on the same phone.
        public void Restart()
        {
            Run("quit");
            Output.Append(_Host.Start());
        }

        public void Dispose()
        {
            _Host.Dispose();
        }
    }
}
