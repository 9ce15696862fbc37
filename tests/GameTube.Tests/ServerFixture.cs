using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;

namespace GameTube.Tests
{
    // Runs the DVR Hub replacement on a free loopback port and points the app at it through GAMETUBE_SERVER. The
    // setting stays on this machine after the server stops, so no late request reaches the addresses the code names.
    public class ServerFixture : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port; Url reads the bound address, so it carries the
        /// real port.
        /// </summary>
        public WebApplication Server { get; } = DvrHubServer.Server.Start("http://127.0.0.1:0");

        public string Url => Server.Urls.First() + "/";

        public ServerFixture()
        {
            // The variable is process-wide, so every app session in this process talks to this
            // server.
            Environment.SetEnvironmentVariable("GAMETUBE_SERVER", Url);
        }

        public void Dispose()
        {
            Server.StopAsync().Wait();
        }
    }
}
