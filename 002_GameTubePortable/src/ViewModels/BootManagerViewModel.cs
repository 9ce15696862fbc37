using System;
using System.Threading;

namespace GameTubePortable.ViewModels
{
    /// <summary>
    /// Lazily created singleton that picks the first menu on launch and coordinates threads that
    /// wait for a token refresh.
    /// </summary>
    public class BootManagerViewModel
    {
        public enum AUTHORIZATION_TOKEN_STATE
        {
            INVALID_ID,
            GAMERTAG_LOGIN_AUTHORIZING,
            TOKEN_EXPIRED,
            TOKEN_DIDNT_NEED_REFRESH,
            TOKEN_REFRESH_FAIL
        }

        private static readonly object Mutex = new object();
        private static BootManagerViewModel _Instance = null;

        private readonly object _TokenMutex = new object();
        private AUTHORIZATION_TOKEN_STATE _TokenState = AUTHORIZATION_TOKEN_STATE.INVALID_ID;
        private SettingViewModel _SettingViewModel = SettingViewModel.Instance;

        public event MediaViewModel.Notify_Message_Updated Delegate_Notify_Message_Updated;

        public static BootManagerViewModel Instance
        {
            get
            {
                // The lock makes sure concurrent first reads create only one instance.
                lock (Mutex)
                {
                    if (_Instance == null)
                    {
                        _Instance = new BootManagerViewModel();
                    }
                }
                return _Instance;
            }
        }

        private BootManagerViewModel()
        {
        }

        public MENU_ITEM GetFirstLaunchMenuItem()
        {
            // Either being authorized or being logged in with a gamertag is enough to skip the
            // login menu.
            if (_SettingViewModel.IsAuthorized() == false && _SettingViewModel.IsGamertagLogined() == false)
            {
                return MENU_ITEM.GAMERTAG_LOGIN;
            }
            return MENU_ITEM.IN_THE_CAPTURES;
        }

        public bool NeedToRefreshData()
        {
            // The check is strictly greater than. For example, with a duration of 600, exactly 600
            // seconds since RefreshTime is not yet due.
            return DateTime.Now.Subtract(_SettingViewModel.RefreshTime).TotalSeconds > GameTubeConfiguration.REFRESH_MEDIADATA_DURATION;
        }

        public bool ShowAuthorizePrompt()
        {
            return _SettingViewModel.ShowAuthorizePrompt();
        }

        public AUTHORIZATION_TOKEN_STATE GetTokenStatus()
        {
            return _TokenState;
        }

        public void SetTokenStatus(AUTHORIZATION_TOKEN_STATE _State)
        {
            lock (_TokenMutex)
            {
                _TokenState = _State;
                // PulseAll must be called while holding _TokenMutex. It wakes every thread blocked
                // in WaitTokenRefresh so each one rechecks the new state.
                Monitor.PulseAll(_TokenMutex);
            }
            // Raised after the lock is released, so handlers never run while holding _TokenMutex.
            Delegate_Notify_Message_Updated?.Invoke("Token state : " + _State.ToString(), DebugLevel.BOOT);
        }

        public void WaitTokenRefresh()
        {
            lock (_TokenMutex)
            {
                // A loop rather than a single Wait: every state change wakes the waiters, and they
                // block again while the state is still TOKEN_EXPIRED. Returns at once if the token
                // is not expired.
                while (_TokenState == AUTHORIZATION_TOKEN_STATE.TOKEN_EXPIRED)
                {
                    Monitor.Wait(_TokenMutex);
                }
            }
        }
    }
}
