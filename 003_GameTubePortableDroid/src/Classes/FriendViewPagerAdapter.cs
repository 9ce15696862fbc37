/*
 * Hosts two friend-list pages in a ViewPager: position 0 is the online-friends fragment and
 * position 1 is the offline-friends fragment. Both fragments are created once in Initialize and
 * cached in fields, and GetItem hands out those same objects. Events the fragments raise are
 * either re-raised on this adapter's own events or handled here. A data update or swipe refresh is
 * routed back into the fragments. FinalizeFriendViewPagerAdapter detaches the handlers and should
 * be called before the adapter is dropped.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GameTubePortable.Droid.Fragments;
using GameTubePortable.Models;
using GameTubePortable.ViewModels;
using Google.Android.Material.Tabs;
using AndroidX.ViewPager.Widget;
using AndroidApp = Android.App;
using DialogFragment = AndroidX.Fragment.App.DialogFragment;
using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentManager = AndroidX.Fragment.App.FragmentManager;
using FragmentPagerAdapter = AndroidX.Fragment.App.FragmentPagerAdapter;
namespace GameTubePortable.Droid.Classes
{
    internal class FriendViewPagerAdapter : FragmentPagerAdapter
    {
        /// <summary>
        /// Raised when a fragment reports it is ready; Initialize wires only the offline fragment
        /// to HandleFragmentReady.
        /// </summary>
        public delegate void Notify_FragmentReady(FRAGMENT_TYPE _PageType);
        public event Notify_FragmentReady Delegate_Notify_FragmentReady;
        /// <summary>
        /// Forwarded from both fragments, and the flag is passed through unchanged.
        /// </summary>
        public delegate void Notify_DVB_Dismiss_Button_Clicked(bool _Go_to_Gameinfo);
        public event Notify_DVB_Dismiss_Button_Clicked Delegate_Notify_DVB_Dismiss_Button_Clicked;
        /// <summary>
        /// Re-raised whenever either fragment raises its own switch-to-friend-mode event.
        /// </summary>
        public event Notify_SwitchToFriendMode Delegate_Notify_SwitchToFriendMode;
        /// <summary>
        /// Cached page instances. GetItem returns these same objects, so the pager always shows
        /// them rather than fresh fragments.
        /// </summary>
        private FragmentFriendOnline _FragmentFriendOnline = null;
        private FragmentFriendOffline _FragmentFriendOffline = null;
        private FragmentManager _FragmentManager = null;
        private AndroidApp.Activity _ParentActivity = null;
        /// <summary>
        /// Builds both fragments right away, so their events are wired before the pager first asks
        /// for a page.
        /// </summary>
        public FriendViewPagerAdapter(FragmentManager _FManager, AndroidApp.Activity _Activity) : base(_FManager) {
            _ParentActivity = _Activity;
            _FragmentManager = _FManager;
            Initialize();
        }
        /// <summary>
        /// Adds the data-update, swipe-refresh and switch-mode subscriptions for one fragment; any
        /// other filter value subscribes nothing. Calling it twice for the same status subscribes
        /// the handlers twice, so each event would then be handled twice.
        /// </summary>
        public void InitializeEventNotification(FilterType _Status) {
            
                if (_Status == FilterType.FRIEND_ONLINE)
                {
                    _FragmentFriendOnline.Delegate_Notify_FriendDataUpdated += HandleFriendDataUpdated;
                    _FragmentFriendOnline.Delegate_Notify_FriendSwipeRefresh += HandleFriendSwipeRefresh;
                    _FragmentFriendOnline.Delegate_Notify_SwitchToFriendMode += NotifySwitchToFriendMode;

                }
                if (_Status == FilterType.FRIEND_OFFLINE)
                {
                    _FragmentFriendOffline.Delegate_Notify_SwitchToFriendMode += NotifySwitchToFriendMode;
                    _FragmentFriendOffline.Delegate_Notify_FriendDataUpdated += HandleFriendDataUpdated;
                    _FragmentFriendOffline.Delegate_Notify_FriendSwipeRefresh += HandleFriendSwipeRefresh;
                }
            
        }
        /// <summary>
        /// Creates the offline fragment first and then the online one. Calling it again replaces
        /// both with new instances wired to this adapter.
        /// </summary>
        public void Initialize()
        {
            

                _FragmentFriendOffline = new FragmentFriendOffline();
                // RetainInstance keeps the fragment object alive across configuration changes of
                // its host.
                _FragmentFriendOffline.RetainInstance = true;
                _FragmentFriendOffline.Delegate_Notify_FragmentReady += HandleFragmentReady;
                _FragmentFriendOffline.Delegate_Notify_DVB_Dismiss_Button_Clicked += Handle_DVB_Dismiss_Button_Clicked;
                InitializeEventNotification(FilterType.FRIEND_OFFLINE);
                _FragmentFriendOnline = new FragmentFriendOnline();
                _FragmentFriendOnline.RetainInstance = true;
                _FragmentFriendOnline.Delegate_Notify_DVB_Dismiss_Button_Clicked += Handle_DVB_Dismiss_Button_Clicked;
                InitializeEventNotification(FilterType.FRIEND_ONLINE);

        }
        private void Handle_DVB_Dismiss_Button_Clicked(bool _Go_to_Gameinfo)
        {
            Delegate_Notify_DVB_Dismiss_Button_Clicked?.Invoke(_Go_to_Gameinfo);
        }
        private void HandleFragmentReady(FRAGMENT_TYPE _Type)
        {
            Delegate_Notify_FragmentReady?.Invoke(_Type);
        }
        /// <summary>
        /// Detaches the handlers added in Initialize from the current fragment instances. Both
        /// fields must be non-null here, because nothing is checked.
        /// </summary>
        public void FinalizeFriendViewPagerAdapter()
        {
            _FragmentFriendOnline.Delegate_Notify_FriendDataUpdated -= HandleFriendDataUpdated;
            _FragmentFriendOffline.Delegate_Notify_FriendDataUpdated -= HandleFriendDataUpdated;
            _FragmentFriendOnline.Delegate_Notify_SwitchToFriendMode -= NotifySwitchToFriendMode;
            _FragmentFriendOffline.Delegate_Notify_SwitchToFriendMode -= NotifySwitchToFriendMode;
            _FragmentFriendOnline.Delegate_Notify_FriendSwipeRefresh -= HandleFriendSwipeRefresh;
            _FragmentFriendOffline.Delegate_Notify_FriendSwipeRefresh -= HandleFriendSwipeRefresh;
            _FragmentFriendOffline.Delegate_Notify_FragmentReady -= HandleFragmentReady;
            _FragmentFriendOnline.Delegate_Notify_DVB_Dismiss_Button_Clicked -= Handle_DVB_Dismiss_Button_Clicked;
            _FragmentFriendOffline.Delegate_Notify_DVB_Dismiss_Button_Clicked -= Handle_DVB_Dismiss_Button_Clicked;
        }
        public void ClearListOnScreen()
        {
            if (_FragmentFriendOnline == null || _FragmentFriendOffline == null)
            {
                Initialize();
            }
            _FragmentFriendOnline.ClearDataList();
            _FragmentFriendOffline.ClearDataList();

        }
        /// <summary>
        /// The route depends only on the value passed in. FRIEND_ONLINE goes to the online fragment
        /// and any other value goes to the offline one, whichever fragment raised the event.
        /// </summary>
        private void HandleFriendSwipeRefresh(FilterType _FilterType)
        {
            if (_FilterType == FilterType.FRIEND_ONLINE)
            {
                if (_FragmentFriendOnline == null)
                {
                    Initialize();
                }
                _FragmentFriendOnline.HandleSwipeRefresh();
            }
            else
            {
                if (_FragmentFriendOffline == null)
                {
                    Initialize();
                }

                _FragmentFriendOffline.HandleSwipeRefresh();
            }

        }
        private void NotifySwitchToFriendMode()
        {
            Delegate_Notify_SwitchToFriendMode?.Invoke();
        }
        /// <summary>
        /// An update from either fragment refreshes both lists with the same update type. When no
        /// type is passed, it defaults to END_OF_DATA.
        /// </summary>
        private void HandleFriendDataUpdated(DATA_UPDATE_TYPE _Type = DATA_UPDATE_TYPE.END_OF_DATA)
        {
            if (_FragmentFriendOnline == null || _FragmentFriendOffline == null)
            {
                Initialize();
            }
            _FragmentFriendOnline.RefreshFriend(_Type);
            _FragmentFriendOffline.RefreshFriend(_Type);
        }
        /// <summary>
        /// Only the online fragment is refreshed, and a null field makes this do nothing.
        /// </summary>
        public void Refresh()
        {
            if (_FragmentFriendOnline == null)
            {
            }
            else _FragmentFriendOnline.Refresh();
        }
        #region "Handle UI"
        /// <summary>
        /// Position 0 gets the online label and any other position gets the offline label.
        /// </summary>
        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return
                position == 0 ? new Java.Lang.String(MultipleLanguage.Description(DESCRIPTION_CONTENT.LABEL_ONL)) :
                new Java.Lang.String(MultipleLanguage.Description(DESCRIPTION_CONTENT.LABEL_OFL));
        }
        public override int Count
        {
            get { return 2; }
        }
        /// <summary>
        /// Builds the tag FragmentPagerAdapter gives the fragments it attaches:
        /// "android:switcher:", then the pager view id, then the position. Removing a match makes
        /// base.InstantiateItem call GetItem and add the fragment again. Any failure is swallowed,
        /// so instantiation still goes on.
        /// </summary>
        private void ResetFragment(int _Position)
        {
            try
            {
                var existingFragment = _FragmentManager.FindFragmentByTag("android:switcher:" + Resource.Id.FriendDesignation + ":" + _Position);
                if (existingFragment != null)
                {
                    // CommitNowAllowingStateLoss applies the removal at once, before the base
                    // lookup runs, even after the host state has been saved.
                    _FragmentManager.BeginTransaction().Remove(existingFragment).CommitNowAllowingStateLoss();
                }
            }
            catch { }
        }
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            ResetFragment(position);
            return base.InstantiateItem(container, position);
        }
        /// <summary>
        /// Returns the cached instances, re-creating them first if either is missing. Position 0
        /// gives the online fragment and anything else gives the offline fragment.
        /// </summary>
        public override AndroidX.Fragment.App.Fragment GetItem(int position)
        {
            if (_FragmentFriendOnline == null || _FragmentFriendOffline == null)
            {
                Initialize();
            }

            if (position == 0)
            {
                return _FragmentFriendOnline;
            }
            else
            {
                return _FragmentFriendOffline;
            }
        }
        #endregion
    }
}
