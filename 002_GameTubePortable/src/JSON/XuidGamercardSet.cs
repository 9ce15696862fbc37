/*
 * A data contract for a gamercard object that binds thirteen JSON keys to string properties of the
 * same name. gamerscore is a string, so any numeric use needs parsing first. The gamerpic paths
 * come in small and large sizes, each with a plain and an Ssl variant, held in four separate
 * properties.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace GameTubePortable.JSON
{
    [DataContract]
    public class XuidGamercardSet
    {
        [DataMember(Name = "gamertag")]
        public string gamertag { get; set; }

        [DataMember(Name = "name")]
        public string name { get; set; }

        [DataMember(Name = "location")]
        public string location { get; set; }

        [DataMember(Name = "bio")]
        public string bio { get; set; }

        [DataMember(Name = "gamerscore")]
        public string gamerscore { get; set; }

        [DataMember(Name = "tier")]
        public string tier { get; set; }

        [DataMember(Name = "motto")]
        public string motto { get; set; }

        [DataMember(Name = "avatarBodyImagePath")]
        public string avatarBodyImagePath { get; set; }

        [DataMember(Name = "gamerpicSmallImagePath")]
        public string gamerpicSmallImagePath { get; set; }

        [DataMember(Name = "gamerpicLargeImagePath")]
        public string gamerpicLargeImagePath { get; set; }

        [DataMember(Name = "gamerpicSmallSslImagePath")]
        public string gamerpicSmallSslImagePath { get; set; }

        [DataMember(Name = "gamerpicLargeSslImagePath")]
        public string gamerpicLargeSslImagePath { get; set; }

        /// <summary>
        /// avatarManifest is read as one opaque string, and no structure is parsed from it here.
        /// </summary>
        [DataMember(Name = "avatarManifest")]
        public string avatarManifest { get; set; }
    }
}
