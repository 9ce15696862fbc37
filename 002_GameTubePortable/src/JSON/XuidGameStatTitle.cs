/*
 * Models a stats payload as nested arrays: the top object holds groups and its own
 * statlistscollection, each group repeats statlistscollection beside a name and titleid, and each
 * collection entry carries arrangebyfield strings and a stats array of StatSet. Reaching every
 * stat list means walking both the top-level and the per-group collections.
 */
using System.Runtime.Serialization;

namespace GameTubePortable.JSON
{
    [DataContractAttribute()]
    public class XuidGameStatTitleSet
    {
        [DataMemberAttribute(Name = "groups")]
        public GroupSet[] groups { get; set; }

        [DataMemberAttribute(Name = "statlistscollection")]
        public StatlistscollectionSet[] statlistscollection { get; set; }
    }

    [DataContractAttribute()]
    public class GroupSet
    {
        [DataMemberAttribute(Name = "name")]
        public string name { get; set; }

        [DataMemberAttribute(Name = "titleid")]
        public string titleid { get; set; }

        [DataMemberAttribute(Name = "statlistscollection")]
        public StatlistscollectionSet[] statlistscollection { get; set; }
    }

    [DataContractAttribute()]
    public class StatlistscollectionSet
    {
        [DataMemberAttribute(Name = "arrangebyfield")]
        public string arrangebyfield { get; set; }

        [DataMemberAttribute(Name = "arrangebyfieldid")]
        public string arrangebyfieldid { get; set; }

        [DataMemberAttribute(Name = "stats")]
        public StatSet[] stats { get; set; }
    }
}
