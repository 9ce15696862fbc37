namespace GameTubePortable.Droid.Activities;

using Android.OS;
using AndroidX.AppCompat.App;

public abstract class BaseActivity : AppCompatActivity
{
    protected abstract int LayoutResource { get; }

    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        SetContentView(LayoutResource);

        var _Toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
        // The toolbar is optional; layouts without the toolbar id skip the support action bar
        // setup.
        if (_Toolbar != null)
        {
            SetSupportActionBar(_Toolbar);
            SupportActionBar.SetHomeButtonEnabled(true);
        }
    }
}
