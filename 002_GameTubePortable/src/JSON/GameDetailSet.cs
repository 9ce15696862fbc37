/*
 * A data contract that maps the upper-case JSON keys of a game detail object onto lower-case
 * properties. Every value is kept as a string, price and rating included, so any numeric handling
 * is left to the caller.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace GameTubePortable.JSON
{
    [DataContract]
    public class GameDetailSet
    {
        [DataMember(Name = "ENHANCE")]
        public string enhance { get; set; }

        [DataMember(Name = "PUBLISHER")]
        public string publisher { get; set; }

        [DataMember(Name = "CATEGORY")]
        public string category { get; set; }

        [DataMember(Name = "DESCRIPTION")]
        public string description { get; set; }

        [DataMember(Name = "RATING_IMAGE")]
        public string ratingimage { get; set; }

        [DataMember(Name = "RATING_DESCRIPTION")]
        public string ratingdescription { get; set; }

        [DataMember(Name = "RATINGTYPE")]
        public string ratingtype { get; set; }

        [DataMember(Name = "PRICE")]
        public string price { get; set; }

        /// <summary>
        /// The JSON key is the singular IMAGE, but it binds to a string array, and the property
        /// stays null when the key is absent.
        /// </summary>
        [DataMember(Name = "IMAGE")]
        public string[] images { get; set; }
    }
}
