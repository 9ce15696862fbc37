// Stands in for Android.Content.Context / ContextWrapper of Mono.Android: every context reaches the one phone.
using System;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity";
        public const string DownloadService = "download";
        public const string InputMethodService = "input_method";
        public const string JobSchedulerService = "jobscheduler";
        private static readonly Android.App.ActivityManager _ActivityManager = new Android.App.ActivityManager();
        private static readonly Android.Views.InputMethods.InputMethodManager _InputMethodManager = new Android.Views.InputMethods.InputMethodManager();
        private static readonly Android.App.Job.JobScheduler _JobScheduler = new Android.App.Job.JobScheduler();

        public Context ApplicationContext => Android.App.Application.Context;

        public Android.Content.Res.AssetManager Assets { get; } = new Android.Content.Res.AssetManager();

        public Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case ActivityService:
                    return _ActivityManager;
                case DownloadService:
                    return Android.App.DownloadManager.Instance;
                case InputMethodService:
                    return _InputMethodManager;
                case JobSchedulerService:
                    return _JobScheduler;
                default:
                    return null;
            }
        }

        // An intent naming an activity class starts it; any other is shown for the host to print.
        public void StartActivity(Intent intent)
        {
            if (intent.Component != null && typeof(Android.App.Activity).IsAssignableFrom(intent.Component))
            {
                Android.Stub.UiThread.Instance.Post(_ => Android.App.Activity.Start(intent), null);
            }
            else
            {
                Android.Stub.Phone.Report("INTENT: " + intent);
            }
        }

        /// <summary>
        /// Nothing is delivered, whereas Android sends the intent to matching receivers.
        /// </summary>
        public void SendBroadcast(Intent intent)
        {
        }

        /// <summary>
        /// No service is created or run, whereas Android starts it and calls its OnStartCommand.
        /// StopService likewise always reports false.
        /// </summary>
        public ComponentName StartService(Intent service) => new ComponentName(this, Java.Lang.Class.FromType(service.Component));

        public bool StopService(Intent name) => false;
    }

    public class ContextWrapper : Context
    {
        /// <summary>
        /// This returns the wrapper itself, whereas Android's ContextWrapper returns the context it
        /// wraps.
        /// </summary>
        public Context BaseContext => this;
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context pkg, Java.Lang.Class cls)
        {
        }
    }

    public interface ISharedPreferences
    {
        bool GetBoolean(string key, bool defValue);

        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);

        bool Commit();
    }
}

namespace Android.Preferences
{
    using Android.Content;

    public class PreferenceManager : Java.Lang.Object
    {
        private static readonly Preferences _Default = new Preferences();

        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => _Default;

        // The preferences live in the phone's settings file; each put is written at once.
        private class Preferences : Java.Lang.Object, ISharedPreferences, ISharedPreferencesEditor
        {
            public bool GetBoolean(string key, bool defValue) => Android.Stub.Phone.GetSetting(key) is string tValue ? bool.Parse(tValue) : defValue;

            public ISharedPreferencesEditor Edit() => this;

            public ISharedPreferencesEditor PutBoolean(string key, bool value)
            {
                Android.Stub.Phone.SetSetting(key, value);
                return this;
            }

            public bool Commit() => true;
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        KeyboardHidden = 0x20,
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum LaunchMode
    {
        SingleTask = 2
    }

    public enum ScreenOrientation
    {
        Nosensor = 5
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    public abstract class PackageManager : Java.Lang.Object
    {
    }
}

namespace Android.Content.Res
{
    public enum Orientation
    {
        Portrait = 1,
        Landscape = 2
    }

    public sealed class AssetManager : Java.Lang.Object
    {
        internal AssetManager()
        {
        }
    }

    public sealed class Configuration : Java.Lang.Object
    {
        /// <summary>
        /// This is fixed at Portrait, whereas Android reports the current orientation.
        /// </summary>
        public Orientation Orientation { get; } = Orientation.Portrait;
    }
}
