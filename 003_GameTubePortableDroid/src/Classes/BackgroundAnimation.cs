using Android.App;
using Android.Graphics;
using Android.Views;
using AndroidX.Core.Content;

namespace GameTubePortable.Droid.Classes
{
    /// <summary>
    /// Switches the target view's background between two colours. Show uses super_dark_blue and
    /// Hide uses primary, each optionally sliding in from the right.
    /// </summary>
    public class BackgroundAnimation
    {
        public enum BACKGROUND_COLOR_MODE
        {
            PRIMARY,
            SUPER_DARK_BLUE
        }

        public delegate void Notify_Change_Background_Color(BACKGROUND_COLOR_MODE _Mode);
        public event Notify_Change_Background_Color Delegate_Notify_Change_Background_Color;

        private View _View = null;

        public BackgroundAnimation(View _TargetView)
        {
            _View = _TargetView;
        }

        public void Show(bool _Animate)
        {
            ChangeBackgroundColor(BACKGROUND_COLOR_MODE.SUPER_DARK_BLUE, _Animate);
        }

        public void Hide(bool _Animate)
        {
            ChangeBackgroundColor(BACKGROUND_COLOR_MODE.PRIMARY, _Animate);
        }

        private void ChangeBackgroundColor(BACKGROUND_COLOR_MODE _Mode, bool _Animate)
        {
            int _Color = (_Mode == BACKGROUND_COLOR_MODE.PRIMARY) ? Resource.Color.primary : Resource.Color.super_dark_blue;
            // Posted to the application's synchronization context so Show and Hide can be called
            // from any thread. The colour change therefore runs later, not inside this call.
            Application.SynchronizationContext.Post(_ =>
            {
                _View.SetBackgroundColor(new Color(ContextCompat.GetColor(Application.Context, _Color)));
                if (_Animate)
                {
                    _View.StartAnimation(Android.Views.Animations.AnimationUtils.LoadAnimation(Application.Context, Resource.Drawable.anim_enter_from_right));
                }
            }, null);
            // Listeners are notified right away, before the posted colour change has run.
            Delegate_Notify_Change_Background_Color?.Invoke(_Mode);
        }
    }
}
