/*
 * Maps a JSON array of player records, each keyed by xuid with profile_link, followed and
 * following strings and a titles array of RecentPlayerTitleSet entries. Those entries name a title
 * by id and name and give a last-played-with time as a UTC string, left unparsed.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GameTubePortable.JSON
{
    [CollectionDataContract(Name = "XBOXAPI_RECENTPLAYER_JSON")]
    public class XBOXAPI_RECENTPLAYER_JSON : List<RecentPlayerSet> { }

    [DataContractAttribute()]
    public class RecentPlayerSet
    {
        [DataMemberAttribute(Name = "xuid")]
        public string xuid { get; set; }

        [DataMemberAttribute(Name = "profile_link")]
        public string profile_link { get; set; }

        /// <summary>
        /// followed and following are strings, so callers compare text rather than test bools.
        /// </summary>
        [DataMemberAttribute(Name = "followed")]
        public string followed { get; set; }

        [DataMemberAttribute(Name = "following")]
        public string following { get; set; }

        [DataMemberAttribute(Name = "titles")]
        public RecentPlayerTitleSet[] titles { get; set; }

    }

    [DataContractAttribute()]
    public class RecentPlayerTitleSet
    {
        [DataMemberAttribute(Name = "titleId")]
        public string titleId { get; set; }

        [DataMemberAttribute(Name = "titleName")]
        public string titleName { get; set; }

        [DataMemberAttribute(Name = "lastPlayedWithDateTimeUtc")]
        public string lastPlayedWithDateTimeUtc { get; set; }
    }
}
