/*
 * Plays a list of clip URIs full screen with ExoPlayer, starting at the index sent in the
 * launching intent and continuing through the rest of the array. OnCreate reads the intent and
 * binds the views, then loads the thumbnail and may add a banner ad. It then builds one
 * concatenated media source from the selected item to the end and starts playback. A background
 * task polls the player's position every half second and toggles the loading spinner, while the
 * first rendered frame hides the thumbnail. The shared _StopMonitor flag links them:
 * InitializeExoPlayer clears it so the poll loop can run, and OnDestroy sets it so the loop ends.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.Media.Session;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AuditApp.Android;
using AuditApp.Standard;
using Com.Google.Android.Exoplayer2;
using Com.Google.Android.Exoplayer2.Source;
using Com.Google.Android.Exoplayer2.Trackselection;
using Com.Google.Android.Exoplayer2.UI;
using Com.Google.Android.Exoplayer2.Upstream;
using Com.Google.Android.Exoplayer2.Util;
using FFImageLoading;
using GameTubePortable.Droid.Classes;
using GameTubePortable.Models;
using GameTubePortable.ViewModels;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace GameTubePortable.Droid.Activities
{
    /// <summary>
    /// NoHistory keeps the activity out of the back stack; listing orientation and screen size in
    /// ConfigurationChanges makes rotation call OnConfigurationChanged instead of recreating the
    /// activity and its player.
    /// </summary>
    [Activity(Label = "GameClipActivity", NoHistory = true, ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class GameClipActivity : Activity
    {
        RelativeLayout layout_gameclip;
        PlayerView _Videoview;
        ImageButton _ImageButton = null;
        ProgressBar _ProgressBar = null;
        ImageView _Image_full;
        SettingViewModel _SettingViewModel = SettingViewModel.Instance;
        AdvertFireWall _AdvertFireWall = new AdvertFireWall();
        public LinearLayout _LinearLayout_Advert = null;
        Android.Gms.Ads.NativeExpressAdView _AdviewItem1 = null;
        Android.Gms.Ads.AdSize _AdSize = null;
        /// <summary>
        /// Starts true so nothing polls before a player exists; InitializeExoPlayer sets it false
        /// and OnDestroy sets it back to true.
        /// </summary>
        bool _StopMonitor = true;
        string _DefaultUserAgent = "DVR_HUB_FOR_XBOX";           
        string _UserAgent = "";                  
        DefaultHttpDataSourceFactory _DefaultHttpDataSourceFactory = null;
        DefaultDataSourceFactory _DefaultDataSourceFactory = null;
        SimpleExoPlayer _ExoPlayer = null;
        DefaultBandwidthMeter _DefaultBandwidthMeter = null;
        AdaptiveTrackSelection.Factory _AdaptiveTrackSelectionFactory = null;
        DefaultTrackSelector _DefaultTrackSelector = null;
        IMediaSource[] _MediaSources; 
        ConcatenatingMediaSource _ConcatenatingMediaSource;
        /// <summary>
        /// Position in _MainUriArray of the clip chosen by the caller; the playlist begins here.
        /// </summary>
        int _CurrentPlayIndex = 0;
        string[] _MainUriArray;
        enum PLAYSTATE {UNDEFINED = 1, BUFFERING =2,PLAYING = 3, STOP = 4}

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            //Keep Screen On
            Window.SetFlags(Android.Views.WindowManagerFlags.KeepScreenOn, Android.Views.WindowManagerFlags.KeepScreenOn);

            //Receving Intent Message
            string _ThumbnailUri = Intent.GetStringExtra("ThumbnailUri") ?? "";
            // Defaults to 0, the first clip, when the intent carries no index.
            _CurrentPlayIndex = Intent.GetIntExtra("SelectedIndex", 0);
            _MainUriArray = Intent.GetStringArrayExtra("UriArray");


            //Setting Main Controller
            SetContentView(Resource.Layout.gameclip_layout);

            //Initialize Layout
            InitializeLayout();

            //Initialize Thumbnail
            InitializeThumbnail(_ThumbnailUri);

            //Initialize Advert
            if (!_AdvertFireWall.IsGamertagAdvertFree(_SettingViewModel.GetGamertag()))
            {
                // The banner is built only when the gamertag from settings is not advert-free;
                // otherwise the ad panel is left untouched here.
                InitializeAdvert();
            }

            //Initialize ExoPlayer
            InitializeExoPlayer(GetTargetUriByIndex(_CurrentPlayIndex));

            //Initialize Continous Monitor
            Task.Factory.StartNew(() => MonitorPlaying());

            //Initialize Background
            InitializeBackground();
        }

        /// <summary>
        /// Returns the URI at the index, or an empty string when no array was passed or the index
        /// is past the end; with three URIs, index 3 gives an empty string.
        /// </summary>
        private string GetTargetUriByIndex(int _Index)
        {
            if (_MainUriArray == null)
            {
                return string.Empty;
            }

            if (_Index >= _MainUriArray.Length ) 
            {
                return string.Empty;
            }

            return _MainUriArray[_Index];
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            // Shows the ad panel in portrait and sets it to Gone in landscape, so it takes no
            // layout space and the video gets the screen.
            if (newConfig.Orientation == Android.Content.Res.Orientation.Portrait)
            {
                if (_LinearLayout_Advert != null)
                {
                    _LinearLayout_Advert.Visibility = ViewStates.Visible;
                }
            }
            else if (newConfig.Orientation == Android.Content.Res.Orientation.Landscape)
            {
                if (_LinearLayout_Advert != null)
                {
                    _LinearLayout_Advert.Visibility = ViewStates.Gone;
                }
            }
        }

        private void InitializeAdvert()
        {
            // The ad view and its 320 by 250 size are created once and reused if this runs again.
            if (_AdviewItem1 == null)
            {
                _AdSize = new Android.Gms.Ads.AdSize(320, 250);
                _AdviewItem1 = Advertisement.ConstructStandardBanner(this, _AdSize, "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
            }

            Advertisement.BannerBuild(_AdviewItem1);

            _LinearLayout_Advert.Visibility = ViewStates.Visible;
            _LinearLayout_Advert.SetHorizontalGravity(GravityFlags.Center);
            _LinearLayout_Advert.AddView(_AdviewItem1);
        }
        private void InitializeExoPlayer(string _TargetUri)
        {
            // Builds the loading chain: a user-agent string from the app context and default name
            // feeds the HTTP factory, which the default factory wraps; the bandwidth meter drives
            // adaptive track selection.
            _UserAgent = Util.GetUserAgent(this, _DefaultUserAgent); 
            _DefaultHttpDataSourceFactory = new DefaultHttpDataSourceFactory(_UserAgent);   
            _DefaultDataSourceFactory = new DefaultDataSourceFactory(this, null, _DefaultHttpDataSourceFactory);            
            _DefaultBandwidthMeter = new DefaultBandwidthMeter();
            _AdaptiveTrackSelectionFactory = new AdaptiveTrackSelection.Factory(_DefaultBandwidthMeter);   
            _DefaultTrackSelector = new DefaultTrackSelector(_AdaptiveTrackSelectionFactory);       
            
            // The playlist must exist before ExoPlayer_Play, which prepares the player with the
            // concatenated source.
            BuildPlayList();
            ExoPlayer_Play(_TargetUri);

            // Cleared only after the player exists, and OnCreate starts MonitorPlaying after this
            // call, so the loop sees false and can read _ExoPlayer.
            _StopMonitor = false;
        }
        private void BuildPlayList()
        {
            //CASHING PLAYING DATASOURCE
            int _PlayItemCount = _MainUriArray.Length - _CurrentPlayIndex;
            // Count is length minus start index; five URIs with index 2 give three sources for
            // items 2, 3 and 4, so playback begins at the selected clip and runs to the end
            // without the earlier items.
            _MediaSources = new IMediaSource[_PlayItemCount];
            
            for (int i = 0; i < _PlayItemCount; i++)
            {
                //PLAYING BY ITEM DIRECT URI
                Android.Net.Uri _URI = Android.Net.Uri.Parse(_MainUriArray[i + _CurrentPlayIndex]);
                // Each URI becomes an ExtractorMediaSource read through the shared data source
                // factory with the default extractors.
                _MediaSources[i] = new ExtractorMediaSource(_URI, _DefaultDataSourceFactory, new Com.Google.Android.Exoplayer2.Extractor.DefaultExtractorsFactory(), null, null);            
            }
            _ConcatenatingMediaSource = new ConcatenatingMediaSource(_MediaSources);
        }

        private void ExoPlayer_Play(string _TargetUri)
        {
            //EXOPLAYER CONFIGURATION
            _ExoPlayer = ExoPlayerFactory.NewSimpleInstance(this, _DefaultTrackSelector);
            _ExoPlayer.Prepare(_ConcatenatingMediaSource);
            _ExoPlayer.PlayWhenReady = true;
            // The first-frame handler is attached only while the view has no player yet, so it is
            // added once, on the first assignment.
            if (_Videoview.Player == null)
            {
                _ExoPlayer.RenderedFirstFrame += HandleRenderedFirstFrame;
            }
            _Videoview.Player = _ExoPlayer;
        }

        private void HandleRenderedFirstFrame(object sender, EventArgs e)
        {
            //Hide Thumbnail Image
            Application.SynchronizationContext.Post(_ =>
            {
                // Posted to the application's synchronization context so the view change runs on
                // the UI thread.
                _Image_full.Visibility = ViewStates.Gone;
            }, null);

            //HIDE LOADING IMAGE
            HideLoading();
        }

        private void InitializeThumbnail(string _TragetThumbnailUri)
        {
            // OnCreate turns a missing extra into an empty string, so an empty check is enough;
            // the loaded thumbnail stays until the first frame is rendered.
            if (_TragetThumbnailUri != string.Empty)
            {
                var _Image = new ImageMaker(_TragetThumbnailUri, _Image_full);
                _Image.Initialize(new CancellationTokenSource());
            }
        }
        private void InitializeBackground()
        {
            //Make a full screen mode
            Window.AddFlags(WindowManagerFlags.Fullscreen);

            // The spinner stays until HandleRenderedFirstFrame or the monitor hides it.
            ShowLoading();

        }
        private void InitializeLayout()
        {
            layout_gameclip = FindViewById<RelativeLayout>(Resource.Id.relativelayout_gameclip);
            _Videoview = FindViewById<PlayerView>(Resource.Id.videoView_view);
            _ProgressBar = FindViewById<ProgressBar>(Resource.Id.progressbar_view);
            _Image_full = FindViewById<ImageView>(Resource.Id.image_thumbnail);
            _LinearLayout_Advert = FindViewById<LinearLayout>(Resource.Id.linearlayout_Advertisemnet);
            _ImageButton = FindViewById<ImageButton>(Resource.Id.imagebutton_closeSingle);

            //Event Handle
            _ImageButton.Click += HandleBackClicked;

            //Environment Control
            _ProgressBar.IndeterminateDrawable.SetColorFilter(new Android.Graphics.Color(ContextCompat.GetColor(this,Resource.Color.xboxGreen)), Android.Graphics.PorterDuff.Mode.Multiply);

        }
        private void HandleError(object sender, MediaPlayer.ErrorEventArgs e)
        {
        }
        private void MonitorPlaying()
        {
            while (!_StopMonitor)
            {
                // Runs on a thread-pool task; a position of zero counts as not yet playing and
                // shows the spinner, any other value hides it.
                if (_ExoPlayer.ContentPosition != 0)
                {
                    HideLoading();
                }
                else
                {
                    ShowLoading();
                }
                // Blocks this background thread for 500 ms between checks; the loop ends at the
                // next check after _StopMonitor becomes true.
                Task.Delay(500).Wait();
            }
        }
        private void HandleBackClicked(object sender, EventArgs e)
        {
            Finish();
        }
        private void ShowLoading()
        {


            if (_ProgressBar != null)
            {
                // Returning early skips the UI round trip when nothing would change, so the
                // half-second poll does not queue redundant work.
                if (_ProgressBar.Visibility == ViewStates.Visible)
                {
                    return;
                }

                // Send blocks the calling thread until the UI thread has applied the change.
                Application.SynchronizationContext.Send(__ =>
                {
                    _ProgressBar.Visibility = ViewStates.Visible;
                }, null);
            }
     
        }
        private void HideLoading()
        {

            if (_ProgressBar != null)
            {
                if (_ProgressBar.Visibility == ViewStates.Invisible)
                {
                    return;
                }

                Application.SynchronizationContext.Send(__ =>
                {
                    // Invisible, not Gone, keeps the bar's space in the layout; the check above
                    // compares against Invisible to match.
                    _ProgressBar.Visibility = ViewStates.Invisible;
                }, null);
            }

        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Set first so the poll loop stops touching the player; the player is then stopped,
            // unsubscribed, released and disposed in that order.
            _StopMonitor = true;
            if (_ExoPlayer != null)
            {
                _ExoPlayer.Stop();
                _ExoPlayer.RenderedFirstFrame -= HandleRenderedFirstFrame;
                _ExoPlayer.Release();
                _ExoPlayer.Dispose();
            }
   
            // Detaches the close-button handler attached in InitializeLayout.
            _ImageButton.Click -= HandleBackClicked;
        }
    }
}
