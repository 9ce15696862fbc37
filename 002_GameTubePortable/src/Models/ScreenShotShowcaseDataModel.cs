/*
 * List item for a screenshot showcase. It adds a shadow flag and its own main URI, which is stored
 * apart from the base `MainUri`.
 */
namespace GameTubePortable.Models
{
    public class ScreenShotShowcaseDataModel : ListViewBaseDataModel
    {
        private bool _ShowShadow = false;

        public bool ShowShadow
        {
            get
            {
                return this._ShowShadow;
            }
            set
            {
                this._ShowShadow = value;
            }
        }

        /// <summary>
        /// Setting this does not change the base `MainUri`, and `SetListViewBaseDataModel` does not
        /// copy it.
        /// </summary>
        public string ScreenShotMainUri
        {
            get
            {
                return this._ScreenShotMainUri;
            }

            set
            {
                this._ScreenShotMainUri = value;
            }
        }

        private string _ScreenShotMainUri = string.Empty;
    }
}
