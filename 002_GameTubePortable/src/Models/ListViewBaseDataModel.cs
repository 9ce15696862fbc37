/*
 * Base model for list entries, holding the common id, tag, title, thumbnail, URI, date and display
 * flags that the item models above fill in. It derives from `LoadingAnimation`, so every item
 * carries its own loading flags too.
 */
using System;

namespace GameTubePortable.Models
{
    public class ListViewBaseDataModel : LoadingAnimation
    {
        // Set for ListView Group Header Display or not
        private bool _SHOW_HEADER = false;

        /// <summary>
        /// ID, SCID, TAG, Title, ThumbnailImg and MainUri start as empty strings, not null.
        /// `TitleSort` and any copy therefore begin from "".
        /// </summary>
        private string _ID = string.Empty;

        private string _SCID = string.Empty;

        private string _TAG = string.Empty;

        private string _Title = string.Empty;

        private string _ThumbnailImg = string.Empty;

        private string _MainUri = string.Empty;

        private bool _ShowTitle = false;

        private bool _AdverVisible = false;

        /// <summary>
        /// Set to the time the object is built, so an item that never gets a real date sorts as
        /// newest.
        /// </summary>
        private DateTime _PublishedDate = DateTime.Now;

        /// <summary>
        /// Copies six fields from another item: thumbnail, title, date, URI, ID and SCID. TAG,
        /// SHOW_HEADER, ShowTitle and AdverVisible are not copied and keep this object's own
        /// values.
        /// </summary>
        public void SetListViewBaseDataModel(ListViewBaseDataModel _Input)
        {
            this.ThumbnailImg = _Input.ThumbnailImg;
            this.Title = _Input.Title;
            this.PublishedDate = _Input.PublishedDate;
            this.MainUri = _Input.MainUri;
            this.ID = _Input.ID;
            this.SCID = _Input.SCID;
        }

        public string ID
        {
            get
            {
                return this._ID;
            }

            set
            {
                this._ID = value;
            }
        }

        public string SCID
        {
            get
            {
                return this._SCID;
            }

            set
            {
                this._SCID = value;
            }
        }

        public string TAG
        {
            get
            {
                return this._TAG;
            }

            set
            {
                this._TAG = value;
            }
        }

        public bool SHOW_HEADER
        {
            get
            {
                return this._SHOW_HEADER;
            }

            set
            {
                this._SHOW_HEADER = value;
            }
        }

        public string Title
        {
            get
            {
                return this._Title;
            }

            set
            {
                this._Title = value;
            }
        }

        public string ThumbnailImg
        {
            get
            {
                return this._ThumbnailImg;
            }

            set
            {
                this._ThumbnailImg = value;
            }
        }

        public string MainUri
        {
            get
            {
                return this._MainUri;
            }

            set
            {
                this._MainUri = value;
            }
        }

        public bool ShowTitle
        {
            get
            {
                return this._ShowTitle;
            }

            set
            {
                this._ShowTitle = value;
            }
        }

        public DateTime PublishedDate
        {
            get
            {
                return this._PublishedDate;
            }

            set
            {
                this._PublishedDate = value;
            }
        }

        // for ListView GroupHeader Sort Function Only
        public DateTime PublishedDateSort
        {
            get
            {
                return this.PublishedDate;
            }
        }

        // for ListView GroupHeader Sort Function Only
        public string TitleSort
        {
            get
            {
                // Deal with empty string and null string
                if (string.IsNullOrWhiteSpace(this.Title) || this.Title.Length == 0)
                {
                    return "?";
                }
                else
                {
                    return this.Title;
                }
            }
        }

        public bool AdverVisible
        {
            get
            {
                return this._AdverVisible;
            }
            set
            {
                this._AdverVisible = value;
            }
        }
    }
}
