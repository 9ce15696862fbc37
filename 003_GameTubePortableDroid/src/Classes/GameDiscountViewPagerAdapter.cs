/*
 * Supplies a view pager with two fragment pages, game discounts at position 0 and DLC discounts at
 * position 1, and passes events between them and the hosting code. GetItem creates each fragment
 * on first request, keeps it in a field with RetainInstance set, and subscribes to its
 * data-updated, swipe-refresh, switch and ready events. Ready and switch notifications are raised
 * again through this adapter's own events. Data updates are posted to the application's
 * synchronization context before the matching fragment is asked to refresh. Calls such as ReSort,
 * Refresh and Clear go to whichever fragments exist, and FinalizeGameDiscountViewPagerAdapter
 * removes the subscriptions.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;

using GameTubePortable.Models;
using GameTubePortable.ViewModels;

using Debug = System.Diagnostics.Debug;

namespace GameTubePortable.Droid.Classes
{
    class GameDiscountViewPagerAdapter : FragmentPagerAdapter
    {
        public delegate void Notify_FragmentReady(FRAGMENT_TYPE _PageType);
        /// <summary>
        /// Both outgoing events start with an empty handler, so they can be raised when nothing has
        /// subscribed.
        /// </summary>
        public event Notify_FragmentReady Delegate_Notify_FragmentReady = delegate { };
        public event Notify_SwitchToGameDiscount Delegate_Notify_SwitchToGameDiscount = delegate { };
        /// <summary>
        /// Cached page fragments; each stays null until the pager first asks for its position.
        /// </summary>
        Fragments.FragmentGameDiscount _FragmentGameDiscountGame = null;
        Fragments.FragmentGameDiscount _FragmentGameDiscountDLC = null;
        AndroidX.Fragment.App.FragmentManager _FragmentManager = null;
        private Activity _ParentActivity = null;
        public GameDiscountViewPagerAdapter(AndroidX.Fragment.App.FragmentManager _FManager, Activity _Activity) : base(_FManager) 
        {
            _ParentActivity = _Activity;
            _FragmentManager = _FManager;
        }

        /// <summary>
        /// Subscribes this adapter to the chosen fragment's events. GetItem calls it right after
        /// creating the fragment, so each fragment is subscribed once; a fragment that is still
        /// null is skipped.
        /// </summary>
        public void InitializeEventNotification(FilterType _Status)
        {
            switch (_Status)
            {
                case FilterType.TYPE_GAMEDICOUNT_GAME:
                    {
                        if (_FragmentGameDiscountGame != null)
                        {
                            _FragmentGameDiscountGame.Delegate_Notify_GameDiscountDataUpdated += new Fragments.Notify_GameDiscountDataUpdated(HandleGameDiscountDataUpdated);
                            _FragmentGameDiscountGame.Delegate_Notify_GameDiscountSwipeRefresh += new Fragments.Notify_GameDiscountSwipeRefresh(HandleGameDiscountSwipeRefresh);
                            _FragmentGameDiscountGame.Delegate_Notify_SwitchToGameDiscount += new Notify_SwitchToGameDiscount(NotifySwitchToGameDiscount);
                        }
                    }
                    break;
                case FilterType.TYPE_GAMEDICOUNT_DLC:
                    {
                        if (_FragmentGameDiscountDLC != null)
                        {
                            _FragmentGameDiscountDLC.Delegate_Notify_GameDiscountDataUpdated += new Fragments.Notify_GameDiscountDataUpdated(HandleGameDiscountDataUpdated);
                            _FragmentGameDiscountDLC.Delegate_Notify_GameDiscountSwipeRefresh += new Fragments.Notify_GameDiscountSwipeRefresh(HandleGameDiscountSwipeRefresh);
                            _FragmentGameDiscountDLC.Delegate_Notify_SwitchToGameDiscount += new Notify_SwitchToGameDiscount(NotifySwitchToGameDiscount);
                        }
                    }
                    break;
            }
        }
        private void HandleFragmentReady(FRAGMENT_TYPE _Type)
        {
            Delegate_Notify_FragmentReady(_Type);
        }
        /// <summary>
        /// Removing a newly constructed delegate works because delegate equality compares target
        /// and method, so each line removes the handler added earlier. The ready subscription added
        /// in GetItem is removed here too.
        /// </summary>
        public void FinalizeGameDiscountViewPagerAdapter()
        {
            if (_FragmentGameDiscountGame != null)
            {
                _FragmentGameDiscountGame.Delegate_Notify_GameDiscountDataUpdated       -= new Fragments.Notify_GameDiscountDataUpdated(HandleGameDiscountDataUpdated);
                _FragmentGameDiscountGame.Delegate_Notify_SwitchToGameDiscount          -= new Notify_SwitchToGameDiscount(NotifySwitchToGameDiscount);
                _FragmentGameDiscountGame.Delegate_Notify_GameDiscountSwipeRefresh      -= new Fragments.Notify_GameDiscountSwipeRefresh(HandleGameDiscountSwipeRefresh);
                _FragmentGameDiscountGame.Delegate_Notify_FragmentReady                 -= new Fragments.FragmentGameDiscount.Notify_FragmentReady(HandleFragmentReady);
            }
            if (_FragmentGameDiscountDLC != null)
            {
                _FragmentGameDiscountDLC.Delegate_Notify_GameDiscountDataUpdated        -= new Fragments.Notify_GameDiscountDataUpdated(HandleGameDiscountDataUpdated);
                _FragmentGameDiscountDLC.Delegate_Notify_SwitchToGameDiscount           -= new Notify_SwitchToGameDiscount(NotifySwitchToGameDiscount);
                _FragmentGameDiscountDLC.Delegate_Notify_GameDiscountSwipeRefresh       -= new Fragments.Notify_GameDiscountSwipeRefresh(HandleGameDiscountSwipeRefresh);
                _FragmentGameDiscountDLC.Delegate_Notify_FragmentReady                  -= new Fragments.FragmentGameDiscount.Notify_FragmentReady(HandleFragmentReady);
            }
        }
        public void ResetSearch()
        {
        }
        /// <summary>
        /// Only the two discount page types are handled; other values are ignored.
        /// </summary>
        public void ClearListOnScreen(PAGE_TYPE _PageType)
        {
            if(_PageType == PAGE_TYPE.PAGE_GAME_DISCOUNT_GAME)
            {
                _FragmentGameDiscountGame.ClearListOnScreen();
            }
            else if (_PageType == PAGE_TYPE.PAGE_GAME_DISCOUNT_DLC)
            {
                _FragmentGameDiscountDLC.ClearListOnScreen();
            }
        }
        /// <summary>
        /// Sends a swipe refresh to the fragment that matches the filter type; other types and
        /// fragments not yet created are ignored.
        /// </summary>
        public void HandleGameDiscountSwipeRefresh(FilterType _Type)
        {
            switch (_Type)
            {
                case FilterType.TYPE_GAMEDICOUNT_GAME:
                    {
                        if (_FragmentGameDiscountGame != null)
                        {
                            _FragmentGameDiscountGame.HandleSwipeRefresh();
                        }
                    }
                    break;
                case FilterType.TYPE_GAMEDICOUNT_DLC:
                    {
                        if (_FragmentGameDiscountDLC != null)
                        {
                            _FragmentGameDiscountDLC.HandleSwipeRefresh();
                        }
                    }
                    break;
            }
            
        }
        private void NotifySwitchToGameDiscount(string _TitleID)
        {
            Delegate_Notify_SwitchToGameDiscount(_TitleID);
        }
        /// <summary>
        /// Posts the work to Application.SynchronizationContext, so the fragment refresh runs on
        /// the UI thread whichever thread raised the update. The fragment is always asked for
        /// DATA_REQUEST_UPDATE; _UpdateType is not read.
        /// </summary>
        private void HandleGameDiscountDataUpdated(FilterType _Type, DATA_UPDATE_TYPE _UpdateType = DATA_UPDATE_TYPE.INIT_REQUEST)
        {
            Application.SynchronizationContext.Post(delegate (object _State)
            {
                switch (_Type)
                {
                    case FilterType.TYPE_GAMEDICOUNT_GAME:
                        {
                            if (_FragmentGameDiscountGame != null)
                            {
                                _FragmentGameDiscountGame.RefreshGameDiscount(DATA_UPDATE_TYPE.DATA_REQUEST_UPDATE);
                            }
                        }
                        break;
                    case FilterType.TYPE_GAMEDICOUNT_DLC:
                        {
                            if (_FragmentGameDiscountDLC != null)
                            {
                                _FragmentGameDiscountDLC.RefreshGameDiscount(DATA_UPDATE_TYPE.DATA_REQUEST_UPDATE);
                            }
                        }
                        break;
                }
            }, null);
        }
        /// <summary>
        /// Applies the same sort and keyword to both pages, skipping any page not yet created.
        /// </summary>
        public void ReSort(FilterType _FilterType, String _Keyword)
        {
            if (_FragmentGameDiscountGame != null)
            {
                _FragmentGameDiscountGame.RefreshSort(_FilterType, _Keyword);
            }
            if (_FragmentGameDiscountDLC != null)
            {
                _FragmentGameDiscountDLC.RefreshSort(_FilterType, _Keyword);
            }
        }
        public void Refresh()
        {
            if (_FragmentGameDiscountGame != null)
            {
                _FragmentGameDiscountGame.Refresh();
            }
            if (_FragmentGameDiscountDLC != null)
            {
                _FragmentGameDiscountDLC.Refresh();
            }
        }
        public void Clear()
        {
            if (_FragmentGameDiscountGame != null)
            {
                _FragmentGameDiscountGame.Clear();
            }
            if (_FragmentGameDiscountDLC != null)
            {
                _FragmentGameDiscountDLC.Clear();
            }
        }
        /// <summary>
        /// Position 0 gets the game category label; any other position gets the DLC label.
        /// </summary>
        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            if (position == 0)
            {
                return new Java.Lang.String(MultipleLanguage.Description(DESCRIPTION_CONTENT.LANGUAGE_CATEGORY_GAME));
            }
            else
            {
                return new Java.Lang.String(MultipleLanguage.Description(DESCRIPTION_CONTENT.LANGUAGE_CATEGORY_DLC));
            }
        }
        /// <summary>
        /// Fixed at two pages, matching the two fragments that GetItem builds.
        /// </summary>
        public override int Count
        {
            get { return 2; }
        }
        /// <summary>
        /// Finds a fragment stored under the tag "android:switcher:" + container id + ":" +
        /// position and removes it synchronously. State loss is allowed, so the removal still
        /// commits after the state has been saved.
        /// </summary>
        private void ResetFragment(int _Position)
        {
            AndroidX.Fragment.App.Fragment _SearchResultFragment = _FragmentManager.FindFragmentByTag("android:switcher:" + Resource.Id.player_container + ":" + _Position);
            if (_SearchResultFragment != null)
            {
                _FragmentManager.BeginTransaction().Remove(_SearchResultFragment).CommitNowAllowingStateLoss();
            }
        }
        /// <summary>
        /// The tagged fragment is removed first, so the base InstantiateItem finds no fragment
        /// under its tag and calls GetItem, which returns the cached instance to be added again.
        /// </summary>
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            ResetFragment(position);
            return base.InstantiateItem(container, position);
        }
        /// <summary>
        /// Creates each page fragment once and returns the cached instance on later calls. Position
        /// 0 gives the game page, 1 gives the DLC page, and any other position falls back to the
        /// game page.
        /// </summary>
        public override AndroidX.Fragment.App.Fragment GetItem(int position)
        {
            switch (position)
            {
                case 0 :
                    {
                        if (_FragmentGameDiscountGame == null)
                        {
                            _FragmentGameDiscountGame = new Fragments.FragmentGameDiscountGame();
                            _FragmentGameDiscountGame.Delegate_Notify_FragmentReady += new Fragments.FragmentGameDiscount.Notify_FragmentReady(HandleFragmentReady);
                            // Keeps the fragment instance across configuration changes instead of
                            // recreating it.
                            _FragmentGameDiscountGame.RetainInstance = true;
                            InitializeEventNotification(FilterType.TYPE_GAMEDICOUNT_GAME);
                        }
                        return _FragmentGameDiscountGame;
                    }
                default : 
                    {
                        if(position == 1)
                        {
                            if (_FragmentGameDiscountDLC == null)
                            {
                                _FragmentGameDiscountDLC = new Fragments.FragmentGameDiscountDLC();
                                _FragmentGameDiscountDLC.Delegate_Notify_FragmentReady += new Fragments.FragmentGameDiscount.Notify_FragmentReady(HandleFragmentReady);
                                _FragmentGameDiscountDLC.RetainInstance = true;
                                InitializeEventNotification(FilterType.TYPE_GAMEDICOUNT_DLC);
                            }
                            return _FragmentGameDiscountDLC;
                        }
                        
                        if (_FragmentGameDiscountGame == null)
                        {
                            _FragmentGameDiscountGame = new Fragments.FragmentGameDiscountGame();
                            _FragmentGameDiscountGame.Delegate_Notify_FragmentReady += new Fragments.FragmentGameDiscount.Notify_FragmentReady(HandleFragmentReady);
                            _FragmentGameDiscountGame.RetainInstance = true;
                            InitializeEventNotification(FilterType.TYPE_GAMEDICOUNT_GAME);
                        }
                        return _FragmentGameDiscountGame;
                    }
            }
        }
    }
}
