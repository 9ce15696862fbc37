/*
 * Pager adapter with a single page backed by one FragmentClub instance, which is created and wired
 * up in the constructor. It subscribes to the fragment's events, forwards ready and switch-to-club
 * notifications to its own events, and turns swipe-refresh and data-update events into calls back
 * on the fragment. Data updates are posted to the application's synchronization context before the
 * fragment is refreshed. Most public methods re-create the fragment if the field is null.
 * FinalizeClubViewPagerAdapter removes every subscription made here.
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
using System.Collections.Concurrent;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using AndroidX.AppCompat.View.Menu;
using Google.Android.Material.Button;
using Google.Android.Material.Chip;

namespace GameTubePortable.Droid.Classes
{
    class ClubViewPagerAdapter : FragmentPagerAdapter
    {
        public delegate void Notify_FragmentReady(FRAGMENT_TYPE _PageType);

        public event Notify_FragmentReady Delegate_Notify_FragmentReady;
        public event Notify_SwitchToClubMode Delegate_Notify_SwitchToClubMode;
        FragmentClub _FragmentClub = null;
        FragmentManager _FragmentManager = null;
        Android.App.Activity _ParentActivity = null;

        public ClubViewPagerAdapter(FragmentManager _FManager, Android.App.Activity _Activity) : base(_FManager)
        {
            _ParentActivity = _Activity;
            _FragmentManager = _FManager;
            Initialize();
        }

        public void InitializeEventNotification(FilterType _Status)
        {
            // Each call adds the three handlers again, so calling it twice on the same fragment
            // would make each event fire its handler twice.
            _FragmentClub.Delegate_Notify_ClubDataUpdated += HandleClubDataUpdated;
            _FragmentClub.Delegate_Notify_ClubSwipeRefresh += HandleClubSwipeRefresh;
            _FragmentClub.Delegate_Notify_SwitchToClubMode += NotifySwitchToClubMode;
        }

        public void Initialize()
        {
            _FragmentClub = new FragmentClub();
            _FragmentClub.Delegate_Notify_FragmentReady += HandleFragmentReady;

            // RetainInstance keeps the same fragment object across activity re-creation, so the
            // subscriptions made here stay attached to it.
            _FragmentClub.RetainInstance = true;
            InitializeEventNotification(FilterType.Club);
        }

        void HandleFragmentReady(FRAGMENT_TYPE _Type)
        {
            Delegate_Notify_FragmentReady?.Invoke(_Type);
        }

        /// <summary>
        /// Removes all four handlers added in Initialize and InitializeEventNotification, including
        /// FragmentReady.
        /// </summary>
        public void FinalizeClubViewPagerAdapter()
        {
            _FragmentClub.Delegate_Notify_ClubDataUpdated -= HandleClubDataUpdated;
            _FragmentClub.Delegate_Notify_SwitchToClubMode -= NotifySwitchToClubMode;
            _FragmentClub.Delegate_Notify_ClubSwipeRefresh -= HandleClubSwipeRefresh;
            _FragmentClub.Delegate_Notify_FragmentReady -= HandleFragmentReady;
        }

        public void ClearListOnScreen()
        {
            if(_FragmentClub == null)
            {
                Initialize();
            }
            _FragmentClub.ClearListOnScreen();
        }

        void HandleClubSwipeRefresh()
        {
                if (_FragmentClub == null)
                {
                    Initialize();
                }
                // The list is cleared before HandleSwipeRefresh runs, so the refresh starts from
                // an empty screen.
                _FragmentClub.ClearListOnScreen();
                _FragmentClub.HandleSwipeRefresh();
        }

        void NotifySwitchToClubMode()
        {
            Delegate_Notify_SwitchToClubMode?.Invoke();
        }

        void HandleClubDataUpdated()
        {
            if (_FragmentClub == null)
            {
                Initialize();
            }

            // Post queues the refresh on the app's main synchronization context and returns at
            // once, so this handler can be raised from a background thread.
            AndroidApp.SynchronizationContext.Post(_ =>
            {
                    _FragmentClub.RefreshClub();
            }, null);
        }

        public void Refresh()
        {
            // Unlike the other methods, Refresh does not create the fragment; it does nothing when
            // none exists.
            if (_FragmentClub is null)
            {
                return;
            }
            _FragmentClub.Refresh();
        }

        public void Clear()
        {
            if (_FragmentClub == null)
            {
                Initialize();
            }
            _FragmentClub.Clear();
        }

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            // Every position gets the same localized title.
            return new Java.Lang.String(MultipleLanguage.Description(DESCRIPTION_CONTENT.DESC_46));
        }

        public override int Count
        {
            get
            {
                // One page, so the ViewPager only asks for position 0.
                return 1;
            }
        }

        void ResetFragment(int _Position)
        {
        }

        public override Java.Lang.Object InstantiateItem(Android.Views.ViewGroup container, int position)
        {
            ResetFragment(position);
            return base.InstantiateItem(container, position);
        }

        /// <summary>
        /// The position is ignored; the single cached fragment is always returned.
        /// </summary>
        public override Fragment GetItem(int position)
        {
            if (_FragmentClub == null)
            {
                Initialize();
            }
            return _FragmentClub;
        }
    }
}
