/*
 * Contracts for a JSON list of achievements. XBOXAPI_ARCHIEVEMENT_JSON is a List of
 * ArchievementSet marked as a collection contract, so a top-level JSON array deserializes straight
 * into it and can then be indexed or enumerated like any list. Each ArchievementSet holds scalar
 * fields as strings, plus nested arrays for title associations, progression, media assets and
 * rewards. Each progression entry carries its own requirement array. Flags such as isSecret and
 * isRevoked are strings, not booleans, so callers compare text instead of testing truth. A key
 * missing from the input leaves its property null, including every nested array.
 */
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
using System.Collections.Generic;
namespace GameTubePortable.JSON
{
    /// <summary>
    /// The empty body is enough, since all list behaviour comes from List&lt;ArchievementSet&gt;.
    /// The Name sets the data contract name, not any JSON key.
    /// </summary>
    [CollectionDataContract(Name="XBOXAPI_ARCHIEVEMENT_JSON")]
    public class XBOXAPI_ARCHIEVEMENT_JSON : List<ArchievementSet> 
    {
    }

    [DataContract]
    public class ArchievementSet
    {
        [DataMember(Name="id")]
        public string id { get; set; }

        [DataMember(Name="serviceConfigId")]
        public string serviceConfigId { get; set; }

        [DataMember(Name="name")]
        public string name { get;set;}

        [DataMember(Name="titleAssociations")]
        public TitleAssociationSet[] titleAssociations { get;set;}

        [DataMember(Name="progressState")]
        public string progressState { get; set; }

        /// <summary>
        /// Each ProgressionSet carries its own requirements array and an unlock time, so reading a
        /// requirement needs null checks at two levels.
        /// </summary>
        [DataMember (Name="progression")]
        public ProgressionSet[] progression { get; set; }

        [DataMember(Name="mediaAssets")]
        public MediaAssetSet[] mediaAssets { get; set; }

        /// <summary>
        /// Platform names as a plain string array with no wrapper type.
        /// </summary>
        [DataMember(Name="platforms")]
        public string[] platforms {get;set;}

        /// <summary>
        /// A string, not a bool, so the check is a text comparison and a missing key gives null
        /// instead of false.
        /// </summary>
        [DataMember(Name="isSecret")]
        public string isSecret { get; set; }

        [DataMember (Name="description")]
        public string description { get; set; }

        [DataMember(Name="lockedDescription")]
        public string lockedDescription { get; set; }

        [DataMember(Name="productId")]
        public string productId { get; set; }

        [DataMember(Name="achievementType")]
        public string achievementType { get; set; }

        [DataMember(Name="participationType")]
        public string participationType { get; set; }

        [DataMember(Name="timeWindow")]
        public string timeWindow { get; set; }

        [DataMember(Name="rewards")]
        public RewardSet[] rewards { get; set; }

        [DataMember(Name="estimatedTime")]
        public string estimatedTime { get; set; }

        [DataMember(Name="deeplink")]
        public string deeplink { get; set; }

        [DataMember(Name="isRevoked")]
        public string isRevoked { get; set; }
    }

    [DataContract]
    public class TitleAssociationSet
    {
        [DataMember(Name="name")]
        public string name { get; set; }

        [DataMember(Name="id")]
        public string id { get; set; }
    }
    [DataContract]
    public class ProgressionSet
    {
        [DataMember(Name="requirements")]
       public RequirementSet[] requirements { get; set; }

        [DataMember(Name="timeUnlocked")]
       public string timeUnlocked { get; set; }
    }

    [DataContract]
    public class RequirementSet
    {
        [DataMember(Name="id")]
       public string id { get; set; }

        /// <summary>
        /// Both current and target are strings, so a ratio such as 3 of 10 requires parsing each to
        /// a number before dividing.
        /// </summary>
        [DataMember(Name="current")]
        public string current { get; set; }

        [DataMember(Name="target")]
       public string target { get; set; }

        [DataMember(Name="operationType")]
       public string operationType { get; set; }

        [DataMember(Name="valueType")]
       public string valueType { get; set; }

        [DataMember(Name="ruleParticipationType")]
       public string ruleParticipationType { get; set; }
    }

    [DataContract]
    public class MediaAssetSet
    {
        [DataMember(Name="name")]
        public string name { get; set; }

        [DataMember(Name="type")]
        public string type { get; set; }

        [DataMember(Name="url")]
        public string url { get; set; }
    }

    [DataContract]
    public class RewardSet
    {
        [DataMember(Name="name")]
        public string name { get; set; }

        [DataMember(Name="description")]
        public string description { get; set; }

        [DataMember(Name="value")]
        public string value { get; set; }

        [DataMember(Name="type")]
        public string type { get; set; }

        /// <summary>
        /// Unlike the MediaAssetSet array on the achievement, a reward's media asset is a single
        /// string.
        /// </summary>
        [DataMember(Name="mediaAsset")]
        public string mediaAsset { get; set; }

        [DataMember(Name="valueType")]
        public string valueType { get; set; }
    }
}
