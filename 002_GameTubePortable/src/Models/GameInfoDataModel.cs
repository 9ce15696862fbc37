/*
 * Wraps a `GameInfoStub` as a list item with its own id, name, image, date and web link. It turns
 * the stub's text date into a `DateTime`, falling back to the current time.
 */
using System;

namespace GameTubePortable.Models
{
    public class GameInfoDataModel : ListViewBaseDataModel
    {
        /// <summary>
        /// This private `_ID` is separate from the base class's ID. `GAMEID` exposes it, while the
        /// base `ID` stays empty unless set elsewhere.
        /// </summary>
        private string _ID = string.Empty;
        private string _Name = string.Empty;
        private string _Image = string.Empty;
        private DateTime _Date = DateTime.Now;
        private string _Weblink = string.Empty;

        public GameInfoDataModel(GameInfoStub _GameInfoStub)
        {
            this._ID = _GameInfoStub.id;
            this._Name = _GameInfoStub.name;
            this._Image = _GameInfoStub.image;
            // An empty date and an unparsable one both end up as now. For example, "abc" fails
            // `TryParse`, which writes a default value into `_Date`, and the next line replaces
            // it. A null date also fails `TryParse`.
            if (_GameInfoStub.date == "")
            {
                this._Date = DateTime.Now;
            }
            else if (!DateTime.TryParse(_GameInfoStub.date, out this._Date))
            {
                this._Date = DateTime.Now;
            }
            this._Weblink = _GameInfoStub.weblink;
        }

        public virtual string GAMEID
        {
            get { return _ID; }
            set { this._ID = value; }
        }

        public virtual string Name
        {
            get { return _Name; }
            set { this._Name = value; }
        }

        public virtual string Image
        {
            get { return _Image; }
            set { this._Image = value; }
        }

        public virtual DateTime Date
        {
            get { return _Date; }
            set { this._Date = value; }
        }

        public virtual string WebLink
        {
            get { return _Weblink; }
            set { this._Weblink = value; }
        }
    }
}
