/*
 * The base display model shared by media and friend stubs, holding title, URI, id, date and
 * duration strings.
 */
using System;

namespace GameTubePortable.Models
{
    public class BaseStub {
        public String titleName { get; set; }
        public String thumbnailUri { get; set; }
        public String mainUri { get; set; }
        public String publishedDate { get; set; }
        public String gameName { get; set; }
        public String id { get; set; }
        public String scid { get; set; }
        public String duration { get; set; }
        public String continueToken { get; set; }

        /// <summary>
        /// Every field except continueToken gets a non-null default here: duration becomes "00" and
        /// publishedDate a fixed timestamp. continueToken stays null unless a subclass sets it.
        /// </summary>
        public BaseStub() {
            id = scid = "";
            gameName = "";
            mainUri = "";
            thumbnailUri = "";
            titleName = "";
            duration = "00";
            publishedDate = "2017-08-02T02:57:13.1787207Z";
        }
    }
}
