/*
 * Supplies a three-page pager: page 0 holds a friend profile fragment, page 1 a game clip list and
 * page 2 a screenshot list. GetItem creates each fragment, keeps a reference and subscribes to its
 * events. InstantiateItem first removes any fragment the base class holds for that position, so
 * GetItem runs and the references stay current. Ready and swipe-to-refresh events are forwarded
 * through the adapter's own events. Download, share and showcase requests are held on a
 * PermissionRequest and carried out only once it reports permission granted or not needed. The
 * public refresh, clear and cancel methods route calls to the stored fragments and expect them to
 * exist.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Java.Sql;
using GameTubePortable.Droid.Fragments;

namespace GameTubePortable.Droid.Classes
{
    internal class CommonMediaViewPagerAdapter : AndroidX.Fragment.App.FragmentPagerAdapter
    {
        public delegate void Notify_FragmentReady(FRAGMENT_TYPE _PageType);
        public delegate void Notify_SwipeToRefresh(REFRESH_TYPE _Type);
        public event Notify_FragmentReady Delegate_Notify_FragmentReady;
        public event Notify_SwipeToRefresh Delegate_Notify_SwipeToRefresh;

        private AndroidX.Fragment.App.FragmentManager _FragmentManager = null;
        private GameTubePortable.Droid.Fragments.FragmentCommonScreenShot _CommonScreenshotFragment = null;
        private GameTubePortable.Droid.Fragments.FragmentCommonGameClip _CommonGameclipFragment = null;
        private GameTubePortable.Droid.Fragments.FragmentFriendProfile _FragmentFriendProfile = null; 

        /// <summary>
        /// Holds the page and download type of the last request between HandleDownloadTriggered and
        /// CheckPermissionAndTriggerAction.
        /// </summary>
        private PermissionRequest _PermissionRequest = null;
        private bool _RefreshData = false;

        /// <summary>
        /// Chooses the page 0 title; Refresh(MENU_ITEM) updates it.
        /// </summary>
        private MENU_ITEM _CurrentMenuItem = MENU_ITEM.BY_PLAYER;

        public CommonMediaViewPagerAdapter(AndroidX.Fragment.App.FragmentManager _FManager, Activity _Activity) : base(_FManager)
        {
            _FragmentManager = _FManager;
            InitializePermission(_Activity);
        }

        /// <summary>
        /// Always reports KNOWN_FOR_PROFILE, whatever page is shown.
        /// </summary>
        public PAGE_TYPE CurrentFocusPage()
        {
            return PAGE_TYPE.KNOWN_FOR_PROFILE;
        }

        public void ChangeTab(int _TabPosition)
        {

        }

        private void InitializePermission(Activity _Activity)
        {
            _PermissionRequest = new PermissionRequest(_Activity);
        }

        /// <summary>
        /// Position 0 shows the friend-centric or the game-centric title, depending on
        /// _CurrentMenuItem. Position 1 shows game clips and any other position shows screenshots.
        /// </summary>
        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            if (position == 0)
            {
                if (_CurrentMenuItem == MENU_ITEM.BY_PLAYER)
                    return new Java.Lang.String(MultipleLanguage.Description(DESCRIPTION_CONTENT.FRIENDCENTRIC));
                else
                    return new Java.Lang.String(MultipleLanguage.Description(DESCRIPTION_CONTENT.GAMECENTRIC));
            }
            else if (position == 1)
            {
                return new Java.Lang.String(MultipleLanguage.Description(DESCRIPTION_CONTENT.GAMECLIPS));
            }
            else
            {
                return new Java.Lang.String(MultipleLanguage.Description(DESCRIPTION_CONTENT.SCREENSHOTS));
            }
        }

        /// <summary>
        /// Requires the screenshot page to have been created by GetItem; until then the field is
        /// null.
        /// </summary>
        public void UpdateScreenshotByGameProfile(String[] _ImageList)
        {
            _CommonScreenshotFragment.UpdateScreenshotByGameProfile(_ImageList);
        }

        public void NotifyDataTimeOutStatus(bool _Timeout)
        {
            _RefreshData = _Timeout;
        }

        /// <summary>
        /// Fixed at three. GetItem and GetPageTitleFormatted treat every position from 2 upward as
        /// the screenshot page.
        /// </summary>
        public override int Count => 3;

        /// <summary>
        /// Looks fragments up by container id, not by the pager tag. Each removal is its own
        /// transaction, committed asynchronously.
        /// </summary>
        public void Destroy()
        {
            if (_FragmentManager != null)
            {
                _FragmentManager.BeginTransaction().Remove(_FragmentManager.FindFragmentById(Resource.Id.FragmentScreenShot)).Commit();
                _FragmentManager.BeginTransaction().Remove(_FragmentManager.FindFragmentById(Resource.Id.FragmentGameClip)).Commit();
            }
        }

        private void ResetFragment(int _Position)
        {
            // Builds the tag FragmentPagerAdapter gives the fragments it adds,
            // "android:switcher:<view id>:<item id>", where the item id equals the position while
            // GetItemId is not overridden. Example: position 1 gives "android:switcher:<viewpager
            // id>:1". The tag matches only if the pager's view id is Resource.Id.viewpager.
            var _Fragment = _FragmentManager.FindFragmentByTag("android:switcher:" + Resource.Id.viewpager.ToString() + ":" + _Position.ToString());

            if (_Fragment != null)
            {
                // CommitNow makes the removal happen before base.InstantiateItem searches for the
                // same tag, so the base finds nothing and calls GetItem. AllowingStateLoss lets
                // the commit run even after the fragment manager has saved its state.
                _FragmentManager.BeginTransaction().Remove(_Fragment).CommitNowAllowingStateLoss();
            }
        }


        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            // Without this, the base would reattach the fragment it already holds and GetItem
            // would not run, leaving the stored fields and subscriptions pointing at another
            // instance.
            ResetFragment(position);

            return base.InstantiateItem(container, position);
        }

        public override AndroidX.Fragment.App.Fragment GetItem(int position)
        {
            if (position == 0)
            {

                _FragmentFriendProfile = GameTubePortable.Droid.Fragments.FragmentFriendProfile.NewInstance();
                // RetainInstance keeps the fragment object across activity recreation.
                _FragmentFriendProfile.RetainInstance = true;
                _FragmentFriendProfile.Delegate_Notify_FragmentReady += HandleFragmentReady;

                return _FragmentFriendProfile;
            }
            else if (position == 1)
            {
                _CommonGameclipFragment = new FragmentCommonGameClip();
                _CommonGameclipFragment.RetainInstance = true;
                _CommonGameclipFragment.Delegate_Notify_FragmentReady += HandleFragmentReady;
                _CommonGameclipFragment.Delegate_Notify_MediaDownloadTriggerd += HandleDownloadTriggered;
                _CommonGameclipFragment.Delegate_Notify_SwipeToRefresh += HandleSwipeToRefresh;
                // The clip and screenshot pages share one set of handlers; the PAGE_TYPE passed in
                // each callback tells them apart.
                _CommonGameclipFragment.Delegate_Notify_Click_Showcase += HandleClickShowCase;

                return _CommonGameclipFragment;
            }
            else
            {
                _CommonScreenshotFragment = new FragmentCommonScreenShot();
                _CommonScreenshotFragment.RetainInstance = true;
                _CommonScreenshotFragment.Delegate_Notify_MediaDownloadTriggerd += HandleDownloadTriggered;
                _CommonScreenshotFragment.Delegate_Notify_FragmentReady += HandleFragmentReady;
                _CommonScreenshotFragment.Delegate_Notify_SwipeToRefresh += HandleSwipeToRefresh;
                _CommonScreenshotFragment.Delegate_Notify_Click_Showcase += HandleClickShowCase;

                return _CommonScreenshotFragment;
            }
        }

        /// <summary>
        /// Showcase clicks take the same path as downloads, so they also wait for the permission
        /// check.
        /// </summary>
        private void HandleClickShowCase(PAGE_TYPE inPageType, DOWNLOAD_TYPE inDownloadType)
        {
            HandleDownloadTriggered(inPageType, inDownloadType);
        }

        private void HandleSwipeToRefresh(REFRESH_TYPE _Type)
        {
            Delegate_Notify_SwipeToRefresh?.Invoke(_Type);
        }

        /// <summary>
        /// Unsubscribes from every created fragment and drops the references. Afterwards, methods
        /// that use the fragments without a null check throw until GetItem runs again.
        /// </summary>
        public void FinalizeCommonMediaViewPagerAdapter()
        {
            if (_FragmentFriendProfile != null)
            {
                _FragmentFriendProfile.Delegate_Notify_FragmentReady -= HandleFragmentReady;
            }

            if (_CommonGameclipFragment != null)
            {
                _CommonGameclipFragment.Delegate_Notify_FragmentReady -= HandleFragmentReady;
                _CommonGameclipFragment.Delegate_Notify_SwipeToRefresh -= HandleSwipeToRefresh;
                _CommonGameclipFragment.Delegate_Notify_MediaDownloadTriggerd -= HandleDownloadTriggered;
                _CommonGameclipFragment.Delegate_Notify_Click_Showcase -= HandleClickShowCase;
            }

            if (_CommonScreenshotFragment != null)
            {
                _CommonScreenshotFragment.Delegate_Notify_FragmentReady -= HandleFragmentReady;
                _CommonScreenshotFragment.Delegate_Notify_MediaDownloadTriggerd -= HandleDownloadTriggered;
                _CommonScreenshotFragment.Delegate_Notify_SwipeToRefresh -= HandleSwipeToRefresh;
                _CommonScreenshotFragment.Delegate_Notify_Click_Showcase -= HandleClickShowCase;
            }

            _CommonScreenshotFragment = null;
            _CommonGameclipFragment = null;
            _FragmentFriendProfile = null;
        }

        /// <summary>
        /// The selection is stored on the request object rather than passed along.
        /// CheckPermissionAndTriggerAction reads it now, and as a public method it can read it
        /// again later.
        /// </summary>
        private void HandleDownloadTriggered(PAGE_TYPE _PageType, DOWNLOAD_TYPE _DownloadType)
        {
            _PermissionRequest._Page_Type_Selected = _PageType;
            _PermissionRequest._Download_Type_Selected = _DownloadType;

            CheckPermissionAndTriggerAction();

        }

        /// <summary>
        /// Only ALREADY_GRANTED and NO_NEED_PERMISSION act; on any other result nothing happens,
        /// and a later call replays the stored selection. SHARE and QUICK_UPLOAD_SHARE open the
        /// share UI. SHOWCASE goes to the screenshot fragment for SCREEN_SHOT and to the clip
        /// fragment otherwise. Any other type downloads.
        /// </summary>
        public void CheckPermissionAndTriggerAction()
        {
            var _Result = _PermissionRequest.TryGetPermission();

            if (_Result == PermissionRequest.REQUEST_RESULT.ALREADY_GRANTED
                || _Result == PermissionRequest.REQUEST_RESULT.NO_NEED_PERMISSION)
            // Share
            {
                if (_PermissionRequest._Download_Type_Selected == DOWNLOAD_TYPE.SHARE
                    || _PermissionRequest._Download_Type_Selected == DOWNLOAD_TYPE.QUICK_UPLOAD_SHARE)
                {
                    TriggerHandleShareUI(_PermissionRequest._Page_Type_Selected, _PermissionRequest._Download_Type_Selected);
                }
                else if (_PermissionRequest._Download_Type_Selected == DOWNLOAD_TYPE.SHOWCASE)
                {
                    if (_PermissionRequest._Page_Type_Selected == PAGE_TYPE.SCREEN_SHOT)
                        _CommonScreenshotFragment.HandleShowcase();
                    else
                        _CommonGameclipFragment.HandleShowcase();
                }
                else
                {
                    TriggerHandleDownload(_PermissionRequest._Page_Type_Selected);
                }
            }
        }

        /// <summary>
        /// SCREEN_SHOT downloads an image from the screenshot page, and every other page type goes
        /// to the clip page as a video URL. A missing fragment is logged as a critical error with
        /// this method's name instead of throwing.
        /// </summary>
        public void TriggerHandleDownload(PAGE_TYPE _PageType)
        {
            if (_PageType == PAGE_TYPE.SCREEN_SHOT)
            {
                if (_CommonScreenshotFragment != null)
                {
                    _CommonScreenshotFragment.HandleDownload(GameTubePortable.Models.SHARE_TYPE.IMAGE);
                }
                else
                {
                    DebugMessage.Instance.CriticalError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": null");
                }
            }
            else
            {
                if (_CommonGameclipFragment != null)
                {
                    _CommonGameclipFragment.HandleDownload(GameTubePortable.Models.SHARE_TYPE.VIDEO_URL);
                }
                else
                {
                    DebugMessage.Instance.CriticalError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": null");
                }
            }
        }

        public void TriggerHandleShareUI(PAGE_TYPE _PageType, DOWNLOAD_TYPE _DownloadType)
        {
            // Runs as a thread-pool task, so this method returns at once and the fragment's
            // HandleShareUI is called off the main thread.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // QUICK_UPLOAD_SHARE always becomes FILE. Otherwise SCREEN_SHOT becomes IMAGE and
                // any other page becomes VIDEO_URL. Example: GAME_CLIP with SHARE gives VIDEO_URL.
                var _Type = GameTubePortable.Models.SHARE_TYPE.IMAGE;

                if (_PageType == PAGE_TYPE.SCREEN_SHOT)
                {
                    if (_DownloadType == DOWNLOAD_TYPE.QUICK_UPLOAD_SHARE)
                        _Type = GameTubePortable.Models.SHARE_TYPE.FILE;
                    else
                        _Type = GameTubePortable.Models.SHARE_TYPE.IMAGE;

                    if (_CommonScreenshotFragment != null)
                    {
                        _CommonScreenshotFragment.HandleShareUI(_Type);
                    }
                    else
                    {
                        DebugMessage.Instance.CriticalError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": null");
                    }
                }
                else
                {
                    if (_DownloadType == DOWNLOAD_TYPE.QUICK_UPLOAD_SHARE)
                        _Type = GameTubePortable.Models.SHARE_TYPE.FILE;
                    else
                        _Type = GameTubePortable.Models.SHARE_TYPE.VIDEO_URL;

                    if (_CommonGameclipFragment != null)
                    {
                        _CommonGameclipFragment.HandleShareUI(_Type);
                    }
                    else
                    {
                        DebugMessage.Instance.CriticalError(System.Reflection.MethodBase.GetCurrentMethod().Name + ": null");
                    }
                }
            });
        }

        public void ResetBackground()
        {
            _FragmentFriendProfile.InitializeBackgroundColor();
        }

        /// <summary>
        /// Only SCREEN_SHOT and GAME_CLIP are handled; other page types do nothing.
        /// </summary>
        public void Refresh(FilterType _FilterType, PAGE_TYPE _PageType, string _Keyword = "")
        {
            if (_PageType == PAGE_TYPE.SCREEN_SHOT)
            {
                _CommonScreenshotFragment.RefreshSort(_FilterType, _Keyword);
            }
            else if (_PageType == PAGE_TYPE.GAME_CLIP)
            {
                _CommonGameclipFragment.RefreshSort(_FilterType, _Keyword);
            }
        }

        /// <summary>
        /// Both media fragments switch type, reset and reload, and the profile page updates its
        /// game detail, so all three fragments must already exist.
        /// </summary>
        public void Refresh(MENU_ITEM _MenuItem)
        {

            _CurrentMenuItem = _MenuItem;

            _CommonScreenshotFragment.SwitchMediaType(_MenuItem);
            _CommonScreenshotFragment.Reset();
            _CommonScreenshotFragment.Refresh();

            _CommonGameclipFragment.SwitchMediaType(_MenuItem);
            _CommonGameclipFragment.Reset();
            _CommonGameclipFragment.Refresh();

            _FragmentFriendProfile.UpdateGameDetail();
        }

        /// <summary>
        /// A two-argument call binds to this overload rather than the three-parameter one above,
        /// because C# prefers the candidate that needs no default argument. Here KNOWN_FOR_PROFILE
        /// maps to screenshots and KNOWN_FOR to clips, with an empty keyword.
        /// </summary>
        public void Refresh(FilterType _FilterType, PAGE_TYPE _PageType)
        {
            if (_PageType == PAGE_TYPE.KNOWN_FOR_PROFILE)
            {
                _CommonScreenshotFragment.RefreshSort(_FilterType, "");
            }
            else if (_PageType == PAGE_TYPE.KNOWN_FOR)
            {
                _CommonGameclipFragment.RefreshSort(_FilterType, "");
            }
        }

        private void HandleFragmentReady(FRAGMENT_TYPE _Type)
        {
            Delegate_Notify_FragmentReady?.Invoke(_Type);
        }

        /// <summary>
        /// Cancels each fragment's pending download task before clearing its list.
        /// </summary>
        public void ClearMediaData()
        {
            _CommonScreenshotFragment.CancelHandleDownloadDataTask();
            _CommonScreenshotFragment.ClearDataList();

            _CommonGameclipFragment.CancelHandleDownloadDataTask();
            _CommonGameclipFragment.ClearDataList();
        }

        /// <summary>
        /// Only the screenshot page's share UI is cancelled.
        /// </summary>
        public void CancelShare()
        {
            _CommonScreenshotFragment.CancelShareUI();
        }

        /// <summary>
        /// Uses the same page mapping as the two-argument Refresh.
        /// </summary>
        public void ClearListOnScreen(PAGE_TYPE _PageType)
        {
            if (_PageType == PAGE_TYPE.KNOWN_FOR_PROFILE)
            {
                _CommonScreenshotFragment.ClearDataList();
            }
            else if (_PageType == PAGE_TYPE.KNOWN_FOR)
            {
                _CommonGameclipFragment.ClearDataList();
            }
        }


    }
}
