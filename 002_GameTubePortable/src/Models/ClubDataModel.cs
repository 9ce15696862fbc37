/*
 * Turns a `ClubStub` into a list item by copying its title, name, like count, images and
 * description into backing fields. It shares the base list-view fields for display, but only the
 * thumbnail is filled from the stub.
 */
namespace GameTubePortable.Models
{
    public class ClubDataModel : ListViewBaseDataModel
    {
        private string _GameTitle = string.Empty;

        private string _UserName = string.Empty;

        private string _Like = string.Empty;

        private string _Image = string.Empty;

        private string _authorImage = string.Empty;

        private string _description = string.Empty;

        /// <summary>
        /// A `like` of exactly "" becomes "0", so a blank count shows as zero. A null `like` is
        /// copied as null. The base `Title` and `ID` are not set here, so `TitleSort` on the base
        /// returns "?" for every club item.
        /// </summary>
        public ClubDataModel(ClubStub _ClubStub)
        {
            this._GameTitle = _ClubStub.title;
            this._UserName = _ClubStub.name;
            if (_ClubStub.like == "")
            {
                this._Like = "0";
            }
            else
            {
                this._Like = _ClubStub.like;
            }
            this._Image = _ClubStub.image;
            this._authorImage = _ClubStub.authorImage;

            // Copy image to thumbnail image as well
            ThumbnailImg = _ClubStub.image;

            this._description = _ClubStub.description;
        }

        public virtual string GameTitle
        {
            get { return _GameTitle; }
            set { this._GameTitle = value; }
        }

        public virtual string UserName
        {
            get { return _UserName; }
            set { this._UserName = value; }
        }

        public virtual string Like
        {
            get { return _Like; }
            set { this._Like = value; }
        }

        public virtual string Image
        {
            get { return _Image; }
            set { this._Image = value; }
        }

        public virtual string authorImage
        {
            get { return _authorImage; }
            set { this._authorImage = value; }
        }

        public virtual string description
        {
            get { return _description; }
            set { this._description = value; }
        }
    }
}
