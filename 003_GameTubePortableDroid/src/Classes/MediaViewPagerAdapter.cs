/*
 * Hosts three media pages in a ViewPager: game clips at position 0, screenshots at 1 and the
 * profile at any other position. GetItem builds a fresh fragment on each call, stores it in a
 * field and wires its events to this adapter. Most events are simply re-raised on the adapter's
 * own events. Download and showcase requests are stored on a PermissionRequest and then pass a
 * permission check before they reach the fragment. Public methods let the host drive sorting,
 * sharing, downloads, refreshes and clearing on the screenshot and game-clip pages.
 * FinalizeMediaViewPagerAdapter detaches the handlers when the host is done.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using GameTubePortable.Droid.Fragments;
using GameTubePortable.Models;
using GameTubePortable.ViewModels;
using Xamarin.Essentials;

namespace GameTubePortable.Droid.Classes
{
    internal class MediaViewPagerAdapter : FragmentPagerAdapter
    {
        /// <summary>
        /// Used only to find and remove tagged page fragments in ResetFragment.
        /// </summary>
        private FragmentManager _FragmentManager = null;
        /// <summary>
        /// Holds the latest instance GetItem created for each page. Each is null until the pager
        /// asks for that page, and is replaced every time the page is instantiated.
        /// </summary>
        private FragmentScreenShot _ScreenshotFragment = null;
        private FragmentGameClip _GameclipFragment = null;
        private FragmentProfile _ProfileFragment = null;
        private SettingViewModel _SettingViewModel = SettingViewModel.Instance;
        public delegate void Notify_FragmentReady(FRAGMENT_TYPE _PageType);
        public event Notify_FragmentReady Delegate_Notify_FragmentReady;
        public delegate void Notify_DVB_Dismiss_Button_Clicked(bool _Go_to_Gameinfo);
        public event Notify_DVB_Dismiss_Button_Clicked Delegate_Notify_DVB_Dismiss_Button_Clicked;
        
        public delegate void Notify_QA_Button_Clicked();
        public event Notify_QA_Button_Clicked Delegate_Notify_QA_Button_Clicked;

        /// <summary>
        /// Carries messages from the two media pages together with their level; INFO applies only
        /// when the event is raised without a level.
        /// </summary>
        public delegate void Notify_Message_Updated(string _Message, DebugLevel _Level = DebugLevel.INFO);
        public event Notify_Message_Updated Delegate_Notify_Message_Updated;

        public delegate void Notify_Login_Clicked();
        public event Notify_Login_Clicked Delegate_Notify_Login_Clicked;

        /// <summary>
        /// Swipe-refresh requests from the media pages are passed upward, and the adapter does no
        /// refreshing of its own.
        /// </summary>
        public delegate void Notify_SwipeToRefresh(REFRESH_TYPE _Type);
        public event Notify_SwipeToRefresh Delegate_Notify_SwipeToRefresh;

        /// <summary>
        /// Creates the PermissionRequest tied to the activity. It must exist before any download or
        /// showcase event arrives.
        /// </summary>
        public MediaViewPagerAdapter(FragmentManager _FManager, Android.App.Activity _Activity) : base(_FManager) {
            _FragmentManager = _FManager; 
            InitializePermission(_Activity);
        }
        private bool _RefreshData = false;

        /// <summary>
        /// Uses the same tag scheme FragmentPagerAdapter uses for attached fragments. Any exception
        /// here propagates out of InstantiateItem.
        /// </summary>
        void ResetFragment(int _Position)
        {
            var existingFragment = _FragmentManager.FindFragmentByTag("android:switcher:" + Resource.Id.MediaViewPager + ":" + _Position);
            if (existingFragment != null)
            {
                _FragmentManager.BeginTransaction().Remove(existingFragment).CommitNowAllowingStateLoss();
            }
        }

        /// <summary>
        /// The existing fragment is removed first, so the base class always calls GetItem. Each
        /// instantiation therefore builds a new fragment, and the fields track the one that is on
        /// screen.
        /// </summary>
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            ResetFragment(position);
            return base.InstantiateItem(container, position);
        }

        private void HandleMessageUpdated(string _Message, DebugLevel _Level)
        {
            Delegate_Notify_Message_Updated?.Invoke(_Message, _Level);
        }
        public void NotifyDataTimeOutStatus(bool _Timeout)
        {
            _RefreshData = _Timeout;
        }
        private void HandleFragmentReady(FRAGMENT_TYPE _Type) {
            
            Delegate_Notify_FragmentReady?.Invoke(_Type);
            
        }
        /// <summary>
        /// Stores the selection on _PermissionRequest, and CheckPermissionAndTriggerAction reads it
        /// from there rather than from parameters.
        /// </summary>
        private void HandleDownloadTriggered(PAGE_TYPE _PageType, DOWNLOAD_TYPE _DownloadType)
        {
            _PermissionRequest._Page_Type_Selected = _PageType;
            _PermissionRequest._Download_Type_Selected = _DownloadType;
            CheckPermissionAndTriggerAction();
        }
        /// <summary>
        /// Position 0 gives the game-clip label, 1 gives the screenshot label and any other
        /// position gives the profile label.
        /// </summary>
        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return
                position == 0 ? new Java.Lang.String(MultipleLanguage.Description(DESCRIPTION_CONTENT.LABEL_GAMECLIP)) :
                position == 1 ? new Java.Lang.String(MultipleLanguage.Description(DESCRIPTION_CONTENT.LABEL_SCREENSHOT)) :
                                new Java.Lang.String(MultipleLanguage.Description(DESCRIPTION_CONTENT.LABEL_PROFILE));
        }
        /// <summary>
        /// Only the screenshot page has share cancelling, and the call does nothing if that page
        /// has not been created.
        /// </summary>
        public void CancelShare()
        {
            if (_ScreenshotFragment != null)
                _ScreenshotFragment.CancelShareUI();
        }
        public override int Count
        {
            get { return 3; }
        }

        /// <summary>
        /// Builds a new instance on every call and subscribes it. The instance previously held in
        /// the field is not unsubscribed here. The profile page is wired only for FragmentReady.
        /// </summary>
        public override AndroidX.Fragment.App.Fragment GetItem(int position)
        {
            
                if (position == 1)
                {
                    _ScreenshotFragment = new FragmentScreenShot();
                    _ScreenshotFragment.RetainInstance = true;
                    _ScreenshotFragment.Delegate_Notify_FragmentReady += HandleFragmentReady;
                    _ScreenshotFragment.Delegate_Notify_DVB_Dismiss_Button_Clicked += Handle_DVB_Dismiss_Button_Clicked;
                    _ScreenshotFragment.Delegate_Notify_QA_Button_Clicked += Handle_QA_Button_Clicked;
                    _ScreenshotFragment.Delegate_Notify_MediaDownloadTriggerd += HandleDownloadTriggered;
                    _ScreenshotFragment.Delegate_Notify_Message_Updated += HandleMessageUpdated;
                    _ScreenshotFragment.Delegate_Notify_SwipeToRefresh += HandleSwipeToRefresh;
                    _ScreenshotFragment.Delegate_Notify_Click_Showcase += HandleClickShowCase;
                    _ScreenshotFragment.Delegate_Notify_Login_Click += HandleLoginClicked;

                    return _ScreenshotFragment;
                }
                else if (position == 0)
                {
                    _GameclipFragment = new FragmentGameClip();
                    _GameclipFragment.RetainInstance = true;
                    _GameclipFragment.Delegate_Notify_FragmentReady += HandleFragmentReady;
                    _GameclipFragment.Delegate_Notify_DVB_Dismiss_Button_Clicked += Handle_DVB_Dismiss_Button_Clicked;
                    _GameclipFragment.Delegate_Notify_QA_Button_Clicked += Handle_QA_Button_Clicked;
                    _GameclipFragment.Delegate_Notify_MediaDownloadTriggerd += HandleDownloadTriggered;
                    _GameclipFragment.Delegate_Notify_SwipeToRefresh += HandleSwipeToRefresh;
                    _GameclipFragment.Delegate_Notify_Message_Updated += HandleMessageUpdated;
                    _GameclipFragment.Delegate_Notify_Click_Showcase += HandleClickShowCase;
                    _GameclipFragment.Delegate_Notify_Login_Click += HandleLoginClicked;

                    return _GameclipFragment;
                }
                else
                {
                    // The profile fragment comes from its NewInstance factory, and every position
                    // other than 0 and 1 lands here.
                    _ProfileFragment = FragmentProfile.NewInstance();
                    _ProfileFragment.RetainInstance = true;
                    _ProfileFragment.Delegate_Notify_FragmentReady += HandleFragmentReady;

                    return _ProfileFragment;
                }
            
        }

        private void HandleLoginClicked()
        {
            Delegate_Notify_Login_Clicked?.Invoke();
        }

        /// <summary>
        /// Showcase clicks take the same path as downloads, so they also pass the permission check.
        /// A SHOWCASE download type is then dispatched to HandleShowcase.
        /// </summary>
        private void HandleClickShowCase(PAGE_TYPE inPageType, DOWNLOAD_TYPE inDownloadType)
        {
            HandleDownloadTriggered(inPageType, inDownloadType);
        }

        private void Handle_QA_Button_Clicked()
        {
            Delegate_Notify_QA_Button_Clicked?.Invoke();
        }

        private void Handle_DVB_Dismiss_Button_Clicked(bool _Go_to_Gameinfo)
        {
            
                Delegate_Notify_DVB_Dismiss_Button_Clicked?.Invoke(_Go_to_Gameinfo);
            

        }
        private void HandleSwipeToRefresh(REFRESH_TYPE _Type)
        {
            Delegate_Notify_SwipeToRefresh?.Invoke(_Type);
        }
        /// <summary>
        /// Unsubscribes only the instances currently held in the fields, skipping any that are
        /// null.
        /// </summary>
        public void FinalizeMediaViewPagerAdapter()
        {
            if (_ScreenshotFragment != null)
            {
                _ScreenshotFragment.Delegate_Notify_FragmentReady -= HandleFragmentReady;
                _ScreenshotFragment.Delegate_Notify_MediaDownloadTriggerd -= HandleDownloadTriggered;
                _ScreenshotFragment.Delegate_Notify_DVB_Dismiss_Button_Clicked -= Handle_DVB_Dismiss_Button_Clicked;
                _ScreenshotFragment.Delegate_Notify_QA_Button_Clicked -= Handle_QA_Button_Clicked;
                _ScreenshotFragment.Delegate_Notify_Message_Updated -= HandleMessageUpdated;
                _ScreenshotFragment.Delegate_Notify_SwipeToRefresh -= HandleSwipeToRefresh;
                _ScreenshotFragment.Delegate_Notify_Click_Showcase -= HandleClickShowCase;
                _ScreenshotFragment.Delegate_Notify_Login_Click -= HandleLoginClicked;
            }
            if (_GameclipFragment != null)
            {
                _GameclipFragment.Delegate_Notify_FragmentReady -= HandleFragmentReady;
                _GameclipFragment.Delegate_Notify_MediaDownloadTriggerd -= HandleDownloadTriggered;
                _GameclipFragment.Delegate_Notify_DVB_Dismiss_Button_Clicked -= Handle_DVB_Dismiss_Button_Clicked;
                _GameclipFragment.Delegate_Notify_QA_Button_Clicked -= Handle_QA_Button_Clicked;
                _GameclipFragment.Delegate_Notify_SwipeToRefresh -= HandleSwipeToRefresh;
                _GameclipFragment.Delegate_Notify_Message_Updated -= HandleMessageUpdated;
                _GameclipFragment.Delegate_Notify_Click_Showcase -= HandleClickShowCase;
                _GameclipFragment.Delegate_Notify_Login_Click -= HandleLoginClicked;
            }
            if (_ProfileFragment != null)
            {
                _ProfileFragment.Delegate_Notify_FragmentReady -= HandleFragmentReady;
            }
            FinalizePermission();
        }
        #region "Handle Media Fragment Ready"
        #endregion
        #region "Handle Permission"
        private PermissionRequest _PermissionRequest = null;

        private void InitializePermission(Android.App.Activity _Activity)
        {
            _PermissionRequest = new PermissionRequest(_Activity);
        }
        private void FinalizePermission()
        {

        }
        #endregion
        #region "Handle Media request"
        #region "Handle Sort/Search data"
        /// <summary>
        /// Only the screenshot page's search is reset, and a missing page is skipped.
        /// </summary>
        public void ResetSearch()
        {
            if (_ScreenshotFragment != null)
                _ScreenshotFragment.ResetSearch();
        }
        #endregion
        #region "HandleDownload"
        /// <summary>
        /// SCREENSHOT goes to the screenshot page and any other page type, profile included, goes
        /// to the game-clip page. A missing fragment is logged as a critical error rather than
        /// thrown.
        /// </summary>
        public void TriggerHandleDownload(PAGE_TYPE _PageType)
        {
            if (_PageType == PAGE_TYPE.SCREENSHOT)
            {
                if (_ScreenshotFragment != null)
                    _ScreenshotFragment.HandleDownload(SHARE_TYPE.SHARE_DOWNLOAD_SCREENSHOT);
                else
                    DebugMessage.Instance.CriticalError(MethodBase.GetCurrentMethod().Name + ": null");
            }
            else
            {
                if (_GameclipFragment != null)
                    _GameclipFragment.HandleDownload(SHARE_TYPE.SHARE_DOWNLOAD_GAMECLIP);
                else
                    DebugMessage.Instance.CriticalError(MethodBase.GetCurrentMethod().Name + ": null");
            }
        }

        #endregion
        #region "Handle Share UI"
        #region "HandleShareUI"
        /// <summary>
        /// Starts the work on a thread-pool task and returns at once, so the fragment's
        /// HandleShareUI runs off the calling thread.
        /// </summary>
        public void TriggerHandleShareUI(PAGE_TYPE _PageType, DOWNLOAD_TYPE _DownloadType)
        {
            System.Threading.Tasks.Task.Factory.StartNew(new Action(() =>
            {
                // Maps the page and download type to a share type. For example, SCREENSHOT with
                // SHARE_IMAGE_PRIVATE gives SHARE_URL_SCREENSHOT, and GAMECLIP with
                // SHARE_IMAGE_DISPLAY gives VIDEO.
                SHARE_TYPE _ShareType = SHARE_TYPE.SHARE_URL_SCREENSHOT;
                if (_PageType == PAGE_TYPE.SCREENSHOT)
                {
                    if (_DownloadType == DOWNLOAD_TYPE.SHARE_IMAGE_DISPLAY) _ShareType = SHARE_TYPE.SHARE_IMAGE;
                    else _ShareType = SHARE_TYPE.SHARE_URL_SCREENSHOT;

                    if (_ScreenshotFragment != null)
                        _ScreenshotFragment.HandleShareUI(_ShareType);
                    else
                        DebugMessage.Instance.CriticalError(MethodBase.GetCurrentMethod().Name + ": null");
                }
                else
                {
                    if (_DownloadType == DOWNLOAD_TYPE.SHARE_IMAGE_DISPLAY) _ShareType = SHARE_TYPE.VIDEO;
                    else _ShareType = SHARE_TYPE.SHARE_URL_GAMECLIP;

                    if (_GameclipFragment != null)
                        _GameclipFragment.HandleShareUI(_ShareType);
                    else
                        DebugMessage.Instance.CriticalError(MethodBase.GetCurrentMethod().Name + ": null");
                }
            }));
        }
        #endregion
        #endregion
        #region "Handle Filter"
        /// <summary>
        /// Only SCREENSHOT and GAMECLIP are re-sorted. A missing fragment is skipped and any
        /// exception is swallowed.
        /// </summary>
        public void ReSort(FilterType _FilterType, PAGE_TYPE _PageType, string _Keyword)
        {
            try
            {
                if (_PageType == PAGE_TYPE.SCREENSHOT)
                {
                    if (_ScreenshotFragment != null)
                        _ScreenshotFragment.RefreshSort(_FilterType, _Keyword);
                }
                else if (_PageType == PAGE_TYPE.GAMECLIP)
                {
                    if (_GameclipFragment != null)
                        _GameclipFragment.RefreshSort(_FilterType, _Keyword);
                }

            }
            catch { }
        }
        #endregion
        #region "Handle Refresh"
        /// <summary>
        /// Clears the download data first and then the list shown on screen. Both calls need the
        /// page's fragment to exist.
        /// </summary>
        public void Clear(PAGE_TYPE _PageType)
        {
            ClearDownloadData(_PageType);
            ClearListOnScreen(_PageType);
        }
        /// <summary>
        /// There is no null check, so the page's fragment must already have been created by
        /// GetItem. Other page types are ignored.
        /// </summary>
        public void Refresh(PAGE_TYPE _PageType)
        {
            if (_PageType == PAGE_TYPE.GAMECLIP)
                _GameclipFragment.Refresh();
            else if (_PageType == PAGE_TYPE.SCREENSHOT)
                _ScreenshotFragment.Refresh();
        }
        /// <summary>
        /// Needs the fragment created as well. Only GAMECLIP and SCREENSHOT do anything.
        /// </summary>
        public void ClearDownloadData(PAGE_TYPE _PageType)
        {
            if (_PageType == PAGE_TYPE.GAMECLIP)
                _GameclipFragment.Clear();
            else if (_PageType == PAGE_TYPE.SCREENSHOT)
                _ScreenshotFragment.Clear();
        }
        /// <summary>
        /// Needs the fragment created. Other page types are ignored.
        /// </summary>
        public void StopDownload(PAGE_TYPE _PageType)
        {
            if (_PageType == PAGE_TYPE.SCREENSHOT)
                _ScreenshotFragment.StopDownload();
            else if (_PageType == PAGE_TYPE.GAMECLIP)
                _GameclipFragment.StopDownload();
        }
        /// <summary>
        /// Needs the fragment created. Other page types are ignored.
        /// </summary>
        public void ClearListOnScreen(PAGE_TYPE _PageType)
        {
            if (_PageType == PAGE_TYPE.SCREENSHOT)
                _ScreenshotFragment.ClearDataList();
            else if (_PageType == PAGE_TYPE.GAMECLIP)
                _GameclipFragment.ClearDataList();
        }
        #endregion
        #endregion
        /// <summary>
        /// Acts on the page and download type last stored on _PermissionRequest, and is public so
        /// the host can run the same dispatch itself.
        /// </summary>
        public void CheckPermissionAndTriggerAction() {
            PermissionRequest.REQUEST_RESULT _result = _PermissionRequest.TryGetPermission();
            // Any other result stops here, and the stored selection stays on _PermissionRequest.
            if (_result == PermissionRequest.REQUEST_RESULT.ALREADY_GRANTED || _result == PermissionRequest.REQUEST_RESULT.NO_NEED_PERMISSION)
            {
                // Both share image types open the share UI, and TriggerHandleShareUI then picks
                // the exact share type.
                if (_PermissionRequest._Download_Type_Selected == DOWNLOAD_TYPE.SHARE_IMAGE_DISPLAY || _PermissionRequest._Download_Type_Selected == DOWNLOAD_TYPE.SHARE_IMAGE_PRIVATE)
                {
                    TriggerHandleShareUI(_PermissionRequest._Page_Type_Selected, _PermissionRequest._Download_Type_Selected);
                }
                else if (_PermissionRequest._Download_Type_Selected == DOWNLOAD_TYPE.SHOWCASE)
                {
                    // Goes to the screenshot page when the page is SCREENSHOT and to the game-clip
                    // page otherwise, with no null check.
                    if (_PermissionRequest._Page_Type_Selected == PAGE_TYPE.SCREENSHOT)
                        _ScreenshotFragment.HandleShowcase();
                    else
                        _GameclipFragment.HandleShowcase();
                }
                else
                {
                    // Every remaining download type becomes a plain download on the selected page.
                    TriggerHandleDownload(_PermissionRequest._Page_Type_Selected);
                }
            }
        }
    }
}
