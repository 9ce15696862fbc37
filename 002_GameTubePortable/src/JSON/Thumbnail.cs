/*
 * Describes one thumbnail entry with uri, fileSize and thumbnailType strings, used by the
 * thumbnails arrays of the clip and screenshot records.
 */
using System.Runtime.Serialization;

namespace GameTubePortable.JSON
{
    [DataContractAttribute()]
    public class ThumbnailSet
    {
        [DataMemberAttribute(Name = "uri")]
        public string uri { get; set; }

        [DataMemberAttribute(Name = "fileSize")]
        public string fileSize { get; set; }

        [DataMemberAttribute(Name = "thumbnailType")]
        public string thumbnailType { get; set; }
    }
}
