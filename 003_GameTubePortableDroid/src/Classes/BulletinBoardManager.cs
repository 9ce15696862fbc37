/*
 * Drives an overlay status panel that shows loading, error and prompt states, and maps its two
 * buttons to actions that depend on the current state. The owner calls InitializeView to look up
 * the views, then Initialize to wire the buttons. Callers then report states through
 * HandleLoadingUpdated. It records the state and, on the main thread, resets the panel, slides it
 * in and tints its backdrop, and for some states expands it to reveal the buttons. LOADING_DONE
 * slides it back out. Button presses read the last recorded state and then raise one of the three
 * events, open a web page, or dismiss the panel.
 */
using System;
using System.Threading;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using GameTubePortable.Models;

namespace GameTubePortable.Droid.Classes
{
    public class BulletinBoardManager
    {
        /// <summary>
        /// Inside this class this nested enum takes precedence over the SHARE_TYPE imported from
        /// the Models namespace. RefreshPage raises URL and LaunchTroubleshoot raises FILE.
        /// </summary>
        public enum SHARE_TYPE
        {
            URL,
            FILE
        }

        public delegate void Notify_Refresh_Button_Clicked();
        public delegate void Notify_Share_Button_Clicked(SHARE_TYPE _Type);
        /// <summary>
        /// The flag is true when the right button dismisses a GENERAL_ERROR message and false when
        /// the left button does.
        /// </summary>
        public delegate void Notify_DVB_Dismiss_Button_Clicked(bool _Go_to_Gameinfo);
        public event Notify_Refresh_Button_Clicked Delegate_Notify_Refresh_Button_Clicked = null;
        public event Notify_Share_Button_Clicked Delegate_Notify_Share_Button_Clicked = null;
        public event Notify_DVB_Dismiss_Button_Clicked Delegate_Notify_DVB_Dismiss_Button_Clicked = null;
        private Context _AppContext = null;

        /// <summary>
        /// Held while HandleLoadingUpdated applies a state on the main thread, around both the show
        /// flag and the view changes.
        /// </summary>
        private readonly Object Mutex = new Object();
        protected LinearLayout _BulletinBoardLayout = null;
        protected RelativeLayout _BulletinBoardRelativeLayout = null;
        protected ImageView _BulletinBoardBackground = null;
        protected ProgressBar _BulletinBoardProgressBar = null;
        protected Button _ButtonRight = null;
        protected Button _ButtonLeft = null;
        protected LinearLayout _BulletinBoardButtonLayout = null;
        protected LinearLayout _BulletinBoardBlock = null;
        protected TextView _BulletinBoardText = null;

        /// <summary>
        /// Set true when any state other than LOADING_DONE is applied, and false when LOADING_DONE
        /// is applied. IsRedundantLoading reads it to drop start and done updates while nothing is
        /// on screen.
        /// </summary>
        private bool _IsShowingMessage = false;
        /// <summary>
        /// Holds the last state passed to HandleLoadingUpdated, stored even when the update is
        /// dropped. Both button handlers and the backdrop click handler branch on it.
        /// </summary>
        private LOADING_TYPE _MessageType = LOADING_TYPE.LOADING_DONE;

        public BulletinBoardManager(Context _Context)
        {
            _AppContext = _Context;
        }

        /// <summary>
        /// Must run before Initialize and HandleLoadingUpdated, which use the fields found here. An
        /// id missing from _View leaves its field null, and the Click subscriptions below would
        /// then throw.
        /// </summary>
        public void InitializeView(View _View)
        {
            // Visual Component
            _BulletinBoardLayout = _View.FindViewById<LinearLayout>(Resource.Id.BulletinBoardLayout);
            _BulletinBoardButtonLayout = _View.FindViewById<LinearLayout>(Resource.Id.BulletinBoardButtonLayout);
            _BulletinBoardBlock = _View.FindViewById<LinearLayout>(Resource.Id.BulletinBoardBlock);
            _BulletinBoardRelativeLayout = _View.FindViewById<RelativeLayout>(Resource.Id.BulletinBoardRelativeView);
            _BulletinBoardBackground = _View.FindViewById<ImageView>(Resource.Id.BulletinBoardBackground);
            _BulletinBoardProgressBar = _View.FindViewById<ProgressBar>(Resource.Id.BulletinBoardProgressBar);
            _ButtonRight = _View.FindViewById<Button>(Resource.Id.buttonRight);
            _ButtonLeft = _View.FindViewById<Button>(Resource.Id.buttonLeft);

            _BulletinBoardText = _View.FindViewById<TextView>(Resource.Id.BulletinBoardText);

            _BulletinBoardLayout.Click += HandleClickLayout;
            // Subscribing makes the block clickable, so taps on it go to the empty handler below
            // instead of passing through to the views that contain it.
            _BulletinBoardBlock.Click += HandleClickBlockLayout;
        }

        private void HandleClickBlockLayout(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A tap on the backdrop dismisses the panel only while it shows SHARE_SELECTION. For
        /// NO_MEDIA and HTTP_ERROR, SwitchProgressBackground turns the layout's Clickable off.
        /// </summary>
        private void HandleClickLayout(object sender, EventArgs e)
        {
            if (_MessageType == LOADING_TYPE.SHARE_SELECTION)
            {
                HandleLoadingUpdated(LOADING_TYPE.LOADING_DONE, "", false);
            }
        }

        /// <summary>
        /// The reset is posted to the main thread's synchronization context, so it runs after the
        /// current UI message rather than inline.
        /// </summary>
        public void Initialize()
        {
            // Event
            _ButtonRight.Click += RefreshPage;
            _ButtonLeft.Click += LaunchTroubleshoot;

            Android.App.Application.SynchronizationContext.Post(_ =>
            {
                ResetBulletinBoard();
            }, null);
        }

        /// <summary>
        /// Only the button handlers are removed here; the layout and block Click handlers from
        /// InitializeView stay attached.
        /// </summary>
        public void DestroyView()
        {
            // Event
            _ButtonRight.Click -= RefreshPage;
            _ButtonLeft.Click -= LaunchTroubleshoot;
        }

        /// <summary>
        /// Right button handler, by state. TIMEOUT or HTTP_ERROR raise the refresh event, and
        /// MULTIPLAYER_DATA_EMPTY opens a privacy settings page in the browser. QA_LAUNCH dismisses
        /// the panel, and GENERAL_ERROR dismisses it and reports true. Every other state, e.g.
        /// SHARE_SELECTION, raises a URL share.
        /// </summary>
        private void RefreshPage(Object sender, EventArgs e)
        {
            if (_MessageType == LOADING_TYPE.TIMEOUT || _MessageType == LOADING_TYPE.HTTP_ERROR)
            {
                Delegate_Notify_Refresh_Button_Clicked?.Invoke();
            }
            else if (_MessageType == LOADING_TYPE.MULTIPLAYER_DATA_EMPTY)
            {
                var _PageIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://account.xbox.com/Settings?rtc=1&wa=wsignin1.0&activetab=main:privacytab"));
                // NewTask is required because the activity is started from the application context
                // rather than from an activity.
                _PageIntent.SetFlags(ActivityFlags.NewTask);
                Android.App.Application.Context.StartActivity(_PageIntent);
            }
            else if (_MessageType == LOADING_TYPE.QA_LAUNCH)
            {
                HandleLoadingUpdated(LOADING_TYPE.LOADING_DONE, "Loading Done", false);
            }
            else if (_MessageType == LOADING_TYPE.GENERAL_ERROR)
            {
                // Dismissing first means _MessageType is already LOADING_DONE when listeners of
                // the dismiss event run.
                HandleLoadingUpdated(LOADING_TYPE.LOADING_DONE, "Loading Done", false);
                Delegate_Notify_DVB_Dismiss_Button_Clicked?.Invoke(true);
            }
            else
            {
                Delegate_Notify_Share_Button_Clicked?.Invoke(SHARE_TYPE.URL);
            }
        }

        /// <summary>
        /// Left button handler. TIMEOUT and QA_LAUNCH open a help page, GENERAL_ERROR reports a
        /// dismiss with false, and any other state raises a FILE share. Unlike the right button, it
        /// does not itself hide the panel for GENERAL_ERROR.
        /// </summary>
        private void LaunchTroubleshoot(Object sender, EventArgs e)
        {
            if (_MessageType == LOADING_TYPE.TIMEOUT || _MessageType == LOADING_TYPE.QA_LAUNCH)
            {
                var _PageIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://support.example/dvr-hub-for-xbox/qa/"));
                _PageIntent.SetFlags(ActivityFlags.NewTask);
                Android.App.Application.Context.StartActivity(_PageIntent);
            }
            else if (_MessageType == LOADING_TYPE.GENERAL_ERROR)
            {
                Delegate_Notify_DVB_Dismiss_Button_Clicked?.Invoke(false);
            }
            else
            {
                Delegate_Notify_Share_Button_Clicked?.Invoke(SHARE_TYPE.FILE);
            }
        }

        /// <summary>
        /// Only these six states run the expand animation, which hides the progress bar. Other
        /// states keep the compact background and the progress bar that ResetBulletinBoard made
        /// visible.
        /// </summary>
        private void ShowWarningText(LOADING_TYPE _LoadingType)
        {
            if (_LoadingType == LOADING_TYPE.TIMEOUT
                || _LoadingType == LOADING_TYPE.SHARE_SELECTION
                || _LoadingType == LOADING_TYPE.GENERAL_ERROR
                || _LoadingType == LOADING_TYPE.QA_LAUNCH
                || _LoadingType == LOADING_TYPE.MULTIPLAYER_DATA_EMPTY
                || _LoadingType == LOADING_TYPE.HTTP_ERROR)
            {
                ExtendBulletinBoard(true);
            }
        }

        /// <summary>
        /// Animates the background image. Expanding hides the progress bar at once and reveals the
        /// buttons only when the animation ends; shortening hides the buttons at once. Any
        /// exception while loading or starting the animation is caught and ignored.
        /// </summary>
        private void ExtendBulletinBoard(bool _ToExtend)
        {
            Animation _Anim = null;
            try
            {
                if (_ToExtend)
                {
                    _Anim = AnimationUtils.LoadAnimation(this._AppContext, Resource.Animation.extendbulletinboard);
                    _BulletinBoardProgressBar.Visibility = ViewStates.Gone;
                    // Posted so the visibility change runs as a separate main-thread message after
                    // the animation callback returns.
                    _Anim.AnimationEnd += delegate
                    {
                        Android.App.Application.SynchronizationContext.Post(_ =>
                        {
                            _BulletinBoardButtonLayout.Visibility = ViewStates.Visible;
                        }, null);
                    };
                }
                else
                {
                    _Anim = AnimationUtils.LoadAnimation(this._AppContext, Resource.Animation.shortenbulletinboard);
                    _BulletinBoardButtonLayout.Visibility = ViewStates.Invisible;
                }

                // Keeps the background at the animation's final size instead of snapping back when
                // it ends.
                _Anim.FillAfter = true;
                _BulletinBoardBackground.StartAnimation(_Anim);

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// NO_MEDIA and HTTP_ERROR get a fully transparent, non-clickable backdrop. Every other
        /// state gets a clickable black backdrop at alpha 88 of 255 (about 35% opaque), which
        /// HandleClickLayout uses to dismiss SHARE_SELECTION.
        /// </summary>
        private void SwitchProgressBackground(LOADING_TYPE _LoadingType)
        {
            if (_LoadingType == LOADING_TYPE.NO_MEDIA || _LoadingType == LOADING_TYPE.HTTP_ERROR)
            {
                _BulletinBoardLayout.Clickable = false;
                var _ColorEncode = new Color(0, 0, 0, 0);
                _BulletinBoardLayout.SetBackgroundColor(_ColorEncode);
            }
            else
            {
                _BulletinBoardLayout.Clickable = true;
                var _ColorEncode = new Color(0, 0, 0, 88);
                _BulletinBoardLayout.SetBackgroundColor(_ColorEncode);
            }
            _BulletinBoardLayout.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// The work is posted again. When HandleLoadingUpdated calls this from its own posted
        /// block, the animation therefore starts only after that block has set the text, background
        /// and buttons.
        /// </summary>
        private void ShowLoadingAnimation(Boolean _Show)
        {
            Animation _Anim = null;
            Android.App.Application.SynchronizationContext.Post(_ =>
            {
                if (_Show)
                {
                    _Anim = AnimationUtils.LoadAnimation(this._AppContext, Resource.Animation.show_bulletinboard);
                    // The layout becomes visible when the slide-in begins. On dismiss it becomes
                    // invisible only after the slide-out ends, so the animation is seen in both
                    // directions.
                    _Anim.AnimationStart += delegate
                    {
                        Android.App.Application.SynchronizationContext.Post(_ =>
                        {
                            _BulletinBoardLayout.Visibility = ViewStates.Visible;
                        }, null);
                    };
                    _Anim.FillAfter = true;
                    _BulletinBoardRelativeLayout.StartAnimation(_Anim);
                }
                else
                {
                    _Anim = AnimationUtils.LoadAnimation(this._AppContext, Resource.Animation.dismiss_bulletinboard);
                    _Anim.FillAfter = true;
                    _Anim.AnimationEnd += delegate
                    {
                        Android.App.Application.SynchronizationContext.Post(_ =>
                        {
                            _BulletinBoardLayout.Visibility = ViewStates.Invisible;
                        }, null);
                    };
                    _BulletinBoardRelativeLayout.StartAnimation(_Anim);
                }
            }, null);
        }

        private Boolean ShowBulletinBoard(LOADING_TYPE _LoadingType)
        {
            if (_LoadingType == LOADING_TYPE.NO_MEDIA || _LoadingType == LOADING_TYPE.UPDATE_AVAILABLE 
                || _LoadingType == LOADING_TYPE.SHARE_SELECTION || _LoadingType == LOADING_TYPE.GENERAL_ERROR 
                || _LoadingType == LOADING_TYPE.QA_LAUNCH || _LoadingType == LOADING_TYPE.SERVICE_NOTICE
                || _LoadingType == LOADING_TYPE.MULTIPLAYER_DATA_EMPTY || _LoadingType == LOADING_TYPE.TIMEOUT
                || _LoadingType == LOADING_TYPE.DVR_NOT_CONFIGURATED)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the panel to its compact default: progress bar shown, text cleared and hidden,
        /// button row gone. Both button labels are reloaded from MultipleLanguage each time.
        /// </summary>
        private void ResetBulletinBoard()
        {
            _BulletinBoardProgressBar.Visibility = ViewStates.Visible;

            _ButtonLeft.Visibility = ViewStates.Visible;

            // ExtendBulletinBoard(false) sets the button row Invisible; the lines below then set
            // it Gone so it takes no space.
            ExtendBulletinBoard(false);

            _BulletinBoardText.Visibility = ViewStates.Gone;
            _BulletinBoardText.Text = "";
            _BulletinBoardButtonLayout.Visibility = ViewStates.Gone;

            _ButtonLeft.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.TROUBLE_SHOOT), TextView.BufferType.Normal);
            _ButtonRight.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.BUTTON_GO), TextView.BufferType.Normal);
            _ButtonLeft.Visibility = ViewStates.Visible;
            _ButtonRight.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// While nothing is on screen, LOADING_START and LOADING_DONE are reported as redundant;
        /// once a message is showing, every type passes. Example: LOADING_DONE while
        /// _IsShowingMessage is false returns true, and HandleLoadingUpdated stops.
        /// </summary>
        private Boolean IsRedundantLoading(LOADING_TYPE _Type)
        {
            if (_IsShowingMessage == false)
            {
                if (_Type == LOADING_TYPE.LOADING_DONE || _Type == LOADING_TYPE.LOADING_START)
                {
                    return true;
                }
            }

            return false;
        }

        public void HandleLoadingUpdated(LOADING_TYPE _Type, String _label = "", Boolean _UpdateTextOnly = false)
        {
            // Recorded before the guards, so the button handlers see the newest state even when
            // the views are not yet found or the update is dropped as redundant.
            _MessageType = _Type;

            if (_BulletinBoardLayout == null || _BulletinBoardRelativeLayout == null)
                return;

            if (_BulletinBoardProgressBar == null || _BulletinBoardText == null)
                return;

            if (IsRedundantLoading(_Type))
                return;

            Android.App.Application.SynchronizationContext.Post(_ =>
            {
                lock (Mutex)
                {
                    // LOADING_DONE only clears the flag and slides the panel out. Text and buttons
                    // stay as they were until the next ResetBulletinBoard.
                    if (_Type == LOADING_TYPE.LOADING_DONE)
                    {
                        this._IsShowingMessage = false;
                        ShowLoadingAnimation(false);
                        return;
                    }

                    this._IsShowingMessage = true;
                    // Resetting first keeps a previous expanded state, text or button row from
                    // carrying over. The calls below then reapply what this type needs.
                    ResetBulletinBoard();

                    // Animation
                    ShowLoadingAnimation(true);
                    SwitchProgressBackground(_Type);
                    ShowWarningText(_Type);

                    _BulletinBoardText.Visibility = ViewStates.Visible;
                    _BulletinBoardText.Text = _label;

                    // The button row is made visible for every shown type. For types that expand,
                    // the animation end handler sets it visible again.
                    _BulletinBoardButtonLayout.Visibility = ViewStates.Visible;
                }
            }, null);
        }
    }
}
