/*
 * Contracts for a JSON object with two game lists under GamesWithGold and DealsWithGold. Both use
 * GameSet, so code reading one list reads the other the same way, and every GameSet field is a
 * string.
 */
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
using System.Collections.Generic;
namespace GameTubePortable.JSON
{
    [DataContract]
    public class XboxOneGoldLoungeSet
    {
        /// <summary>
        /// The property is camel-cased but the Name attribute gives the PascalCase key, and
        /// matching depends on the attribute alone.
        /// </summary>
        [DataMember(Name="GamesWithGold")]
        public List<GameSet> gamesWithGold { get; set;}

        [DataMember(Name="DealsWithGold")]
        public List<GameSet> dealsWithGold { get; set; }

    }

    [DataContract]
    public class GameSet
    {
        [DataMember(Name="TitleName")]
        public string TitleName {get;set;}

        [DataMember(Name = "TitleImage")]
        public string TitleImage {get;set;}

        [DataMember(Name="TitleId")]
        public string TitleId {get;set;}

        [DataMember(Name="ID")]
        public string ID { get;set; }

        [DataMember(Name="ReleaseDate")]
        public string ReleaseDate {get;set;}

        [DataMember(Name="GoldWeekendText")]
        public string GoldWeekendText { get; set; }

        [DataMember(Name="SubscriptionImage")]
        public string SubscriptionImage {get;set;}

        /// <summary>
        /// Both price fields are plain text, so working out a discount amount means parsing each
        /// one first.
        /// </summary>
        [DataMember(Name="ListPriceText")]
        public string ListPriceText {get; set;}

        [DataMember(Name="DiscountedPriceText")]
        public string DiscountedPriceText { get; set; }
    }
}
