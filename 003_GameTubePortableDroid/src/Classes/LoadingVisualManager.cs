/*
 * Drives a page's loading overlay: a progress bar, a label and a two-button panel whose actions
 * depend on the current LOADING_TYPE. Callers wire it up with InitializeView and then Initialize,
 * and then report state through HandleLoadingUpdated. That method stores the type in _MessageType
 * and posts the visual change to the UI thread. ResetLoadingVisual relabels the buttons from
 * _MessageType, and the animation helpers show, hide, extend or shorten the overlay. The two
 * button handlers read the same _MessageType to decide whether to open a browser page, hide the
 * overlay or raise one of the four events. DestroyView removes the button handlers.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using FFImageLoading;
using GameTubePortable.Models;

namespace GameTubePortable.Droid.Classes
{
    public class LoadingVisualManager
	{
        /// <summary>
        /// Used only to load the animation resources.
        /// </summary>
        Context _AppContext = null;
        /// <summary>
        /// Held inside the posted update in HandleLoadingUpdated while _IsShowingMessage and the
        /// views are changed.
        /// </summary>
        readonly object Mutex = new object();
        protected LinearLayout _ProgressLayout = null;
        protected RelativeLayout _LoadingLayout = null;
        protected ImageView _LoadingLayoutBackground = null;
        protected ProgressBar _ProgressBar = null;
        protected Button _ButtonRefresh = null;
        protected Button _ButtonTroubleshoot = null;
        protected LinearLayout _LoadingButtonLayout = null;
        protected LinearLayout _LoadingBlock = null;        
        protected TextView _LoadingText = null;
        /// <summary>
        /// Set true at the start of every posted update and set false only when an update hides the
        /// overlay. IsRedundantLoading reads it to drop hide requests when nothing is shown.
        /// </summary>
        bool _IsShowingMessage = false;
        /// <summary>
        /// Last type passed to HandleLoadingUpdated, starting as HIDE. ResetLoadingVisual,
        /// HandleClickLayout and both button handlers branch on it.
        /// </summary>
        LOADING_TYPE _MessageType = LOADING_TYPE.HIDE;

        /// <summary>
        /// Sent with the share event: URL from the refresh button's fallback branch, FILE from the
        /// troubleshoot button's fallback branch.
        /// </summary>
        public enum SHARE_TYPE
        {
            URL = 0,
            FILE
        }

        public event Notify_Refresh_Button_Clicked Delegate_Notify_Refresh_Button_Clicked;
        public event Notify_Share_Button_Clicked Delegate_Notify_Share_Button_Clicked;
        public event Notify_DVB_Dismiss_Button_Clicked Delegate_Notify_DVB_Dismiss_Button_Clicked;
        public event Notify_DVB_Authorization_Button_Clicked Delegate_Notify_DVB_Authorization_Button_Clicked;

        /// <summary>
        /// Only stores the context. The views stay null until InitializeView runs.
        /// </summary>
        public LoadingVisualManager(Context _Context)
		{
            _AppContext = _Context;            
        }

        /// <summary>
        /// Looks up every overlay view by resource ID in the given view. It must run before
        /// Initialize and HandleLoadingUpdated, which dereference these fields. If _ProgressLayout
        /// or _LoadingBlock is not found, FindViewById returns null and the subscriptions below
        /// throw.
        /// </summary>
        public void InitializeView(View _View)
        {
            this._ProgressLayout = _View.FindViewById<LinearLayout>(Resource.Id.layoutPage_Progress);
            this._LoadingButtonLayout = _View.FindViewById<LinearLayout>(Resource.Id.layoutPage_LoadingButtons);
            this._LoadingBlock = _View.FindViewById<LinearLayout>(Resource.Id.layoutLoadingBlock);
            this._LoadingLayout = _View.FindViewById<RelativeLayout>(Resource.Id.layoutVisual_Loading);
            this._LoadingLayoutBackground = _View.FindViewById<ImageView>(Resource.Id.imgLayout_LoadingImage_Background);
            this._ProgressBar = _View.FindViewById<ProgressBar>(Resource.Id.progressBar1);
            this._ButtonRefresh = _View.FindViewById<Button>(Resource.Id.refresh_page);
            this._ButtonTroubleshoot = _View.FindViewById<Button>(Resource.Id.troubleshoot_page);
            this._LoadingText = _View.FindViewById<TextView>(Resource.Id.txtLayout_LoadingText);

            this._ProgressLayout.Click += HandleClickLayout;
            this._LoadingBlock.Click += HandleClickBlockLayout;
        }

        /// <summary>
        /// Empty handler. Attaching it still makes the block clickable, so taps on the block are
        /// taken by the block itself.
        /// </summary>
        void HandleClickBlockLayout(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Tapping the backdrop dismisses the overlay only while a SHARE_LOG prompt is shown.
        /// SwitchProgressBackground makes the backdrop clickable for that type.
        /// </summary>
        void HandleClickLayout(object sender, EventArgs e)
        {
            if (_MessageType == LOADING_TYPE.SHARE_LOG)
            {
                HandleLoadingUpdated(LOADING_TYPE.HIDE, "", false);
            }
        }

        /// <summary>
        /// Attaches the button handlers and queues a reset on the UI thread. With _MessageType
        /// still HIDE, the reset collapses the label, the panel and the background extension and
        /// leaves the progress bar visible.
        /// </summary>
        public void Initialize()
        {            
            this._ButtonRefresh.Click += RefreshPage;
            this._ButtonTroubleshoot.Click += LaunchTroubleshoot;

            Application.SynchronizationContext.Post(_ =>
            {
                ResetLoadingVisual();
            }, null);
        }

        /// <summary>
        /// Pair each Initialize with one DestroyView. Calling Initialize twice without it adds each
        /// handler twice, so every tap raises the event twice.
        /// </summary>
        public void DestroyView()
        {
            this._ButtonRefresh.Click -= RefreshPage;
            this._ButtonTroubleshoot.Click -= LaunchTroubleshoot;
        }

        /// <summary>
        /// The refresh button's action depends on _MessageType. For example, after END_OF_GAME_LIST
        /// a tap hides the overlay and then raises the dismiss event with true. After SHARE_LOG, no
        /// branch matches, so it falls to the last branch and asks for URL sharing.
        /// </summary>
        void RefreshPage(object sender, EventArgs e)
        {
            if(_MessageType == LOADING_TYPE.FAIL_TO_LOADING || _MessageType == LOADING_TYPE.CANNOT_ACCESS_FACEBOOK)
            {
                if(null != Delegate_Notify_Refresh_Button_Clicked)
                {
                    Delegate_Notify_Refresh_Button_Clicked();
                }
            }
            else if (_MessageType == LOADING_TYPE.INVALID_SESSION_FOR_DVB)
            {
                // true marks the request as coming from the refresh button; LaunchTroubleshoot
                // raises the same event with false.
                if (null != Delegate_Notify_DVB_Authorization_Button_Clicked)
                {
                    Delegate_Notify_DVB_Authorization_Button_Clicked(true);
                }
            }
            else if (_MessageType == LOADING_TYPE.XBOX_LIVE_USER_IS_UNDER_AGE)
            {
                Android.Net.Uri uri = Android.Net.Uri.Parse("https://account.xbox.com/Settings?rtc=1&wa=wsignin1.0&activetab=main:privacytab");
                Intent intent = new Intent(Intent.ActionView, uri);
                // NewTask is needed because the activity is started from the application context,
                // not from an Activity.
                intent.SetFlags(ActivityFlags.NewTask);
                Application.Context.StartActivity(intent);
            }
            else if(_MessageType == LOADING_TYPE.LOADING_SUCCESS)
            {
                // Hides the overlay. The label argument has no effect here because the hide path
                // does not set the text.
                HandleLoadingUpdated(LOADING_TYPE.HIDE, "Loading Done", false);
            }
            else if(_MessageType == LOADING_TYPE.LOADING_FAILURE)
            {
                HandleLoadingUpdated(LOADING_TYPE.HIDE, "Loading Done", false);
            }
            else if (_MessageType == LOADING_TYPE.END_OF_GAME_LIST)
            {
                // The overlay is hidden first, and then the dismiss event is raised with true.
                HandleLoadingUpdated(LOADING_TYPE.HIDE, "Loading Done", false);

                if (null != Delegate_Notify_DVB_Dismiss_Button_Clicked)
                {
                    Delegate_Notify_DVB_Dismiss_Button_Clicked(true);
                }
            }
            else
            {
                if(null != Delegate_Notify_Share_Button_Clicked)
                {
                    Delegate_Notify_Share_Button_Clicked(SHARE_TYPE.URL);
                }                
            }            
        }

        /// <summary>
        /// Mirrors RefreshPage for the second button. FAIL_TO_LOADING and LOADING_SUCCESS open a
        /// help page in the browser. The DVB events are raised with false instead of true, and the
        /// fallback asks for FILE sharing, which includes LOADING_FAILURE and SHARE_LOG.
        /// </summary>
        void LaunchTroubleshoot(object sender, EventArgs e)
        {
            if (_MessageType == LOADING_TYPE.FAIL_TO_LOADING || _MessageType == LOADING_TYPE.LOADING_SUCCESS)
            {
                string url = "https://support.example/dvr-hub-for-xbox/qa/";                                
                Android.Net.Uri uri = Android.Net.Uri.Parse(url);

                Intent intent = new Intent(Intent.ActionView, uri);
                intent.SetFlags(ActivityFlags.NewTask);
                Application.Context.StartActivity(intent);
            }
            else if (_MessageType == LOADING_TYPE.INVALID_SESSION_FOR_DVB)
            {
                if (null != Delegate_Notify_DVB_Authorization_Button_Clicked)
                {
                    Delegate_Notify_DVB_Authorization_Button_Clicked(false);
                }
            }
            else if (_MessageType == LOADING_TYPE.END_OF_GAME_LIST)
            {
                if (null != Delegate_Notify_DVB_Dismiss_Button_Clicked)
                {
                    Delegate_Notify_DVB_Dismiss_Button_Clicked(false);
                }
            }
            else
            {
                if (null != Delegate_Notify_Share_Button_Clicked)
                {
                    Delegate_Notify_Share_Button_Clicked(SHARE_TYPE.FILE);
                }
            }            
        }

        /// <summary>
        /// Extends the background so the button panel appears, but only for the listed types.
        /// LOADING, EXIT, SHOW_EXTEND and XBOX_LIVE_INVALID_USER keep the collapsed look that
        /// ResetLoadingVisual left, with the panel gone.
        /// </summary>
        void ShowWarningText(LOADING_TYPE _LoadingType)
        {
            if (LOADING_TYPE.FAIL_TO_LOADING == _LoadingType ||
               LOADING_TYPE.CANNOT_ACCESS_FACEBOOK == _LoadingType ||
               LOADING_TYPE.INVALID_SESSION_FOR_DVB == _LoadingType ||
               LOADING_TYPE.END_OF_GAME_LIST == _LoadingType ||
               LOADING_TYPE.LOADING_SUCCESS == _LoadingType ||
               LOADING_TYPE.LOADING_FAILURE == _LoadingType ||
               LOADING_TYPE.XBOX_LIVE_USER_IS_UNDER_AGE == _LoadingType ||
               LOADING_TYPE.SHARE_LOG == _LoadingType)
            {
                ExtendLoadingVisual(true);
            }
        }

        /// <summary>
        /// true hides the progress bar and grows the background, and the panel appears only after
        /// the animation ends. false hides the panel at once and shrinks the background.
        /// </summary>
        void ExtendLoadingVisual(bool _ToExtend)
        {
            Animation _Anim = null;
            // Any exception while loading or starting the animation is caught and ignored, and
            // views already changed keep their new state.
            try
            {
                if (_ToExtend)
                {
                    _Anim = AnimationUtils.LoadAnimation(_AppContext, Resource.Animation.proccessing_button_extend);
                    _ProgressBar.Visibility = ViewStates.Gone;
                    _Anim.AnimationEnd += (object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e) =>
                    {
                        // The panel is shown through a post to the UI thread so that it appears
                        // once the extend animation has finished.
                        Application.SynchronizationContext.Post(_ =>
                        {
                            _LoadingButtonLayout.Visibility = ViewStates.Visible;
                        }, null);
                    };
                }
                else
                {
                    _Anim = AnimationUtils.LoadAnimation(_AppContext, Resource.Animation.proccessing_button_shorten);
                    // Invisible, not Gone, so the panel still takes its layout space while the
                    // background shrinks.
                    _LoadingButtonLayout.Visibility = ViewStates.Invisible;
                }

                // Keeps the background at the animation's last frame instead of snapping back to
                // its start.
                _Anim.FillAfter = true;

                _LoadingLayoutBackground.StartAnimation(_Anim);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// LOADING and CANNOT_ACCESS_FACEBOOK get a fully transparent backdrop that cannot be
        /// clicked. Every other type gets black at alpha 88 of 255, about 35 percent, with a
        /// clickable backdrop that HandleClickLayout acts on.
        /// </summary>
        void SwitchProgressBackground(LOADING_TYPE _LoadingType)
        {            
            if (_LoadingType == LOADING_TYPE.LOADING || _LoadingType == LOADING_TYPE.CANNOT_ACCESS_FACEBOOK)
            {
                _ProgressLayout.Clickable = false;
                Android.Graphics.Color color = new Android.Graphics.Color(0, 0, 0, 0);
                _ProgressLayout.SetBackgroundColor(color);                
            }
            else
            {
                _ProgressLayout.Clickable = true;
                Android.Graphics.Color color = new Android.Graphics.Color(0, 0, 0, 88);
                _ProgressLayout.SetBackgroundColor(color);
            }

            // Shown at once, even before the show animation posted by ShowLoadingAnimation starts.
            this._ProgressLayout.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Posts even when already on the UI thread. When called from HandleLoadingUpdated, the
        /// animation therefore starts in a later message, after the rest of that update has run.
        /// </summary>
        void ShowLoadingAnimation(bool _Show)
        {
            Animation _Anim = null;
            Application.SynchronizationContext.Post(_ =>
            {
                if (_Show)
                {
                    _Anim = AnimationUtils.LoadAnimation(_AppContext, Resource.Animation.proccessing_screen_show);
                    // On show, the overlay becomes visible as soon as the animation starts.
                    _Anim.AnimationStart += (object sender, Android.Views.Animations.Animation.AnimationStartEventArgs e) =>
                    {
                        Application.SynchronizationContext.Post(_ => {                            
                            _ProgressLayout.Visibility = ViewStates.Visible;
                        }, null);
                    };
                    _Anim.FillAfter = true;

                    this._LoadingLayout.StartAnimation(_Anim);
                }
                else
                {
                    _Anim = AnimationUtils.LoadAnimation(_AppContext, Resource.Animation.proccessing_screen_hide);
                    _Anim.FillAfter = true;
                    // On hide, the overlay is made invisible only after the fade finishes, so the
                    // fade stays on screen.
                    _Anim.AnimationEnd += (object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e) =>
                    {
                        Application.SynchronizationContext.Post(_ =>
                        {
                            _ProgressLayout.Visibility = ViewStates.Invisible;
                        }, null);
                    };

                    this._LoadingLayout.StartAnimation(_Anim);
                }
            }, null);            
        }

        /// <summary>
        /// Returns true for the listed types and false for any other, such as HIDE, NONE,
        /// CANNOT_ACCESS_FACEBOOK or XBOX_LIVE_INVALID_USER.
        /// </summary>
        bool ShowLoadingVisual(LOADING_TYPE _LoadingType)
        {
            if (LOADING_TYPE.SHOW_EXTEND == _LoadingType ||
                LOADING_TYPE.FAIL_TO_LOADING == _LoadingType ||
                LOADING_TYPE.INVALID_SESSION_FOR_DVB == _LoadingType ||
                LOADING_TYPE.END_OF_GAME_LIST == _LoadingType ||
                LOADING_TYPE.LOADING_SUCCESS == _LoadingType ||
                LOADING_TYPE.LOADING_FAILURE == _LoadingType ||
                LOADING_TYPE.XBOX_LIVE_USER_IS_UNDER_AGE == _LoadingType ||
                LOADING_TYPE.SHARE_LOG == _LoadingType ||
                LOADING_TYPE.LOADING == _LoadingType ||
                LOADING_TYPE.EXIT == _LoadingType)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the progress bar, the troubleshoot button, the label and the panel to the
        /// collapsed default, then sets the button text for _MessageType. Types with no branch,
        /// such as LOADING, EXIT or HIDE, keep whatever button text was set before.
        /// </summary>
        void ResetLoadingVisual()
        {
            this._ProgressBar.Visibility = ViewStates.Visible;
            this._ButtonTroubleshoot.Visibility = ViewStates.Visible;

            // Plays the shrink animation, so every full update starts from the collapsed
            // background even if the previous message had extended it.
            ExtendLoadingVisual(false);
            this._LoadingText.Visibility = ViewStates.Gone;
            this._LoadingText.Text = "";
            this._LoadingButtonLayout.Visibility = ViewStates.Gone;

            if (_MessageType == LOADING_TYPE.FAIL_TO_LOADING || _MessageType == LOADING_TYPE.CANNOT_ACCESS_FACEBOOK)
            {
                this._ButtonTroubleshoot.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.TROUBLESHOOT_PAGE), TextView.BufferType.Normal);
                this._ButtonRefresh.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.REFRESH_PAGE), TextView.BufferType.Normal);
            }
            else if(_MessageType == LOADING_TYPE.XBOX_LIVE_USER_IS_UNDER_AGE)
            {
                // Only the refresh button stays, and its text is fixed rather than taken from
                // MultipleLanguage.
                this._ButtonTroubleshoot.Visibility = ViewStates.Gone;
                this._ButtonRefresh.SetText("Go to XBOX LIVE Setting", TextView.BufferType.Normal);
            }
            else if (_MessageType == LOADING_TYPE.XBOX_LIVE_INVALID_USER || _MessageType == LOADING_TYPE.SHOW_EXTEND)
            {
                // These two types show neither the spinner nor, since ShowWarningText skips them,
                // the button panel.
                this._ProgressBar.Visibility = ViewStates.Gone;
            }
            else if (_MessageType == LOADING_TYPE.SHARE_LOG)
            {
                this._ButtonTroubleshoot.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.SHARE_LOG_FILE), TextView.BufferType.Normal);
                this._ButtonRefresh.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.SHARE_LOG_URLS), TextView.BufferType.Normal);
            }
            else if (_MessageType == LOADING_TYPE.INVALID_SESSION_FOR_DVB)
            {
                this._ButtonTroubleshoot.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.XBOX_LIVE_SIGN_OUT), TextView.BufferType.Normal);
                this._ButtonRefresh.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.XBOX_LIVE_SIGN_IN), TextView.BufferType.Normal);
            }
            else if (_MessageType == LOADING_TYPE.LOADING_SUCCESS)
            {
                this._ButtonTroubleshoot.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.TROUBLESHOOT_PAGE), TextView.BufferType.Normal);
                this._ButtonRefresh.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.SHARE_SUCCESS_LOG_URLS), TextView.BufferType.Normal);
            }
            else if(_MessageType == LOADING_TYPE.LOADING_FAILURE)
            {
                this._ButtonTroubleshoot.SetText("", TextView.BufferType.Normal);
                this._ButtonRefresh.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.SHARE_SUCCESS_LOG_URLS), TextView.BufferType.Normal);
            }
            else if(_MessageType == LOADING_TYPE.END_OF_GAME_LIST)
            {
                this._ButtonTroubleshoot.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.XBOX_LIVE_SIGN_IN), TextView.BufferType.Normal);
                this._ButtonRefresh.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.XBOX_LIVE_SIGN_OUT_TEXT), TextView.BufferType.Normal);
            }
        }

        /// <summary>
        /// Example: after a HIDE has been processed, _IsShowingMessage is false, so a second HIDE
        /// is dropped here. A second HIDE that arrives before the first one's posted update has run
        /// still gets through and posts its own hide.
        /// </summary>
        bool IsRedundantLoading(LOADING_TYPE _Type)
        {
            if (_IsShowingMessage == false &&
                (LOADING_TYPE.HIDE == _Type || LOADING_TYPE.NONE == _Type))
            {                
                return true;
            }

            return false;
        }

        public void HandleLoadingUpdated(LOADING_TYPE _Type, string _label = "", bool _UpdateTextOnly = false)
        {
            // Stored before any check, so the buttons act on the newest type even when the visual
            // update below is skipped.
            _MessageType = _Type;

            // Without the views from InitializeView the call ends here, after the type has been
            // stored.
            if (null == this._ProgressLayout || null == this._LoadingLayout)
            {
                return;
            }

            if (null == _ProgressBar || null == _LoadingText)
            {
                return;
            }

            if(IsRedundantLoading(_Type))
            {
                return;
            }

            // Every view change runs on the UI thread through the application's synchronization
            // context, whichever thread calls this method.
            Application.SynchronizationContext.Post(_ =>
            {
                lock (Mutex)
                {
                    // Set before any branch. The hide branch below sets it back to false.
                    _IsShowingMessage = true;

                    // Text-only updates skip the reset and the animations. The buttons already
                    // follow the new _MessageType, but their text stays as it was.
                    if (_UpdateTextOnly)
                    {
                        _LoadingText.Visibility = ViewStates.Visible;
                        _LoadingText.Text = _label;
                    }
                    else
                    {
                        ResetLoadingVisual();

                        // The common show path: fade in, set the backdrop, extend for types that
                        // have buttons, then show the label.
                        if (LOADING_TYPE.LOADING == _Type || LOADING_TYPE.EXIT == _Type ||
                            LOADING_TYPE.FAIL_TO_LOADING == _Type || LOADING_TYPE.XBOX_LIVE_USER_IS_UNDER_AGE == _Type ||
                            LOADING_TYPE.INVALID_SESSION_FOR_DVB == _Type || LOADING_TYPE.XBOX_LIVE_INVALID_USER == _Type ||
                            LOADING_TYPE.SHARE_LOG == _Type || LOADING_TYPE.LOADING_SUCCESS == _Type ||
                            LOADING_TYPE.LOADING_FAILURE == _Type || LOADING_TYPE.END_OF_GAME_LIST == _Type)
                        {
                            ShowLoadingAnimation(true);
                            SwitchProgressBackground(_Type);
                            ShowWarningText(_Type);

                            _LoadingText.Visibility = ViewStates.Visible;
                            _LoadingText.Text = _label;
                        }
                        else if (LOADING_TYPE.SHOW_EXTEND == _Type)
                        {
                            ShowLoadingAnimation(true);
                            SwitchProgressBackground(_Type);
                            ShowWarningText(_Type);                            

                            _LoadingText.Visibility = ViewStates.Visible;
                            _LoadingText.Text = _label;
                        }
                        else if (LOADING_TYPE.CANNOT_ACCESS_FACEBOOK == _Type)
                        {
                            ShowLoadingAnimation(true);
                            SwitchProgressBackground(_Type);
                            ShowWarningText(_Type);
                            // The reset made the troubleshoot button visible, so it is hidden
                            // again here. Only the refresh button remains, and it raises the
                            // refresh event.
                            _ButtonTroubleshoot.Visibility = ViewStates.Gone;
                            
                            _LoadingText.Visibility = ViewStates.Visible;
                            _LoadingText.Text = _label;
                        }
                        else
                        {
                            // Any other type, including HIDE and NONE, clears the flag and fades
                            // the overlay out. The label and the buttons are left as they were.
                            _IsShowingMessage = false;
                            ShowLoadingAnimation(false);
                        }
                    }
                }
            }, null);
        }
    }
}
