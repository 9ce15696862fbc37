/*
 * Describes one entry of the gameClipUris and screenshotUris arrays, holding uri, fileSize,
 * uriType and an expiration kept as unparsed text.
 */
using System.Runtime.Serialization;

namespace GameTubePortable.JSON
{
    [DataContractAttribute()]
    public class UriSet
    {
        [DataMemberAttribute(Name = "uri")]
        public string uri { get; set; }

        [DataMemberAttribute(Name = "fileSize")]
        public string fileSize { get; set; }

        [DataMemberAttribute(Name = "uriType")]
        public string uriType { get; set; }

        [DataMemberAttribute(Name = "expiration")]
        public string expiration { get; set; }
    }
}
