/*
 * A data contract for a postal address object that binds six JSON keys to string properties of the
 * same name. It is the element type of ProfileSet.homeAddressInfo.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace GameTubePortable.JSON
{
    [DataContract]
    public class HomeAddressInfoSet
    {
        [DataMember(Name = "street1")]
        public string street1 { get; set; }

        [DataMember(Name = "street2")]
        public string street2 { get; set; }

        [DataMember(Name = "city")]
        public string city { get; set; }

        [DataMember(Name = "state")]
        public string state { get; set; }

        /// <summary>
        /// Because postalCode is a string, leading zeros and letters are kept as written.
        /// </summary>
        [DataMember(Name = "postalCode")]
        public string postalCode { get; set; }

        [DataMember(Name = "country")]
        public string country { get; set; }
    }
}
