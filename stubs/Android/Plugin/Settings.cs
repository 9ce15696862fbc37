// Stands in for Xam.Plugins.Settings (Plugin.Settings): values kept in the phone's settings file.
using System;
using System.Globalization;
using Android.Stub;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        int GetValueOrDefault(string key, int defaultValue, string fileName = null);

        string GetValueOrDefault(string key, string defaultValue, string fileName = null);

        bool GetValueOrDefault(string key, bool defaultValue, string fileName = null);

        DateTime GetValueOrDefault(string key, DateTime defaultValue, string fileName = null);

        bool AddOrUpdateValue(string key, int value, string fileName = null);

        bool AddOrUpdateValue(string key, string value, string fileName = null);

        bool AddOrUpdateValue(string key, bool value, string fileName = null);

        bool AddOrUpdateValue(string key, DateTime value, string fileName = null);

        bool Contains(string key, string fileName = null);
    }
}

namespace Plugin.Settings
{
    using Plugin.Settings.Abstractions;

    public static class CrossSettings
    {
        public static ISettings Current { get; } = new PhoneSettings();

        /// <summary>
        /// The fileName argument is ignored throughout, so every value shares the one phone
        /// settings store, where the plugin on Android keeps a separate preferences file for each
        /// name.
        /// </summary>
        private class PhoneSettings : ISettings
        {
            public int GetValueOrDefault(string key, int defaultValue, string fileName = null) => Phone.GetSetting(key) is string tValue ? int.Parse(tValue, CultureInfo.InvariantCulture) : defaultValue;

            public string GetValueOrDefault(string key, string defaultValue, string fileName = null) => Phone.GetSetting(key) ?? defaultValue;

            public bool GetValueOrDefault(string key, bool defaultValue, string fileName = null) => Phone.GetSetting(key) is string tValue ? bool.Parse(tValue) : defaultValue;

            public DateTime GetValueOrDefault(string key, DateTime defaultValue, string fileName = null) => Phone.GetSetting(key) is string tValue ? DateTime.Parse(tValue, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind) : defaultValue;

            public bool AddOrUpdateValue(string key, int value, string fileName = null) => Set(key, value);

            public bool AddOrUpdateValue(string key, string value, string fileName = null) => Set(key, value);

            public bool AddOrUpdateValue(string key, bool value, string fileName = null) => Set(key, value);

            public bool AddOrUpdateValue(string key, DateTime value, string fileName = null) => Set(key, value.ToString("o", CultureInfo.InvariantCulture));

            public bool Contains(string key, string fileName = null) => Phone.GetSetting(key) != null;

            private static bool Set(string key, object value)
            {
                Phone.SetSetting(key, value);
                return true;
            }
        }
    }
}
