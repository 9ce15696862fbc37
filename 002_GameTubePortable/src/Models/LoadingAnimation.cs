/*
 * Holds and drives a loading indicator in two ways. `RefreshLoading` sets this object's text and
 * show/run flags for a given `LOADING_TYPE`. `ShowLoading` records the type and raises
 * `Delegate_Notify_LoadingStatus_Updated` so subscribers can react. A shared static `Instance`
 * exists, but the public constructor also lets subclasses such as list items keep separate state.
 */
namespace GameTubePortable.Models
{
    public class LoadingAnimation : NotifyPropertyClass
    {
        private bool _RunLoading = false;
        private bool _ShowLoading = false;
        /// <summary>
        /// Only `ShowLoading` changes this field; `RefreshLoading` leaves it alone.
        /// `GetLoadingType` therefore reports the last type passed to `ShowLoading`, starting from
        /// NONE.
        /// </summary>
        private LOADING_TYPE _LoadingType = LOADING_TYPE.NONE;
        private string _LoadingText = string.Empty;

        // Implement _Instance singleton property
        private static readonly LoadingAnimation _Instance = new LoadingAnimation();

        /// <summary>
        /// Subscribers receive the type, label, menu item, text-only flag and page exactly as
        /// passed to `ShowLoading`.
        /// </summary>
        public event Notify_LoadingStatusUpdated Delegate_Notify_LoadingStatus_Updated;

        public LoadingAnimation()
        {
        }

        // Implement _Instance singleton property
        public static LoadingAnimation Instance => _Instance;

        public bool RUN_LOADING
        {
            get
            {
                return this._RunLoading;
            }

            set
            {
                this._RunLoading = value;
            }
        }

        public bool SHOW_LOADING
        {
            get
            {
                return this._ShowLoading;
            }

            set
            {
                this._ShowLoading = value;
            }
        }

        public string LOADING_TEXT
        {
            get
            {
                return this._LoadingText;
            }
            set
            {
                _LoadingText = value;
            }
        }

        public LOADING_TYPE GetLoadingType()
        {
            return this._LoadingType;
        }

        /// <summary>
        /// START_LOADING, START_LOADING_MASK and SHOW_SHARE_DIALOG set the same state: label shown
        /// and animation running. SHOW_MESSAGE_ONLY shows the label with the animation stopped.
        /// STOP_LOADING_MASK keeps the area visible but stops and clears the text. STOP_LOADING
        /// hides and stops but leaves the old text. Any other value, such as NONE, changes nothing.
        /// </summary>
        public void RefreshLoading(LOADING_TYPE _Type, string _Label)
        {
            switch (_Type)
            {
                case LOADING_TYPE.START_LOADING:

                    this.LOADING_TEXT = _Label;
                    this.SHOW_LOADING = true;
                    this.RUN_LOADING = true;
                    break;

                case LOADING_TYPE.START_LOADING_MASK:

                    this.LOADING_TEXT = _Label;
                    this.SHOW_LOADING = true;
                    this.RUN_LOADING = true;
                    break;

                case LOADING_TYPE.SHOW_SHARE_DIALOG:

                    this.LOADING_TEXT = _Label;
                    this.SHOW_LOADING = true;
                    this.RUN_LOADING = true;
                    break;

                case LOADING_TYPE.SHOW_MESSAGE_ONLY:

                    this.LOADING_TEXT = _Label;
                    this.SHOW_LOADING = true;
                    this.RUN_LOADING = false;
                    break;

                case LOADING_TYPE.STOP_LOADING_MASK:
                    this.SHOW_LOADING = true;
                    this.RUN_LOADING = false;
                    this.LOADING_TEXT = "";
                    break;

                case LOADING_TYPE.STOP_LOADING:
                    this.SHOW_LOADING = false;
                    this.RUN_LOADING = false;

                    break;
            }
        }

        /// <summary>
        /// The type is stored before the event fires, so a handler calling `GetLoadingType` sees
        /// the new type. With no subscribers, the null-conditional call does nothing.
        /// </summary>
        public void ShowLoading(LOADING_TYPE _Type, string _Label = "", MENU_ITEM _MenuItem = MENU_ITEM.NONE,
            bool _UpdateTextOnly = false, PAGE_TYPE _Page = PAGE_TYPE.NONE)
        {
            _LoadingType = _Type;
            Delegate_Notify_LoadingStatus_Updated?.Invoke(_Type, _Label, _MenuItem, _UpdateTextOnly, _Page);
        }
    }
}
