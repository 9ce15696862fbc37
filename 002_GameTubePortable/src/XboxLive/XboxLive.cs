/*
 * Rotates through a fixed set of Xbox API keys, tracking each key's remaining request count, and
 * supplies friend-specific storage for the gamer tag and XUID. Initialize seeds one count per key.
 * After each response, RefreshCount stores the count from the rate-limit header. GetAccountStatus
 * then decides whether to keep the current key or move to the next, and GetXboxAPIKey returns the
 * key at the shared _CurrentAccount index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;

using GameTubePortable.Helpers;

namespace GameTubePortable.XboxLive
{
    class MultiAccountManager
    {
        const string XBOXAPI_LIMITED_HEADER = "X-RateLimit-Remaining";
        const int MIN_ACCOUNT = 5;
        const int DEFAULT_COUNT = 10;

        private string[] m_XBOXAPI_KEY =
        {
            "YOUR_XBOXAPI_KEY_1",
            "YOUR_XBOXAPI_KEY_2",
            "YOUR_XBOXAPI_KEY_3"
        };

        /// <summary>
        /// Remaining counts, indexed in parallel with m_XBOXAPI_KEY. It is empty until Initialize
        /// adds 100 per key, so Initialize must run before RefreshCount writes into it.
        /// </summary>
        private List<int> m_XBOXAPI_COUNT = new List<int>();
        private int _CurrentAccount = 0;

        public enum ACCOUNT_STATUS
        {
            RETRY,
            OUT_OF_COUNT,
            NORMAL
        }

        public void Initialize()
        {
            for (int i = 0, cnt = m_XBOXAPI_KEY.Count(); i < cnt; ++i)
            {
                m_XBOXAPI_COUNT.Add(100);
            }
        }

        public string GetXboxAPIKey()
        {
            DebugMessage.Instance.CriticalError("STEP : X-_CurrentAccount is : " + _CurrentAccount.ToString());
            
            if( _CurrentAccount >= m_XBOXAPI_KEY.Length)
            {
                DebugMessage.Instance.CriticalError("STEP : _CurrentAccount is too big");
            }
            
            return m_XBOXAPI_KEY[_CurrentAccount];
        }

        /// <summary>
        /// Moves on once the current key's count is at or below MIN_ACCOUNT. Example: key 0
        /// reporting 5 advances to key 1 and returns RETRY; the last key reporting 5 returns
        /// OUT_OF_COUNT.
        /// </summary>
        public ACCOUNT_STATUS GetAccountStatus()
        {
            if (_CurrentAccount < m_XBOXAPI_COUNT.Count())
            {
                if (m_XBOXAPI_COUNT[_CurrentAccount] <= MIN_ACCOUNT)
                {
                    _CurrentAccount++;
                    return (_CurrentAccount < m_XBOXAPI_COUNT.Count()) ? ACCOUNT_STATUS.RETRY : ACCOUNT_STATUS.OUT_OF_COUNT;
                }
                else return ACCOUNT_STATUS.NORMAL;
            }
            return ACCOUNT_STATUS.OUT_OF_COUNT;
        }

        public void RefreshCount(HttpWebResponse _WebResponse)
        {
            // A missing header gives Convert.ToInt32(null), which is 0, so the key counts as
            // exhausted on the next status check.
            int count = Convert.ToInt32(_WebResponse.Headers[XBOXAPI_LIMITED_HEADER]);
            if (_CurrentAccount < m_XBOXAPI_KEY.Count())
            {
                m_XBOXAPI_COUNT[_CurrentAccount] = count;
            }
            DebugMessage.Instance.Printf("AccuntArray : " + _CurrentAccount.ToString() + " Remain count is : " + count.ToString());
        }
    }

    /// <summary>
    /// Reads and writes the gamer tag and XUID through the friend fields of Settings.
    /// </summary>
    public class XboxLiveFriendManager : XboxLiveManager
    {
        public XboxLiveFriendManager():base()
        {

        }

        protected override void SetGamerTag(string _GamerTag)
        {
            Settings.FriendGamerTag = _GamerTag;
        }

        protected override string GetGamerXUID()
        {
            return Settings.FriendGamerXUID;
        }

        protected override void SetGamerXUID(string _GamerXUID)
        {
            Settings.FriendGamerXUID = _GamerXUID;
        }

        protected override string GetGamerTag()
        {
            return Settings.FriendGamerTag;
        }
    }


   
}
