/*
 * Describes a screenshot record and two ways to receive a list of them: XBOXAPI_SCREENSHOT_JSON
 * for a bare top-level array and DVRHUBScreenshotSetList for an object carrying a screenshots
 * array and a pagingInfo token. The record shares many keys with the game clip record, such as
 * state, scid, titleId, thumbnails and xuid, and adds screenshot keys such as screenshotId,
 * resolutionHeight, resolutionWidth, dateTaken and screenshotUris. DVRHUBScreenshotSet holds just
 * the id and resolution keys. Every scalar is a string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GameTubePortable.JSON
{
    [CollectionDataContract(Name = "XBOXAPI_SCREENSHOT_JSON")]
    public class XBOXAPI_SCREENSHOT_JSON : List<ScreenshotSet> { }

    [DataContractAttribute()]
    public class ScreenshotSet
    {
        [DataMemberAttribute(Name = "screenshotId")]
        public string screenshotId { get; set; }

        /// <summary>
        /// Height and width are strings; an aspect ratio needs both parsed first, e.g. "1080" high
        /// and "1920" wide give 1920 / 1080 ≈ 1.78.
        /// </summary>
        [DataMemberAttribute(Name = "resolutionHeight")]
        public string resolutionHeight { get; set; }

        [DataMemberAttribute(Name = "resolutionWidth")]
        public string resolutionWidth { get; set; }

        [DataMemberAttribute(Name = "state")]
        public string state { get; set; }

        [DataMemberAttribute(Name = "datePublished")]
        public string datePublished { get; set; }

        /// <summary>
        /// dateTaken stands where the clip record has dateRecorded; like the other dates it stays
        /// raw text.
        /// </summary>
        [DataMemberAttribute(Name = "dateTaken")]
        public string dateTaken { get; set; }

        [DataMemberAttribute(Name = "lastModified")]
        public string lastModified { get; set; }

        [DataMemberAttribute(Name = "userCaption")]
        public string userCaption { get; set; }

        [DataMemberAttribute(Name = "type")]
        public string type { get; set; }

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

        [DataMemberAttribute(Name = "thumbnails")]
        public ThumbnailSet[] thumbnails { get; set; }

        /// <summary>
        /// Nested UriSet array with the screenshot's URIs; it stays null when the key is absent.
        /// </summary>
        [DataMemberAttribute(Name = "screenshotUris")]
        public UriSet[] screenshotUris { get; set; }

        /// <summary>
        /// xuid is a string, so it is compared and passed on as text with no numeric range applied.
        /// </summary>
        [DataMemberAttribute(Name = "xuid")]
        public string xuid { get; set; }

        [DataMemberAttribute(Name = "screenshotName")]
        public string screenshotName { get; set; }

        [DataMemberAttribute(Name = "titleName")]
        public string titleName { get; set; }

        [DataMemberAttribute(Name = "screenshotLocale")]
        public string screenshotLocale { get; set; }

        [DataMemberAttribute(Name = "screenshotContentAttributes")]
        public string screenshotContentAttributes { get; set; }

        [DataMemberAttribute(Name = "deviceType")]
        public string deviceType { get; set; }

        [DataMemberAttribute(Name = "screenshotDetails")]
        public string screenshotDetails { get; set; }
    }

    /// <summary>
    /// One page of screenshots plus the shared continueToken type under pagingInfo; either is null
    /// when its key is missing.
    /// </summary>
    [DataContractAttribute()]
    public class DVRHUBScreenshotSetList
    {
        [DataMemberAttribute(Name = "screenshots")]
        public List<ScreenshotSet> screenshots { get; set; }

        [DataMemberAttribute(Name = "pagingInfo")]
        public continueToken pagingInfo { get; set; }

    }

    /// <summary>
    /// Reads only the three keys declared here from a screenshot object; other keys in the payload
    /// are ignored on deserialization.
    /// </summary>
    [DataContractAttribute()]
    public class DVRHUBScreenshotSet
    {
        [DataMemberAttribute(Name = "screenshotId")]
        public string screenshotId { get; set; }

        [DataMemberAttribute(Name = "resolutionHeight")]
        public string resolutionHeight { get; set; }

        [DataMemberAttribute(Name = "resolutionWidth")]
        public string resolutionWidth { get; set; }
    }
}
