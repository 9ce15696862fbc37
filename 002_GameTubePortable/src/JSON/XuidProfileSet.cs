/*
 * A data contract for a per-user profile object whose JSON keys mix PascalCase, such as Gamertag
 * and AccountTier, with camelCase, such as hostId and isSponsoredUser. Each property name copies
 * its key exactly, because key matching is case-sensitive. All fourteen values are strings, and
 * absent keys stay null.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace GameTubePortable.JSON
{
    [DataContract]
    public class XuidProfileSet
    {
        [DataMember(Name = "id")]
        public string id { get; set; }

        [DataMember(Name = "hostId")]
        public string hostId { get; set; }

        [DataMember(Name = "Gamertag")]
        public string Gamertag { get; set; }

        [DataMember(Name = "state")]
        public string state { get; set; }

        [DataMember(Name = "GameDisplayName")]
        public string GameDisplayName { get; set; }

        [DataMember(Name = "AppDisplayName")]
        public string AppDisplayName { get; set; }

        /// <summary>
        /// Gamerscore is a string here; ProfileStub holds the same kind of value in GameScore, with
        /// a default of "0".
        /// </summary>
        [DataMember(Name = "Gamerscore")]
        public string Gamerscore { get; set; }

        [DataMember(Name = "GameDisplayPicRaw")]
        public string GameDisplayPicRaw { get; set; }

        [DataMember(Name = "AppDisplayPicRaw")]
        public string AppDisplayPicRaw { get; set; }

        [DataMember(Name = "AccountTier")]
        public string AccountTier { get; set; }

        [DataMember(Name = "XboxOneRep")]
        public string XboxOneRep { get; set; }

        [DataMember(Name = "PreferredColor")]
        public string PreferredColor { get; set; }

        [DataMember(Name = "TenureLevel")]
        public string TenureLevel { get; set; }

        [DataMember(Name = "isSponsoredUser")]
        public string isSponsoredUser { get; set; }
    }
}
