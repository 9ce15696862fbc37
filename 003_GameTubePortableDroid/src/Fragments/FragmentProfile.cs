/*
 * Shows the signed-in user's profile (gamertag, reputation, status, score, tier, clip and
 * screenshot counts, and picture) in an Android fragment backed by the shared ProfileViewModel.
 * OnCreateView inflates the layout, binds the widgets and fills them from cached strings,
 * subscribes to the view model's profile-updated event, and then loads the cache and starts the
 * view model. Each update reloads the cache and copies the profile into both the widgets and the
 * cached strings. The strings outlive the view, so a rebuilt view shows the last known values.
 * OnDestroyView removes the subscription added in OnCreateView. Widget writes go through
 * Application.SynchronizationContext.Send, so background callers block until the UI thread has
 * applied them.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using FFImageLoading;
using GameTubePortable.Droid.Activities;
using GameTubePortable.Droid.Classes;
using GameTubePortable.Models;
using GameTubePortable.ViewModels;
using System;
using System.Threading;
namespace GameTubePortable.Droid.Fragments
{
    public class FragmentProfile : Fragment
    {
        /// <summary>
        /// Cache behind NewInstance. Once set it is never cleared here, so every later NewInstance
        /// call returns this same fragment object.
        /// </summary>
        private static FragmentProfile _FragmentProfile = null;
        #region --- Delegate functions ---

        /// <summary>
        /// Raised from OnStart with FRAGMENT_TYPE.PROFILE so the host can tell when this fragment
        /// has started.
        /// </summary>
        public delegate void Notify_ProfileFragmentReady(FRAGMENT_TYPE _Type);
        public event Notify_ProfileFragmentReady Delegate_Notify_FragmentReady;

        #endregion
        #region --- Control Variables ---

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Keeps the hosting activity. It is reassigned on every OnCreate, so it follows the
            // activity the fragment is currently attached to.
            this.Initialize(this.Activity);
        }

        #endregion
        #region --- Protected classes ---  

        /// <summary>
        /// Taken from the shared singleton when the object is built. InitializeProfile takes it
        /// again if it has become null.
        /// </summary>
        protected ProfileViewModel _ProfileViewModel = ProfileViewModel.Instance;

        #endregion
        #region --- Subcontrols ---  

        protected LinearLayout _ItemBackground = null;
        protected LinearLayout _GamerInfoLayout = null;
        private TextView _ProfileGamertag = null;
        private TextView _ProfilePlayer = null;
        private TextView _ProfileStatus = null;
        private TextView _ProfileScore = null;
        protected TextView _ProfileGameClip = null;
        private TextView _ProfileScreenshot = null;
        private TextView _ProfileVIP = null;
        private TextView _ProfileVIPTitle = null;
        private TextView _ProfileGameClipTitle = null;

        #endregion
        #region --- Attached classes ---

        protected Activity _ParentActivity = null;

        #endregion

        #region --- Control variables  ---

        /// <summary>
        /// Last known display values. They hold these defaults until a profile or count arrives,
        /// and InitializeProfileData writes them into each newly bound view.
        /// </summary>
        private string _TextProfileGamertag = "DVR HUB FOR XBOX";
        private string _TextProfilePlayer = "Good Player";
        private string _TextProfileStatus = "Offline";
        private string _TextProfileScore = "0";
        protected string _TextProfileGameclip = "0";
        private string _TextProfileScreenshot = "0";
        private string _TextProfileVIP = "Silver";

        protected FFImageLoading.Views.ImageViewAsync _ProfilePicture = null;
        protected FFImageLoading.Views.ImageViewAsync _ProfilePictureBackground = null;

        #endregion

        public FragmentProfile()
        {            
        }

        public void Initialize(Activity _Activity)
        {
            this._ParentActivity = _Activity;
        }

        /// <summary>
        /// Creates the fragment on the first call with an empty argument bundle, then returns that
        /// same object on every later call.
        /// </summary>
        public static FragmentProfile NewInstance()
        {
            if (_FragmentProfile == null)
            {
                _FragmentProfile = new FragmentProfile
                {
                    Arguments = new Bundle()
                };
            }
            return _FragmentProfile;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Unsubscribes here, paired with the subscription in OnCreateView. Without it each
            // rebuilt view would add one more handler to the shared view model and refresh the
            // profile more than once per update.
            this.FinalizeEventNotification();
        }

        /// <summary>
        /// Looks up every widget in the inflated layout. Any id missing from the layout leaves its
        /// field null, which the later text updates test for.
        /// </summary>
        protected void InitializeView(View _View)
        {
            this._ItemBackground = _View.FindViewById<LinearLayout>(Resource.Id.UFragmentProfile_ItemBackground);
            this._GamerInfoLayout = _View.FindViewById<LinearLayout>(Resource.Id.UFragmentProfile_GametagInfo);

            this._ProfilePicture = _View.FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.UFragmentProfile_PictureProfile);
            this._ProfilePictureBackground = _View.FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.UFragmentProfile_PictureProfileBackground);
            this._ProfileGamertag = _View.FindViewById<TextView>(Resource.Id.UFragmentProfile_TextProfileGamertag);
            this._ProfilePlayer = _View.FindViewById<TextView>(Resource.Id.UFragmentProfile_TextProfilePlayer);
            this._ProfileStatus = _View.FindViewById<TextView>(Resource.Id.UFragmentProfile_TextProfileMessage);
            this._ProfileScore = _View.FindViewById<TextView>(Resource.Id.UFragmentProfile_TextProfileGameScore);
            this._ProfileGameClip = _View.FindViewById<TextView>(Resource.Id.UFragmentProfile_TextProfileGameClip);
            this._ProfileScreenshot = _View.FindViewById<TextView>(Resource.Id.UFragmentProfile_TextProfileScreenshot);
            this._ProfileVIP = _View.FindViewById<TextView>(Resource.Id.UFragmentProfile_TextProfileVIP);
            this._ProfileVIPTitle = _View.FindViewById<TextView>(Resource.Id.UFragmentProfile_TextProfileVIPTitle);
            this._ProfileGameClipTitle = _View.FindViewById<TextView>(Resource.Id.UFragmentProfile_TextProfileGameClipTitle);
            
            // Runs after every lookup so the cached strings land in freshly bound widgets.
            this.InitializeProfileData();
            this.InitializeBackgroundColor();
        }

        public virtual void InitializeBackgroundColor()
        {
            if (this._ProfilePictureBackground != null)
            {
                Application.SynchronizationContext.Send(_ =>
                {
                }, null);                
            }
        }

        /// <summary>
        /// Writes the cached strings and the two localized titles in one UI-thread call. Widgets
        /// that were not found are skipped.
        /// </summary>
        private void InitializeProfileData()
        {
            Application.SynchronizationContext.Send(_ =>
            {
                if (this._ProfileGameClip != null)
                {
                    this._ProfileGameClip.SetText(this._TextProfileGameclip, TextView.BufferType.Normal);
                }
                if (this._ProfileScreenshot != null)
                {
                    this._ProfileScreenshot.SetText(this._TextProfileScreenshot, TextView.BufferType.Normal);
                }
                if (this._ProfileGamertag != null)
                {
                    this._ProfileGamertag.SetText(this._TextProfileGamertag, TextView.BufferType.Normal);
                }
                if (this._ProfilePlayer != null)
                {
                    this._ProfilePlayer.SetText(this._TextProfilePlayer, TextView.BufferType.Normal);
                }
                if (this._ProfileVIP != null)
                {
                    this._ProfileVIP.SetText(this._TextProfileVIP, TextView.BufferType.Normal);
                }
                if (this._ProfileStatus != null)
                {
                    this._ProfileStatus.SetText(this._TextProfileStatus, TextView.BufferType.Normal);
                }
                if (this._ProfileVIPTitle != null)
                {
                    this._ProfileVIPTitle.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.PROFILE_VIP), TextView.BufferType.Normal);
                }
                if (this._ProfileGameClipTitle != null)
                {
                    this._ProfileGameClipTitle.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.PROFILE_GAMECLIP), TextView.BufferType.Normal);
                }
            }, null);
        }

        /// <summary>
        /// Subscribes only when a view model is present. A second call without
        /// FinalizeEventNotification in between would attach the handler twice.
        /// </summary>
        protected virtual void InitializeEventNotification()
        {
            if (this._ProfileViewModel != null)
            {
                this._ProfileViewModel.Delegate_Notify_Profile_Updated += this.HandleProfileUpdated;
            }
        }

        public virtual void NotifyMediaContentUpdate(string _ProfileBGUrl)
        {
        }

        /// <summary>
        /// Updates the widget when one is bound and always stores the text, so a view built later
        /// still shows it. For example, 12 is shown and cached as "12".
        /// </summary>
        public void NotifyScreenshotUpdate(int _Number)
        {
            if (this._ProfileScreenshot != null)
            {
                Application.SynchronizationContext.Send(_ =>
                {
                    this._ProfileScreenshot.SetText(_Number.ToString(), TextView.BufferType.Normal);
                }, null);
            }
            // Stored after the UI-thread call returns, because Send runs the delegate
            // synchronously.
            this._TextProfileScreenshot = _Number.ToString();
        }

        public bool IsFriendMode()
        {
             return this._ProfileViewModel.IsFriendMode();            
        }
        /// <summary>
        /// Same pattern as NotifyScreenshotUpdate. It also rewrites both localized titles, but only
        /// when the clip counter widget exists.
        /// </summary>
        public void NotifyGameclipUpdate(int _Number)
        {
            if (this._ProfileGameClip != null)
            {
                Application.SynchronizationContext.Send(_ =>
                {
                    this._ProfileGameClip.SetText(_Number.ToString(), TextView.BufferType.Normal);
                    if (this._ProfileVIPTitle != null)
                    {
                        this._ProfileVIPTitle.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.PROFILE_VIP), TextView.BufferType.Normal);
                    }
                    if (this._ProfileGameClipTitle != null)
                    {
                        this._ProfileGameClipTitle.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.PROFILE_GAMECLIP), TextView.BufferType.Normal);
                    }
                }, null);
            }
            this._TextProfileGameclip = _Number.ToString();
        }

        /// <summary>
        /// Reloads the view model's cache first, so the text and the images both read the refreshed
        /// profile. The picture is refreshed after the text.
        /// </summary>
        public void RefreshProfile()
        {
            this.LoadCacheProfile();
            this.RefreshProfileDataOnScreen();
            this.RefreshProfileOnScreen();
        }

        public virtual void LoadCacheProfile()
        {
            this._ProfileViewModel.InitializeCache();
        }

        public override void OnStart()
        {
            base.OnStart();
            this.NotifyOnCreateViewReady(FRAGMENT_TYPE.PROFILE);
        }

        /// <summary>
        /// Ignores the stub it is given and reads the whole profile back from the view model. Any
        /// exception is logged by its message alone and not rethrown, so the event raiser never
        /// sees it.
        /// </summary>
        protected virtual void HandleProfileUpdated(ProfileStub _ProfileStub)
        {
            try
            {               
                this.RefreshProfile();
            }
            catch (Exception _Exception)
            {
                DebugMessage.Instance.CriticalError(_Exception.Message);
            }
        }
        /// <summary>
        /// Stops early when there is no view model, no profile or an empty GameIcon, so the
        /// pictures keep whatever they last showed.
        /// </summary>
        protected virtual void RefreshProfileOnScreen()
        {
            if (this._ProfileViewModel == null)
            {
                return;
            }

            if (this._ProfileViewModel.GetProfile() == null)
            {
                return;
            }
            if (this._ProfileViewModel.GetProfile().GameIcon == "")
            {
                return;
            }

            // Both pictures load the same GameIcon URL. The main image and the background image
            // differ only in the arguments passed to Initialize.
            ImageMaker _ImageMakerProfile = new ImageMaker(this._ProfileViewModel.GetProfile().GameIcon, this._ProfilePicture, null);
            ImageMaker _ImageMakerProfileBackground = new ImageMaker(this._ProfileViewModel.GetProfile().GameIcon, this._ProfilePictureBackground, null);

            // Each loader gets its own new CancellationTokenSource, and nothing here keeps a
            // reference to it.
            _ImageMakerProfile.Initialize(new CancellationTokenSource(), true, true, 120, 120);
            if (_ImageMakerProfileBackground != null)
            {
                _ImageMakerProfileBackground.Initialize(
                    new CancellationTokenSource(),
                    false,
                    true,
                    216,
                    216);
            }
        }
        protected void NotifyOnCreateViewReady(FRAGMENT_TYPE _Type)
        {
            this.Delegate_Notify_FragmentReady?.Invoke(_Type);
        }
        /// <summary>
        /// Returns null when there is no view model. RefreshProfileDataOnScreen treats that as
        /// nothing to show.
        /// </summary>
        protected virtual UserProfileDataModel GetProfile()
        {
            if (this._ProfileViewModel == null)
            {
                return null;
            }

            return this._ProfileViewModel.GetProfile();
        }
        /// <summary>
        /// An empty GameTag hides the gamer info block and the status line and leaves the cached
        /// strings unchanged. Any other tag fills the cache and makes both visible again.
        /// </summary>
        private void RefreshProfileDataOnScreen()
        {
            UserProfileDataModel _ProfileData = this.GetProfile();
            if (_ProfileData == null)
            {
                return;
            }
            if (_ProfileData.GameTag == "")
            {
                Application.SynchronizationContext.Send(_ =>
                {
                    this._GamerInfoLayout.Visibility = ViewStates.Gone;
                    this._ProfileStatus.Visibility = ViewStates.Gone;
                }, null);
                return;
            }

            // Cached before the UI-thread write, so a view built later shows this profile and not
            // the defaults.
            this._TextProfileGamertag = _ProfileData.GameTag;
            this._TextProfileScore = _ProfileData.GameScore;
            this._TextProfileVIP = _ProfileData.AccountTier;
            this._TextProfileStatus = _ProfileData.State;
            this._TextProfilePlayer = _ProfileData.Reputation;

            // Visibility is restored here because a previous update with an empty GameTag may have
            // hidden these widgets.
            Application.SynchronizationContext.Send(_ =>
            {
                this._GamerInfoLayout.Visibility = ViewStates.Visible;
                this._ProfileStatus.Visibility = ViewStates.Visible;
                if (this._ProfileGamertag != null)
                {
                    this._ProfileGamertag.SetText(_ProfileData.GameTag, TextView.BufferType.Normal);
                }
                if (this._ProfileScore != null)
                {
                    this._ProfileScore.SetText(_ProfileData.GameScore, TextView.BufferType.Normal);
                }
                if (this._ProfileVIP != null)
                {
                    this._ProfileVIP.SetText(_ProfileData.AccountTier, TextView.BufferType.Normal);
                }
                if (this._ProfileStatus != null)
                {
                    this._ProfileStatus.SetText(_ProfileData.State, TextView.BufferType.Normal);
                }
                if (this._ProfilePlayer != null)
                {
                    this._ProfilePlayer.SetText(_ProfileData.Reputation, TextView.BufferType.Normal);
                }
                if (this._ProfileVIPTitle != null)
                {
                    this._ProfileVIPTitle.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.PROFILE_VIP), TextView.BufferType.Normal);
                }
                if (this._ProfileGameClipTitle != null)
                {
                    this._ProfileGameClipTitle.SetText(MultipleLanguage.Description(DESCRIPTION_CONTENT.PROFILE_GAMECLIP), TextView.BufferType.Normal);
                }
            }, null);
        }                

        protected virtual void FinalizeEventNotification()
        {
            if (this._ProfileViewModel != null)
            {
                this._ProfileViewModel.Delegate_Notify_Profile_Updated -= this.HandleProfileUpdated;
            }
        }

        /// <summary>
        /// The steps run in order: bind widgets and show cached text, then subscribe, then start
        /// the view model. This lets an update raised while the view model starts find both the
        /// handler and the widgets in place.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View _View = inflater.Inflate(Resource.Layout.U_Fragment_Profile, container, false);            
            
            this.InitializeView(_View);
            this.InitializeEventNotification();
            this.InitializeProfile();            

            return _View;
        }

        /// <summary>
        /// Reloads the cache and then initializes the view model on every view creation, with false
        /// as its argument.
        /// </summary>
        private void InitializeProfile()
        {
            if (this._ProfileViewModel == null)
            {
                this._ProfileViewModel = ProfileViewModel.Instance;
            }

            this._ProfileViewModel.InitializeCache();
            this._ProfileViewModel.Initialize(false);
        }                
    }
}
