/*
 * Describes one game clip as a data contract and wraps a top-level JSON array of them in
 * XBOXAPI_GAMECLIP_TITLE_JSON, a List subclass that only supplies the collection contract name.
 * Each GameClipTitleSet member binds to the JSON key named in its attribute, which here always
 * equals the property name. Scalar values, including counts, durations and dates, are all declared
 * as strings, while thumbnails and gameClipUris nest arrays of ThumbnailSet and UriSet. The member
 * list matches GameclipSet key for key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GameTubePortable.JSON
{
    [CollectionDataContract(Name = "XBOXAPI_GAMECLIP_TITLE_JSON")]
    public class XBOXAPI_GAMECLIP_TITLE_JSON : List<GameClipTitleSet> { }

    [DataContractAttribute()]
    public class GameClipTitleSet
    {
        [DataMemberAttribute(Name = "gameClipId")]
        public string gameClipId { get; set; }

        [DataMemberAttribute(Name = "state")]
        public string state { get; set; }

        /// <summary>
        /// No date parsing happens here, so any comparison or display formatting has to convert the
        /// text first.
        /// </summary>
        [DataMemberAttribute(Name = "datePublished")]
        public string datePublished { get; set; }

        [DataMemberAttribute(Name = "dateRecorded")]
        public string dateRecorded { get; set; }

        [DataMemberAttribute(Name = "lastModified")]
        public string lastModified { get; set; }

        [DataMemberAttribute(Name = "userCaption")]
        public string userCaption { get; set; }

        [DataMemberAttribute(Name = "type")]
        public string type { get; set; }

        /// <summary>
        /// Held as a string, so a caller needing seconds as a number must parse it and handle the
        /// null that a missing key leaves behind.
        /// </summary>
        [DataMemberAttribute(Name = "durationInSeconds")]
        public string durationInSeconds { get; set; }

        [DataMemberAttribute(Name = "scid")]
        public string scid { get; set; }

        [DataMemberAttribute(Name = "titleId")]
        public string titleId { get; set; }

        [DataMemberAttribute(Name = "rating")]
        public string rating { get; set; }

        [DataMemberAttribute(Name = "ratingCount")]
        public string ratingCount { get; set; }

        [DataMemberAttribute(Name = "views")]
        public string views { get; set; }

        [DataMemberAttribute(Name = "titleData")]
        public string titleData { get; set; }

        [DataMemberAttribute(Name = "systemProperties")]
        public string systemProperties { get; set; }

        [DataMemberAttribute(Name = "savedByUser")]
        public string savedByUser { get; set; }

        [DataMemberAttribute(Name = "achievementId")]
        public string achievementId { get; set; }

        [DataMemberAttribute(Name = "greatestMomentId")]
        public string greatestMomentId { get; set; }

        /// <summary>
        /// Nested array deserialized element by element into ThumbnailSet; it stays null when the
        /// response has no thumbnails key.
        /// </summary>
        [DataMemberAttribute(Name = "thumbnails")]
        public ThumbnailSet[] thumbnails { get; set; }

        /// <summary>
        /// Each UriSet entry carries its own uri, fileSize, uriType and expiration, so one clip can
        /// list several URIs.
        /// </summary>
        [DataMemberAttribute(Name = "gameClipUris")]
        public UriSet[] gameClipUris { get; set; }

        [DataMemberAttribute(Name = "xuid")]
        public string xuid { get; set; }

        [DataMemberAttribute(Name = "clipName")]
        public string clipName { get; set; }

        [DataMemberAttribute(Name = "titleName")]
        public string titleName { get; set; }

        [DataMemberAttribute(Name = "gameClipLocale")]
        public string gameClipLocale { get; set; }

        [DataMemberAttribute(Name = "clipContentAttributes")]
        public string clipContentAttributes { get; set; }

        [DataMemberAttribute(Name = "deviceType")]
        public string deviceType { get; set; }

        [DataMemberAttribute(Name = "commentCount")]
        public string commentCount { get; set; }

        [DataMemberAttribute(Name = "likeCount")]
        public string likeCount { get; set; }

        [DataMemberAttribute(Name = "shareCount")]
        public string shareCount { get; set; }

        [DataMemberAttribute(Name = "partialViews")]
        public string partialViews { get; set; }

        [DataMemberAttribute(Name = "gameClipDetails")]
        public string gameClipDetails { get; set; }

    }
}
