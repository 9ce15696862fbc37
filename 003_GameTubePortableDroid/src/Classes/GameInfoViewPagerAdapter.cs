/*
 * Pager adapter for the game-info tabs. It creates one FragmentGameInfo subtype per page lazily in
 * GetItem and wires each one's events to this adapter as it is created. Data-update events are
 * posted to the application's synchronization context, and swipe-refresh events are routed back to
 * the fragment for the matching FilterType. Fragment-ready and switch-to-game-info events are
 * forwarded to this adapter's own events. Before each page is instantiated, ResetFragment removes
 * any fragment the FragmentManager already holds for that slot, so the pager always uses this
 * adapter's own subscribed instances. FinalizeGameInfoViewPagerAdapter removes every subscription.
 */
using System;
using Android;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using GameTubePortable.Droid.Fragments;
using GameTubePortable.ViewModels;
using AndroidApp = Android.App.Application;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using AndroidX.AppCompat.View.Menu;
using Google.Android.Material.Button;
using Google.Android.Material.Chip;

namespace GameTubePortable.Droid.Classes
{
    class GameInfoViewPagerAdapter : FragmentPagerAdapter
    {
        public delegate void Notify_FragmentReady(FRAGMENT_TYPE _PageType);

        public event Notify_FragmentReady Delegate_Notify_FragmentReady;
        /// <summary>
        /// Raised with a title id when any subscribed fragment asks to switch to game info.
        /// </summary>
        public event GameTubePortable.ViewModels.Notify_SwitchToGameInfo Delegate_Notify_SwitchToGameInfo;
        /// <summary>
        /// The four fragment fields stay null until GetItem first asks for their page.
        /// </summary>
        FragmentGameInfo _FragmentGameInfoPopular = null;
        FragmentGameInfo _FragmentGameInfoRelease = null;
        FragmentGameInfo _FragmentGameInfoGamePass = null;
        FragmentGameInfo _FragmentGameInfoGold = null;
        FragmentManager _FragmentManager = null;
        Android.App.Activity _ParentActivity = null;
        
        public GameInfoViewPagerAdapter(FragmentManager _FManager, Android.App.Activity _Activity) : base(_FManager)
        {
            _ParentActivity = _Activity;
            _FragmentManager = _FManager;
        }

        /// <summary>
        /// Subscribes the data-update, swipe-refresh and switch handlers to the fragment for the
        /// given filter, but only if that fragment exists. GetItem calls it once, right after
        /// creating a fragment. Calling it again would subscribe the handlers a second time. The
        /// Gold case adds nothing.
        /// </summary>
        public void InitializeEventNotification(FilterType _Status)
        {
            switch (_Status)
            {
                case FilterType.Popular:
                    if (!(_FragmentGameInfoPopular is null))
                    {
                        _FragmentGameInfoPopular.Delegate_Notify_GameInfoDataUpdated += HandleGameInfoDataUpdated;
                        _FragmentGameInfoPopular.Delegate_Notify_GameInfoSwipeRefresh += HandleGameInfoSwipeRefresh;
                        _FragmentGameInfoPopular.Delegate_Notify_SwitchToGameInfo += NotifySwitchToGameInfo;
                    }
                    break;

                case FilterType.Release:
                    if (!(_FragmentGameInfoRelease is null))
                    {
                        _FragmentGameInfoRelease.Delegate_Notify_GameInfoDataUpdated += HandleGameInfoDataUpdated;
                        _FragmentGameInfoRelease.Delegate_Notify_GameInfoSwipeRefresh += HandleGameInfoSwipeRefresh;
                        _FragmentGameInfoRelease.Delegate_Notify_SwitchToGameInfo += NotifySwitchToGameInfo;
                    }
                    break;

                case FilterType.GamePass:
                    if (!(_FragmentGameInfoGamePass is null))
                    {
                        _FragmentGameInfoGamePass.Delegate_Notify_GameInfoDataUpdated += HandleGameInfoDataUpdated;
                        _FragmentGameInfoGamePass.Delegate_Notify_GameInfoSwipeRefresh += HandleGameInfoSwipeRefresh;
                        _FragmentGameInfoGamePass.Delegate_Notify_SwitchToGameInfo += NotifySwitchToGameInfo;
                    }
                    break;

                case FilterType.Gold:

                    break;
            }
        }

        void HandleFragmentReady(FRAGMENT_TYPE _Type)
        {
            Delegate_Notify_FragmentReady?.Invoke(_Type);
        }

        /// <summary>
        /// Every fragment field that is not null loses all four handlers. Removing a handler that
        /// was never added has no effect, which covers the Gold fragment that only subscribed
        /// FragmentReady.
        /// </summary>
        public void FinalizeGameInfoViewPagerAdapter()
        {
            if (!(_FragmentGameInfoPopular is null))
            {
                _FragmentGameInfoPopular.Delegate_Notify_GameInfoDataUpdated -= HandleGameInfoDataUpdated;
                _FragmentGameInfoPopular.Delegate_Notify_SwitchToGameInfo -= NotifySwitchToGameInfo;
                _FragmentGameInfoPopular.Delegate_Notify_GameInfoSwipeRefresh -= HandleGameInfoSwipeRefresh;
                _FragmentGameInfoPopular.Delegate_Notify_FragmentReady -= HandleFragmentReady;
            }
            if (!(_FragmentGameInfoRelease is null))
            {
                _FragmentGameInfoRelease.Delegate_Notify_GameInfoDataUpdated -= HandleGameInfoDataUpdated;
                _FragmentGameInfoRelease.Delegate_Notify_SwitchToGameInfo -= NotifySwitchToGameInfo;
                _FragmentGameInfoRelease.Delegate_Notify_GameInfoSwipeRefresh -= HandleGameInfoSwipeRefresh;
                _FragmentGameInfoRelease.Delegate_Notify_FragmentReady -= HandleFragmentReady;
            }

            if (!(_FragmentGameInfoGamePass is null))
            {
                _FragmentGameInfoGamePass.Delegate_Notify_GameInfoDataUpdated -= HandleGameInfoDataUpdated;
                _FragmentGameInfoGamePass.Delegate_Notify_SwitchToGameInfo -= NotifySwitchToGameInfo;
                _FragmentGameInfoGamePass.Delegate_Notify_GameInfoSwipeRefresh -= HandleGameInfoSwipeRefresh;
                _FragmentGameInfoGamePass.Delegate_Notify_FragmentReady -= HandleFragmentReady;
            }

            if (!(_FragmentGameInfoGold is null))
            {
                _FragmentGameInfoGold.Delegate_Notify_GameInfoDataUpdated -= HandleGameInfoDataUpdated;
                _FragmentGameInfoGold.Delegate_Notify_SwitchToGameInfo -= NotifySwitchToGameInfo;
                _FragmentGameInfoGold.Delegate_Notify_GameInfoSwipeRefresh -= HandleGameInfoSwipeRefresh;
                _FragmentGameInfoGold.Delegate_Notify_FragmentReady -= HandleFragmentReady;
            }
        }

        /// <summary>
        /// Only the GamePass page takes part in search, so the reset goes only to that fragment.
        /// </summary>
        public void ResetSearch()
        {
            if (!(_FragmentGameInfoGamePass is null))
            {
                _FragmentGameInfoGamePass.ResetSearch();
            }
        }

        /// <summary>
        /// The fragment fields are used without a null check, so the page's fragment must already
        /// have been created through GetItem.
        /// </summary>
        public void ClearListOnScreen(PAGE_TYPE _PageType)
        {
            switch (_PageType)
            {
                case PAGE_TYPE.GameInfoPopular:
                    _FragmentGameInfoPopular.ClearListOnScreen();
                    break;

                case PAGE_TYPE.GameInfoRelease:
                    _FragmentGameInfoRelease.ClearListOnScreen();
                    break;

                case PAGE_TYPE.GameInfoGamePass:
                    _FragmentGameInfoGamePass.ClearListOnScreen();
                    break;

                case PAGE_TYPE.GameInfoGold:

                    break;
            }
        }

        /// <summary>
        /// Runs on the caller's thread, unlike HandleGameInfoDataUpdated, and sends the refresh
        /// only to the fragment that matches the filter.
        /// </summary>
        void HandleGameInfoSwipeRefresh(FilterType _Type)
        {
            switch (_Type)
            {
                case FilterType.Popular:
                    if (!(_FragmentGameInfoPopular is null))
                    {
                        _FragmentGameInfoPopular.HandleSwipeRefresh();
                    }
                    break;

                case FilterType.Release:
                    if (!(_FragmentGameInfoRelease is null))
                    {
                        _FragmentGameInfoRelease.HandleSwipeRefresh();
                    }
                    break;

                case FilterType.GamePass:
                    if (!(_FragmentGameInfoGamePass is null))
                    {
                        _FragmentGameInfoGamePass.HandleSwipeRefresh();
                    }
                    break;

                case FilterType.Gold:

                    break;
            }
        }

        void NotifySwitchToGameInfo(string _TitleID)
        {
            Delegate_Notify_SwitchToGameInfo?.Invoke(_TitleID);
        }

        /// <summary>
        /// The update type defaults to ADD and is passed on only to the GamePass fragment; Popular
        /// and Release refresh without it. The switch runs inside Post, so the refresh happens on
        /// the main synchronization context whatever thread raised the event.
        /// </summary>
        void HandleGameInfoDataUpdated(FilterType _Type, DATA_UPDATE_TYPE _UpdateType = DATA_UPDATE_TYPE.ADD)
        {
            AndroidApp.SynchronizationContext.Post(_ =>
            {
                switch (_Type)
                {
                    case FilterType.Popular:
                        if (!(_FragmentGameInfoPopular is null))
                        {
                            _FragmentGameInfoPopular.RefreshGameInfo();
                        }
                        break;

                    case FilterType.Release:
                        if (!(_FragmentGameInfoRelease is null))
                        {
                            _FragmentGameInfoRelease.RefreshGameInfo();
                        }
                        break;

                    case FilterType.GamePass:
                        if (!(_FragmentGameInfoGamePass is null))
                        {
                            _FragmentGameInfoGamePass.RefreshGameInfo(_UpdateType);
                        }
                        break;

                    case FilterType.Gold:

                        break;
                }
            }, null);
        }

        /// <summary>
        /// Sorting by filter and keyword applies only to the GamePass fragment.
        /// </summary>
        public void ReSort(FilterType _FilterType, string _Keyword)
        {
            if (!(_FragmentGameInfoGamePass is null))
            {
                _FragmentGameInfoGamePass.RefreshSort(_FilterType, _Keyword);
            }
        }

        /// <summary>
        /// Refreshes the three pages that Count exposes; Clear below also covers the Gold fragment.
        /// </summary>
        public void Refresh()
        {
            if (!(_FragmentGameInfoPopular is null))
            {
                _FragmentGameInfoPopular.Refresh();
            }
            if (!(_FragmentGameInfoRelease is null))
            {
                _FragmentGameInfoRelease.Refresh();
            }
            if (!(_FragmentGameInfoGamePass is null))
            {
                _FragmentGameInfoGamePass.Refresh();
            }
        }

        public void Clear()
        {
            if (!(_FragmentGameInfoPopular is null))
            {
                _FragmentGameInfoPopular.Clear();
            }
            if (!(_FragmentGameInfoRelease is null))
            {
                _FragmentGameInfoRelease.Clear();
            }
            if (!(_FragmentGameInfoGamePass is null))
            {
                _FragmentGameInfoGamePass.Clear();
            }
            if (!(_FragmentGameInfoGold is null))
            {
                _FragmentGameInfoGold.Clear();
            }
        }

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            // Titles follow the same positions as GetItem: 0 is Release, 1 is Popular, 2 is
            // GamePass, and any other position takes the Gold branch.
            if(position == 0)
            {
                return new Java.Lang.String(MultipleLanguage.Description(DESCRIPTION_CONTENT.DESC_48));
            }
            else if (position == 1)
            {
                return new Java.Lang.String(MultipleLanguage.Description(DESCRIPTION_CONTENT.DESC_47));
            }
            else if (position == 2)
            {
                return new Java.Lang.String(MultipleLanguage.Description(DESCRIPTION_CONTENT.DESC_49));
            }
            else
            {
                return new Java.Lang.String(MultipleLanguage.Description(DESCRIPTION_CONTENT.DESC_50));
            }
        }

        public override int Count
        {
            get
            {
                // Three pages, so the ViewPager requests positions 0 to 2.
                return 3;
            }
        }

        void ResetFragment(int _Position)
        {
            // FragmentPagerAdapter tags each page fragment as "android:switcher:" plus the
            // container id and the position, so this lookup works only when the hosting
            // ViewPager's id is GameInfoViewPager. For example, position 1 looks for the tag
            // ending ":1".
            var Fragment = _FragmentManager.FindFragmentByTag("android:switcher:" + Resource.Id.GameInfoViewPager + ":" + _Position);

            // CommitNow removes the fragment synchronously, so the lookup in base.InstantiateItem
            // finds nothing and calls GetItem. AllowingStateLoss lets the removal go ahead even
            // after the activity state has been saved.
            if (Fragment != null)
                _FragmentManager.BeginTransaction().Remove(Fragment).CommitNowAllowingStateLoss();
        }

        public override Java.Lang.Object InstantiateItem(Android.Views.ViewGroup container, int position)
        {
            // The old fragment must be removed before the base call; otherwise the base adapter
            // would reattach the fragment it already knows instead of the instance returned by
            // GetItem, and that fragment may not have this adapter's handlers attached.
            ResetFragment(position);
            return base.InstantiateItem(container, position);
        }

        public override Fragment GetItem(int position)
        {
            // Each branch creates its fragment only on the first request and subscribes
            // FragmentReady before the other events. Later requests return the same cached
            // instance.
            if(position == 0)
            {
                if (_FragmentGameInfoRelease is null)
                {
                    _FragmentGameInfoRelease = new FragmentGameInfoRelease();
                    _FragmentGameInfoRelease.Delegate_Notify_FragmentReady += HandleFragmentReady;

                    _FragmentGameInfoRelease.RetainInstance = true;
                    InitializeEventNotification(FilterType.Release);
                }

                return _FragmentGameInfoRelease;
            }
            else if(position == 1)
            {
                if (_FragmentGameInfoPopular is null)
                {
                    _FragmentGameInfoPopular = new FragmentGameInfoPopular();
                    _FragmentGameInfoPopular.Delegate_Notify_FragmentReady += HandleFragmentReady;
                    
                    _FragmentGameInfoPopular.RetainInstance = true;
                    InitializeEventNotification(FilterType.Popular);
                }

                return _FragmentGameInfoPopular;
            }
            else if(position == 2)
            {
                if (_FragmentGameInfoGamePass is null)
                {
                    _FragmentGameInfoGamePass = new FragmentGameInfoGamePass();
                    _FragmentGameInfoGamePass.Delegate_Notify_FragmentReady += HandleFragmentReady;

                    _FragmentGameInfoGamePass.RetainInstance = true;
                    InitializeEventNotification(FilterType.GamePass);
                }

                return _FragmentGameInfoGamePass;
            }
            else
            {
                if (_FragmentGameInfoGold is null)
                {
                    _FragmentGameInfoGold = new FragmentGameInfoGold();
                    _FragmentGameInfoGold.Delegate_Notify_FragmentReady += HandleFragmentReady;

                    // Only FragmentReady is subscribed for Gold; InitializeEventNotification is
                    // not called for it.
                    _FragmentGameInfoGold.RetainInstance = true;
                }

                return _FragmentGameInfoGold;
            }
        }
    }
}
