// Stands in for Android.App.Activity of Mono.Android: its lifecycle, run by the activity stack on the UI thread
// (an activity started over another pauses and stops it; finishing one brings back the one below).
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public string Icon { get; set; }

        public bool NoHistory { get; set; }

        public LaunchMode LaunchMode { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : ContextThemeWrapper
    {
        // The started activities, the top one last.
        internal static readonly List<Activity> Stack = new List<Activity>();
        private View _Content;
        private bool _Started;
        private bool _Resumed;

        public Intent Intent { get; set; }

        public Application Application => Application.Instance;

        public Window Window { get; } = new Window();

        public string Title { get; set; }

        internal View Content => _Content;

        public void SetContentView(int layoutResID)
        {
            _Content = LayoutInflater.From(this).Inflate(layoutResID, null);
        }

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public View FindViewById(int id) => _Content?.FindViewById(id);

        public void Finish()
        {
            Android.Stub.UiThread.Instance.Post(_ => Finish(this), null);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        // Starts the activity an intent names, over the top one (on the UI thread).
        internal static void Start(Intent intent)
        {
            Activity tBelow = Stack.Count > 0 ? Stack[Stack.Count - 1] : null;
            tBelow?.Pause();
            Activity tActivity = (Activity)Activator.CreateInstance(intent.Component);
            tActivity.Intent = intent;
            Stack.Add(tActivity);
            Android.Stub.Phone.Report("START: " + intent.Component.Name);
            // This stub always passes a null bundle; real Android passes the saved state when it
            // recreates an activity.
            tActivity.OnCreate(null);
            tActivity.Resume();
            if (tBelow != null)
            {
                tBelow.Stop();
                if (tBelow.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                {
                    Finish(tBelow);
                }
            }
        }

        private static void Finish(Activity activity)
        {
            if (!Stack.Contains(activity))
            {
                return;
            }
            bool tWasTop = Stack[Stack.Count - 1] == activity;
            activity.Pause();
            Stack.Remove(activity);
            if (tWasTop && Stack.Count > 0)
            {
                Stack[Stack.Count - 1].OnRestart();
                Stack[Stack.Count - 1].Resume();
            }
            activity.Stop();
            activity.OnDestroy();
            Android.Stub.Phone.Report("FINISH: " + activity.GetType().Name);
        }

        private void Resume()
        {
            if (!_Started)
            {
                _Started = true;
                OnStart();
            }
            _Resumed = true;
            OnResume();
        }

        private void Pause()
        {
            if (_Resumed)
            {
                _Resumed = false;
                OnPause();
            }
        }

        private void Stop()
        {
            if (_Started)
            {
                _Started = false;
                OnStop();
            }
        }

        internal void DeliverPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
