using Android.App;
using Android.OS;
using Firebase.Analytics;

namespace GameTubePortable.Droid.Classes
{
    public class FirebaseAnalyticsManager
    {
        private static readonly FirebaseAnalyticsManager _Instance = new FirebaseAnalyticsManager();
        private FirebaseAnalytics _FirebaseAnalytics = null;

        public static FirebaseAnalyticsManager Instance => _Instance;

        private FirebaseAnalyticsManager()
        {
        }

        public void Initialize(Activity _Activity)
        {
            _FirebaseAnalytics = FirebaseAnalytics.GetInstance(_Activity);
        }

        public void LogEvent(BEHAVIOR_TYPE _Type, string _Message)
        {
            // Events logged before Initialize has run are dropped, not queued, because there is no
            // analytics instance to send them to yet.
            if (_FirebaseAnalytics == null)
            {
                return;
            }

            var _Bundle = new Bundle();
            _Bundle.PutString("item_name", _Message);
            // The event name is the enum member's name, and the message always goes under the
            // "item_name" key.
            _FirebaseAnalytics.LogEvent(_Type.ToString(), _Bundle);
        }
    }
}
