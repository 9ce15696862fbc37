using System;
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using GameTubePortable.Droid.Classes;

namespace GameTubePortable.Droid.Activities
{
    [Activity(Label = "ScreenShotActivity", NoHistory = true, ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ScreenShotActivity : Activity
    {
        ImageView _Image_full = null;
        ImageButton _ImageButton = null;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Prefers an explicit MainUri. When it is missing or empty, the entry at SelectedIndex
            // in UriArray is used instead. An index past the end of the array leaves it empty, and
            // then no image is loaded.
            string _MainUri = Intent.GetStringExtra("MainUri") ?? "";
            string[] _MainUriArray = Intent.GetStringArrayExtra("UriArray");
            int _Index = Intent.GetIntExtra("SelectedIndex", 0);
            if (_MainUri == "" && _MainUriArray != null && _Index < _MainUriArray.Length)
            {
                _MainUri = _MainUriArray[_Index];
            }

            SetContentView(Resource.Layout.gameclip_layout);
            _Image_full = FindViewById<ImageView>(Resource.Id.image_thumbnail);
            _ImageButton = FindViewById<ImageButton>(Resource.Id.imagebutton_closeSingle);
            _ImageButton.Click += HandleBackClicked;
            // This layout is shared with clip playback. Only a still image is shown here, so the
            // video and progress views are hidden.
            FindViewById<View>(Resource.Id.videoView_view).Visibility = ViewStates.Gone;
            FindViewById<View>(Resource.Id.progressbar_view).Visibility = ViewStates.Gone;

            if (_MainUri != "")
            {
                new ImageMaker(_MainUri, _Image_full).Initialize(new CancellationTokenSource(), false, false);
            }
        }

        private void HandleBackClicked(object sender, EventArgs e)
        {
            Finish();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Detaches the handler that was attached in OnCreate, so the button no longer
            // references this finished activity.
            _ImageButton.Click -= HandleBackClicked;
        }
    }
}
