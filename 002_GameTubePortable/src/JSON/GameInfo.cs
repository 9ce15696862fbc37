/*
 * Declares two record shapes and their list wrappers for deserializing JSON arrays.
 * XBOXAPI_GAMEINFO_JSON and GameInfoSet follow the pattern of a named collection contract over a
 * data contract. XBOXAPI_GAMEDISCOUNT_JSON is a List subclass over GameDiscountSet without a
 * collection contract name. Every member of both records is a string, including prices, ratings,
 * dates and the Is flags.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GameTubePortable.JSON
{
    [CollectionDataContract(Name = "XBOXAPI_GAMEINFO_JSON")]
    public class XBOXAPI_GAMEINFO_JSON : List<GameInfoSet> { }

    public class XBOXAPI_GAMEDISCOUNT_JSON : List<GameDiscountSet> { }

    [DataContractAttribute()]
    public class GameInfoSet
    {
        [DataMemberAttribute(Name = "id")]
        public string id { get; set; }

        [DataMemberAttribute(Name = "name")]
        public string name { get; set; }

        /// <summary>
        /// The payload key is Url but the property is image, so C# code reads image while the
        /// payload supplies Url; the attribute name, not the property name, has to match the
        /// payload.
        /// </summary>
        [DataMemberAttribute(Name = "Url")]
        public string image { get; set; }

        /// <summary>
        /// Bound to the capitalized key Date; data contract member names are matched
        /// case-sensitively, so a lowercase date key would leave this null.
        /// </summary>
        [DataMemberAttribute(Name = "Date")]
        public string date { get; set; }

        /// <summary>
        /// Property weblink reads the key WebLink; as with image and date, the attribute name is
        /// what has to match.
        /// </summary>
        [DataMemberAttribute(Name = "WebLink")]
        public string weblink { get; set; }
    }

    /// <summary>
    /// Prices, messages and date ranges come in parallel groups per offer kind (plain, Gold, EA,
    /// XGP), each with its own start and end date strings; nothing here checks that a date pair is
    /// ordered or present.
    /// </summary>
    public class GameDiscountSet
    {
        [DataMemberAttribute(Name = "ProductId")]
        public string ProductId { get; set; }
        [DataMemberAttribute(Name = "Title")]
        public string Title { get; set; }
        [DataMemberAttribute(Name = "StrikethroughPrice")]
        public string StrikethroughPrice { get; set; }
        [DataMemberAttribute(Name = "AverageRating")]
        public string AverageRating { get; set; }
        [DataMemberAttribute(Name = "RatingCount")]
        public string RatingCount { get; set; }
        [DataMemberAttribute(Name = "Country")]
        public string Country { get; set; }
        [DataMemberAttribute(Name = "Price")]
        public string Price { get; set; }
        [DataMemberAttribute(Name = "PromoMessage")]
        public string PromoMessage { get; set; }
        [DataMemberAttribute(Name = "GoldPrice")]
        public string GoldPrice { get; set; }
        [DataMemberAttribute(Name = "GoldPriceMessage")]
        public string GoldPriceMessage { get; set; }
        [DataMemberAttribute(Name = "EAPrice")]
        public string EAPrice { get; set; }
        [DataMemberAttribute(Name = "EAPriceMessage")]
        public string EAPriceMessage { get; set; }
        [DataMemberAttribute(Name = "XGPPrice")]
        public string XGPPrice { get; set; }
        [DataMemberAttribute(Name = "XGPPriceMessage")]
        public string XGPPriceMessage { get; set; }
        [DataMemberAttribute(Name = "StartDate")]
        public string StartDate { get; set; }
        [DataMemberAttribute(Name = "EndDate")]
        public string EndDate { get; set; }
        [DataMemberAttribute(Name = "GoldStartDate")]
        public string GoldStartDate { get; set; }
        [DataMemberAttribute(Name = "GoldEndDate")]
        public string GoldEndDate { get; set; }
        [DataMemberAttribute(Name = "EAStartDate")]
        public string EAStartDate { get; set; }
        [DataMemberAttribute(Name = "EAEndDate")]
        public string EAEndDate { get; set; }
        [DataMemberAttribute(Name = "XGPStartDate")]
        public string XGPStartDate { get; set; }
        [DataMemberAttribute(Name = "XGPEndDate")]
        public string XGPEndDate { get; set; }
        [DataMemberAttribute(Name = "Url")]
        public string Url { get; set; }
        [DataMemberAttribute(Name = "StoreURL")]
        public string StoreURL { get; set; }
        /// <summary>
        /// The Is members are flags held as strings, so callers test them by comparing text rather
        /// than as bools.
        /// </summary>
        [DataMemberAttribute(Name = "IsXPA")]
        public string IsXPA { get; set; }
        [DataMemberAttribute(Name = "IsPreorder")]
        public string IsPreorder { get; set; }
        [DataMemberAttribute(Name = "IsEnhance")]
        public string IsEnhance { get; set; }
        [DataMemberAttribute(Name = "IsAddon")]
        public string IsAddon { get; set; }
        [DataMemberAttribute(Name = "IsDealWithGold")]
        public string IsDealWithGold { get; set; }
        [DataMemberAttribute(Name = "IsXGP")]
        public string IsXGP { get; set; }
        [DataMemberAttribute(Name = "IsEAPlay")]
        public string IsEAPlay { get; set; }
        [DataMemberAttribute(Name = "TitleID")]
        public string TitleID { get; set; }
    }
}
