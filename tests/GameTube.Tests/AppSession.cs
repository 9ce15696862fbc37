using System;
using System.IO;
using System.Text;
using System.Threading;
using AndroidHost;

namespace GameTube.Tests
{
    // The app as the host plays it: a clean phone in a fresh data folder, started from the manifest's launcher
    // activity, against the server replacement of the ServerFixture.
    public sealed class AppSession : IDisposable
    {
        private readonly PhoneHost _Host;

        public StringBuilder Output { get; } = new StringBuilder();

        public AppSession()
        {
            _Host = new PhoneHost(Path.Combine(Path.GetTempPath(), "gametube-" + Guid.NewGuid().ToString("N")));
            Output.Append(_Host.Start());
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
            string tScreen = Run("dump");
            DateTime tEnd = DateTime.Now.AddSeconds(20);
            while (!tScreen.Contains(inText) && DateTime.Now < tEnd)
            {
                Thread.Sleep(200);
                tScreen = Run("dump");
            }
            return tScreen;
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
