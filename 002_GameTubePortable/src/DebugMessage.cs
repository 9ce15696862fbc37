/*
 * Process-wide debug sink reached through the static Instance property. Only ToastMessage has a
 * body: it appends messages of two chosen levels to a public list, while every other logging
 * method is empty and ignores its argument.
 */
using System.Collections.Generic;

namespace GameTubePortable
{
    public class DebugMessage
    {
        public static readonly bool DEBUG_MODE = false;

        private static readonly DebugMessage _Instance = new DebugMessage();
        private static readonly object Mutex = new object();
        public List<string> _ToastMessageList = new List<string>();

        private System.DateTime _PreTime = System.DateTime.Now;
        private double _AccumulateTime;
        private System.Nullable<System.DateTime> _PreAccumulateTime;

        /// <summary>
        /// Messages at the default NONE level, or at any level other than MANDATORY and
        /// MAIN_ACTIVITY_LIFECYCLE, are dropped; kept ones go to the singleton's list even when
        /// this is called on another instance.
        /// </summary>
        public void ToastMessage(string _Message, DebugLevel _Level = DebugLevel.NONE)
        {
            if (DebugLevel.MANDATORY == _Level || DebugLevel.MAIN_ACTIVITY_LIFECYCLE == _Level)
            {
                Instance._ToastMessageList.Add(_Message);
            }
        }

        public static DebugMessage Instance
        {
            get { return _Instance; }
        }

        public void CriticalError(string _strMessage)
        {
        }

        public void DBDebug(string _strMessage)
        {
        }

        public void Warning(string _strMessage)
        {
        }

        public void Printf(string _strMessage)
        {
        }

        public void BackAgent(string _strMessage)
        {
        }

        public void TimerMonitor(string _strMessage)
        {
        }

        public void Performance(string _strMessage)
        {

        }

        public void AccumulateTime(string _strMessage, bool _StartTime = false)
        {

        }

    }
}
