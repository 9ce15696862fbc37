/*
 * Lets a thread block until the fragments a menu item needs have reported ready, for at most five
 * seconds. Fragments call HandleFragementReady, which adds their type to a shared set under Mutex
 * and wakes every waiter. WaitFragmentReady maps the item to its required types and waits on the
 * same lock until all of them are in the set or the deadline passes. Types are never removed from
 * the set, so once a fragment has reported ready, later waits for it return at once.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using AndroidX.Fragment.App;

namespace GameTubePortable.Droid.Classes
{
    public class FragmentLifeCycleManager
    {
        private const int _ReadyTimeout = 5000;
        private readonly object Mutex = new object();
        private HashSet<FRAGMENT_TYPE> _ReadyFragments = new HashSet<FRAGMENT_TYPE>();

        public FragmentLifeCycleManager(FragmentManager _Manager)
        {
        }

        public void HandleFragementReady(FRAGMENT_TYPE _Type)
        {
            lock (Mutex)
            {
                _ReadyFragments.Add(_Type);
                Monitor.PulseAll(Mutex);
            }
        }

        public void WaitFragmentReady(MENU_ITEM _Item)
        {
            FRAGMENT_TYPE[] _Required = GetRequiredFragments(_Item);
            DateTime _Deadline = DateTime.Now.AddMilliseconds(_ReadyTimeout);

            lock (Mutex)
            {
                // An item with no mapping gets an empty array, which TrueForAll accepts
                // immediately, so the wait returns without blocking.
                while (Array.TrueForAll(_Required, _ReadyFragments.Contains) == false)
                {
                    // The remaining time is recomputed after every wake-up because PulseAll fires
                    // whenever any fragment reports ready, needed or not. For example, woken 1200
                    // ms in, the next wait is about 3800 ms.
                    int _Remaining = (int)(_Deadline - DateTime.Now).TotalMilliseconds;
                    if (_Remaining <= 0)
                    {
                        // A timeout only logs and returns, so the caller goes on as if the
                        // fragments were ready.
                        DebugMessage.Instance.CriticalError("WaitFragmentReady timeout : " + _Item.ToString());
                        return;
                    }
                    // Monitor.Wait releases Mutex while waiting, which is what lets
                    // HandleFragementReady take the lock and add a type.
                    Monitor.Wait(Mutex, _Remaining);
                }
            }
        }

        private FRAGMENT_TYPE[] GetRequiredFragments(MENU_ITEM _Item)
        {
            switch (_Item)
            {
                case MENU_ITEM.IN_THE_CAPTURES:
                    return new FRAGMENT_TYPE[] { FRAGMENT_TYPE.SCREENSHOT, FRAGMENT_TYPE.PROFILE };
                case MENU_ITEM.GAMERTAG_SETUP:
                case MENU_ITEM.MY_CHOICES_FROM_GAMEINFO:
                case MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT:
                    return new FRAGMENT_TYPE[] { FRAGMENT_TYPE.COMMON_GAMECLIP, FRAGMENT_TYPE.FRIEND_PROFILE };
                case MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO:
                    return new FRAGMENT_TYPE[] { FRAGMENT_TYPE.FRIEND };
                case MENU_ITEM.GAME_INFO:
                    return new FRAGMENT_TYPE[] { FRAGMENT_TYPE.GAMEINFO };
                case MENU_ITEM.GAME_DISCOUNT:
                    return new FRAGMENT_TYPE[] { FRAGMENT_TYPE.FRAGMENT_GAME_DISCOUNT_GAME };
                case MENU_ITEM.GAMERTAG_LOGIN:
                case MENU_ITEM.GAMERTAG_CONNECTION_OPTION:
                    return new FRAGMENT_TYPE[] { FRAGMENT_TYPE.SETUP };
            }
            return new FRAGMENT_TYPE[0];
        }
    }
}
