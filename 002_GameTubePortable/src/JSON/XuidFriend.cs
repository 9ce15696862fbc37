/*
 * Binds one JSON object to four string members keyed code, source, description and
 * traceInformation; absent keys leave their properties null.
 */
using System.Runtime.Serialization;

namespace GameTubePortable.JSON
{
    [DataContractAttribute()]
    public class XuidFriendSet
    {
        [DataMemberAttribute(Name = "code")]
        public string code { get; set; }

        [DataMemberAttribute(Name = "source")]
        public string source { get; set; }

        [DataMemberAttribute(Name = "description")]
        public string description { get; set; }

        [DataMemberAttribute(Name = "traceInformation")]
        public string traceInformation { get; set; }
    }
}
