/*
 * Builds a list item from a `FriendStub`, mapping the gamertag, online state, image, primary info
 * and real name into properties. It also fills the base list-view fields so friends can be shown,
 * sorted and found like other items.
 */
using System.Net;

namespace GameTubePortable.Models
{
    public class FriendDataModel : ListViewBaseDataModel
    {
        private string _Gamertag = string.Empty;

        private string _DisplayName = string.Empty;

        private string _Online = string.Empty;

        private string _Image = string.Empty;

        private string _Primaryinfo = string.Empty;

        private string _RealName = string.Empty;

        /// <summary>
        /// The gamertag fills three places: `Gamertag`, the base `Title` (used by `TitleSort`) and
        /// the base `ID`. Two friends with the same gamertag therefore share an ID. `DisplayName`
        /// is not filled from the stub and stays empty until set.
        /// </summary>
        public FriendDataModel(FriendStub _FriendStub)
        {
            this._Gamertag = _FriendStub.gamertag;
            this.Title = _FriendStub.gamertag;
            // Use Gamertag as unique ID for friend
            this.ID = _FriendStub.gamertag;
            this._Online = _FriendStub.online;
            this._Image = _FriendStub.image;
            // Copy image to thumbnail image as well
            this.ThumbnailImg = _FriendStub.image;
            // Primary info arrives HTML-encoded and is decoded once here. For example, "Playing A
            // &amp; B" is stored as "Playing A & B", so bindings can show it as plain text.
            this._Primaryinfo = WebUtility.HtmlDecode(_FriendStub.primaryinfo);
            this._RealName = _FriendStub.realname;
        }

        public virtual string Gamertag
        {
            get { return _Gamertag; }
            set { this._Gamertag = value; }
        }

        public virtual string DisplayName
        {
            get { return _DisplayName; }
            set { this._DisplayName = value; }
        }

        public virtual string Online
        {
            get { return _Online; }
            set { this._Online = value; }
        }

        public virtual string Image
        {
            get { return _Image; }
            set { this._Image = value; }
        }

        public virtual string Primaryinfo
        {
            get { return _Primaryinfo; }
            set { this._Primaryinfo = value; }
        }

        public virtual string RealName
        {
            get { return _RealName; }
            set { this._RealName = value; }
        }
    }
}
