/*
 * Maps a top-level JSON array onto a list of ClubSet records through data contract serialization;
 * XBOXAPI_CLUB_JSON only fixes the collection contract name, and every ClubSet member is a string
 * bound to the JSON key given in its attribute.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GameTubePortable.JSON
{
    [CollectionDataContract(Name = "XBOXAPI_CLUB_JSON")]
    public class XBOXAPI_CLUB_JSON : List<ClubSet> { }

    [DataContractAttribute()]
    public class ClubSet
    {
        [DataMemberAttribute(Name = "image")]
        public string image { get; set; }

        [DataMemberAttribute(Name = "title")]
        public string title { get; set; }

        [DataMemberAttribute(Name = "name")]
        public string name { get; set; }

        [DataMemberAttribute(Name = "authorImage")]
        public string authorImage { get; set; }

        [DataMemberAttribute(Name = "like")]
        public string like { get; set; }

        [DataMemberAttribute(Name = "description")]
        public string description { get; set; }
    }
}
