using Android.App;
using Android.Content.PM;
using AndroidX.Core.App;
using AndroidX.Core.Content;

namespace GameTubePortable.Droid.Classes
{
    public class PermissionRequest
    {
        public enum REQUEST_RESULT
        {
            NO_NEED_PERMISSION,
            ALREADY_GRANTED,
            NOT_GRANTED,
            REQUESTING
        }

        /// <summary>
        /// Passed to RequestPermissions so the activity's permission result callback can be matched
        /// to this request.
        /// </summary>
        public const int _RequestCode = 0;
        private readonly string[] _Permissions = { "android.permission.WRITE_EXTERNAL_STORAGE" };
        private Activity _Activity = null;

        public PAGE_TYPE _Page_Type_Selected;
        public DOWNLOAD_TYPE _Download_Type_Selected;

        public PermissionRequest(Activity _ParentActivity)
        {
            _Activity = _ParentActivity;
        }

        public REQUEST_RESULT CheckPermission()
        {
            // Only the first entry is checked; the array holds one permission.
            if (ContextCompat.CheckSelfPermission(_Activity, _Permissions[0]) == Permission.Granted)
            {
                return REQUEST_RESULT.ALREADY_GRANTED;
            }
            return REQUEST_RESULT.NOT_GRANTED;
        }

        /// <summary>
        /// REQUESTING means the user's answer arrives later through the activity, so callers must
        /// not treat it as granted.
        /// </summary>
        public REQUEST_RESULT TryGetPermission()
        {
            var _Result = CheckPermission();
            if (_Result == REQUEST_RESULT.NOT_GRANTED)
            {
                ActivityCompat.RequestPermissions(_Activity, _Permissions, _RequestCode);
                return REQUEST_RESULT.REQUESTING;
            }
            return _Result;
        }
    }
}
