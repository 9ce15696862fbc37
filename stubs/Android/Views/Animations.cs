// Stands in for Android.Views.Animations and Android.Views.InputMethods of Mono.Android: an animation ends at
// once (nothing is drawn); the soft keyboard is not there.
using System;
using Android.Content;

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        public bool FillAfter { get; set; }

        public event EventHandler<AnimationStartEventArgs> AnimationStart;

        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        internal void Run()
        {
            Android.Stub.UiThread.Instance.Post(_ =>
            {
                AnimationStart?.Invoke(this, new AnimationStartEventArgs());
                AnimationEnd?.Invoke(this, new AnimationEndEventArgs());
            }, null);
        }

        public class AnimationStartEventArgs : EventArgs
        {
        }

        public class AnimationEndEventArgs : EventArgs
        {
        }
    }

    public class AnimationUtils : Java.Lang.Object
    {
        /// <summary>
        /// The id is not read: any value gives a new animation, where Android throws
        /// Resources.NotFoundException for an id with no animation.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) => new Animation();
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum ShowFlags
    {
        Forced = 2
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1
    }

    public sealed class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager()
        {
        }

        public bool ShowSoftInput(View view, ShowFlags flags) => true;

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags)
        {
        }

        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) => true;
    }
}
