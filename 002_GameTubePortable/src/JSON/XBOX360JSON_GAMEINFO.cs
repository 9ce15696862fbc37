/*
 * Data contracts for DataContractJsonSerializer, where each DataMember Name is the exact JSON key
 * read into its property. Renaming a C# property does not change matching, but editing a Name
 * string does. StatSet nests arrays of GrouppropertySet and PropertySet. Xbox360GameSet holds
 * arrays of GameTitleSet and PagingInfoSet, element types that XboxOneGameSet reuses as well.
 * Every scalar property here is a string, so any numeric use needs parsing by the caller, and a
 * key absent from the input leaves its property null.
 */
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
namespace GameTubePortable.JSON
{
    [DataContract]
    public class StatSet
    {
        /// <summary>
        /// Declared as an array, so an absent key leaves it null; check for null before iterating.
        /// </summary>
        [DataMember(Name="groupproperties")]
        public GrouppropertySet[] groupproperties { get; set; }

        [DataMember(Name="xuid")]
        public string xuid {get; set;}

        [DataMember(Name="scid")]
        public string scid { get; set;}

        [DataMember(Name="name")]
        public string name { get; set; }

        [DataMember(Name="type")]
        public string type {get;set;}

        [DataMember(Name="properties")]
        public PropertySet[] properties {get;set;}

         [DataMember(Name="titleid")]
        public string titleid {get;set;}

         [DataMember(Name="value")]
        public string value {get;set; }
    }

    [DataContract]
    public class GrouppropertySet
    {
        [DataMember (Name="Ordinal")]
        public string Ordinal {get;set;}

        [DataMember(Name="SortOrder")]
        public string SortOrder {get;set;}

        [DataMember(Name="DisplayName")]
        public string DisplayName {get;set;}
    }

    [DataContract]
    public class PropertySet
    {
        [DataMember(Name="DisplayName")]
        public string DisplayName{get;set;}
    }

    [DataContract]
    public class Xbox360GameSet
    {
        /// <summary>
        /// Shared element type: XboxOneGameSet declares the same array, so code that walks titles
        /// works for either response.
        /// </summary>
        [DataMember(Name = "titles")]
        public GameTitleSet[] titles { get; set; }

        /// <summary>
        /// Typed as an array, so the serializer expects a JSON array under this key, not a single
        /// object.
        /// </summary>
        [DataMember(Name="pagingInfo")]
        public PagingInfoSet[] pagingInfo { get; set; }            

        [DataMember(Name="version")]
        public string version { get; set;}
    }

    [DataContract]
    public class GameTitleSet
    {
        [DataMember(Name = "lastUnlock")]
        public string lastUnlock { get; set; }

        [DataMember(Name = "titleId")]
        public string titleId { get; set;}
 
        [DataMember(Name = "serviceConfigId")]
        public string serviceConfigId { get; set;}

        [DataMember(Name="titleType")]
        public string titleType { get;set; }

        [DataMember(Name = "platform")]
        public string platform { get; set; }

        [DataMember(Name = "name")]
        public string name { get; set; }

        /// <summary>
        /// The achievement count and both gamerscore fields are strings, so a progress figure such
        /// as 250 of 1000 needs both values parsed first.
        /// </summary>
        [DataMember(Name="earnedAchievements")]
        public string earnedAchievements { get; set;}

        [DataMember(Name="currentGamerscore")]
        public string currentGamerscore {get;set;}

        [DataMember(Name="maxGamerscore")]
        public string maxGamerscore { get; set; }
    }

    [DataContract]
    public class PagingInfoSet
    {
        /// <summary>
        /// Kept as opaque text, with no parsing applied.
        /// </summary>
        [DataMember(Name="continuationToken")]
        public string continuationToken { get; set; }

        [DataMember(Name="totalRecords")]
        public string totalRecords { get; set; }
    }
}
