/*
 * List item for media that starts from another list item's base fields and adds a full-size image
 * and a duration.
 */
namespace GameTubePortable.Models
{
    public class MediaDataModel : ListViewBaseDataModel
    {
        private string _FullImage = string.Empty;

        private string _Duration = string.Empty;

        /// <summary>
        /// Only the six fields that `SetListViewBaseDataModel` copies come from the input.
        /// `FullImage` and `Duration` start empty and must be set afterwards.
        /// </summary>
        public MediaDataModel(ListViewBaseDataModel _Input)
        {
            this.SetListViewBaseDataModel(_Input);
        }

        public virtual string FullImage
        {
            get
            {
                return this._FullImage;
            }

            set
            {
                this._FullImage = value;
            }
        }

        public string Duration
        {
            get
            {
                return this._Duration;
            }
            set
            {
                this._Duration = value;
            }
        }
    }
}
