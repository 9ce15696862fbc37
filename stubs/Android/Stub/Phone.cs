// Stands in for the phone itself: its storage (one data folder holding the settings file and the Pictures
// folder), its network, and the record of what the apps showed outside their own screens (toasts, intents,
// activities).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace Android.Stub
{
    public static class Phone
    {
        private static readonly object _Lock = new object();
        private static string _DataFolder;
        private static Dictionary<string, string> _Settings;
        private static readonly List<string> _Reports = new List<string>();

        // A phone always has a locale: where the process has none (LANG=C), the phone's is en-US.
        static Phone()
        {
            if (CultureInfo.CurrentCulture.Equals(CultureInfo.InvariantCulture))
            {
                CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-US");
            }
        }

        // The phone's network; while it is off, DownloadManager keeps a download paused, waiting for it.
        public static volatile bool NetworkConnected = true;

        public static string DataFolder
        {
            get
            {
                lock (_Lock)
                {
                    return _DataFolder ??= System.Environment.GetEnvironmentVariable("GAMETUBE_PHONE") ?? Path.Combine(Directory.GetCurrentDirectory(), "phone");
                }
            }
        }

        // Points the phone at a folder (a fresh one gives a clean phone) and reloads the settings.
        public static void Reset(string folder)
        {
            lock (_Lock)
            {
                _DataFolder = folder;
                NetworkConnected = true;
                _Settings = null;
                _Reports.Clear();
                Android.BillingClient.Api.BillingClient.Purchased.Clear();
            }
        }

        // Lines the phone showed outside the apps' screens: "TOAST: ...", "INTENT: ...", "START: ...", "FINISH: ...".
        public static List<string> TakeReports()
        {
            lock (_Lock)
            {
                List<string> tReports = new List<string>(_Reports);
                _Reports.Clear();
                return tReports;
            }
        }

        internal static void Report(string line)
        {
            lock (_Lock)
            {
                _Reports.Add(line);
            }
        }

        private static string SettingsFile => Path.Combine(DataFolder, "settings.json");

        internal static string GetSetting(string key)
        {
            lock (_Lock)
            {
                LoadSettings();
                return _Settings.TryGetValue(key, out string tValue) ? tValue : null;
            }
        }

        internal static void SetSetting(string key, object value)
        {
            lock (_Lock)
            {
                LoadSettings();
                if (value == null)
                {
                    _Settings.Remove(key);
                }
                else
                {
                    _Settings[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
                }
                Directory.CreateDirectory(DataFolder);
                System.IO.File.WriteAllText(SettingsFile, JsonSerializer.Serialize(_Settings));
            }
        }

        private static void LoadSettings()
        {
            if (_Settings == null)
            {
                _Settings = System.IO.File.Exists(SettingsFile) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(SettingsFile)) : new Dictionary<string, string>();
            }
        }
    }
}
