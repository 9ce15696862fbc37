/*
 * Hosts the app's main screen. It builds a locked navigation drawer, a toolbar with search, filter
 * and profile buttons, and five ViewPagers for captures, common media, friends, game info and game
 * discounts, then shows one pager at a time for the chosen menu item. OnCreate runs a fixed chain
 * of Initialize calls and OnDestroy runs Finalize calls in a largely mirrored order, and the
 * PageManager singleton holds the current menu item and page that nearly every handler branches
 * on. ListItemClicked is the central navigation path: it records the target, waits for its
 * fragments, swaps frames through SwitchFrameLayout, and then refreshes the target pager on a
 * background task once any token refresh is done. Work from background threads reaches views
 * through Application.SynchronizationContext: Send blocks the caller until the UI thread has run
 * it, and Post queues it and returns at once.
 */
namespace GameTubePortable.Droid.Activities;

using System;
using System.Threading;
using System.Threading.Tasks;
using System.Net;
using System.Timers;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using AndroidX.DrawerLayout.Widget;
using Google.Android.Material.Navigation;
using Android.Content.PM;
using Android.Util;
using XboxWebApi.Common;
using Android.Views;
using Android.Views.InputMethods;
using Android.Graphics;
using AndroidX.Core.Content;
using FFImageLoading.Transformations;
using FFImageLoading;
using FFImageLoading.Views;
using GameTubePortable.Models;
using GameTubePortable.ViewModels;
using GameTubePortable.Droid.Classes;
using GameTubePortable.Droid.Fragments;
using static GameTubePortable.Models.PageManager;
using AuditApp.Common;
using AuditApp.Android;
using Android.Views.Animations;
using Android.Media;
using Android.Net;

using static Android.Content.PM.PackageManager;
using Android.Preferences;
using GameTubePortable.Droid.Classes.Services;
using Android.Graphics.Drawables;
using static FFImageLoading.Views.ImageViewAsync;
using utilityWebServiceApi;

/// <summary>
/// SingleTask keeps one instance of this activity per task, so a new launch reaches the existing
/// instance. The listed ConfigurationChanges (orientation, keyboard, screen size) are delivered to
/// OnConfigurationChanged instead of recreating the activity, which keeps the pagers, timers and
/// event subscriptions set up in OnCreate alive across rotation.
/// </summary>
[Activity(Label = "MainAcvitiy", Icon = "@drawable/Icon", LaunchMode = LaunchMode.SingleTask, ScreenOrientation = ScreenOrientation.Nosensor, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]

public class MainActivity : BaseActivity, ViewPager.IOnPageChangeListener
{
    /// <summary>
    /// Found in InitializeDrawer and locked closed there, so the user cannot swipe it open; only
    /// OnOptionsItemSelected opens it, and HandleNavigationItemClicked closes it after a menu
    /// choice.
    /// </summary>
    DrawerLayout _DrawerLayout = null;
    NavigationView _NavigationView = null;

    /// <summary>
    /// Compared with the game-info pager's CurrentItem in SwitchFrameLayout: the toolbar buttons
    /// are shown only when that pager sits on index 3 and hidden on every other index.
    /// </summary>
    const int _ProfilePagePosition = 3;
    /// <summary>
    /// Index on the media pager. HandleProfileSelected scrolls to it, and SwitchFrameLayout hides
    /// the toolbar buttons while the captures pager is on it.
    /// </summary>
    const int _MediaProfilePagePosition = 2;
    /// <summary>
    /// Shared-preference key read by InitializeSettings. A missing key reads as true, so the first
    /// run resets settings and then stores false, and later starts skip the reset.
    /// </summary>
    const string DEFAULT_INSTALL_KEY = "FirstTimeRunAPP";
    /// <summary>
    /// Only assigned on devices below Lollipop, where SwitchBackgroundService starts or stops
    /// PostService directly instead of using the job scheduler.
    /// </summary>
    Intent _PostIntent = null;

    /// <summary>
    /// Created in the matching Initialize*ViewPager methods. The game-info and game-discount
    /// adapters are only created when their mode is enabled, so code that may run below Lollipop
    /// checks them for null first.
    /// </summary>
    MediaViewPagerAdapter _MediaViewPagerAdapter = null;
    CommonMediaViewPagerAdapter _CommonMediaViewPagerAdapter = null;
    FriendViewPagerAdapter _FriendViewPagerAdapter = null;
    GameInfoViewPagerAdapter _GameInfoViewPagerAdapter = null;
    GameDiscountViewPagerAdapter _GameDiscountViewPagerAdapter = null;

    
    /// <summary>
    /// Header views of the navigation drawer, looked up in InitializeProfile and filled by
    /// RefreshProfileOnScreen.
    /// </summary>
    ImageViewAsync _GamertagImage = null;
    ImageViewAsync _HeaderBackgroundImage = null;
    TextView _GamertagName = null;
    EditText _SearchEditText = null;

    /// <summary>
    /// Chooses where the drawer's friends item goes: true opens GAMERTAG_SETUP (a single friend's
    /// media), and false opens the friend list. InitializeFriendModel sets it and the exit and
    /// login paths clear it.
    /// </summary>
    bool _ShowFriendPage = false;
    /// <summary>
    /// View models come from their singleton Instance properties, so state such as the mode flags
    /// on _SettingViewModel is shared with fragments and adapters that read the same instance.
    /// </summary>
    ViewModels.SettingViewModel _SettingViewModel = null;
    ViewModels.ProfileViewModel _ProfileViewModel = null;
    ViewModels.FriendProfileViewModel _FriendProfileViewModel = null;
    ViewModels.GameInfoProfileViewModel _GameInfoProfileViewModel = null;
    ViewModels.BootManagerViewModel _BootManagerViewModel = null;
    protected override int LayoutResource => Resource.Layout.activity_main;

    /// <summary>
    /// Handles only PermissionRequest._RequestCode and reads only the first grant result. On grant
    /// it re-runs the pending action on the adapter of the current menu item. On denial it shows a
    /// localized toast. A null or empty result array is logged as a critical error and nothing else
    /// happens.
    /// </summary>
    public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] global::Android.Content.PM.Permission[] grantResults)
    {
        switch (requestCode)
        {
        case PermissionRequest._RequestCode:
            {
                if (grantResults != null)
                {
                    if (grantResults.Length > 0)
                    {
                        if (grantResults[0] == Permission.Granted)
                        {
                            // The captures page uses the media adapter, while the friend page and
                            // both "my choices" pages share the common media adapter. Any other
                            // current item ignores the grant.
                            if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.IN_THE_CAPTURES)
                            {
                                _MediaViewPagerAdapter.CheckPermissionAndTriggerAction();
                            }
                            else if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.GAMERTAG_SETUP || _PageManager.GetCurrentMenuItem() == MENU_ITEM.MY_CHOICES_FROM_GAMEINFO || _PageManager.GetCurrentMenuItem() == MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT)
                            {
                                _CommonMediaViewPagerAdapter.CheckPermissionAndTriggerAction();
                            }
                        }
                        else
                        {
                            ToastMessage(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_88), DebugLevel.Release);
                        }
                    }
                    else
                    {
                        DebugMessage.Instance.CriticalError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": zero length");
                    }
                }
                else
                {
                    DebugMessage.Instance.CriticalError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": grantResults null");
                }
                break;
            }
        }
    }

    /// <summary>
    /// Loads the game-info profile's icon into the friend toolbar icon at 100×100. An empty icon
    /// string is logged and the view keeps whatever image it had.
    /// </summary>
    void RefreshGameInfoProfilFilter()
    {
        if (_GameInfoProfileViewModel.GetProfile().GameIcon == "")
        {
            DebugMessage.Instance.CriticalError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": GameIcon Empty");
        }
        else
        {
            ImageMaker gameIconTask = new ImageMaker(_GameInfoProfileViewModel.GetProfile().GameIcon,
                _ToolBarFriendGamerIcon, null);

            if (gameIconTask != null)
            {
                // Each call gets its own CancellationTokenSource. The flags differ from
                // RefreshProfileFilter's (true, true), so the two toolbar icons are not loaded the
                // same way.
                gameIconTask.Initialize(new CancellationTokenSource(), true, false, 100, 100);
            }
            else
            {
                DebugMessage.Instance.CriticalError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": gameIconTask Empty");
            }
        }
    }
    /// <summary>
    /// Loads the friend's current game icon into the friend toolbar icon after rewriting the size
    /// in its URL. An empty icon does nothing.
    /// </summary>
    void RefreshFriendProfilFilter()
    {
        if (_FriendProfileViewModel.GetProfile().GameIcon == "")
        {
            
        }
        else
        {
            string _Corrected_GameIcon = "";
            // The URL is rewritten with plain string replacement. "…?h=40&w=40" becomes
            // "…?h=100&w=100". A URL that has "&w=" but a different size keeps that size. A URL
            // without "&w=", such as "…/icon.png", becomes "…/icon.png&h=100&w=100". Every "png"
            // in it is replaced, not only the extension.
            if (_FriendProfileViewModel.GetProfile().GameIcon.Contains("&w="))
            {
                _Corrected_GameIcon = _FriendProfileViewModel.GetProfile().GameIcon.Replace("h=40&w=40", "h=100&w=100");
            }
            else
            {
                _Corrected_GameIcon = _FriendProfileViewModel.GetProfile().GameIcon.Replace("png", "png&h=100&w=100");
            }

            ImageMaker gameIconTask = new ImageMaker(_Corrected_GameIcon,
                _ToolBarFriendGamerIcon, null);

            if (gameIconTask != null)
            {
                gameIconTask.Initialize(new CancellationTokenSource(), true, false, 100, 100);
            }
            else
            {
                DebugMessage.Instance.CriticalError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": gameIconTask Empty");
            }
        }
    }
    /// <summary>
    /// Reloads the owner's toolbar icon at 100×100. With _ClearGameIcon the loader gets an empty
    /// source instead of the profile icon, which HandleProfileUpdated uses to blank the icon before
    /// reloading it.
    /// </summary>
    void RefreshProfileFilter(bool _SetVisible, bool _ClearGameIcon = false)
    {
        string _GameIcon = _ProfileViewModel.GetProfile().GameIcon;
        if (_ClearGameIcon)
        {
            _GameIcon = "";
        }

        ImageMaker gameIconTask = new ImageMaker(_GameIcon,
            _ToolBarGamerIcon,
            null);

        if (gameIconTask != null)
        {
            gameIconTask.Initialize(new CancellationTokenSource(), true, true, 100, 100);
        }
        else
        {
            DebugMessage.Instance.CriticalError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": gameIconTask null");
        }
    }

    void HandleProfileImageUpdated(Bitmap _Bitmap)
    {
    }
    void HandleFriendProfileImageUpdated(Bitmap _Bitmap)
    {
    }

    /// <summary>
    /// Pushes the signed-in profile into the drawer header. The same icon URL feeds the round
    /// gamertag image at 120 px and the cover background at 216 px. Clearing empties both the icon
    /// and the gamertag text.
    /// </summary>
    void RefreshProfileOnScreen(bool _ClearGameIcon = false)
    {
        string _GameIcon = _ProfileViewModel.GetProfile().GameIcon;
        string _GameTag = _ProfileViewModel.GetProfile().GameTag;

        if (_ClearGameIcon)
        {
            _GameTag = _GameIcon = "";
        }

        ImageMaker gamerIconCircleTask = new ImageMaker(_GameIcon, _GamertagImage, null);

        gamerIconCircleTask.Initialize(new CancellationTokenSource(), true, true, 120, 120);

        ImageMaker profileBackgroundTask = new ImageMaker(_GameIcon, _HeaderBackgroundImage, null);

        profileBackgroundTask.Initialize(new CancellationTokenSource(), false, true, 216, 216);

        // Send rather than Post, so the header text is already updated when HandleProfileUpdated
        // goes on to its second pass.
        Application.SynchronizationContext.Send(_ => {
            _GamertagName.SetText(_GameTag, TextView.BufferType.Normal);
        }, null);
    }

    /// <summary>
    /// Always clears the header and toolbar icon first, then reloads them only when the stub
    /// carries a gamertag. An empty stub, such as the one ResetLogin sends, leaves both blank. The
    /// reload reads _ProfileViewModel's profile, not the stub passed in. Any exception is logged
    /// and swallowed.
    /// </summary>
    void HandleProfileUpdated(GameTubePortable.Models.ProfileStub _ProfileStub)
    {
        try
        {
            RefreshProfileOnScreen(true);
            RefreshProfileFilter(true, true);

            if (_ProfileStub.GameTag != "")
            {
                RefreshProfileOnScreen();
                RefreshProfileFilter(true);
            }
        }
        catch (Exception _E)
        {
            DebugMessage.Instance.CriticalError(_E.Message);
        }
    }
    /// <summary>
    /// Returns true when the back press was used to cancel something. On the friend and "my
    /// choices" pages it cancels a cancelable share, or otherwise leaves the page. On captures it
    /// closes the share-type prompt or cancels a share. On the login page it cancels a login in
    /// progress. Every other case returns false so the system back runs.
    /// </summary>
    bool HandleBackButtonClicked()
    {
        if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.GAMERTAG_SETUP || _PageManager.GetCurrentMenuItem() == MENU_ITEM.MY_CHOICES_FROM_GAMEINFO || _PageManager.GetCurrentMenuItem() == MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT)
        {
            if (LoadingAnimation.Instance.GetLoadingType() == LOADING_TYPE.LOADING_TYPE_CANCELABLE)
            {
                CancelShare();
            }
            else
            {
                HandleExitFriendPage();
            }
        }
        else if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.IN_THE_CAPTURES)
        {
            if (LoadingAnimation.Instance.GetLoadingType() == LOADING_TYPE.LOADING_TYPE_SHARE_TYPE_SELECTION)
            {
                // The share-type prompt is only closed here. The cancelable case below also
                // cancels the running share on the media adapter and reports it with a toast.
                HandleExitShareTypeMessage();
            }
            else if (LoadingAnimation.Instance.GetLoadingType() == LOADING_TYPE.LOADING_TYPE_CANCELABLE)
            {
                HandleExitShareTypeMessage();
                _MediaViewPagerAdapter.CancelShare();
                ToastMessage(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_84), DebugLevel.Release);
            }
            else
            {
                return false;
            }
        }
        else if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.GAMERTAG_LOGIN)
        {
            if (_BootManagerViewModel.GetTokenStatus() == BootManagerViewModel.AUTHORIZATION_TOKEN_STATE.GAMERTAG_LOGIN_AUTHORIZING)
            {
                CancelLogin();
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// The setup fragment is told first, then the token state becomes INVALID_ID, which moves it
    /// out of GAMERTAG_LOGIN_AUTHORIZING so a later back press no longer routes here.
    /// </summary>
    void CancelLogin()
    {
        _FragmentSetup.CancelLogin();
        _BootManagerViewModel.SetTokenStatus(BootManagerViewModel.AUTHORIZATION_TOKEN_STATE.INVALID_ID);
    }
    /// <summary>
    /// Paired with OnStart, which runs InitializeService each time the activity becomes visible.
    /// </summary>
    protected override void OnStop()
    {
        base.OnStop();
        FinalizeService();
    }
    protected override void OnRestart()
    {
        base.OnRestart();        
    }
    protected override void OnResume()
    {
        base.OnResume();
    }
    /// <summary>
    /// InitializeService runs on every start, not only after OnCreate. Returning to the app
    /// therefore re-checks token expiry, resets the mode flags for the current page and launches
    /// the boot menu item again.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        InitializeService();
    }
    protected override void OnPause()
    {
        base.OnPause();
    }
    /// <summary>
    /// Keeps the background poster in line with the notification setting. Below Lollipop it starts
    /// or stops PostService directly. From Lollipop on it hands the decision to
    /// BackgroundJobScheduler. With notifications off both paths end in "off" whatever _SwitchOn
    /// says. Any exception is swallowed.
    /// </summary>
    void SwitchBackgroundService(bool _SwitchOn)
    {
        try
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
            {
                _PostIntent = new Intent(ApplicationContext, typeof(PostService));

                if (_SettingViewModel.IsNotification == false)
                {
                    StopService(_PostIntent);
                    return;
                }

                if (_SwitchOn)
                {
                    StartService(_PostIntent);
                }
                else
                {
                    StopService(_PostIntent);
                }
            }
            else
            {
                // A new scheduler is built on each call, and it is given the application context
                // rather than the activity.
                var _Arranger = new BackgroundJobScheduler();

                _Arranger.Initialize(Application.Context);

                if (_SettingViewModel.IsNotification == false)
                {
                    _SwitchOn = false;
                }

                _Arranger.ArrangeJobSchedule(_SwitchOn);
            }
        }
        catch (Exception) 
        {
        }
    }

    /// <summary>
    /// Receives the orientation, keyboard and screen-size changes listed in the Activity attribute,
    /// so those changes do not recreate the activity.
    /// </summary>
    public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
    {
        base.OnConfigurationChanged(newConfig);
    }
    /// <summary>
    /// Teardown order matters. ResetSearchBar runs first because it still needs the search view and
    /// adapters. The game-info and discount finalizers use the same API gate as their initializers,
    /// since those adapters exist only then. FinalizeEnvironment comes last because it nulls
    /// _FragmentLifeCycleManager and _PageManager, which the earlier finalizers use to unsubscribe.
    /// </summary>
    protected override void OnDestroy()
    {        
        base.OnDestroy();
        ResetSearchBar(false);

        FinalizeRateNotification();
        FinalizeIAP();
        FinalizeBootManager();
        FinalizeFriendProfile();
        FinalizeGameInfoProfile();
        FinalizeProfile();

        if (Enable_GAMEINFO_MODE())
        {
            FinalizeGameInfoViewPager();
        }

        if (Enable_GAMEDISCOUNT_MODE())
        {
            FinalizeGameDiscountViewPager();
        }

        FinalizeCommonMediaViewPager();
        FinalizeMediaViewPager();
        FinalizeSetup();
        FinalizeEnvironment();
        DebugMessage.Instance.ToastMessage("ondestroy", DebugLevel.Verbose);
    }

    /// <summary>
    /// Paints the drawer header and navigation view dark blue and shows the background animation
    /// when friend mode is set, and otherwise paints them in the primary color and hides the
    /// animation. _ForceNormalMode always picks the primary look, and a null settings model counts
    /// as "not friend mode". The colors are posted, so they land after the caller returns.
    /// </summary>
    void ChangeFriendColor(bool _ForceNormalMode)
    {
        var _IsFriendMode = false;
        if (_SettingViewModel != null)
        {
            _IsFriendMode = _SettingViewModel.IsFriendMode;
        }

        if (_ForceNormalMode == false && _IsFriendMode)
        {
            if (_BackgroundAnimation != null)
            {
                _BackgroundAnimation.Show(false);
            }

            Application.SynchronizationContext.Post(_ =>
            {
                _MenuBarHeader.SetBackgroundColor(new Color(ContextCompat.GetColor(this, Resource.Color.super_dark_blue)));
                _NavigationView.SetBackgroundColor(new Color(ContextCompat.GetColor(this, Resource.Color.super_dark_blue)));
            }, null);
        }
        else
        {
            if (_BackgroundAnimation != null)
            {
                _BackgroundAnimation.Hide(false);
            }

            Application.SynchronizationContext.Post(_ =>
            {
                _MenuBarHeader.SetBackgroundColor(new Color(ContextCompat.GetColor(this, Resource.Color.primary)));
                _NavigationView.SetBackgroundColor(new Color(ContextCompat.GetColor(this, Resource.Color.primary)));
            }, null);
        }
    }
    /// <summary>
    /// The system back behaviour, which may finish the activity, runs only when
    /// HandleBackButtonClicked did not use the press.
    /// </summary>
    public override void OnBackPressed()
    {
        if (HandleBackButtonClicked())
        {

        }
        else
        {
            base.OnBackPressed();
        }
    }
    /// <summary>
    /// Enters the game-info detail page ("my choices from game info"). The steps run in order:
    /// clear cached data, hide an open search layout, remember the search state, clear the old
    /// list, switch pages, and only then refresh and show the loading animation, so stale items are
    /// never shown under the new profile.
    /// </summary>
    void InitializeGameInfoModel()
    {
        if (_GameInfoProfileViewModel == null)
        {
            _GameInfoProfileViewModel = ViewModels.GameInfoProfileViewModel.Instance;
        }

        _GameInfoProfileViewModel.ClearCacheDate();

        // Only hides the layout and leaves _SearchBarShown as it was, so SetPreviousSearchStatus
        // below still records whether search was open. HandleExitFriendPage restores it from that
        // record.
        TurnSearchBarOnForPageSwitch(false);

        if (_PageManager.GetCurrentPageType() == PAGE_TYPE.IN_THE_CAPTURES)
        {
            SetPreviousSearchStatus();
        }

        ClearPage(MENU_ITEM.MY_CHOICES_FROM_GAMEINFO);
        ListItemClicked(MENU_ITEM.MY_CHOICES_FROM_GAMEINFO);
        _GameInfoProfileViewModel.Refresh();
        LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.LOADING_TYPE_WITH_ANIMATION_ONLY);
    }

    /// <summary>
    /// Same sequence as InitializeGameInfoModel for the discount detail page, without saving the
    /// search state. The two pages share GameInfoProfileViewModel.
    /// </summary>
    void InitializeGameDiscountModel()
    {
        if (_GameInfoProfileViewModel == null)
        {
            _GameInfoProfileViewModel = ViewModels.GameInfoProfileViewModel.Instance;
        }

        _GameInfoProfileViewModel.ClearCacheDate();

        TurnSearchBarOnForPageSwitch(false);

        ClearPage(MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT);
        ListItemClicked(MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT);
        _GameInfoProfileViewModel.Refresh();
        LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.LOADING_TYPE_WITH_ANIMATION_ONLY);
    }

    /// <summary>
    /// Opens a single friend's media page. Setting _ShowFriendPage first means the drawer's friends
    /// item returns to this page until the user exits it.
    /// </summary>
    void InitializeFriendModel()
    {
        if (_FriendProfileViewModel == null)
        {
            _FriendProfileViewModel = ViewModels.FriendProfileViewModel.Instance;
        }

        _ShowFriendPage = true;

        _FriendProfileViewModel.ClearCacheDate();

        ClearPage(MENU_ITEM.GAMERTAG_SETUP);
        ListItemClicked(MENU_ITEM.GAMERTAG_SETUP);
        _FriendProfileViewModel.Refresh();

        LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.LOADING_TYPE_WITH_ANIMATION_ONLY);
    }
    void InitializeHomeButton()
    {

        Application.SynchronizationContext.Post(_Data =>
        {
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_menu_black_24dp);
        }, null);

        
    }

    /// <summary>
    /// Subscribes to friend profile updates, so the friend toolbar icon follows whichever friend is
    /// loaded.
    /// </summary>
    void InitializeFriendProfile()
    {
        _FriendProfileViewModel = ViewModels.FriendProfileViewModel.Instance;
        _FriendProfileViewModel.Delegate_Notify_Profile_Updated += this.HandleFriendProfileUpdated;
    }
    void InitializeGameInfoProfile()
    {
        _GameInfoProfileViewModel = ViewModels.GameInfoProfileViewModel.Instance;
        _GameInfoProfileViewModel.Delegate_Notify_Game_Profile_Updated += this.HandleGameInfoProfileUpdated;
    }
    /// <summary>
    /// Unsubscribes before calling Destroy on the shared singleton, so no update raised during
    /// destruction reaches this activity.
    /// </summary>
    void FinalizeGameInfoProfile()
    {
        _GameInfoProfileViewModel.Delegate_Notify_Game_Profile_Updated -= this.HandleGameInfoProfileUpdated;
        _GameInfoProfileViewModel.Destroy();
    }
    void FinalizeFriendProfile()
    {
        _FriendProfileViewModel.Delegate_Notify_Profile_Updated -= this.HandleFriendProfileUpdated;
        _FriendProfileViewModel.Destroy();
    }

    /// <summary>
    /// Must run after InitializeNavigation because it reads header view 0 of _NavigationView. The
    /// casts throw InvalidCastException if the header layout's views are not ImageViewAsync.
    /// </summary>
    void InitializeProfile()
    {
        _GamertagImage = (ImageViewAsync)_NavigationView.GetHeaderView(0).FindViewById<ImageView>(Resource.Id.imageViewGamertag);
        _HeaderBackgroundImage = (ImageViewAsync)_NavigationView.GetHeaderView(0).FindViewById<ImageView>(Resource.Id.imageViewCoverImage);
        _GamertagName = _NavigationView.GetHeaderView(0).FindViewById<TextView>(Resource.Id.textViewGamerTag);

        _ProfileViewModel = ViewModels.ProfileViewModel.Instance;
        _ProfileViewModel.Delegate_Notify_Profile_Updated += this.HandleProfileUpdated;
    }
    /// <summary>
    /// Unlike the friend and game-info finalizers, this one also drops its reference to the view
    /// model.
    /// </summary>
    void FinalizeProfile()
    {
        _ProfileViewModel.Delegate_Notify_Profile_Updated -= this.HandleProfileUpdated;

        _ProfileViewModel.Destroy();
        _ProfileViewModel = null;
    }
    /// <summary>
    /// Caches the drawer menu items by resource id. HandleNavigationItemClicked and
    /// GetMenuItemResourceByMenuItemType use the same ids, so changing an id means changing all
    /// three places together. Items for disabled modes are hidden here and skipped when titles are
    /// set.
    /// </summary>
    void InitializeMenu()
    {
        _MenuBarHeader = _NavigationView.GetHeaderView(0).FindViewById<RelativeLayout>(Resource.Id.headerLayout);
        _NavDashboard = _NavigationView.Menu.FindItem(Resource.Id.nav_mymedia);
        _NavShowRoom = _NavigationView.Menu.FindItem(Resource.Id.nav_show_room);
        _NavFriends = _NavigationView.Menu.FindItem(Resource.Id.nav_friends);
        _NavSetup = _NavigationView.Menu.FindItem(Resource.Id.nav_settings);
        _NavFacebook = _NavigationView.Menu.FindItem(Resource.Id.nav_restorepurchase);
        _NavRemoveAds = _NavigationView.Menu.FindItem(Resource.Id.nav_removead);
        _NavAccount = _NavigationView.Menu.FindItem(Resource.Id.nav_help);
        _NavPrivacyPolicy = _NavigationView.Menu.FindItem(Resource.Id.nav_facebook);
        _NavChangeUser = _NavigationView.Menu.FindItem(Resource.Id.nav_change_user);
        _NavQA = _NavigationView.Menu.FindItem(Resource.Id.nav_friend_center);
        _NavGamesOnSale = _NavigationView.Menu.FindItem(Resource.Id.nav_gamediscount);
        if (!Enable_GAMEINFO_MODE())
        {
            _NavShowRoom.SetVisible(false);
        }

        if (!Enable_GAMEDISCOUNT_MODE())
        {
            _NavGamesOnSale.SetVisible(false);
        }
        UpdateMenuDescription();

    }
    /// <summary>
    /// True from API 21 (Lollipop) on. The game-info adapter, its menu item, its search and filter
    /// branches and its finalizer all consult this check, and FinalizeGameInfoViewPager calls the
    /// adapter without a null check when it is true, so the check must stay the same as the one
    /// used at creation.
    /// </summary>
    bool Enable_GAMEINFO_MODE()
    {
        if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same API 21 gate for the discount mode, kept apart from the game-info gate.
    /// </summary>
    bool Enable_GAMEDISCOUNT_MODE()
    {
        if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Posted to the UI thread so HandleLanguageUpdated can call it from any thread. The hint is
    /// set only once the search field has been found.
    /// </summary>
    void UpdateSearchDescription()
    {
        Application.SynchronizationContext.Post(_Data =>
        {
            if (_SearchEditText != null)
            {
                _SearchEditText.Hint = MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_5);
            }
        }, null);
    }
    /// <summary>
    /// Re-applies localized titles to every cached drawer item and is called again on language
    /// change. Each item is null-checked because FindItem returns null for ids missing from the
    /// menu. The Q&amp;A title is fixed text and the change-user item gets an empty title.
    /// </summary>
    void UpdateMenuDescription()
    {
        Application.SynchronizationContext.Post(_Data =>
        {
            if (_NavDashboard != null)
            {
                _NavDashboard.SetTitle(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_40));
            }
            if (Enable_GAMEINFO_MODE())
            {
                if (_NavShowRoom != null)
                {
                    _NavShowRoom.SetTitle(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_46));
                }
            }

            if (Enable_GAMEDISCOUNT_MODE())
            {
                if (_NavGamesOnSale != null)
                {
                    _NavGamesOnSale.SetTitle(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_47));
                }
            }

            if (_NavFriends != null)
            {
                _NavFriends.SetTitle(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_44));
            }

            if (_NavSetup != null)
            {
                _NavSetup.SetTitle(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_42));
            }

            if (_NavFacebook != null)
            {
                _NavFacebook.SetTitle(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_48));
            }

            if (_NavRemoveAds != null)
            {
                _NavRemoveAds.SetTitle(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_49));
            }

            if (_NavAccount != null)
            {
                _NavAccount.SetTitle(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_13));
            }

            if (_NavPrivacyPolicy != null)
            {
                _NavPrivacyPolicy.SetTitle(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_126));
            }

            if (_NavQA != null)
            {
                _NavQA.SetTitle("Q & A");
            }
            if (_NavChangeUser != null)
            {
                _NavChangeUser.SetTitle("");
            }
        }, null);
    }
    /// <summary>
    /// Sets up the debounce for search typing. Each text change restarts the timer, and only when
    /// SEARCH_DELAY passes with no further typing does HandleSearchTimeElapsed run the search. For
    /// example, typing "h", "a", "l" quickly gives a single search for "hal".
    /// </summary>
    void InitializeSearchTimer()
    {
        _DVRHUBSearchKeyword = "";
        _SearchTimer.Interval = GameTubeConfiguration.SEARCH_DELAY;
        // System.Timers.Timer raises Elapsed on a thread-pool thread when no SynchronizingObject
        // is set, so the elapsed handler runs off the UI thread.
        _SearchTimer.Elapsed += HandleSearchTimeElapsed;
    }
    void FinalizeSearchTimer()
    {
        _SearchTimer.Elapsed -= HandleSearchTimeElapsed;

        // The handler is removed before Stop and Close, so an elapsed event already queued cannot
        // reach a torn-down activity.
        _SearchTimer.Stop();
        _SearchTimer.Close();
    }

    void InitializeDrawer()
    {
        _DrawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
        _DrawerLayout.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
    }

    /// <summary>
    /// Removes the click handlers added in InitializeToolbar, one for one.
    /// </summary>
    void FinalizeToolbar()
    {
        _FriendProfileChoose.Click -= HandleFriendProfileSelected;
        _ProfileChoose.Click -= HandleProfileSelected;
        _FilterChoose.Click -= HandleFilterSelected;
        _SearchChoose.Click -= HandleSearchSelected;
        _SearchBackChoose.Click -= HandleSearchBackSelected;
        _SearchClearChoose.Click -= HandleSearchClear;
    }
    /// <summary>
    /// Finds every toolbar and floating-button view and wires the toolbar click handlers. Must run
    /// before anything that toggles toolbar visibility, because those methods use these fields
    /// without null checks.
    /// </summary>
    void InitializeToolbar()
    {
        Application.SynchronizationContext.Post(_Data =>
        {
            this.Title = "";
        }, null);

        _AppBarLayout = FindViewById<Google.Android.Material.AppBar.AppBarLayout>(Resource.Id.appBarLayout);
        _ToolBarFilterLayout = FindViewById<RelativeLayout>(Resource.Id.toolBarFilter);
        _ToolBarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);
        _ToolbarLayout = FindViewById<LinearLayout>(Resource.Id.toolBarLayout1);
        _ToolBarButtonLayout = FindViewById<LinearLayout>(Resource.Id.toolBarButton);
        _ToolBarTitleLayout = FindViewById<LinearLayout>(Resource.Id.toolbarTitle);
        _ToolbarSearchLayout = FindViewById<LinearLayout>(Resource.Id.toolBarSearch);
        _FilterChoose = FindViewById<ImageButton>(Resource.Id.toolbarFilter);
        _ProfileChoose = FindViewById<Button>(Resource.Id.toolbarProfile);
        _FriendProfileChoose = FindViewById<Button>(Resource.Id.toolbarFriendProfile);
        _SearchChoose = FindViewById<ImageButton>(Resource.Id.toolbarSearch);
        _SearchBackChoose = FindViewById<ImageButton>(Resource.Id.toolbarSearchBack);
        _SearchClearChoose = FindViewById<ImageButton>(Resource.Id.toolbarSearchClear);
        _SearchEditText = FindViewById<EditText>(Resource.Id.toolbarSearchText);
        _ToolBarGamerIcon = FindViewById<ImageViewAsync>(Resource.Id.toolbarGamericon);
        _ToolBarFriendGamerIcon = FindViewById<ImageViewAsync>(Resource.Id.toolbarFriendGamericon);

        // The floating exit and store buttons get their click handlers only while they are
        // animated in; see HandleFriendButtonVisible and HandleStoreButtonVisible.
        _ExitFriendPage = FindViewById<ImageButton>(Resource.Id.exitFriendPage);
        _ExitFriendPage_Shadow = FindViewById<ImageView>(Resource.Id.exitFriendPage_Shadow);
        _GotoXBOXStore = FindViewById<ImageButton>(Resource.Id.gotoXBOXStore);
        _GotoXBOXSStore_Shadow = FindViewById<ImageView>(Resource.Id.gotoXBOXStore_Shadow);


        _FriendProfileChoose.Click += HandleFriendProfileSelected;
        _ProfileChoose.Click += HandleProfileSelected;
        _FilterChoose.Click += HandleFilterSelected;
        _SearchChoose.Click += HandleSearchSelected;
        _SearchBackChoose.Click += HandleSearchBackSelected;
        _SearchClearChoose.Click += HandleSearchClear;
        _SearchEditText.TextChanged += HandleSearchTextChanged;
    }

    /// <summary>
    /// Stop followed by Start restarts the countdown from the full interval, which is what makes
    /// each keystroke push the search back.
    /// </summary>
    void ResetSearchTimer()
    {
        _SearchTimer.Stop();
        _SearchTimer.Start();
    }

    void HandleSearchTextChanged(object sender, Android.Text.TextChangedEventArgs e)
    {
        ResetSearchTimer();
        // The keyword is stored in a field and read when the timer fires, so the search uses the
        // latest text, not the text of the first keystroke.
        _DVRHUBSearchKeyword = e.Text.ToString();
    }

    void HandleSearchTimeElapsed(object sender, ElapsedEventArgs e)
    {
        // Stopped at once because AutoReset defaults to true. Without this the same search would
        // run again every interval.
        _SearchTimer.Stop();

        // Routes the search by current menu item. Captures re-sort both media pages, the game
        // pages re-sort their single adapter when enabled, and every other item, meaning the
        // friend and "my choices" pages, reloads both common-media pages with the friend filter.
        if (GameTubePortable.Models.PageManager.Instance.GetCurrentMenuItem() == MENU_ITEM.IN_THE_CAPTURES)
        {
            _MediaViewPagerAdapter.ReSort(FilterType.TYPE_SEARCH, PAGE_TYPE.IN_THE_CAPTURE_GAMEDVR, _DVRHUBSearchKeyword);
            _MediaViewPagerAdapter.ReSort(FilterType.TYPE_SEARCH, PAGE_TYPE.IN_THE_CAPTURE_DVR, _DVRHUBSearchKeyword);
        }
        else if (GameTubePortable.Models.PageManager.Instance.GetCurrentMenuItem() == MENU_ITEM.GAME_INFO)
        {
            if (Enable_GAMEINFO_MODE())
            {
                if (_GameInfoViewPagerAdapter != null)
                {
                    _GameInfoViewPagerAdapter.ReSort(FilterType.TYPE_SEARCH, _DVRHUBSearchKeyword);
                }
            }
        }
        else if (GameTubePortable.Models.PageManager.Instance.GetCurrentMenuItem() == MENU_ITEM.GAME_DISCOUNT)
        {
            if (Enable_GAMEDISCOUNT_MODE())
            {
                if (_GameDiscountViewPagerAdapter != null)
                {
                    _GameDiscountViewPagerAdapter.ReSort(FilterType.TYPE_SEARCH, _DVRHUBSearchKeyword);
                }
            }
        }
        else
        {
            _CommonMediaViewPagerAdapter.Refresh(_FriendFilterType, PAGE_TYPE.MY_CHOICES_GAMEDVR, _DVRHUBSearchKeyword);
            _CommonMediaViewPagerAdapter.Refresh(_FriendFilterType, PAGE_TYPE.MY_CHOICES_DVR, _DVRHUBSearchKeyword);
        }
    }
    void HandleSearchClear(object sender, EventArgs e)
    {
        HandleSearchClear();
    }

    /// <summary>
    /// Setting the text to "" raises TextChanged, so clearing also restarts the debounce timer and
    /// a search for "" runs once the delay passes.
    /// </summary>
    void HandleSearchClear()
    {
        if (_SearchEditText != null)
        {
            Application.SynchronizationContext.Send(_ =>
            {
                _SearchEditText.SetText("", TextView.BufferType.Normal);
            }, null);
        }
    }
    /// <summary>
    /// Search opens only on captures, the friend page, game info and game discount. The call hides
    /// the toolbar buttons with search requested, and HandleToolBarButtonInvisible then shows the
    /// search layout and keyboard when the exit animation ends.
    /// </summary>
    void HandleSearchSelected(object sender, EventArgs e)
    {
        if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.IN_THE_CAPTURES ||
            _PageManager.GetCurrentMenuItem() == MENU_ITEM.GAMERTAG_SETUP ||
            _PageManager.GetCurrentMenuItem() == MENU_ITEM.GAME_INFO ||
            _PageManager.GetCurrentMenuItem() == MENU_ITEM.GAME_DISCOUNT)
        {
            SetToolBarButtonVisible(false, true);
        }
    }
    void HandleSearchBackSelected(object sender, EventArgs e)
    {
        HandleSearchBackSelected();
    }
    /// <summary>
    /// Closes search: brings back the buttons, clears the text, resets the result lists to an empty
    /// keyword and hides the keyboard. Both captures and the friend page re-sort the media adapter
    /// here.
    /// </summary>
    void HandleSearchBackSelected()
    {
        SetToolBarButtonVisible(true);
        HandleSearchClear();

        if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.IN_THE_CAPTURES ||
            _PageManager.GetCurrentMenuItem() == MENU_ITEM.GAMERTAG_SETUP)
        {
            _MediaViewPagerAdapter.ReSort(FilterType.TYPE_SEARCH, PAGE_TYPE.IN_THE_CAPTURE_GAMEDVR, "");
            _MediaViewPagerAdapter.ReSort(FilterType.TYPE_SEARCH, PAGE_TYPE.IN_THE_CAPTURE_DVR, "");
        }
        else if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.GAME_INFO)
        {
            if (Enable_GAMEINFO_MODE())
            {
                if (_GameInfoViewPagerAdapter != null)
                {
                    _GameInfoViewPagerAdapter.ReSort(FilterType.TYPE_SEARCH, "");
                }
            }
        }
        else if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.GAME_DISCOUNT)
        {
            if (Enable_GAMEDISCOUNT_MODE())
            {
                if (_GameDiscountViewPagerAdapter != null)
                {
                    _GameDiscountViewPagerAdapter.ReSort(FilterType.TYPE_SEARCH, "");
                }
            }
        }

        HideKeyboard(_SearchEditText);
    }
    /// <summary>
    /// Toggles between friend-only and no filter, shows a toast and swaps the filter icon. The
    /// friend and "my choices" pages keep their own _FriendFilterType. Captures, game info and game
    /// discount share _FilterType, so toggling on one of them also changes the state the others
    /// read.
    /// </summary>
    void HandleFilterSelected(object sender, EventArgs e)
    {
        if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.GAMERTAG_SETUP ||
            _PageManager.GetCurrentMenuItem() == MENU_ITEM.MY_CHOICES_FROM_GAMEINFO ||
            _PageManager.GetCurrentMenuItem() == MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT)
        {
            if (_FriendFilterType == FilterType.TYPE_FRIEND_ONLY)
            {
                // Example: _FriendFilterType is FRIEND_ONLY, so a tap sets NO_FILTER, shows
                // CONTENT_6, reloads both common-media pages unfiltered and restores the plain
                // filter icon.
                _FriendFilterType = FilterType.TYPE_NO_FILTER;
                ToastMessage(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_6), DebugLevel.Release);

                _CommonMediaViewPagerAdapter.Refresh(FilterType.TYPE_NO_FILTER, PAGE_TYPE.IN_THE_CAPTURE_GAMEDVR);
                _CommonMediaViewPagerAdapter.Refresh(FilterType.TYPE_NO_FILTER, PAGE_TYPE.IN_THE_CAPTURE_DVR);

                Application.SynchronizationContext.Send(_ =>
                {
                    _FilterChoose.SetImageResource(Resource.Drawable.ic_filter);
                }, null);
            }
            else
            {
                _FriendFilterType = FilterType.TYPE_FRIEND_ONLY;
                ToastMessage(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_7), DebugLevel.Release);

                _CommonMediaViewPagerAdapter.Refresh(FilterType.TYPE_FRIEND_ONLY, PAGE_TYPE.IN_THE_CAPTURE_GAMEDVR);
                _CommonMediaViewPagerAdapter.Refresh(FilterType.TYPE_FRIEND_ONLY, PAGE_TYPE.IN_THE_CAPTURE_DVR);

                Application.SynchronizationContext.Send(_ =>
                {
                    _FilterChoose.SetImageResource(Resource.Drawable.ic_filter_remove);
                }, null);
            }
        }
        else if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.GAME_INFO)
        {
            if (Enable_GAMEINFO_MODE())
            {
                if (_FilterType == FilterType.TYPE_FRIEND_ONLY)
                {
                    _FilterType = FilterType.TYPE_NO_FILTER;
                    ToastMessage(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_6), DebugLevel.Release);

                    if (_GameInfoViewPagerAdapter != null)
                    {
                        // The game-info re-sort passes an empty keyword, so toggling the filter
                        // also drops any search text applied to that list.
                        _GameInfoViewPagerAdapter.ReSort(FilterType.TYPE_NO_FILTER, "");
                    }

                    Application.SynchronizationContext.Send(_ =>
                    {
                        _FilterChoose.SetImageResource(Resource.Drawable.ic_filter);
                    }, null);
                }
                else
                {
                    _FilterType = FilterType.TYPE_FRIEND_ONLY;
                    ToastMessage(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_7), DebugLevel.Release);

                    if (_GameInfoViewPagerAdapter != null)
                    {
                        _GameInfoViewPagerAdapter.ReSort(FilterType.TYPE_FRIEND_ONLY, "");
                    }

                    Application.SynchronizationContext.Send(_ =>
                    {
                        _FilterChoose.SetImageResource(Resource.Drawable.ic_filter_remove);
                    }, null);
                }
            }
        }
        else if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.GAME_DISCOUNT)
        {
            if (Enable_GAMEDISCOUNT_MODE())
            {
                if (_FilterType == FilterType.TYPE_FRIEND_ONLY)
                {
                    _FilterType = FilterType.TYPE_NO_FILTER;
                    ToastMessage(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_6), DebugLevel.Release);

                    if (_GameDiscountViewPagerAdapter != null)
                    {
                        _GameDiscountViewPagerAdapter.ReSort(FilterType.TYPE_NO_FILTER, "");
                    }

                    Application.SynchronizationContext.Send(_ =>
                    {
                        _FilterChoose.SetImageResource(Resource.Drawable.ic_filter);
                    }, null);
                }
                else
                {
                    _FilterType = FilterType.TYPE_FRIEND_ONLY;
                    ToastMessage(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_7), DebugLevel.Release);

                    if (_GameDiscountViewPagerAdapter != null)
                    {
                        _GameDiscountViewPagerAdapter.ReSort(FilterType.TYPE_FRIEND_ONLY, "");
                    }

                    Application.SynchronizationContext.Send(_ =>
                    {
                        _FilterChoose.SetImageResource(Resource.Drawable.ic_filter_remove);
                    }, null);
                }
            }
        }
        else
        {
            // Reached for captures and for any item without its own branch. Both media pages are
            // re-sorted with an empty keyword.
            if (_FilterType == FilterType.TYPE_FRIEND_ONLY)
            {
                _FilterType = FilterType.TYPE_NO_FILTER;
                ToastMessage(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_6), DebugLevel.Release);

                _MediaViewPagerAdapter.ReSort(FilterType.TYPE_NO_FILTER, PAGE_TYPE.IN_THE_CAPTURE_GAMEDVR, "");
                _MediaViewPagerAdapter.ReSort(FilterType.TYPE_NO_FILTER, PAGE_TYPE.IN_THE_CAPTURE_DVR, "");

                Application.SynchronizationContext.Send(_ =>
                {
                    _FilterChoose.SetImageResource(Resource.Drawable.ic_filter);
                }, null);
            }
            else
            {
                _FilterType = FilterType.TYPE_FRIEND_ONLY;

                ToastMessage(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_7), DebugLevel.Release);

                _MediaViewPagerAdapter.ReSort(FilterType.TYPE_FRIEND_ONLY, PAGE_TYPE.IN_THE_CAPTURE_GAMEDVR, "");
                _MediaViewPagerAdapter.ReSort(FilterType.TYPE_FRIEND_ONLY, PAGE_TYPE.IN_THE_CAPTURE_DVR, "");

                Application.SynchronizationContext.Send(_ =>
                {
                    _FilterChoose.SetImageResource(Resource.Drawable.ic_filter_remove);
                }, null);
            }
        }
    }

    /// <summary>
    /// Scrolls the media pager to its profile page with animation. A missing pager is logged
    /// instead of throwing.
    /// </summary>
    void HandleProfileSelected(object sender, EventArgs e)
    {
        if (_MediaViewPager != null)
        {
            _MediaViewPager.SetCurrentItem(_MediaProfilePagePosition, true);
        }
        else
        {
            DebugMessage.Instance.CriticalError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": null");
        }
    }
    /// <summary>
    /// Returns the common-media pager to its first page.
    /// </summary>
    void HandleFriendProfileSelected(object sender, EventArgs e)
    {
        if (_CommonMediaViewPager != null)
        {
            _CommonMediaViewPager.SetCurrentItem(0, true);
        }
        else
        {
            DebugMessage.Instance.CriticalError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": null");
        }
    }

    /// <summary>
    /// Called by the settings model when the language changes. It re-localizes the menu and search
    /// hint and asks each existing adapter to rebuild its pages. The discount adapter is also
    /// cleared after being notified.
    /// </summary>
    void HandleLanguageUpdated()
    {
        UpdateMenuDescription();
        UpdateSearchDescription();

        if (_MediaViewPagerAdapter != null)
        {
            _MediaViewPagerAdapter.NotifyDataSetChanged();
        }

        if (_CommonMediaViewPagerAdapter != null)
        {
            _CommonMediaViewPagerAdapter.NotifyDataSetChanged();
        }

        if (_FriendViewPagerAdapter != null)
        {
            _FriendViewPagerAdapter.NotifyDataSetChanged();
        }

        if (_GameDiscountViewPagerAdapter != null)
        {
            _GameDiscountViewPagerAdapter.NotifyDataSetChanged();
            _GameDiscountViewPagerAdapter.Clear();
        }
    }
    /// <summary>
    /// Closes the share-type prompt or loading overlay on every page that can share: both capture
    /// pages and both pages under each of the three common-media menu items. The prompt may belong
    /// to any of these.
    /// </summary>
    void HandleExitShareTypeMessage()
    {
        LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.LOADING_TYPE_FINISH_WITH_MESSAGE, "", MENU_ITEM.IN_THE_CAPTURES, false, PAGE_TYPE.IN_THE_CAPTURE_GAMEDVR);
        LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.LOADING_TYPE_FINISH_WITH_MESSAGE, "", MENU_ITEM.IN_THE_CAPTURES, false, PAGE_TYPE.IN_THE_CAPTURE_DVR);

        LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.LOADING_TYPE_FINISH_WITH_MESSAGE, "", MENU_ITEM.GAMERTAG_SETUP, false, PAGE_TYPE.MY_CHOICES_GAMEDVR);
        LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.LOADING_TYPE_FINISH_WITH_MESSAGE, "", MENU_ITEM.GAMERTAG_SETUP, false, PAGE_TYPE.MY_CHOICES_DVR);
        LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.LOADING_TYPE_FINISH_WITH_MESSAGE, "", MENU_ITEM.MY_CHOICES_FROM_GAMEINFO, false, PAGE_TYPE.MY_CHOICES_GAMEDVR);
        LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.LOADING_TYPE_FINISH_WITH_MESSAGE, "", MENU_ITEM.MY_CHOICES_FROM_GAMEINFO, false, PAGE_TYPE.MY_CHOICES_DVR);
        LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.LOADING_TYPE_FINISH_WITH_MESSAGE, "", MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT, false, PAGE_TYPE.MY_CHOICES_GAMEDVR);
        LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.LOADING_TYPE_FINISH_WITH_MESSAGE, "", MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT, false, PAGE_TYPE.MY_CHOICES_DVR);
    }

    /// <summary>
    /// Leaves the friend or "my choices" page. It hides the friend icon, drops the loaded media,
    /// hides the exit button, then returns to the page the mode flags name, checked in the order
    /// friend, game info, discount. If no flag is set, only the loading animation is shown.
    /// </summary>
    void HandleExitFriendPage()
    {
        Application.SynchronizationContext.Send(_ =>
        {
            _ToolBarFriendGamerIcon.Visibility = ViewStates.Invisible;
        }, null);

        _CommonMediaViewPagerAdapter.ClearMediaData();

        TurnFriendExitButtonOn(false);
        if (_SettingViewModel.IsFriendMode == true)
        {
            ResetSearchBar();
            _SettingViewModel.IsFriendMode = false;
            _ShowFriendPage = false;
            _FriendProfileViewModel.ClearCacheDate();
            // Friend mode returns to the friend list (GAMERTAG_SETUP_FROM_GAMEINFO). Clearing
            // _ShowFriendPage makes the drawer's friends item open the list from now on.
            ListItemClicked(MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO);
        }
        else if(_SettingViewModel.IsGameInfoMode == true)
        {
            // Restores whether search was open when InitializeGameInfoModel entered the detail
            // page.
            TurnSearchBarOnForPageSwitch(GetPreviousSearchStatus());
            _SettingViewModel.IsGameInfoMode = false;
            _ShowFriendPage = false;
            ListItemClicked(MENU_ITEM.GAME_INFO);
        }
        else if(_SettingViewModel.IsGameDiscountMode == true)
        {
            TurnSearchBarOnForPageSwitch(GetPreviousSearchStatus());
            _SettingViewModel.IsGameDiscountMode = false;
            _ShowFriendPage = false;
            ListItemClicked(MENU_ITEM.GAME_DISCOUNT);
        }

        LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.LOADING_TYPE_WITH_ANIMATION_ONLY);
    }

    /// <summary>
    /// Click handler of the floating exit button. The pager is reset to page 0 without animation so
    /// the next entry starts at the first page, and a running share is cancelled before leaving.
    /// </summary>
    void HandleExitFriendPage(object sender, EventArgs e)
    {
        _CommonMediaViewPager.SetCurrentItem(0,false);
        CancelShare();
        HandleExitFriendPage();
    }

    /// <summary>
    /// Acts only while a cancelable loading overlay is shown. It cancels the common-media share,
    /// closes all share prompts and reports the cancel.
    /// </summary>
    void CancelShare()
    {
        if (LoadingAnimation.Instance.GetLoadingType() == LOADING_TYPE.LOADING_TYPE_CANCELABLE)
        {
            _CommonMediaViewPagerAdapter.CancelShare();
            HandleExitShareTypeMessage();
            ToastMessage(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_84), DebugLevel.Release);
        }
    }
    /// <summary>
    /// Opens the current game's store page in an external viewer. NewTask is required because the
    /// activity is started from the application context, not from this activity. An empty store
    /// link only shows a toast.
    /// </summary>
    void HandleGotoXBOXStore(object sender, EventArgs e)
    {
        CancelShare();

        if (_SettingViewModel.GameInfoStoreLink != "")
        {
            var _Link = TransformStoreURLToAffiliate(_SettingViewModel.GameInfoStoreLink);
            var _WebURI = Android.Net.Uri.Parse(_Link);
            var _WebIntent = new Intent(Intent.ActionView, _WebURI);
            _WebIntent.SetFlags(ActivityFlags.NewTask);
            Android.App.Application.Context.StartActivity(_WebIntent);
        }
        else
        {
            Toast.MakeText(this, MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_17), ToastLength.Short).Show();
        }        
    }

    string TransformStoreURLToAffiliate(string _TargetStoreLink)
    {
        FirebaseAnalyticsManager.Instance.LogEvent(BEHAVIOR_TYPE.BEHAVIOR_TYPE_SHOW_ROOM, "SHOW ROOM");
        FirebaseAnalyticsManager.Instance.LogEvent(BEHAVIOR_TYPE.BEHAVIOR_TYPE_XBOX_STORE, "Click XBOX Store");

        return "https://click.linksynergy.com/deeplink?id=YOUR_AFFILIATE_ID&mid=24542&murl=" + System.Uri.EscapeDataString(_TargetStoreLink);
    }
    void HandleFriendProfileUpdated(GameTubePortable.Models.ProfileStub _ProfileStub)
    {
        RefreshFriendProfilFilter();
    }

    /// <summary>
    /// Game profile updates swap the screenshot shown by the common-media pager for the profile's
    /// image. A missing adapter is logged.
    /// </summary>
    void HandleGameInfoProfileUpdated(GameTubePortable.Models.GameDetailStub _ProfileStub)
    {
        if (_CommonMediaViewPagerAdapter != null)
        {
            _CommonMediaViewPagerAdapter.UpdateScreenshotByGameProfile(_ProfileStub.Image);
        }
        else
        {
            DebugMessage.Instance.CriticalError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": null");
        }
    }
    /// <summary>
    /// Purchase results come back through this callback and are forwarded to the IAP helper. If IAP
    /// setup failed, the result is only logged.
    /// </summary>
    protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
    {        
        if(_IAP != null)
        {
            _IAP.ActivityResult(requestCode, resultCode, data);
        }
        else
        {
            DebugMessage.Instance.CriticalError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": null");
        }
    }

    void SetDisplayHomeAsUpEnable(bool _Enable)
    {
        Application.SynchronizationContext.Post(_Data =>
        {
            SupportActionBar.SetDisplayHomeAsUpEnabled(_Enable);
        }, null);
    }

    /// <summary>
    /// Asks the setup fragment whether the token has expired and stores the answer as TOKEN_EXPIRED
    /// or TOKEN_DIDNT_NEED_REFRESH. WaitTokenRefresh later acts only on TOKEN_EXPIRED.
    /// </summary>
    void CheckTokenExpiration()
    {
        var _Expired = _FragmentSetup.CheckTokenExpiration();

        if (_Expired)
        {
            _BootManagerViewModel.SetTokenStatus(BootManagerViewModel.AUTHORIZATION_TOKEN_STATE.TOKEN_EXPIRED);
        }
        else
        {
            _BootManagerViewModel.SetTokenStatus(BootManagerViewModel.AUTHORIZATION_TOKEN_STATE.TOKEN_DIDNT_NEED_REFRESH);
        }
    }

    /// <summary>
    /// Runs from OnStart. The token check comes first so the data-timeout flags given to both media
    /// adapters, and the later WaitTokenRefresh, use the current token state. The mode flags are
    /// then set again from the remembered menu item, and the boot menu item is launched on a
    /// background task.
    /// </summary>
    void InitializeService()
    {
        CheckTokenExpiration();
        _MediaViewPagerAdapter.NotifyDataTimeOutStatus(_BootManagerViewModel.NeedToRefreshData());
        _CommonMediaViewPagerAdapter.NotifyDataTimeOutStatus(_BootManagerViewModel.NeedToRefreshData());
        
        SetDisplayHomeAsUpEnable(true);
        // MY_CHOICES matches neither list-clearing case in ResetLogin, so this call only resets
        // the profile header when the user is neither authorized nor signed in with a gamertag.
        ResetLogin(MENU_ITEM.MY_CHOICES);

        if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.GAMERTAG_SETUP)
        {
            // On the friend page the friend list pager is refreshed and friend mode is marked
            // active. The two other branches do the same for the game-info and discount pages.
            RefreshViewPage(MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO);
            _SettingViewModel.IsFriendMode = true;
            _SettingViewModel.IsGameInfoMode = false;
            _SettingViewModel.IsGameDiscountMode = false;
        }
        else if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.MY_CHOICES_FROM_GAMEINFO)
        {            
            if (_GameInfoProfileViewModel == null)
            {
                _GameInfoProfileViewModel = ViewModels.GameInfoProfileViewModel.Instance;
            }

            _GameInfoProfileViewModel.Refresh();

            RefreshViewPage(MENU_ITEM.GAME_INFO);
            _SettingViewModel.IsGameInfoMode = true;
            _SettingViewModel.IsFriendMode = false;
            _SettingViewModel.IsGameDiscountMode = false;
        }
        else if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT)
        {
            if (_GameInfoProfileViewModel == null)
            {
                _GameInfoProfileViewModel = ViewModels.GameInfoProfileViewModel.Instance;
            }

            RefreshViewPage(MENU_ITEM.GAME_DISCOUNT);
            _SettingViewModel.IsGameDiscountMode = true;
            _SettingViewModel.IsGameInfoMode = false;
            _SettingViewModel.IsFriendMode = false;
        }

        LaunchFirstMenuItem();
    }

    /// <summary>
    /// Loads bulletin text on a worker task. The continuation runs only when the task ran to
    /// completion, not when it faulted or was cancelled.
    /// </summary>
    void ShowBulletinBoard()
    {
        var _BulletinBoardTask = Task.Factory.StartNew(() => LoadBulletinBoard());
        _BulletinBoardTask.ContinueWith(_BulletinContent =>
        {
            var _Result = _BulletinBoardTask.Result;
        }, TaskContinuationOptions.OnlyOnRanToCompletion);
    }

    /// <summary>
    /// Returns string.Empty when there is no API object or no response, and otherwise returns the
    /// content extracted from the request result.
    /// </summary>
    string LoadBulletinBoard()
    {
        var _Result = string.Empty;
        if (gXboxLiveApi != null)
        {
            var _BulletinBoard = gHTTPRequest.HandleResponse(gXboxLiveApi.GetBulletinBoard(XboxLiveApi.HOSTNAME_TYPE.DOMAIN_NAME));
            if (_BulletinBoard != null)
            {
                _Result = gHTTPRequest.ExtractContent(_BulletinBoard.RequestResult);
            }
        }
        return _Result;
    }

    /// <summary>
    /// Total RAM divided by 1048576000 with integer division, which truncates. For example
    /// 3,000,000,000 bytes gives 2 and 4,294,967,296 bytes gives 4. Any failure gives 0.
    /// </summary>
    int GetDeviceMemoryLevel()
    {
        int totalMemoryGB = 0;

        try
        {
            ActivityManager actManager = (ActivityManager)GetSystemService(ActivityService);
            ActivityManager.MemoryInfo memInfo = new ActivityManager.MemoryInfo();
            actManager.GetMemoryInfo(memInfo);
            totalMemoryGB = (int)(memInfo.TotalMem / 1048576000);   // GB
        }
        catch
        {
            totalMemoryGB = 0;
        }

        return totalMemoryGB;
    }

    /// <summary>
    /// Maps the memory level to an image memory-cache size in bytes. Level 4 or more gives
    /// 1048576000 / 10 = 104857600. Level 3 gives 52428800. Level 2 gives the configured
    /// FFLOADING_IMAGE_CACHE. Levels 0 and 1, including a failed memory read, give 0.
    /// </summary>
    int GetImageCacheSize()
    {
        var _MemoryLevel = GetDeviceMemoryLevel();

        if (_MemoryLevel >= 4)
        {
            return 1048576000 / 10;
        }
        else if (_MemoryLevel >= 3)
        {
            return 52428800;
        }
        else if (_MemoryLevel >= 2)
        {
            return GameTubeConfiguration.FFLOADING_IMAGE_CACHE;
        }

        return 0;
    }

    /// <summary>
    /// Sets the process-wide FFImageLoading configuration. OnCreate calls it before building any
    /// pager, so image loads started by adapters use this configuration.
    /// </summary>
    void InitializeFFImageLoading()
    {
        var config = new FFImageLoading.Config.Configuration()
        {
            BitmapOptimizations = true,
            DownsampleInterpolationMode = FFImageLoading.Work.InterpolationMode.Low,
            ClearMemoryCacheOnOutOfMemory = true,
            MaxMemoryCacheSize = GetImageCacheSize()
        };
        ImageService.Instance.Initialize(config);
    }
    void FinalizeService()
    {
    }

    /// <summary>
    /// Subscribes to the store-not-found event and gives the audit helper four localized strings.
    /// The audit runs only when the settings report a connection. FinalizeRateNotification removes
    /// the subscription.
    /// </summary>
    void InitializeRateNotification()
    {
        AndroidPlaystoreAudit.Instance.AppStoreNotFound += HandlePlaystoreAudit;
        AndroidPlaystoreAudit.Instance.Localize(
                                                    MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_103),
                                                    MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_105),
                                                    MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_106),
                                                    MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_104)
                                                );

        if (_SettingViewModel.ConnectStatus)
        {
            AndroidPlaystoreAudit.Instance.Run(this);
        }                                        
    }
    void FinalizeRateNotification()
    {
        AndroidPlaystoreAudit.Instance.AppStoreNotFound -= HandlePlaystoreAudit;        
    }

    /// <summary>
    /// Must run after InitializeSetup, which assigns _SettingViewModel. On first run the flag is
    /// stored as false with a synchronous Commit before settings are reset, so a crash during the
    /// reset does not repeat the first-run path. A null settings model on first run returns before
    /// the token workaround is applied.
    /// </summary>
    void InitializeSettings()
    {
        ISharedPreferences preference = PreferenceManager.GetDefaultSharedPreferences(BaseContext);

        bool firstTime = preference.GetBoolean(DEFAULT_INSTALL_KEY, true);

        if (firstTime)
        {
            preference.Edit().PutBoolean(DEFAULT_INSTALL_KEY, false).Commit();

            if (_SettingViewModel != null)
            {
                _SettingViewModel.ResetSettings();
            }
            else
            {
                DebugMessage.Instance.CriticalError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": null");
                return;
            }
        }

        _SettingViewModel.SetTokenWorkaround("authorizedMode");
    }

    /// <summary>
    /// The navigation view is found first because InitializeMenu, and later InitializeProfile, read
    /// its menu and header.
    /// </summary>
    void InitializeNavigation()
    {
        _NavigationView = FindViewById<NavigationView>(Resource.Id.nav_view);
        _NavigationView.NavigationItemSelected += HandleNavigationItemClicked;

        InitializeMenu();
        InitializeDrawer();
        InitializeHomeButton();
    }
    void FinalizeNavigation()
    {
        _NavigationView.NavigationItemSelected -= HandleNavigationItemClicked;
    }

    /// <summary>
    /// Must run before FinalizeEnvironment because it unsubscribes _FragmentLifeCycleManager's
    /// handler. The fragment is removed only when the fragment manager still finds it under the
    /// "SETUP" tag used in InitializeSetup.
    /// </summary>
    void FinalizeSetup()
    {
        _SettingViewModel.Delegate_Notify_Login_Updated -= this.HandleLoginUpdated;
        _SettingViewModel.Delegate_Notify_Language_Updated -= this.HandleLanguageUpdated;

        _FragmentSetup.Delegate_Notify_FragmentReady -= this._FragmentLifeCycleManager.HandleFragementReady;
        _FragmentSetup.Delegate_Notify_Setup_Action -= this.HandleSetupAction;
        _SettingViewModel = null;

        if (SupportFragmentManager.FindFragmentByTag("SETUP") != null)
        {
            SupportFragmentManager.BeginTransaction().Remove(_FragmentSetup).Commit();
        }

        _FragmentSetup = null;
    }
    /// <summary>
    /// Maps each action raised by the setup fragment to navigation or a token state change.
    /// SKIP_LOGIN goes to the discount page, CONTINUE_WITH_GAMERTAG and a successful login go to
    /// captures, and a failed authorization returns to login.
    /// </summary>
    void HandleSetupAction(FragmentSetup.SETUP_ACTION _SetupAction)
    {
        if (_SetupAction == FragmentSetup.SETUP_ACTION.SKIP_LOGIN)
        {
            ListItemClicked(MENU_ITEM.GAME_DISCOUNT);            
        }
        else if (_SetupAction == FragmentSetup.SETUP_ACTION.EMPTY_GAMERTAG)
        {
            ToastMessage(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_14), DebugLevel.Release);
        }
        else if (_SetupAction == FragmentSetup.SETUP_ACTION.RESET_LOGIN)
        {
            // SwitchFrameLayout is called directly before ListItemClicked because ListItemClicked
            // returns early when the login page is already current. Without it, a reset while on
            // the login page would not redraw its frame.
            ResetDownloadState();
            ResetLogin(MENU_ITEM.GAMERTAG_LOGIN);
            SwitchFrameLayout(MENU_ITEM.GAMERTAG_LOGIN);
            ListItemClicked(MENU_ITEM.GAMERTAG_LOGIN);
        }
        else if (_SetupAction == FragmentSetup.SETUP_ACTION.APPLY_LOGIN_WITH_GAMERTAG)
        {
            _FragmentSetup.TriggerLoginApply();
        }
        else if (_SetupAction == FragmentSetup.SETUP_ACTION.CONTINUE_WITH_GAMERTAG)
        {
            ListItemClicked(MENU_ITEM.IN_THE_CAPTURES);
        }
        else if (_SetupAction == FragmentSetup.SETUP_ACTION.APPLY_LOGIN)
        {
            _BootManagerViewModel.SetTokenStatus(BootManagerViewModel.AUTHORIZATION_TOKEN_STATE.GAMERTAG_LOGIN_AUTHORIZING);
        }
        else if(_SetupAction == FragmentSetup.SETUP_ACTION.AUTHORIZE_FAILED)
        {
            ListItemClicked(MENU_ITEM.GAMERTAG_LOGIN);
        }
        else if (_SetupAction == FragmentSetup.SETUP_ACTION.CANCEL_LOGIN)
        {
            CancelLogin();
        }
        else if (_SetupAction == FragmentSetup.SETUP_ACTION.REFRESH_TOKEN_SUCCESS)
        {
            _BootManagerViewModel.SetTokenStatus(BootManagerViewModel.AUTHORIZATION_TOKEN_STATE.TOKEN_DIDNT_NEED_REFRESH);            
        }
        else if (_SetupAction == FragmentSetup.SETUP_ACTION.REFRESH_TOKEN_FAIL)
        {
            _BootManagerViewModel.SetTokenStatus(BootManagerViewModel.AUTHORIZATION_TOKEN_STATE.TOKEN_REFRESH_FAIL);
        }
    }

    void FinalizeBootManager()
    {
        _BootManagerViewModel.Delegate_Notify_Message_Updated -= this.HandleMessageUpdated;
        _BootManagerViewModel = null;
    }

    /// <summary>
    /// Creates the setup fragment, subscribes to login, language and fragment events, and places
    /// the fragment in setup_layout under the "SETUP" tag that FinalizeSetup looks up. It must come
    /// before InitializeSettings, which reads _SettingViewModel.
    /// </summary>
    void InitializeSetup()
    {        
        _SETUPFrame_Layout = FindViewById<LinearLayout>(Resource.Id.setup_layout);
        
        _FragmentSetup = FragmentSetup.NewInstance();
        _SettingViewModel = ViewModels.SettingViewModel.Instance;
        _SettingViewModel.Delegate_Notify_Login_Updated += this.HandleLoginUpdated;
        _SettingViewModel.Delegate_Notify_Language_Updated += this.HandleLanguageUpdated;
        _FragmentSetup.Delegate_Notify_FragmentReady += this._FragmentLifeCycleManager.HandleFragementReady;
        _FragmentSetup.Delegate_Notify_Setup_Action += this.HandleSetupAction;        
        SupportFragmentManager.BeginTransaction().Replace(Resource.Id.setup_layout, _FragmentSetup, "SETUP").Commit();
    }

    void InitializeBackgroundAnimation()
    {
        _BackgroundAnimation = new BackgroundAnimation(FindViewById<View>(Resource.Id.toolBarLayout));
        _BackgroundAnimation.Delegate_Notify_Change_Background_Color += HandleBackgroundColorChanged;
    }
    void FinalizeBackgroundAnimation()
    {
        _BackgroundAnimation.Delegate_Notify_Change_Background_Color -= HandleBackgroundColorChanged;
        _BackgroundAnimation = null;        
    }
    /// <summary>
    /// DrawsSystemBarBackgrounds must be set for SetStatusBarColor to have any effect. The status
    /// bar then follows the animation's color mode, primary or dark blue.
    /// </summary>
    void HandleBackgroundColorChanged(BackgroundAnimation.BACKGROUND_COLOR_MODE _Mode)
    {
        this.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
        if (_Mode == BackgroundAnimation.BACKGROUND_COLOR_MODE.PRIMARY)
        {
            this.Window.SetStatusBarColor(new Color(ContextCompat.GetColor(this, Resource.Color.primary)));
        }
        else
        {
            this.Window.SetStatusBarColor(new Color(ContextCompat.GetColor(this, Resource.Color.super_dark_blue)));
        }
    }
    /// <summary>
    /// Builds the captures pager. OffscreenPageLimit 3 keeps up to three pages on each side of the
    /// current one alive, so switching pages does not rebuild their lists. The activity is the
    /// page-change listener of every pager, which is why OnPageSelected works from PageManager
    /// state rather than from which pager fired.
    /// </summary>
    void InitializeMediaViewPager()
    {                
        _MediaViewPager = FindViewById<ViewPager>(Resource.Id.mediaviewpager);

        _MediaViewPagerAdapter = new MediaViewPagerAdapter(SupportFragmentManager, this);
        _MediaViewPagerAdapter.Delegate_Notify_FragmentReady += _FragmentLifeCycleManager.HandleFragementReady;
        _MediaViewPagerAdapter.Delegate_Notify_DVB_Dismiss_Button_Clicked += Handle_DVB_Dismiss_Button_Clicked;
        _MediaViewPagerAdapter.Delegate_Notify_QA_Button_Clicked += Handle_QA_Button_Clicked;
        _MediaViewPagerAdapter.Delegate_Notify_Message_Updated += HandleMessageUpdated;
        _MediaViewPagerAdapter.Delegate_Notify_SwipeToRefresh += HandleSwipeToRefresh;
        _MediaViewPagerAdapter.Delegate_Notify_Login_Clicked += HandleLoginClicked;
        _MediaViewPager.OffscreenPageLimit = 3;
        _MediaViewPager.AddOnPageChangeListener(this);
        _MediaViewPager.Adapter = _MediaViewPagerAdapter;
    }

    void HandleLoginClicked()
    {
        ListItemClicked(MENU_ITEM.GAMERTAG_LOGIN);
    }

    void Handle_QA_Button_Clicked()
    {
        HelpClicked();
    }

    /// <summary>
    /// A refresh without token update only shows a notice. A refresh with token update first
    /// re-applies the token workaround. With search open, refreshing means leaving search, which
    /// reloads with an empty keyword. Otherwise it reloads the visible page: index 0 is game DVR,
    /// index 1 is DVR, and any other index reloads nothing.
    /// </summary>
    void HandleSwipeToRefresh(REFRESH_TYPE _Type)
    {
        if (_Type == REFRESH_TYPE.REFRESH_TYPE_WIHTOUT_TOKEN_UPDATING)
        {
            ToastMessage(MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_133), DebugLevel.Release);
        }
        else if (_Type == REFRESH_TYPE.REFRESH_TYPE_WITH_TOKEN_UPDATING)
        {
            _SettingViewModel.SetTokenWorkaround("authorizedMode");

            if (IsSearchTurnOn())
            {
                HandleSearchBackSelected();
            }
            else
            {
                if (_MediaViewPager.CurrentItem == 1)
                {
                    _MediaViewPagerAdapter.Refresh(PAGE_TYPE.IN_THE_CAPTURE_DVR);
                }
                else if (_MediaViewPager.CurrentItem == 0)
                {
                    _MediaViewPagerAdapter.Refresh(PAGE_TYPE.IN_THE_CAPTURE_GAMEDVR);
                }
            }            
        }
    }

    void HandleMessageUpdated(string _Message, DebugLevel _Level)
    {
        ToastMessage(_Message, _Level);
    }

    /// <summary>
    /// Builds the pager shared by the friend page and both "my choices" pages. It keeps two
    /// offscreen pages on each side.
    /// </summary>
    void InitializeCommonMediaViewPager()
    {
        _CommonMediaViewPager = FindViewById<ViewPager>(Resource.Id.commonmediaviewpager);
        _CommonMediaViewPager.Invalidate();
        _CommonMediaViewPagerAdapter = new CommonMediaViewPagerAdapter(SupportFragmentManager, this);
        _CommonMediaViewPagerAdapter.Delegate_Notify_FragmentReady += _FragmentLifeCycleManager.HandleFragementReady;
        _CommonMediaViewPagerAdapter.Delegate_Notify_SwipeToRefresh += HandleSwipeToRefresh;
        _CommonMediaViewPager.Adapter = _CommonMediaViewPagerAdapter;
        _CommonMediaViewPager.OffscreenPageLimit = 2;
        _CommonMediaViewPager.AddOnPageChangeListener(this);
		_CommonMediaViewPager.RefreshDrawableState();		
    }

    /// <summary>
    /// The pager view is always found and listened to, but it only gets an adapter when the mode is
    /// enabled. OnCreate calls this only under the same gate.
    /// </summary>
    void InitializeGameInfoViewPager()
    {
        _GameInfoViewPager = FindViewById<ViewPager>(Resource.Id.gameinfoviewpager);
        _GameInfoViewPager.Invalidate();
        if (Enable_GAMEINFO_MODE())
        {
            _GameInfoViewPagerAdapter = new GameInfoViewPagerAdapter(SupportFragmentManager, this);
            _GameInfoViewPagerAdapter.Delegate_Notify_FragmentReady += _FragmentLifeCycleManager.HandleFragementReady;
            _GameInfoViewPager.Adapter = _GameInfoViewPagerAdapter;
            _GameInfoViewPagerAdapter.Delegate_Notify_SwitchToGameInfo += HandleToggleGameInfo;
        }

        _GameInfoViewPager.OffscreenPageLimit = 2;
        _GameInfoViewPager.AddOnPageChangeListener(this);
        _GameInfoViewPager.RefreshDrawableState();
    }

	void InitializeGameDiscountViewPager()
    {
        _GameDiscountViewPager = FindViewById<ViewPager>(Resource.Id.gamediscountviewpager);
        _GameDiscountViewPager.Invalidate();
        if (Enable_GAMEDISCOUNT_MODE())
        {
            _GameDiscountViewPagerAdapter = new GameDiscountViewPagerAdapter(SupportFragmentManager, this);
            _GameDiscountViewPagerAdapter.Delegate_Notify_FragmentReady += _FragmentLifeCycleManager.HandleFragementReady;
            _GameDiscountViewPager.Adapter = _GameDiscountViewPagerAdapter;
            _GameDiscountViewPagerAdapter.Delegate_Notify_SwitchToGameDiscount += HandleToggleGameDiscount;
        }

        _GameDiscountViewPager.OffscreenPageLimit = 2;
        _GameDiscountViewPager.AddOnPageChangeListener(this);
        _GameDiscountViewPager.RefreshDrawableState();
    }

    /// <summary>
    /// Builds the friend list pager, whose adapter raises SwitchToFriendMode when a friend is
    /// picked. That leads to HandleToggleFriendMode.
    /// </summary>
    void InitializeFriendViewPager()
    {
        _FriendViewPager = FindViewById<ViewPager>(Resource.Id.friendviewpager);
        _FriendViewPager.Invalidate();
        _FriendViewPagerAdapter = new FriendViewPagerAdapter(SupportFragmentManager, this);
        _FriendViewPagerAdapter.Delegate_Notify_FragmentReady += _FragmentLifeCycleManager.HandleFragementReady;
        _FriendViewPagerAdapter.Delegate_Notify_DVB_Dismiss_Button_Clicked += Handle_DVB_Dismiss_Button_Clicked;
        _FriendViewPager.Adapter = _FriendViewPagerAdapter;
        _FriendViewPagerAdapter.Delegate_Notify_SwitchToFriendMode += HandleToggleFriendMode;
        _FriendViewPager.RefreshDrawableState();
    }
    /// <summary>
    /// The adapter finalizes itself before its events are removed and before the pager releases it.
    /// </summary>
    void FinalizeGameInfoViewPager()
    {
        if (Enable_GAMEINFO_MODE())
        {
            _GameInfoViewPagerAdapter.FinalizeGameInfoViewPagerAdapter();
            _GameInfoViewPagerAdapter.Delegate_Notify_SwitchToGameInfo -= HandleToggleGameInfo;
            _GameInfoViewPagerAdapter.Delegate_Notify_FragmentReady -= _FragmentLifeCycleManager.HandleFragementReady;
            _GameInfoViewPager.RemoveOnPageChangeListener(this);
            _GameInfoViewPager.Adapter = null;
            _GameInfoViewPagerAdapter = null;
        }
    }
    void FinalizeGameDiscountViewPager()
    {
        if (Enable_GAMEDISCOUNT_MODE())
        {
            _GameDiscountViewPagerAdapter.FinalizeGameDiscountViewPagerAdapter();
            _GameDiscountViewPagerAdapter.Delegate_Notify_SwitchToGameDiscount -= HandleToggleGameDiscount;
            _GameDiscountViewPagerAdapter.Delegate_Notify_FragmentReady -= _FragmentLifeCycleManager.HandleFragementReady;
            _GameDiscountViewPager.RemoveOnPageChangeListener(this);
            _GameDiscountViewPager.Adapter = null;
            _GameDiscountViewPagerAdapter = null;
        }
    }

    void FinalizeFriendViewPager()
    {
        _FriendViewPagerAdapter.FinalizeFriendViewPagerAdapter();
        _FriendViewPagerAdapter.Delegate_Notify_SwitchToFriendMode -= HandleToggleFriendMode;
        _FriendViewPagerAdapter.Delegate_Notify_FragmentReady -= _FragmentLifeCycleManager.HandleFragementReady;
        _FriendViewPagerAdapter.Delegate_Notify_DVB_Dismiss_Button_Clicked -= Handle_DVB_Dismiss_Button_Clicked;
        _FriendViewPager.Adapter = null;
        _FriendViewPagerAdapter = null;
    }

    /// <summary>
    /// Null-guarded so it can run when the common pager was never built. The pager lets go of the
    /// adapter before the adapter finalizes its fragments.
    /// </summary>
    void FinalizeCommonMediaViewPager()
    {
        if (_CommonMediaViewPagerAdapter != null)
        {
            _CommonMediaViewPagerAdapter.Delegate_Notify_FragmentReady -= _FragmentLifeCycleManager.HandleFragementReady;
            _CommonMediaViewPager.RemoveOnPageChangeListener(this);
            _CommonMediaViewPager.Adapter = null;
            _CommonMediaViewPagerAdapter.FinalizeCommonMediaViewPagerAdapter();
            _CommonMediaViewPagerAdapter = null;
        }
    }
    void FinalizeMediaViewPager()
    {
        _MediaViewPagerAdapter.Delegate_Notify_FragmentReady -= _FragmentLifeCycleManager.HandleFragementReady;
        _MediaViewPagerAdapter.Delegate_Notify_DVB_Dismiss_Button_Clicked -= Handle_DVB_Dismiss_Button_Clicked;
        _MediaViewPagerAdapter.Delegate_Notify_QA_Button_Clicked -= Handle_QA_Button_Clicked;
        _MediaViewPagerAdapter.Delegate_Notify_Message_Updated -= this.HandleMessageUpdated;

        _MediaViewPager.RemoveOnPageChangeListener(this);
        _MediaViewPager.Adapter = null;
        _MediaViewPagerAdapter.FinalizeMediaViewPagerAdapter();
        _MediaViewPagerAdapter = null;
    }
    /// <summary>
    /// Creates the fragment lifecycle manager and fetches PageManager before any pager is built,
    /// because every pager adapter subscribes _FragmentLifeCycleManager.HandleFragementReady and
    /// the handlers read _PageManager. OnCreate therefore calls this before the
    /// Initialize*ViewPager methods.
    /// </summary>
    void InitializeEnvironment()
    {
        _FragmentLifeCycleManager = new FragmentLifeCycleManager(SupportFragmentManager);        
        _PageManager = PageManager.Instance;
        InitializeBackgroundAnimation();
        InitializeNavigation();
        InitializeToolbar();
        InitializeSearchTimer();
    }

    /// <summary>
    /// True sends the user to the game-discount page. False closes the captures loading prompt and
    /// sends them to login.
    /// </summary>
    void Handle_DVB_Dismiss_Button_Clicked(bool _Go_to_Gameinfo)
    {
        if (_Go_to_Gameinfo)
        {
            ListItemClicked(MENU_ITEM.GAME_DISCOUNT);
        }
        else
        {
            LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.LOADING_TYPE_FINISH_WITH_MESSAGE
                                                  , ""
                                                  , MENU_ITEM.IN_THE_CAPTURES
                                                  , false
                                                  , PAGE_TYPE.IN_THE_CAPTURE_GAMEDVR);
            ListItemClicked(MENU_ITEM.GAMERTAG_LOGIN);
        }
    }

    /// <summary>
    /// PageManager is a singleton, so Reset clears its remembered page state and a later instance
    /// of this activity starts fresh.
    /// </summary>
    void FinalizeEnvironment()
    {
        FinalizeSearchTimer();
        FinalizeBackgroundAnimation();
        FinalizeToolbar();
        FinalizeNavigation();
        _FragmentLifeCycleManager = null;
        _PageManager.Reset();
        _PageManager = null;
    }

    /// <summary>
    /// MultipleLanguage is initialized first because later steps read localized strings. Boot
    /// manager and environment come before the pagers, which need _FragmentLifeCycleManager, and
    /// the setup, profile and rate steps come last because they use the settings model and the
    /// drawer views.
    /// </summary>
    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        MultipleLanguage.Initialize();

        DebugMessage.Instance.ToastMessage("Main_Activity_OnCreate", DebugLevel.Credit);

        // ServicePointManager is process-wide, so this handler applies to every HTTPS request made
        // through it. It accepts a server certificate only when SslPolicyErrors is None.
        System.Net.ServicePointManager.ServerCertificateValidationCallback += (o, cert, chain, errors) => errors == System.Net.Security.SslPolicyErrors.None;

        InitializeBootManager();

        InitializeEnvironment();

        InitializeFFImageLoading();

        InitializeIAP();

        InitializeFirebase();

        InitializeMediaViewPager();
        
        InitializeCommonMediaViewPager();
        
        if (Enable_GAMEINFO_MODE())
        {
            InitializeGameInfoViewPager();
        }

        if (Enable_GAMEDISCOUNT_MODE())
        {
            InitializeGameDiscountViewPager();
        }

        InitializeFriendViewPager();

        InitializeSetup();

        InitializeSettings();

        InitializeProfile();

        InitializeFriendProfile();

        InitializeGameInfoProfile();

        InitializeRateNotification();
    }

    /// <summary>
    /// Boot manager messages are shown as toasts through HandleMessageUpdated.
    /// </summary>
    void InitializeBootManager()
    {
        _BootManagerViewModel = ViewModels.BootManagerViewModel.Instance;
        _BootManagerViewModel.Delegate_Notify_Message_Updated += this.HandleMessageUpdated;
    }

    /// <summary>
    /// Creates a bulletin board manager bound to bulletinBoardView, initializes it and pushes a
    /// cancelable loading state into it.
    /// </summary>
    void InitializeBulletinBoard()
    {
        _BulletinBoardManager = new BulletinBoardManager(this);
        _BulletinBoardManager.InitializeView(FindViewById(Resource.Id.bulletinBoardView));
        _BulletinBoardManager.Initialize();
        _BulletinBoardManager.HandleLoadingUpdated(LOADING_TYPE.LOADING_TYPE_CANCELABLE, "TEST", false);
    }

    /// <summary>
    /// Reloads the pager that belongs to a menu item. Captures reloads both media pages. The friend
    /// and both "my choices" items reload the common adapter for that item. The friend list and the
    /// two game pages reload their own adapter when enabled. Any other item reloads nothing.
    /// </summary>
    void RefreshViewPage(MENU_ITEM _Type)
    {
        if (_Type == MENU_ITEM.IN_THE_CAPTURES)
        {
            _MediaViewPagerAdapter.Refresh(PAGE_TYPE.IN_THE_CAPTURE_GAMEDVR);
            _MediaViewPagerAdapter.Refresh(PAGE_TYPE.IN_THE_CAPTURE_DVR);
        }
        else if (_Type == MENU_ITEM.GAMERTAG_SETUP || _Type == MENU_ITEM.MY_CHOICES_FROM_GAMEINFO || _Type == MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT)
        {
            _CommonMediaViewPagerAdapter.Refresh(_Type);
        }
        else if (_Type == MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO)
        {
            _FriendViewPagerAdapter.Refresh();
        }
        else if (_Type == MENU_ITEM.GAME_INFO)
        {
            if (Enable_GAMEINFO_MODE())
            {
                _GameInfoViewPagerAdapter.Refresh();
            }
        }
        else if (_Type == MENU_ITEM.GAME_DISCOUNT)
        {
            if (Enable_GAMEDISCOUNT_MODE())
            {
                _GameDiscountViewPagerAdapter.Refresh();
            }
        }
    }

    /// <summary>
    /// Required by ViewPager.IOnPageChangeListener. Only OnPageSelected is acted on.
    /// </summary>
    public void OnPageScrollStateChanged(int state)
    {
    }
    public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
    {
    }
    /// <summary>
    /// Records the selected index in PageManager, then restores the toolbar state PageManager keeps
    /// for that page. Without a gamertag login only the two game pages update. With a login the
    /// floating buttons are turned on when PageManager wants them (never off here), search and
    /// toolbar buttons are restored, and the media adapter is told to rebind.
    /// </summary>
    public void OnPageSelected(int position)
    {
        DebugMessage.Instance.ToastMessage("OnPageSelected", DebugLevel.Verbose);                
        _PageManager.SetCurrentPage(position);

        if (_SettingViewModel.IsGamertagLogined() == false)
        {
            if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.GAME_INFO)
            {
                TurnSearchBarOnForPageSwitch(_PageManager.IsSearchBarVisible());
                TurnToolBarButtonOn(_PageManager.IsToolbarButtonVisible());
            }
            else if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.GAME_DISCOUNT)
            {                
                TurnSearchBarOnForPageSwitch(_PageManager.IsSearchBarVisible());
                TurnToolBarButtonOn(_PageManager.IsToolbarButtonVisible());
            }
        }
        else
        {
            if (_PageManager.IsFriendExitButtonVisible())
            {
                TurnFriendExitButtonOn(true);
            }

            if (_PageManager.IsXBOXStoreButtonVisible())
            {
                TurnStoreButtonOn(true);
            }

            TurnSearchBarOnForPageSwitch(_PageManager.IsSearchBarVisible());
            TurnToolBarButtonOn(_PageManager.IsToolbarButtonVisible());

            _MediaViewPagerAdapter.NotifyDataSetChanged();
        }
    }
    /// <summary>
    /// Reads the search layout's actual visibility rather than _SearchBarShown. The two can differ
    /// after TurnSearchBarOnForPageSwitch hides the layout without clearing the flag.
    /// </summary>
    bool IsSearchTurnOn()
    {
        return _ToolbarSearchLayout.Visibility == ViewStates.Visible;
    }
    void SetPreviousSearchStatus()
    {
        _PreviousSearchStatus = _SearchBarShown;
    }

    bool GetPreviousSearchStatus()
    {
        return _PreviousSearchStatus;
    }
    /// <summary>
    /// Does nothing unless search was opened (_SearchBarShown), and it never changes that flag.
    /// Switching to a page without search therefore hides the layout, and coming back with true
    /// shows it again with the earlier text.
    /// </summary>
    void TurnSearchBarOnForPageSwitch(bool _SearchBar)
    {
        if (_SearchBarShown == true)
        {
            if (_SearchBar == true)
            {
                Application.SynchronizationContext.Send(_ =>
                {
                    _ToolbarSearchLayout.Visibility = ViewStates.Visible;
                    _ToolBarTitle.Visibility = ViewStates.Invisible;
                }, null);
            }
            else
            {
                Application.SynchronizationContext.Send(_ =>
                {
                    _ToolbarSearchLayout.Visibility = ViewStates.Invisible;
                    _ToolBarTitle.Visibility = ViewStates.Visible;
                }, null);
            }
        }
    }
    void SearchAnimationOn()
    {
        var _Animation = AnimationUtils.LoadAnimation(this, Resource.Drawable.anim_enter_from_right);
        _Animation.FillAfter = true;
        _Animation.AnimationStart += HandleToolBarButtonVisible;

        _ToolBarButtonLayout.StartAnimation(_Animation);
    }

    /// <summary>
    /// The search flag is stored before the animation is posted, because the animation start and
    /// end handlers read _SearchBarShown to decide between search layout and title. Showing sets
    /// the buttons visible when the enter animation starts. Hiding hides them when the exit
    /// animation ends. FillAfter keeps the final animated position.
    /// </summary>
    void SetToolBarButtonVisible(bool _Visible, bool _SearchVisible = false)
    {
        _SearchBarShown = _SearchVisible;

        Application.SynchronizationContext.Post(_ =>
        {
            if (_Visible)
            {
                var _Animation = AnimationUtils.LoadAnimation(this, Resource.Drawable.anim_enter_from_right);
                _Animation.FillAfter = true;
                _Animation.AnimationStart += HandleToolBarButtonVisible;

                _ToolBarButtonLayout.StartAnimation(_Animation);
            }
            else
            {
                var _Animation = AnimationUtils.LoadAnimation(this, Resource.Drawable.anim_exit_from_left);
                _Animation.FillAfter = true;
                _Animation.AnimationEnd += HandleToolBarButtonInvisible;

                _ToolBarButtonLayout.StartAnimation(_Animation);
            }
        }, null);
    }

    /// <summary>
    /// Runs when the enter animation starts. It shows search or title, then picks the buttons for
    /// the current item: the friend page shows the friend profile button, the game pages remove the
    /// filter row and hide both profile buttons, and the rest show the filter row and own profile
    /// button.
    /// </summary>
    void HandleToolBarButtonVisible(object sender, Animation.AnimationStartEventArgs e)
    {
        Application.SynchronizationContext.Send(_ =>
        {
            if (_SearchBarShown)
            {
                _SearchEditText.RequestFocus();
                _ToolbarSearchLayout.Visibility = ViewStates.Visible;
                _ToolBarTitle.Visibility = ViewStates.Invisible;
            }
            else
            {
                _ToolbarSearchLayout.Visibility = ViewStates.Invisible;
                _ToolBarTitle.Visibility = ViewStates.Visible;
            }

            _FilterChoose.Visibility = ViewStates.Visible;
            _SearchChoose.Visibility = ViewStates.Visible;

            if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.GAMERTAG_SETUP)
            {
                _ToolBarFilterLayout.Visibility = ViewStates.Visible;
                _FriendProfileChoose.Visibility = ViewStates.Visible;
            }
            else if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.GAME_INFO)
            {
                _ToolBarFilterLayout.Visibility = ViewStates.Gone;
                _FriendProfileChoose.Visibility = ViewStates.Invisible;
                _ProfileChoose.Visibility = ViewStates.Invisible;
            }
            else if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.GAME_DISCOUNT)
            {
                _ToolBarFilterLayout.Visibility = ViewStates.Gone;
                _FriendProfileChoose.Visibility = ViewStates.Invisible;
                _ProfileChoose.Visibility = ViewStates.Invisible;
            }
            else
            {
                _ToolBarFilterLayout.Visibility = ViewStates.Visible;
                _ProfileChoose.Visibility = ViewStates.Visible;
            }

            _ToolBarButtonShown = true;
        }, null);
    }
    /// <summary>
    /// Focuses the view and asks for the soft keyboard with Forced flags, which keeps it open until
    /// hidden on purpose. HideKeyboard does that when search closes.
    /// </summary>
    public void ShowKeyboard(View pView)
    {
        pView.RequestFocus();
        InputMethodManager inputManager =
                 (InputMethodManager)Application.GetSystemService(Context.InputMethodService);
        inputManager.ShowSoftInput(pView, ShowFlags.Forced);
        inputManager.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
    }
    /// <summary>
    /// Uses the view's window token, so it works no matter which view has focus.
    /// </summary>
    public void HideKeyboard(View pView)
    {
        InputMethodManager inputManager =
                (InputMethodManager)Application.GetSystemService(Context.InputMethodService);
        inputManager.HideSoftInputFromWindow(pView.WindowToken, HideSoftInputFlags.None);
    }
    /// <summary>
    /// Runs when the exit animation ends. When search was requested, as HandleSearchSelected does,
    /// this is where the search layout appears, takes focus and opens the keyboard. Otherwise the
    /// title returns. The filter and both profile buttons are hidden in either case.
    /// </summary>
    void HandleToolBarButtonInvisible(object sender, Animation.AnimationEndEventArgs e)
    {
        Application.SynchronizationContext.Send(_ =>
        {
            _ToolBarFilterLayout.Visibility = ViewStates.Visible;
            if (_SearchBarShown)
            {
                _ToolbarSearchLayout.Visibility = ViewStates.Visible;
                _ToolBarTitle.Visibility = ViewStates.Invisible;
                _SearchEditText.RequestFocus();
                ShowKeyboard(_SearchEditText);
            }
            else
            {
                _ToolbarSearchLayout.Visibility = ViewStates.Invisible;
                _ToolBarTitle.Visibility = ViewStates.Visible;
            }

            _FilterChoose.Visibility = ViewStates.Invisible;
            _ProfileChoose.Visibility = ViewStates.Invisible;
            _FriendProfileChoose.Visibility = ViewStates.Invisible;

            _ToolBarButtonShown = false;
        }, null);
    }

    /// <summary>
    /// Animates the floating exit button in or out, each only from the opposite state. This
    /// prevents duplicate runs that would attach its click handler twice. The shadow is hidden
    /// before the exit animation and shown after the enter animation ends.
    /// </summary>
    void TriggerFriendFloatButtonAnimation(bool _MakeItSmall)
    {
        Application.SynchronizationContext.Post(_ =>
        {
            if (_MakeItSmall)
            {
                if (_ExitFriendPage.Visibility == ViewStates.Visible)
                {
                    _ExitFriendPage_Shadow.Visibility = ViewStates.Invisible;
                    var _Animation = AnimationUtils.LoadAnimation(this, Resource.Drawable.anim_exit_from_left);
                    _Animation.FillAfter = true;
                    _Animation.AnimationEnd += HandleFriendButtonInvisible;

                    _ExitFriendPage.StartAnimation(_Animation);
                }
            }
            else
            {
                if (_ExitFriendPage.Visibility != ViewStates.Visible)
                {
                    var _Animation = AnimationUtils.LoadAnimation(this, Resource.Drawable.anim_enter_from_right);
                    _Animation.FillAfter = true;
                    _Animation.AnimationStart += HandleFriendButtonVisible;
                    _Animation.AnimationEnd += HandleFriendButtonShadowVisible;

                    _ExitFriendPage.StartAnimation(_Animation);
                }
            }
        }, null);
    }

    /// <summary>
    /// Same in/out logic as the friend exit button, applied to the store button and its shadow.
    /// </summary>
    void TriggerStoreFloatButtonAnimation(bool _MakeItSmall)
    {
        Application.SynchronizationContext.Post(_ =>
        {
            if (_MakeItSmall)
            {
                if (_GotoXBOXStore.Visibility == ViewStates.Visible)
                {
                    _GotoXBOXSStore_Shadow.Visibility = ViewStates.Invisible;
                    var _Animation = AnimationUtils.LoadAnimation(this, Resource.Drawable.anim_exit_from_left);
                    _Animation.FillAfter = true;
                    _Animation.AnimationEnd += HandleStoreButtonInvisible;

                    _GotoXBOXStore.StartAnimation(_Animation);
                }
            }
            else
            {
                if (_GotoXBOXStore.Visibility != ViewStates.Visible)
                {
                    var _Animation = AnimationUtils.LoadAnimation(this, Resource.Drawable.anim_enter_from_right);
                    _Animation.FillAfter = true;
                    _Animation.AnimationStart += HandleStoreButtonVisible;
                    _Animation.AnimationEnd += HandleStoreButtonShadowVisible;

                    _GotoXBOXStore.StartAnimation(_Animation);
                }
            }
        }, null);
    }

    void HandleFriendButtonShadowVisible(object sender, Animation.AnimationEndEventArgs e)
    {
        _ExitFriendPage_Shadow.Visibility = ViewStates.Visible;
    }

    void HandleStoreButtonShadowVisible(object sender, Animation.AnimationEndEventArgs e)
    {
        _GotoXBOXSStore_Shadow.Visibility = ViewStates.Visible;
    }
    /// <summary>
    /// The click handler is attached when the button starts to appear and removed once it has gone,
    /// so the button is only clickable while shown.
    /// </summary>
    void HandleFriendButtonVisible(object sender, Animation.AnimationStartEventArgs e)
    {
        _ExitFriendPage.Click += HandleExitFriendPage;
        Application.SynchronizationContext.Send(_ =>
        {
            _ExitFriendPage.Visibility = ViewStates.Visible;
        }, null);
    }

    void HandleFriendButtonInvisible(object sender, Animation.AnimationEndEventArgs e)
    {
        _ExitFriendPage.Click -= HandleExitFriendPage;
        Application.SynchronizationContext.Send(_ =>
        {
            _ExitFriendPage.Visibility = ViewStates.Invisible;
        }, null);
    }

    void HandleStoreButtonVisible(object sender, Animation.AnimationStartEventArgs e)
    {
        _GotoXBOXStore.Click += HandleGotoXBOXStore;
        Application.SynchronizationContext.Send(_ =>
        {
            _GotoXBOXStore.Visibility = ViewStates.Visible;
        }, null);
    }

    void HandleStoreButtonInvisible(object sender, Animation.AnimationEndEventArgs e)
    {
        _GotoXBOXStore.Click -= HandleGotoXBOXStore;
        Application.SynchronizationContext.Send(_ =>
        {
            _GotoXBOXStore.Visibility = ViewStates.Invisible;
        }, null);
    }

    /// <summary>
    /// Reads purchase status from the IAP helper into the settings flags, then updates the drawer:
    /// "remove ads" is shown only while ads have not been bought. If IAP still cannot be created,
    /// ads are marked removed. Runs when the IAP service connects and after each purchase.
    /// </summary>
    void InitializeIAPMenu()
    {
        if (_SettingViewModel == null)
        {
            _SettingViewModel = ViewModels.SettingViewModel.Instance;
        }

        if (_IAP == null)
        {
            InitializeIAP();
        }

        if (_IAP != null)
        {
            if (_IAP.CheckProductStatus(IAP.IAP_PRODUCT.REMOVE_PRODUCT) == IAP.IAP_PRODUCT_PURCHASE_STATUS.PURCHASED)
            {
                _SettingViewModel.RemoveAdvertisement = true;
            }
            else
            {
                _SettingViewModel.RemoveAdvertisement = false;
            }

            if (_IAP.CheckProductStatus(IAP.IAP_PRODUCT.FRIEND_MODE) == IAP.IAP_PRODUCT_PURCHASE_STATUS.PURCHASED)
            {
                _SettingViewModel.BuyFriendMode = true;
            }
            else
            {
                _SettingViewModel.BuyFriendMode = false;
            }

            Application.SynchronizationContext.Send(_ =>
            {
                if (_NavRemoveAds != null)
                {
                    _NavRemoveAds.SetVisible(!_SettingViewModel.RemoveAdvertisement);
                }

                if (_NavPrivacyPolicy != null)
                {
                    _NavPrivacyPolicy.SetVisible(true);
                }
                if (_NavQA != null)
                {
                    _NavQA.SetVisible(true);
                }
                if (_NavFriends != null)
                {
                    _NavFriends.SetVisible(true);
                }
            }, null);
        }
        else
        {
            _SettingViewModel.RemoveAdvertisement = true;
        }
    }
    void InitializeFirebase()
    {
        FirebaseAnalyticsManager.Instance.Initialize(this);
    }
    /// <summary>
    /// Any exception is swallowed. A failing constructor leaves _IAP null, which the menu, purchase
    /// and result paths check. A failing InitializeIAP leaves a non-null helper whose handlers are
    /// already attached.
    /// </summary>
    void InitializeIAP()
    {
        try
        {
            _IAP = new IAP();
            _AdvertFireWall = new AdvertFireWall();
            _IAP.Delegate_Notify_IAPServiceConnected += HandleIAPConnected;
            _IAP.Delegate_Notify_IAPServicePurchased += HandleIAPPurchased;
            _IAP.Delegate_Notify_IAPServiceCanceled += HandleIAPCanceled;
            _IAP.InitializeIAP(this);
        }
        catch
        {

        }
    }

    /// <summary>
    /// A cancelled purchase on the friend page leaves that page.
    /// </summary>
    void HandleIAPCanceled()
    {
        if (_PageManager.GetCurrentMenuItem() == MENU_ITEM.GAMERTAG_SETUP)
        {
            HandleExitFriendPage();
        }
    }
    /// <summary>
    /// After a purchase the menu flags are rebuilt, then the current page is cleared and reloaded
    /// so the bought state, such as no ads, shows at once.
    /// </summary>
    void HandleIAPPurchased()
    {
        InitializeIAPMenu();
        ClearAndRefreshPage();
    }

    void HandleIAPConnected()
    {
        InitializeIAPMenu();
    }
    void FinalizeIAP()
    {
        if (_IAP != null)
        {
            _IAP.Delegate_Notify_IAPServiceConnected -= HandleIAPConnected;
            _IAP.Delegate_Notify_IAPServicePurchased -= HandleIAPPurchased;
            _IAP.Delegate_Notify_IAPServiceCanceled -= HandleIAPCanceled;
            _IAP.FinalizeIAP();
            _IAP = null;
            _AdvertFireWall = null;
        }
    }

    /// <summary>
    /// Applied after FrameSwitcher to set the pager, friend-icon and color state for the shown
    /// item. ChangeFriendColor is posted from inside this Send, so the color change runs after this
    /// block ends. Only GAMERTAG_SETUP passes false, so the friend color scheme appears only on
    /// that page. The game pages use Gone, which frees the views' layout space instead of only
    /// hiding them.
    /// </summary>
    void ChangeFrameVisual(MENU_ITEM _Type)
    {
        Application.SynchronizationContext.Send(_ =>
        {
            if (_Type == MENU_ITEM.GAMERTAG_CONNECTION_OPTION ||
                _Type == MENU_ITEM.GAMERTAG_LOGIN)
            {
                _CommonMediaViewPager.Visibility = ViewStates.Invisible;
                _FriendProfileChoose.Visibility = ViewStates.Invisible;
                _FriendViewPager.Visibility = ViewStates.Invisible;
                _ToolBarFriendGamerIcon.Visibility = ViewStates.Invisible;
                ChangeFriendColor(true);
            }
            else if (_Type == MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO)
            {
                _CommonMediaViewPager.Visibility = ViewStates.Invisible;
                _FriendProfileChoose.Visibility = ViewStates.Invisible;
                _FriendViewPager.Visibility = ViewStates.Visible;
                _ToolBarFriendGamerIcon.Visibility = ViewStates.Invisible;
                ChangeFriendColor(true);
            }
            else if (_Type == MENU_ITEM.GAMERTAG_SETUP)
            {
                _FriendViewPager.Visibility = ViewStates.Invisible;
                _CommonMediaViewPager.Visibility = ViewStates.Visible;
                _FriendProfileChoose.Visibility = ViewStates.Visible;
                _ToolBarFriendGamerIcon.Visibility = ViewStates.Visible;
                ChangeFriendColor(false);
            }
            else if (_Type == MENU_ITEM.MY_CHOICES_FROM_GAMEINFO)
            {
                _FriendViewPager.Visibility = ViewStates.Invisible;
                _CommonMediaViewPager.Visibility = ViewStates.Visible;
                _FriendProfileChoose.Visibility = ViewStates.Visible;
                _ToolBarFriendGamerIcon.Visibility = ViewStates.Visible;
                ChangeFriendColor(true);
            }
            else if (_Type == MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT)
            {
                _FriendViewPager.Visibility = ViewStates.Invisible;
                _CommonMediaViewPager.Visibility = ViewStates.Visible;
                _FriendProfileChoose.Visibility = ViewStates.Visible;
                _ToolBarFriendGamerIcon.Visibility = ViewStates.Visible;
                ChangeFriendColor(true);
            }
            else if (_Type == MENU_ITEM.IN_THE_CAPTURES)
            {
                _FriendViewPager.Visibility = ViewStates.Invisible;
                _CommonMediaViewPager.Visibility = ViewStates.Invisible;
                _FriendProfileChoose.Visibility = ViewStates.Invisible;
                _ToolBarFriendGamerIcon.Visibility = ViewStates.Invisible;
                ChangeFriendColor(true);
            }
            else if (_Type == MENU_ITEM.GAME_INFO)
            {
                _FriendViewPager.Visibility = ViewStates.Invisible;
                _CommonMediaViewPager.Visibility = ViewStates.Invisible;
                _FriendProfileChoose.Visibility = ViewStates.Gone;
                _ToolBarFriendGamerIcon.Visibility = ViewStates.Gone;
                ChangeFriendColor(true);
            }
            else if (_Type == MENU_ITEM.GAME_DISCOUNT)
            {
                _FriendViewPager.Visibility = ViewStates.Invisible;
                _CommonMediaViewPager.Visibility = ViewStates.Invisible;
                _FriendProfileChoose.Visibility = ViewStates.Gone;
                _ToolBarFriendGamerIcon.Visibility = ViewStates.Gone;
                ChangeFriendColor(true);
            }
        }, null);
    }

    /// <summary>
    /// Picks the toolbar title for the item. The login and connection pages use localized labels,
    /// the friend page shows the friend's gamertag, captures shows the user's own, and each game
    /// page with its "my choices" page shares one label. Items without a branch, or a disabled game
    /// mode, get an empty title.
    /// </summary>
    void ToolbarTitleSwitcher(MENU_ITEM _Type)
    {
        string _TitleDescription = "";

        if (_Type == MENU_ITEM.GAMERTAG_CONNECTION_OPTION)
        {
            _TitleDescription = MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_9);
        }
        else if (_Type == MENU_ITEM.GAMERTAG_LOGIN)
        {
            _TitleDescription = MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_13);
        }
        else if (_Type == MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO)
        {
            _TitleDescription = MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_2);
        }
        else if (_Type == MENU_ITEM.GAMERTAG_SETUP)
        {
            _TitleDescription = _FriendProfileViewModel.GetGamerTag();
        }
        else if (_Type == MENU_ITEM.IN_THE_CAPTURES)
        {
            _TitleDescription = _ProfileViewModel.GetGamerTag();
        }
        else if (_Type == MENU_ITEM.GAME_INFO || _Type == MENU_ITEM.MY_CHOICES_FROM_GAMEINFO)
        {
            if (Enable_GAMEINFO_MODE())
            {
                _TitleDescription = MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_46);
            }
        }
        else if (_Type == MENU_ITEM.GAME_DISCOUNT || _Type == MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT)
        {
            if (Enable_GAMEDISCOUNT_MODE())
            {
                _TitleDescription = MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_47);
            }
        }

        Application.SynchronizationContext.Send(_Data =>
        {
            _ToolBarTitle.Text = _TitleDescription;
        }, null);
    }

    /// <summary>
    /// Matches the filter icon to the stored filter state: _FilterType for captures and
    /// _FriendFilterType for the friend page. Other items keep the current icon.
    /// </summary>
    void ToolbarIconSwitcher(MENU_ITEM _Type)
    {
        Application.SynchronizationContext.Send(_ =>
        {
            if (_Type == MENU_ITEM.IN_THE_CAPTURES)
            {
                if (_FilterType == FilterType.TYPE_NO_FILTER)
                {
                    _FilterChoose.SetImageResource(Resource.Drawable.ic_filter);
                }
                else
                {
                    _FilterChoose.SetImageResource(Resource.Drawable.ic_filter_remove);
                }
            }
            else if (_Type == MENU_ITEM.GAMERTAG_SETUP)
            {
                if (_FriendFilterType == FilterType.TYPE_NO_FILTER)
                {
                    _FilterChoose.SetImageResource(Resource.Drawable.ic_filter);
                }
                else
                {
                    _FilterChoose.SetImageResource(Resource.Drawable.ic_filter_remove);
                }
            }
        }, null);
    }

    /// <summary>
    /// Shows or hides the views of one menu item's frame. Showing the login frame also makes the
    /// setup fragment show its login page, passing whether the user is authorized. The game pages
    /// always set the filter row to Gone, whatever _Visible is.
    /// </summary>
    void FrameSwitcher(MENU_ITEM _Type, ViewStates _Visible)
    {
        if (_Type == MENU_ITEM.GAMERTAG_LOGIN)
        {
            Application.SynchronizationContext.Send(_ =>
            {
                _SETUPFrame_Layout.Visibility = _Visible;
            }, null);

            if (_Visible == ViewStates.Visible)
            {
                _FragmentSetup.ShowLoginPage(true);
                _FragmentSetup.ShowGamertagLogin(_SettingViewModel.IsAuthorized());
            }
        }
        else if (_Type == MENU_ITEM.GAMERTAG_CONNECTION_OPTION)
        {
            if (_Visible == ViewStates.Visible)
            {
                _FragmentSetup.ShowLoginPage(false);
            }

            Application.SynchronizationContext.Send(_ =>
            {
                _ToolBarFilterLayout.Visibility = _Visible;
                _SETUPFrame_Layout.Visibility = _Visible;
            }, null);
        }
        else if(_Type == MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO)
        {
            Application.SynchronizationContext.Send(_ =>
            {
                _ToolBarFilterLayout.Visibility = _Visible;
                _FriendViewPager.Visibility = _Visible;
            }, null);
        }
        else if (_Type == MENU_ITEM.GAMERTAG_SETUP)
        {
            Application.SynchronizationContext.Send(_ =>
            {
                _ToolBarFilterLayout.Visibility = _Visible;
                _CommonMediaViewPager.Visibility = _Visible;
                _FriendProfileChoose.Visibility = _Visible;
                _FilterChoose.Visibility = _Visible;
                _ToolBarFriendGamerIcon.Visibility = _Visible;
            }, null);
        }
        else if (_Type == MENU_ITEM.MY_CHOICES_FROM_GAMEINFO)
        {
            Application.SynchronizationContext.Send(_ =>
            {
                _ToolBarFilterLayout.Visibility = _Visible;
                _CommonMediaViewPager.Visibility = _Visible;
                _FriendProfileChoose.Visibility = _Visible;
                _FilterChoose.Visibility = _Visible;
                _ToolBarFriendGamerIcon.Visibility = _Visible;
            }, null);
        }
        else if (_Type == MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT)
        {
            Application.SynchronizationContext.Send(_ =>
            {
                _ToolBarFilterLayout.Visibility = _Visible;
                _CommonMediaViewPager.Visibility = _Visible;
                _FriendProfileChoose.Visibility = _Visible;
                _FilterChoose.Visibility = _Visible;
                _ToolBarFriendGamerIcon.Visibility = _Visible;
            }, null);
        }
        else if (_Type == MENU_ITEM.IN_THE_CAPTURES)
        {
            Application.SynchronizationContext.Send(_ =>
            {
                _ToolBarFilterLayout.Visibility = _Visible;
                _MediaViewPager.Visibility = _Visible;
                _FilterChoose.Visibility = _Visible;
                _ProfileChoose.Visibility = _Visible;
                _ToolBarGamerIcon.Visibility = _Visible;
            }, null);
        }
        else if (_Type == MENU_ITEM.GAME_INFO)
        {
            if (Enable_GAMEINFO_MODE())
            {
                Application.SynchronizationContext.Send(_ =>
                {
                    _ToolBarFilterLayout.Visibility = ViewStates.Gone;
                    _GameInfoViewPager.Visibility = _Visible;
                    _FilterChoose.Visibility = _Visible;
                    _ToolBarGamerIcon.Visibility = _Visible;
                }, null);
            }
        }
        else if (_Type == MENU_ITEM.GAME_DISCOUNT)
        {
            if (Enable_GAMEDISCOUNT_MODE())
            {
                Application.SynchronizationContext.Send(_ =>
                {
                    _ToolBarFilterLayout.Visibility = ViewStates.Gone;
                    _GameDiscountViewPager.Visibility = _Visible;
                    _FilterChoose.Visibility = _Visible;
                    _ToolBarGamerIcon.Visibility = _Visible;
                }, null);
            }
        }
    }
    /// <summary>
    /// Order matters: the layout is hidden while _SearchBarShown is still true, because
    /// TurnSearchBarOnForPageSwitch does nothing otherwise. The flag is cleared last. The game
    /// adapters are reset only inside the media-adapter check. With _LayoutResetOnly the typed text
    /// is kept and no empty search is triggered.
    /// </summary>
    void ResetSearchBar(bool _LayoutResetOnly = false)
    {
        TurnSearchBarOnForPageSwitch(false);
        HideKeyboard(_SearchEditText);

        if (_MediaViewPagerAdapter != null)
        {
            _MediaViewPagerAdapter.ResetSearch();

            if (Enable_GAMEINFO_MODE())
            {
                if (_GameInfoViewPagerAdapter != null)
                {
                    _GameInfoViewPagerAdapter.ResetSearch();
                }
            }

            if (Enable_GAMEDISCOUNT_MODE())
            {
                if (_GameDiscountViewPagerAdapter != null)
                {
                    _GameDiscountViewPagerAdapter.ResetSearch();
                }
            }
        }

        if (_LayoutResetOnly == false)
        {
            HandleSearchClear();
        }
        _SearchBarShown = false;
    }

    /// <summary>
    /// Every branch hides all the other frames first, then sets the toolbar and floating buttons.
    /// The target frame is shown last so hiding a neighbour cannot undo views it shares, such as
    /// the filter row or filter button. Items without a branch (help, external links, purchases)
    /// only get a blank title and keep the current frame.
    /// </summary>
    void SwitchFrameLayout(MENU_ITEM _Type)
    {
        ToolbarTitleSwitcher(_Type);

        if (_Type == MENU_ITEM.GAMERTAG_CONNECTION_OPTION)
        {
            FrameSwitcher(MENU_ITEM.IN_THE_CAPTURES, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_SETUP, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAME_INFO, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAME_DISCOUNT, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_LOGIN, ViewStates.Invisible);
            ShowToolBarLayout(true);
            TurnSearchBarOnForPageSwitch(_PageManager.IsSearchBarVisible());
            TurnToolBarButtonOn(false);
            TurnFriendExitButtonOn(false);
            TurnStoreButtonOn(false);
        }
        else if (_Type == MENU_ITEM.GAMERTAG_LOGIN)
        {
            FrameSwitcher(MENU_ITEM.IN_THE_CAPTURES, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_SETUP, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAME_INFO, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAME_DISCOUNT, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_CONNECTION_OPTION, ViewStates.Invisible);
            ShowToolBarLayout(true);
            TurnSearchBarOnForPageSwitch(_PageManager.IsSearchBarVisible());
            TurnToolBarButtonOn(false);
            TurnFriendExitButtonOn(false);
            TurnStoreButtonOn(false);
        }
        else if (_Type == MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO)
        {
            FrameSwitcher(MENU_ITEM.GAMERTAG_CONNECTION_OPTION, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.IN_THE_CAPTURES, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_SETUP, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAME_INFO, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAME_DISCOUNT, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_LOGIN, ViewStates.Invisible);
            ShowToolBarLayout(true);
            TurnSearchBarOnForPageSwitch(_PageManager.IsSearchBarVisible());
            TurnToolBarButtonOn(false);
            TurnFriendExitButtonOn(false);
            TurnStoreButtonOn(false);
            _FriendProfileViewModel.ShowProfile();
        }
        else if (_Type == MENU_ITEM.GAMERTAG_SETUP)
        {
            FrameSwitcher(MENU_ITEM.IN_THE_CAPTURES, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_CONNECTION_OPTION, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAME_INFO, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAME_DISCOUNT, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_LOGIN, ViewStates.Invisible);
            ShowToolBarLayout(true);
            TurnSearchBarOnForPageSwitch(_SearchBarShown);
            ToolbarIconSwitcher(_Type);
            TurnStoreButtonOn(false);
            TurnToolBarButtonOn(false);
            TurnFriendExitButtonOn(false);
        }
        else if (_Type == MENU_ITEM.MY_CHOICES_FROM_GAMEINFO)
        {
            FrameSwitcher(MENU_ITEM.IN_THE_CAPTURES, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_CONNECTION_OPTION, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAME_INFO, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAME_DISCOUNT, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_LOGIN, ViewStates.Invisible);
            ShowToolBarLayout(true);
            TurnToolBarButtonOn(false);
            TurnStoreButtonOn(true);
            TurnFriendExitButtonOn(true);
            _GameInfoProfileViewModel.ShowProfile();
        }
        else if (_Type == MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT)
        {
            FrameSwitcher(MENU_ITEM.IN_THE_CAPTURES, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_CONNECTION_OPTION, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAME_INFO, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAME_DISCOUNT, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_LOGIN, ViewStates.Invisible);
            ShowToolBarLayout(true);
            TurnToolBarButtonOn(false);
            TurnStoreButtonOn(true);
            TurnFriendExitButtonOn(true);
            _GameInfoProfileViewModel.ShowProfile();
        }
        else if (_Type == MENU_ITEM.IN_THE_CAPTURES)
        {
            FrameSwitcher(MENU_ITEM.GAMERTAG_SETUP, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_CONNECTION_OPTION, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAME_INFO, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAME_DISCOUNT, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_LOGIN, ViewStates.Invisible);
            ShowToolBarLayout(true);
            TurnSearchBarOnForPageSwitch(_SearchBarShown);
            ToolbarIconSwitcher(_Type);
            TurnFriendExitButtonOn(false);
            TurnStoreButtonOn(false);

            // The captures profile page has no list to search or filter, so the toolbar buttons
            // are hidden there.
            if (_MediaViewPager.CurrentItem == _MediaProfilePagePosition)
            {
                TurnToolBarButtonOn(false);
            }
            else
            {
                TurnToolBarButtonOn(true);
            }
        }
        else if (_Type == MENU_ITEM.GAME_INFO)
        {
            FrameSwitcher(MENU_ITEM.GAMERTAG_CONNECTION_OPTION, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.IN_THE_CAPTURES, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_SETUP, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAME_DISCOUNT, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_LOGIN, ViewStates.Invisible);
            ShowToolBarLayout(true);
            TurnFriendExitButtonOn(false);
            TurnStoreButtonOn(false);

            // The opposite rule to captures: game-info toolbar buttons show only on index 3.
            if (_GameInfoViewPager.CurrentItem == _ProfilePagePosition)
            {
                TurnToolBarButtonOn(true);
            }
            else
            {
                TurnToolBarButtonOn(false);
            }
        }
        else if (_Type == MENU_ITEM.GAME_DISCOUNT)
        {
            FrameSwitcher(MENU_ITEM.GAMERTAG_CONNECTION_OPTION, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.IN_THE_CAPTURES, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_SETUP, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAME_INFO, ViewStates.Invisible);
            FrameSwitcher(MENU_ITEM.GAMERTAG_LOGIN, ViewStates.Invisible);
            ShowToolBarLayout(true);
            TurnToolBarButtonOn(true);
            TurnFriendExitButtonOn(false);
            TurnStoreButtonOn(false);
        }

        FrameSwitcher(_Type, ViewStates.Visible);
        ChangeFrameVisual(_Type);
    }

    /// <summary>
    /// _FriendButtonShown records the requested state and is updated before the animation is
    /// posted, so repeated calls with the same value trigger nothing.
    /// </summary>
    void TurnFriendExitButtonOn(bool _Status)
    {
        if (_Status)
        {
            if (_FriendButtonShown == false)
            {
                _FriendButtonShown = true;
                TriggerFriendFloatButtonAnimation(false);
            }
        }
        else
        {
            if(_FriendButtonShown == true)
            {
                _FriendButtonShown = false;
                TriggerFriendFloatButtonAnimation(true);
            }
        }
    }

    void TurnStoreButtonOn(bool _Status)
    {
        if (_Status)
        {
            if (_XBOXStoreButtonShown == false)
            {
                _XBOXStoreButtonShown = true;
                TriggerStoreFloatButtonAnimation(false);
            }
        }
        else
        {
            if (_XBOXStoreButtonShown == true)
            {
                _XBOXStoreButtonShown = false;
                TriggerStoreFloatButtonAnimation(true);
            }
        }
    }
    void ShowToolBarLayout(bool _Show)
    {
        Application.SynchronizationContext.Send(_item =>
        {
            if (_Show)
            {
                _AppBarLayout.Visibility = ViewStates.Visible;
            }
            else
            {
                _AppBarLayout.Visibility = ViewStates.Invisible;
            }
        }, null);
    }
    /// <summary>
    /// Toolbar buttons are not brought back while search is open, since the search layout takes
    /// their place. The flag is updated before the animation so repeated calls do not stack
    /// animations.
    /// </summary>
    void TurnToolBarButtonOn(bool _ToolBar)
    {
        if (_ToolBar)
        {
            if (_SearchBarShown == true)
            {
                return;
            }

            if (_ToolBarButtonShown == false)
            {
                _ToolBarButtonShown = true;
                SetToolBarButtonVisible(true, _SearchBarShown);
            }
        }
        else
        {
            if (_ToolBarButtonShown == true)
            {
                _ToolBarButtonShown = false;
                SetToolBarButtonVisible(false, _SearchBarShown);
            }
        }
    }

    void HandFirstToolBarButton()
    {
        SetToolBarButtonVisible(!_PageManager.IsToolbarButtonVisible(), false);
    }
    /// <summary>
    /// Runs ListItemClicked on a worker thread, which is one reason its view changes go through the
    /// SynchronizationContext. The item comes from the boot manager.
    /// </summary>
    void LaunchFirstMenuItem()
    {
        Task.Factory.StartNew(_task =>
        {
            ListItemClicked(_BootManagerViewModel.GetFirstLaunchMenuItem());
        }, null);
    }
    /// <summary>
    /// Raised by the discount adapter when a game is picked and handled only when the mode is
    /// enabled.
    /// </summary>
    void HandleToggleGameDiscount(String _TitleID)
    {
        if (Enable_GAMEDISCOUNT_MODE())
        {
            InitializeGameDiscountModel();
        }
    }
    void HandleToggleGameInfo(String _TitleID)
    {
        if (Enable_GAMEINFO_MODE())
        {
            InitializeGameInfoModel();
        }
    }

    /// <summary>
    /// Sets the friend icon placeholder synchronously before the friend page is entered, so the old
    /// icon is not shown while the friend profile loads.
    /// </summary>
    void HandleToggleFriendMode()
    {
        Application.SynchronizationContext.Send(_ =>
        {
            _ToolBarFriendGamerIcon.SetImageResource(Resource.Drawable.ic_friend);
        }, null);
        InitializeFriendModel();
    }

    /// <summary>
    /// Starts the friend-mode purchase only when it is not already bought and IAP exists.
    /// </summary>
    void CheckFriendIAP()
    {
        if (_IAP != null)
        {
            if (_IAP.CheckProductStatus(IAP.IAP_PRODUCT.FRIEND_MODE) != IAP.IAP_PRODUCT_PURCHASE_STATUS.PURCHASED)
            {
                _IAP.PurchaseProduct(IAP.IAP_PRODUCT.FRIEND_MODE);
            }
        }
    }
    /// <summary>
    /// The common adapter is cleared through the same IN_THE_CAPTURE page types as the media
    /// adapter, and its background is reset too. Other items clear nothing.
    /// </summary>
    void ClearPage(MENU_ITEM _MenuType)
    {
        if (_MenuType == MENU_ITEM.IN_THE_CAPTURES)
        {
            _MediaViewPagerAdapter.ClearListOnScreen(PAGE_TYPE.IN_THE_CAPTURE_GAMEDVR);
            _MediaViewPagerAdapter.ClearListOnScreen(PAGE_TYPE.IN_THE_CAPTURE_DVR);
        }
        else if (_MenuType == MENU_ITEM.GAMERTAG_SETUP || _MenuType == MENU_ITEM.MY_CHOICES_FROM_GAMEINFO || _MenuType == MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT)
        {
            _CommonMediaViewPagerAdapter.ClearListOnScreen(PAGE_TYPE.IN_THE_CAPTURE_GAMEDVR);
            _CommonMediaViewPagerAdapter.ClearListOnScreen(PAGE_TYPE.IN_THE_CAPTURE_DVR);
            _CommonMediaViewPagerAdapter.ResetBackground();
        }
    }

    /// <summary>
    /// Clears and reloads the current page. HandleIAPPurchased uses it so a purchase shows without
    /// leaving the page.
    /// </summary>
    void ClearAndRefreshPage()
    {
        var _CurrentMenuItem = _PageManager.GetCurrentMenuItem();
        ClearPage(_CurrentMenuItem);

        if(_CurrentMenuItem == MENU_ITEM.IN_THE_CAPTURES)
        {
            _MediaViewPagerAdapter.Refresh(PAGE_TYPE.IN_THE_CAPTURE_GAMEDVR);
            _MediaViewPagerAdapter.Refresh(PAGE_TYPE.IN_THE_CAPTURE_DVR);
        }
        else if (_CurrentMenuItem == MENU_ITEM.GAMERTAG_SETUP || 
                 _CurrentMenuItem == MENU_ITEM.MY_CHOICES_FROM_GAMEINFO ||
                 _CurrentMenuItem == MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT)
        {
            _CommonMediaViewPagerAdapter.Refresh(_CurrentMenuItem);
        }
    }

    /// <summary>
    /// Logs the event and opens a fixed help page with ACTION_VIEW. NewTask is required because it
    /// starts from the application context. The Facebook and policy handlers below follow the same
    /// pattern.
    /// </summary>
    void HelpClicked()
    {
        FirebaseAnalyticsManager.Instance.LogEvent(BEHAVIOR_TYPE.BEHAVIOR_TYPE_STANDARD, "HELP");
        var _WebURI = Android.Net.Uri.Parse("https://help.example/dvr-hub-for-xbox/qa/");
        var _WebIntent = new Intent(Intent.ActionView, _WebURI);
        _WebIntent.SetFlags(ActivityFlags.NewTask);
        Android.App.Application.Context.StartActivity(_WebIntent);
    }
    void FacebookClicked()
    {
        FirebaseAnalyticsManager.Instance.LogEvent(BEHAVIOR_TYPE.BEHAVIOR_TYPE_STANDARD, "FACEBOOK");
        var _WebURI = Android.Net.Uri.Parse("https://www.facebook.com/ExamplePage/");
        var _WebIntent = new Intent(Intent.ActionView, _WebURI);
        _WebIntent.SetFlags(ActivityFlags.NewTask);
        Android.App.Application.Context.StartActivity(_WebIntent);
    }
    void PolicyClicked()
    {
        FirebaseAnalyticsManager.Instance.LogEvent(BEHAVIOR_TYPE.BEHAVIOR_TYPE_STANDARD, "PrvacyPolicy");
        var _WebURI = Android.Net.Uri.Parse("https://sites.google.com/view/example-privacy-policy");
        var _WebIntent = new Intent(Intent.ActionView, _WebURI);
        _WebIntent.SetFlags(ActivityFlags.NewTask);
        Android.App.Application.Context.StartActivity(_WebIntent);
    }
    void HandlePlaystoreAudit(object sender, EventArgs e)
    {
        ToastMessage("Cannot find appstore", DebugLevel.Release);
    }

    /// <summary>
    /// IsSameTargetPage takes the item by ref, so PageManager may replace it, and every branch
    /// below uses the replaced value. Pending share or login work is cancelled through the
    /// back-button logic first. The search bar is reset and the mode flags set for the new area,
    /// then ListItemClicked navigates and ResetLogin blanks data the user may not see.
    /// </summary>
    void NavigationItemSwitchPage(MENU_ITEM _Item)
    {
        if (PageManager.Instance.IsSameTargetPage(ref _Item) == false)
        {
            HandleBackButtonClicked();

            if (_Item == MENU_ITEM.IN_THE_CAPTURES)
            {
                ResetSearchBar();
            }
            else if (_Item == MENU_ITEM.GAMERTAG_SETUP ||
                     _Item == MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO)
            {
                ResetSearchBar();
                if (_SettingViewModel != null)
                {
                    _SettingViewModel.IsGameInfoMode = false;
                    _SettingViewModel.IsFriendMode = true;
                    _SettingViewModel.IsGameDiscountMode = false;
                }
            }
            else if (_Item == MENU_ITEM.GAME_INFO || _Item == MENU_ITEM.MY_CHOICES_FROM_GAMEINFO || _Item == MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT)
            {
                ResetSearchBar();

                if (_SettingViewModel != null)
                {
                    _SettingViewModel.IsGameInfoMode = true;
                    _SettingViewModel.IsFriendMode = false;
                    _SettingViewModel.IsGameDiscountMode = false;
                }

                // Entering a game area puts the shared common pager back on its first page so the
                // next detail page opens there.
                if(_CommonMediaViewPager != null)
                {
                    _CommonMediaViewPager.SetCurrentItem(0, false);
                }
            }
            else if (_Item == MENU_ITEM.GAME_DISCOUNT)
            {
                ResetSearchBar();

                if (_SettingViewModel != null)
                {
                    _SettingViewModel.IsGameDiscountMode = true;
                    _SettingViewModel.IsFriendMode = false;
                    _SettingViewModel.IsGameInfoMode = false;
                }

                if (_CommonMediaViewPager != null)
                {
                    _CommonMediaViewPager.SetCurrentItem(0, false);
                }
            }
            else if (_Item == MENU_ITEM.GAMERTAG_LOGIN)
            {
                _FragmentSetup.UpdateSetupInfoOnView(true, "");
            }
            else
            {
                ResetSearchBar(true);
            }

            ListItemClicked(_Item);
            ResetLogin(_Item);
        }
    }

    /// <summary>
    /// Acts only when the user is neither authorized nor signed in with a gamertag. For captures or
    /// the friend list it clears the lists, hides the toolbar buttons and shows the same sign-in
    /// alert on both page slots. In either case it resets the stored profile and pushes an empty
    /// stub to blank the header.
    /// </summary>
    void ResetLogin(MENU_ITEM _Item)
    {
        if (_SettingViewModel.IsAuthorized() == false)
        {
            if (_SettingViewModel.IsGamertagLogined() == false)
            {
                if (_Item == MENU_ITEM.IN_THE_CAPTURES ||
                    _Item == MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO)
                {
                    if (_Item == MENU_ITEM.IN_THE_CAPTURES)
                    {
                        if (_MediaViewPagerAdapter != null)
                        {
                            _MediaViewPagerAdapter.Clear(PAGE_TYPE.IN_THE_CAPTURE_GAMEDVR);
                            _MediaViewPagerAdapter.Clear(PAGE_TYPE.IN_THE_CAPTURE_DVR);
                        }
                    }

                    if (_Item == MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO)
                    {
                        if (_FriendViewPagerAdapter != null)
                        {
                            _FriendViewPagerAdapter.ClearListOnScreen();
                        }
                    }

                    SetToolBarButtonVisible(false);

                    LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.LOADING_TYPE_ALERT, MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_129), _Item, false, PAGE_TYPE.IN_THE_CAPTURE_GAMEDVR);
                    LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.LOADING_TYPE_ALERT, MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_129), _Item, false, PAGE_TYPE.IN_THE_CAPTURE_DVR);
                }

                _ProfileViewModel.ResetProfile();
                HandleProfileUpdated(new GameTubePortable.Models.ProfileStub());
            }
        }
    }

    /// <summary>
    /// Maps drawer ids to menu items. Resource names and menu items do not line up one to one (for
    /// example nav_help opens GAMERTAG_LOGIN), so this switch is the only place that defines the
    /// mapping. The item is checked at once, and closing the drawer is posted so it runs after
    /// navigation begins.
    /// </summary>
    void HandleNavigationItemClicked(object sender, NavigationView.NavigationItemSelectedEventArgs e)
    {
        e.MenuItem.SetChecked(true);

        switch (e.MenuItem.ItemId)
        {
            case Resource.Id.nav_mymedia:
                NavigationItemSwitchPage(MENU_ITEM.IN_THE_CAPTURES);
                break;
            case Resource.Id.nav_show_room:
                NavigationItemSwitchPage(MENU_ITEM.GAME_INFO);
                break;
            case Resource.Id.nav_friends:
                if (_ShowFriendPage == true)
                {
                    NavigationItemSwitchPage(MENU_ITEM.GAMERTAG_SETUP);
                }
                else
                {
                    NavigationItemSwitchPage(MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO);
                }
                break;
            case Resource.Id.nav_settings:
                NavigationItemSwitchPage(MENU_ITEM.GAMERTAG_CONNECTION_OPTION);
                break;
            case Resource.Id.nav_restorepurchase:
                NavigationItemSwitchPage(MENU_ITEM.FACEBOOK);
                break;
            case Resource.Id.nav_removead:
                NavigationItemSwitchPage(MENU_ITEM.REMOVE_AD);
                break;
            case Resource.Id.nav_help:
                NavigationItemSwitchPage(MENU_ITEM.GAMERTAG_LOGIN);
                break;
            case Resource.Id.nav_facebook:
                NavigationItemSwitchPage(MENU_ITEM.PRIVACY_POLICY);
                break;
            case Resource.Id.nav_friend_center:
                NavigationItemSwitchPage(MENU_ITEM.HELP);
                break;
            case Resource.Id.nav_gamediscount:
                NavigationItemSwitchPage(MENU_ITEM.GAME_DISCOUNT);
                break;
        }

        Application.SynchronizationContext.Post(_ =>
        {
            _DrawerLayout.CloseDrawers();
        }, null);

    }
    /// <summary>
    /// Failure shows a profile alert over the connection page. Success stops and clears both
    /// capture pages, clears the friend list, makes the friends item open the list again, and then
    /// opens captures for the new account.
    /// </summary>
    void HandleLoginUpdated(Boolean _Success, string _Message)
    {
        if (_Success == false)
        {
            LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.LOADING_TYPE_PROFILE_ALERT, _Message, MENU_ITEM.GAMERTAG_CONNECTION_OPTION);
        }
        else
        {
            _ShowFriendPage = false;

            if (_MediaViewPagerAdapter != null)
            {
                _MediaViewPagerAdapter.Clear(PAGE_TYPE.IN_THE_CAPTURE_GAMEDVR);
                _MediaViewPagerAdapter.Clear(PAGE_TYPE.IN_THE_CAPTURE_DVR);
                _MediaViewPagerAdapter.StopDownload(PAGE_TYPE.IN_THE_CAPTURE_GAMEDVR);
                _MediaViewPagerAdapter.StopDownload(PAGE_TYPE.IN_THE_CAPTURE_DVR);
            }

            if (_FriendViewPagerAdapter != null)
            {
                _FriendViewPagerAdapter.ClearListOnScreen();
            }

            ResetDownloadState(); // 進入新頁面，清除上一個Login的狀態

            ListItemClicked(MENU_ITEM.IN_THE_CAPTURES);
        }
    }

    /// <summary>
    /// Clears download bookkeeping for both capture pages so a new login starts without the
    /// previous account's progress.
    /// </summary>
    void ResetDownloadState()
    {
        _MediaViewPagerAdapter.ClearDownloadData(PAGE_TYPE.IN_THE_CAPTURE_GAMEDVR);
        _MediaViewPagerAdapter.ClearDownloadData(PAGE_TYPE.IN_THE_CAPTURE_DVR);
    }

    /// <summary>
    /// Maps a menu item back to the drawer id to check. Detail pages map to their parent area, so
    /// "my choices from game info" checks the show-room item. Unmapped items fall back to the
    /// current menu item through a recursive call.
    /// </summary>
    int GetMenuItemResourceByMenuItemType(MENU_ITEM _MenuItem)
    {
        switch (_MenuItem)
        {
            case MENU_ITEM.IN_THE_CAPTURES:
                return Resource.Id.nav_mymedia;
            case MENU_ITEM.GAME_INFO:
            case MENU_ITEM.MY_CHOICES_FROM_GAMEINFO:
                return Resource.Id.nav_show_room;
            case MENU_ITEM.GAMERTAG_SETUP:
            case MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO:
                return Resource.Id.nav_friends;
            case MENU_ITEM.GAMERTAG_CONNECTION_OPTION:
                return Resource.Id.nav_settings;
            case MENU_ITEM.GAMERTAG_LOGIN:
                return Resource.Id.nav_help;
            case MENU_ITEM.GAME_DISCOUNT:
            case MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT:
                return Resource.Id.nav_gamediscount;
        }
        return GetMenuItemResourceByMenuItemType(_PageManager.GetCurrentMenuItem());
    }

    /// <summary>
    /// Game area visits get named analytics events. Any other item is logged under its enum name.
    /// </summary>
    void UpdatefirebaseMessage(MENU_ITEM _TargetPage)
    {
        if (_TargetPage == MENU_ITEM.GAME_DISCOUNT)
        {
            FirebaseAnalyticsManager.Instance.LogEvent(BEHAVIOR_TYPE.BEHAVIOR_TYPE_MORE_CONTENT, "Browser Games On Sale");
        }
        else if (_TargetPage == MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT)
        {
            FirebaseAnalyticsManager.Instance.LogEvent(BEHAVIOR_TYPE.BEHAVIOR_TYPE_MORE_CONTENT, "Browser Games On Sale DVR");
        }
        else if (_TargetPage == MENU_ITEM.GAME_INFO)
        {
            FirebaseAnalyticsManager.Instance.LogEvent(BEHAVIOR_TYPE.BEHAVIOR_TYPE_XBOX_STORE, "Browser Show Room");
        }
        else if (_TargetPage == MENU_ITEM.MY_CHOICES_FROM_GAMEINFO)
        {
            FirebaseAnalyticsManager.Instance.LogEvent(BEHAVIOR_TYPE.BEHAVIOR_TYPE_XBOX_STORE, "Browser Show Room DVR");
        }
        else
        {
            FirebaseAnalyticsManager.Instance.LogEvent(BEHAVIOR_TYPE.BEHAVIOR_TYPE_STANDARD, _TargetPage.ToString());
        }
    }
    /// <summary>
    /// Central navigation. A same-page request returns before any state changes. Otherwise the
    /// target is recorded, its fragments are awaited, analytics are logged and the frame is
    /// switched. The pager is refreshed on a worker task after any token refresh. The drawer check
    /// is posted. Finally item-specific actions run, such as external links or purchases.
    /// </summary>
    void ListItemClicked(MENU_ITEM _TargetPage)
    {
        if (_PageManager.IsSameTargetPage(ref _TargetPage))
        {
            DebugMessage.Instance.ToastMessage("same page, return" + _PageManager.GetCurrentMenuItem().ToString(), DebugLevel.Verbose);
            return;
        }

        _PageManager.SetCurrentMenuItem(_TargetPage);
        DebugMessage.Instance.ToastMessage("WaitFragmentReady : " + _TargetPage.ToString(), DebugLevel.Credit);
        _FragmentLifeCycleManager.WaitFragmentReady(_TargetPage);
        DebugMessage.Instance.ToastMessage("finish WaitFragmentReady", DebugLevel.Credit);

        UpdatefirebaseMessage(_TargetPage);
        SwitchFrameLayout(_TargetPage);

        // The continuation has no options, so it runs even if WaitTokenRefresh faulted. When the
        // token refresh failed, the login frame replaces the target and the login pager is
        // refreshed instead.
        Task _BulletinBoardTask = Task.Factory.StartNew(() => WaitTokenRefresh(_TargetPage));
        _BulletinBoardTask.ContinueWith(_BulletinContent =>
        {
            MENU_ITEM _ShownPage = _TargetPage;
            if (_BootManagerViewModel.GetTokenStatus() == BootManagerViewModel.AUTHORIZATION_TOKEN_STATE.TOKEN_REFRESH_FAIL)
            {
                _ShownPage = MENU_ITEM.GAMERTAG_LOGIN;
                SwitchFrameLayout(_ShownPage);
            }

            RefreshViewPage(_ShownPage);
        });

        Android.App.Application.SynchronizationContext.Post(_=> { _NavigationView.SetCheckedItem(GetMenuItemResourceByMenuItemType(_TargetPage)); }, null);

        if (_TargetPage == MENU_ITEM.GAMERTAG_CONNECTION_OPTION)
        {
            ToolbarTitleSwitcher(MENU_ITEM.GAMERTAG_CONNECTION_OPTION);
        }
        else if (_TargetPage == MENU_ITEM.GAMERTAG_LOGIN)
        {
            ToolbarTitleSwitcher(MENU_ITEM.GAMERTAG_LOGIN);
        }
        else if (_TargetPage == MENU_ITEM.HELP)
        {
            HelpClicked();
        }
        else if (_TargetPage == MENU_ITEM.FACEBOOK)
        {
            FacebookClicked();
        }
        else if (_TargetPage == MENU_ITEM.PRIVACY_POLICY)
        {
            PolicyClicked();
        }
        else if (_TargetPage == MENU_ITEM.REMOVE_AD)
        {
            if(_IAP != null)
            {
                _IAP.PurchaseProduct(IAP.IAP_PRODUCT.REMOVE_PRODUCT);
            }
        }
        else if(_TargetPage == MENU_ITEM.BUY_FRIEND_ACCESS)
        {
            if (_IAP != null)
            {
                _IAP.PurchaseProduct(IAP.IAP_PRODUCT.FRIEND_MODE);
            }
        }

        // Reads the token state at once, so this notice appears when the refresh had already
        // failed before navigating, independent of the continuation above.
        if (_BootManagerViewModel.GetTokenStatus() == BootManagerViewModel.AUTHORIZATION_TOKEN_STATE.TOKEN_REFRESH_FAIL)
        {
            LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.LOADING_TYPE_SIMPLE, MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_78), MENU_ITEM.GAMERTAG_CONNECTION_OPTION);
        }
    }
    /// <summary>
    /// Shows the setup fragment's authorize prompt on the login page when the boot manager asks for
    /// it.
    /// </summary>
    void HandleOldGamertagMechanism(MENU_ITEM _TargetPage)
    {
        if (_TargetPage == MENU_ITEM.GAMERTAG_LOGIN)
        {
            if (_BootManagerViewModel.ShowAuthorizePrompt())
            {
                _FragmentSetup.ShowAuthorizePrompt();
            }
        }
    }

    /// <summary>
    /// Runs on the worker task from ListItemClicked and only for captures with an expired token.
    /// The cancelable overlay is shown on its own task so it appears while this thread blocks in
    /// the boot manager's WaitTokenRefresh. It is then replaced with the animation-only overlay.
    /// </summary>
    void WaitTokenRefresh(MENU_ITEM _TargetPage)
    {
        if (_TargetPage == MENU_ITEM.IN_THE_CAPTURES)
        {
            if (_BootManagerViewModel.GetTokenStatus() == BootManagerViewModel.AUTHORIZATION_TOKEN_STATE.TOKEN_EXPIRED)
            {
                Task.Factory.StartNew(() => LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.LOADING_TYPE_CANCELABLE, MultipleLanguage.Description(DESCRIPTION_CONTENT.CONTENT_77) + " ...", MENU_ITEM.IN_THE_CAPTURES, false, PAGE_TYPE.IN_THE_CAPTURE_DVR));

                _BootManagerViewModel.WaitTokenRefresh();

                LoadingAnimation.Instance.ShowLoading(LOADING_TYPE.LOADING_TYPE_WITH_ANIMATION_ONLY, "Finish Authorization", MENU_ITEM.IN_THE_CAPTURES, false, PAGE_TYPE.IN_THE_CAPTURE_DVR);
            }
        }
    }

    /// <summary>
    /// Returns without action while the settings model or setup fragment is missing, and otherwise
    /// reinitializes the profile. Exceptions are swallowed.
    /// </summary>
    void UpdateLoginStatus()
    {
        try
        {
            if (_SettingViewModel == null)
            {
                return;
            }

            if (_FragmentSetup == null)
            {
                return;
            }

            _ProfileViewModel.Initialize(true);
        }
        catch
        {

        }
    }
    async Task PutTaskDelay()
    {
        int _ToastDelay = 1000;
        await Task.Delay(_ToastDelay);
    }
    /// <summary>
    /// Only Release and Credit levels are shown, and Verbose and the rest are dropped. The toast is
    /// created through Send, so the caller waits until it is shown. It is then cancelled after
    /// about 1000 ms from a continuation on the thread pool.
    /// </summary>
    public void ToastMessage(string _Message, DebugLevel _Level = DebugLevel.Verbose)
    {
        if (_Level == DebugLevel.Release || DebugLevel.Credit == _Level)
        {
            Android.App.Application.SynchronizationContext.Send(_ => {
                Toast _Toast = Toast.MakeText(this, _Message, ToastLength.Short);
                _Toast.Show();
                PutTaskDelay().ContinueWith(delaytime =>
                {
                    _Toast.Cancel();
                });
            }, null);
        }
    }

    /// <summary>
    /// Drains DebugMessage's queue on a long-running task. The oldest message is shown and removed
    /// on the UI thread, then the loop waits 1500 ms, so messages appear one at a time in order.
    /// </summary>
    void ShowToastMessage()
    {
        Task.Factory.StartNew(_task =>
        {
            while (true)
            {
                if (DebugMessage.Instance._ToastMessageList.Count > 0)
                {
                    Android.App.Application.SynchronizationContext.Send(_ => {
                        Toast.MakeText(this, DebugMessage.Instance._ToastMessageList[0], ToastLength.Short).Show();
                        DebugMessage.Instance._ToastMessageList.RemoveAt(0);
                    }, null);

                    Task.Delay(1500).Wait();
                }
            }
        }, null);
    }

    /// <summary>
    /// Shows a folder chooser rooted at the external storage directory and awaits the chosen path.
    /// </summary>
    public async void OpenFolderDialog()
    {
        SimpleFileDialog fileDialog = new SimpleFileDialog(this, SimpleFileDialog.FileSelectionMode.FolderChooseRoot);
        //Task with await operator run fileDialog
        string path = await fileDialog.GetFileOrDirectoryAsync(global::Android.OS.Environment.ExternalStorageDirectory.AbsolutePath);
        // Here you can continue code after user select any directory.
        // path - it is result path
        if (!string.IsNullOrEmpty(path))
        {
        }
    }

    /// <summary>
    /// The home icon opens the drawer. The drawer is locked closed against swipes, but the lock
    /// does not stop opening it from code.
    /// </summary>
    public override bool OnOptionsItemSelected(IMenuItem item)
    {
        switch (item.ItemId)
        {
            case Android.Resource.Id.Home:
                {
                    Android.App.Application.SynchronizationContext.Post(_ =>
                    {
                        _DrawerLayout.OpenDrawer((int)(GravityFlags.Start));
                    }, null);

                    return true;
                }
            default:
                break;
        }

        return base.OnOptionsItemSelected(item);
    }

    /// <summary>
    /// Holds the setup fragment. FrameSwitcher shows it for the login and connection-option items.
    /// </summary>
    LinearLayout _SETUPFrame_Layout = null;
    RelativeLayout _MenuBarHeader = null;
    RelativeLayout _ToolBarFilterLayout = null;
    Google.Android.Material.AppBar.AppBarLayout _AppBarLayout = null;
    LinearLayout _ToolbarLayout = null;
    LinearLayout _ToolbarSearchLayout = null;
    LinearLayout _ToolBarTitleLayout = null;
    LinearLayout _ToolBarButtonLayout = null;
    ImageButton _FilterChoose = null;
    Button _ProfileChoose = null;    
    Button _FriendProfileChoose = null;
    ImageButton _SearchChoose = null;
    ImageButton _SearchBackChoose = null;
    ImageButton _SearchClearChoose = null;
    ImageViewAsync _ToolBarGamerIcon = null;
    ImageViewAsync _ToolBarFriendGamerIcon = null;
    
    ViewPager _MediaViewPager = null;    
    ViewPager _CommonMediaViewPager = null;
    ViewPager _FriendViewPager = null;
    ViewPager _GameInfoViewPager = null;
	ViewPager _GameDiscountViewPager = null;

    ImageButton _ExitFriendPage = null;
    ImageView _ExitFriendPage_Shadow = null;
    ImageButton _GotoXBOXStore = null;
    ImageView _GotoXBOXSStore_Shadow = null;

    /// <summary>
    /// These flags record the state last requested for the toolbar buttons, floating buttons and
    /// search bar. The Turn* methods compare against them so animations run only on a real change.
    /// _ToolBarButtonShown starts true because the buttons are visible in the layout, and the
    /// animation handlers also set it.
    /// </summary>
    bool _ToolBarButtonShown = true;
    bool _FriendButtonShown = false;
    /// <summary>
    /// Search-open state saved when entering a game-info detail page and restored by
    /// HandleExitFriendPage.
    /// </summary>
    bool _PreviousSearchStatus = false;
    /// <summary>
    /// Set only through SetToolBarButtonVisible and ResetSearchBar, and read by the animation
    /// handlers and TurnSearchBarOnForPageSwitch. It means search was requested, not that the
    /// layout is currently visible.
    /// </summary>
    bool _SearchBarShown = false;
    bool _XBOXStoreButtonShown = false;

	TextView _ToolBarTitle = null;
    FragmentLifeCycleManager _FragmentLifeCycleManager = null;
    BackgroundAnimation _BackgroundAnimation = null;
    BulletinBoardManager _BulletinBoardManager = null;
    FragmentSetup _FragmentSetup = null;
    PageManager _PageManager = null;

    IMenuItem _NavDashboard = null;
    IMenuItem _NavShowRoom = null;
    IMenuItem _NavFriends = null;
    IMenuItem _NavSetup = null;
    IMenuItem _NavFacebook = null;
    IMenuItem _NavRemoveAds = null;
    IMenuItem _NavAccount = null;
    IMenuItem _NavPrivacyPolicy = null;
    IMenuItem _NavChangeUser = null;
    IMenuItem _NavQA = null;
    IMenuItem _NavGamesOnSale = null;

    /// <summary>
    /// _FilterType is shared by captures and the two game pages, and _FriendFilterType serves the
    /// friend and "my choices" pages. Both toggle only between NO_FILTER and FRIEND_ONLY.
    /// </summary>
    FilterType _FilterType = FilterType.TYPE_NO_FILTER;
    FilterType _FriendFilterType = FilterType.TYPE_NO_FILTER;
    IAP _IAP = null;
    AdvertFireWall _AdvertFireWall = null;

    DateTime _SearchDateTime = new DateTime(0);
    /// <summary>
    /// Built with the field, so its Interval is the System.Timers default of 100 ms until
    /// InitializeSearchTimer sets SEARCH_DELAY. It does not run until the first text change starts
    /// it.
    /// </summary>
    System.Timers.Timer _SearchTimer = new System.Timers.Timer();
    String _DVRHUBSearchKeyword = "";

    /// <summary>
    /// Created with the activity instance, before OnCreate, and used by LoadBulletinBoard.
    /// </summary>
    XboxLiveApi gXboxLiveApi = new XboxLiveApi();
    utilityHTTPRequest.HTTPRequest gHTTPRequest = new utilityHTTPRequest.HTTPRequest();
}
