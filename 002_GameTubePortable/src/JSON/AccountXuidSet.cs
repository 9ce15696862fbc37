/*
 * A data contract that maps a JSON account object onto string properties: an xuid and a gamer tag.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace GameTubePortable.JSON
{
    [DataContract]
    public class AccountXuidSet
    {
        [DataMember(Name = "xuid")]
        public string xuid { get; set; }

        [DataMember(Name = "gamerTag")]
        public string gamerTagU { get; set; }

        /// <summary>
        /// JSON key matching is case-sensitive, so "gamerTag" and "gamertag" bind to separate
        /// properties, and a payload fills only the spelling it uses.
        /// </summary>
        [DataMember(Name = "gamertag")]
        public string gamertagL { get; set; }       
    }
}
