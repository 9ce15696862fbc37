/*
 * Binds one JSON object to its xuid and state strings; state stays raw text for callers to
 * compare.
 */
using System.Runtime.Serialization;

namespace GameTubePortable.JSON
{
    [DataContractAttribute()]
    public class XuidPresenceSet
    {
        [DataMemberAttribute(Name = "xuid")]
        public string xuid { get; set; }

        [DataMemberAttribute(Name = "state")]
        public string state { get; set; }
    }
}
