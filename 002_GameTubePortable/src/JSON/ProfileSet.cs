/*
 * A data contract for an account profile object that binds each JSON key to a property of the same
 * name. Most values are plain strings, including dateOfBirth, isAdult and the opt-in flags. Two
 * are arrays: administeredConsoles holds strings, and homeAddressInfo holds HomeAddressInfoSet, so
 * nested address objects are deserialized through that contract. Any key absent from the payload
 * leaves its property null, and nothing here sets defaults or checks values.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace GameTubePortable.JSON
{
    [DataContract]
    public class ProfileSet
    {
        [DataMember(Name = "userKey")]
        public string userKey { get; set; }

        /// <summary>
        /// This array is null when the key is absent and zero-length when the JSON array is empty.
        /// </summary>
        [DataMember(Name = "administeredConsoles")]
        public string[] administeredConsoles { get; set; }

        [DataMember(Name = "dateOfBirth")]
        public string dateOfBirth { get; set; }

        [DataMember(Name = "email")]
        public string email { get; set; }

        [DataMember(Name = "firstName")]
        public string firstName { get; set; }

        /// <summary>
        /// The key here is gamerTag with a capital T, while XuidGamercardSet reads the lower-case
        /// gamertag.
        /// </summary>
        [DataMember(Name = "gamerTag")]
        public string gamerTag { get; set; }

        /// <summary>
        /// The property is declared as an array, so the JSON value must be an array of address
        /// objects and not a single object.
        /// </summary>
        [DataMember(Name = "homeAddressInfo")]
        public HomeAddressInfoSet[] homeAddressInfo { get; set; }

        [DataMember(Name = "homeConsole")]
        public string homeConsole { get; set; }

        [DataMember(Name = "imageUrl")]
        public string imageUrl { get; set; }

        [DataMember(Name = "isAdult")]
        public string isAdult { get; set; }

        [DataMember(Name = "lastName")]
        public string lastName { get; set; }

        [DataMember(Name = "legalCountry")]
        public string legalCountry { get; set; }

        [DataMember(Name = "locale")]
        public string locale { get; set; }

        [DataMember(Name = "msftOptin")]
        public string msftOptin { get; set; }

        [DataMember(Name = "ownerHash")]
        public string ownerHash { get; set; }

        [DataMember(Name = "ownerXuid")]
        public string ownerXuid { get; set; }

        [DataMember(Name = "midasConsole")]
        public string midasConsole { get; set; }

        [DataMember(Name = "partnerOptin")]
        public string partnerOptin { get; set; }

        [DataMember(Name = "userHash")]
        public string userHash { get; set; }

        [DataMember(Name = "userXuid")]
        public string userXuid { get; set; }

        [DataMember(Name = "touAcceptanceDate")]
        public string touAcceptanceDate { get; set; }

        [DataMember(Name = "gamerTagChangeReason")]
        public string gamerTagChangeReason { get; set; }
    }
}
