/*
 * Contracts for one game's catalogue entry in JSON, read by DataContractJsonSerializer, with
 * GameDetailItemSet as the root. Its list members fan out into GenreSet, ImageSet, CapabilitySet,
 * LegacyIdSet, AvailabilitySet and ParentalRatingSet. AvailabilitySet in turn holds DeviceSet,
 * OfferDisplayDataSet and SubscriptionBenefitSet, and ParentalRatingSet holds LocalizedDetailSet
 * with its RatingImageSet list. Members mix strings with int, float and Boolean types. A missing
 * key therefore yields 0, 0.0 or false rather than null, and a caller cannot tell an absent value
 * from a real zero. Collections are List<T> and stay null when their key is absent.
 */
using System;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace GameTubePortable.JSON
{
   /// <summary>
   /// Root of the detail response; no member is marked required, so any property here may be left
   /// at its default after reading.
   /// </summary>
   [DataContract] 
    public class GameDetailItemSet
    {
        [DataMember(Name="MediaGroup")]
        public string MediaGroup {get; set;}

        [DataMember(Name="MediaItemType")]
        public string MediaItemType {get;set;}

        [DataMember(Name="ID")]
        public string ID {get;set;}

        [DataMember (Name ="Name")]
        public string Name {get;set;}
      
        [DataMember(Name="Description")]
        public string Description { get;set;}

        [DataMember(Name="ReducedDescription")]
        public string ReducedDescription {get;set;}

        [DataMember(Name="ReducedName")]
        public string ReducedName {get;set;}

        /// <summary>
        /// ReleaseDate and Updated stay as raw text, so any date comparison needs parsing by the
        /// caller.
        /// </summary>
        [DataMember(Name="ReleaseDate")]
        public string ReleaseDate {get;set;}

        [DataMember(Name="TitleId")]
        public string TitleId { get; set; }

        [DataMember(Name="VuiDisplayName")]
        public string VuiDisplayName { get; set;}

        /// <summary>
        /// Each GenreSet holds a list of names rather than one, so flattening all genres takes a
        /// loop inside a loop.
        /// </summary>
        [DataMember (Name="Genres")]
        public List<GenreSet> Genres { get; set; }

        [DataMember(Name="DeveloperName")]
        public String DeveloperName { get; set;}

        [DataMember(Name="Images")]
        public List<ImageSet> Images { get; set; }

        [DataMember(Name="PublisherName")]
        public String PublisherName { get; set; }

        [DataMember(Name="Updated")]
        public string Updated { get; set; }

       [DataMember(Name="ParentalRating")]
        public string ParentalRating {get; set;}

        [DataMember(Name="ParentalRatingSystem")]
        public string ParentalRatingSystem { get; set; }

        [DataMember(Name ="SortName")]
        public string SortName { get; set; }

        [DataMember(Name="Capabilities")]
        public List<CapabilitySet> Capabilities { get; set; }

        /// <summary>
        /// Ints keep 0 when their key is absent.
        /// </summary>
        [DataMember(Name="KValue")]
        public int KValue { get; set; }

        [DataMember(Name="KValueNamespace")]
        public String KValueNamespace { get; set; }

        /// <summary>
        /// Typed int, whereas TitleId above is a string.
        /// </summary>
        [DataMember(Name="HexTitleId")]
        public int HexTitleId { get; set; }

        [DataMember(Name="AllTimePlayCount")]
        public  int AllTimePlayCount { get; set; }

        [DataMember(Name="SevenDaysPlayCount")]
        public int SevenDaysPlayCount { get; set; }

        [DataMember(Name="ThirtyDaysPlayCount")]
        public int ThirtyDaysPlayCount { get; set; }

        [DataMember(Name="AllTimeRatingCount")]
        public int AllTimeRatingCount { get; set; }

        /// <summary>
        /// A float, so a fractional average such as 4.5 is kept. Check AllTimeRatingCount before
        /// trusting a 0 here, since an absent key also gives 0.
        /// </summary>
        [DataMember(Name="AllTimeAverageRating")]
        public float AllTimeAverageRating { get; set; }


        [DataMember(Name="LegacyIds")]
        public List<LegacyIdSet> LegacyIds {get; set;}
     
        [DataMember (Name="Availabilities")]
        public List<AvailabilitySet> Availabilities { get; set; }

        [DataMember(Name="ResourceAccess")]
        public String ResourceAccess { get; set; }

        /// <summary>
        /// False both when the input says false and when the key is missing.
        /// </summary>
        [DataMember(Name="IsRetail")]
        public Boolean IsRetail { get; set; }

        [DataMember(Name="ManualUrl")]
        public string ManualUrl { get; set; }

        [DataMember(Name="ParentalRatings")]
        public List<ParentalRatingSet> ParentalRatings { get; set; }


   }
   

    [DataContract]
    public class GenreSet
    {
        [DataMember(Name="Name")]
        public List<String> Name { get; set; }
    }

    [DataContract]
    public class ImageSet
    {
        /// <summary>
        /// ID is a list of strings per image, not a single value.
        /// </summary>
        [DataMember(Name="ID")]
        public List<String> ID { get; set; }

        [DataMember(Name="Url")]
        public String Url { get; set; }

        [DataMember(Name="ResizeUrl")]
        public string ResizeUrl { get; set; }

        /// <summary>
        /// Both a Purposes list and a single Purpose string are mapped; either may be null
        /// depending on which key the input carries.
        /// </summary>
        [DataMember(Name="Purposes")]
        public List<String> Purposes { get; set; }

        [DataMember(Name="Purpose")]
        public String Purpose { get; set; }

        /// <summary>
        /// Height, Width and Order default to 0 when absent, so sorting by Order puts unordered
        /// images first: inputs 2, absent and 1 sort as 0, 1, 2.
        /// </summary>
        [DataMember(Name="Height")]
        public int Height { get; set; }

        [DataMember(Name="Width")]
        public int Width { get; set; }

        [DataMember(Name="Order")]
        public int Order { get; set; }
    }

    [DataContract]
    public class CapabilitySet
    {
        [DataMember (Name = "NonLocalizedName")]
        public string NonLocalizedName { get; set;}

        /// <summary>
        /// An int paired with NonLocalizedName, so each capability reads as a name and a number.
        /// </summary>
        [DataMember(Name="Value")]
        public int Value { get; set; }
    }

    [DataContract]
    public class LegacyIdSet
    {
        [DataMember(Name="IdType")]
        public string IdType { get; set; }

        [DataMember(Name="Value")]
        public string Value { get; set; }
    }
    

    [DataContract]
    public class AvailabilitySet
    {
        [DataMember(Name="AvailabilityID")]
        public String AvailabilityID { get; set;}

        [DataMember(Name="ContentId")]
        public String ContentId { get; set;}

        [DataMember (Name="Devices")]
        public List<DeviceSet> Devices { get; set; }

        [DataMember(Name="LicensePolicyTicket")]
        public string LicensePolicyTicket { get; set; }

        /// <summary>
        /// A single nested object rather than a list, so each availability has at most one offer
        /// block, which is null when absent.
        /// </summary>
        [DataMember(Name="OfferDisplayData")]
        public OfferDisplayDataSet OfferDisplayData { get; set; }

        [DataMember(Name="SignedOffer")]
        public string SignedOffer { get; set; }

        [DataMember(Name="SubscriptionBenefits")]
        public List<SubscriptionBenefitSet> SubscriptionBenefits { get; set; }
        
    }

    [DataContract]
    public class DeviceSet
    {
        [DataMember(Name="Name")]
        public string Name { get; set; }
    }

    [DataContract]
    public class OfferDisplayDataSet
    {
       [DataMember(Name="acceptablePaymentInstrumentTypes")]
        public List<string> acceptablePaymentInstrumentTypes { get; set; }

        [DataMember(Name="availabilityDescription")]
        public string availabilityDescription { get; set; }

        [DataMember(Name="availabilityTitle")]
        public string availabilityTitle { get; set; }

        [DataMember(Name="currencyCode")]
        public string currencyCode { get; set; }

        [DataMember(Name="displayListPrice")]
        public string displayListPrice { get; set; }

        /// <summary>
        /// displayPositionTag, listPrice and price are ints that support arithmetic, while
        /// displayListPrice and displayPrice keep the input text as given.
        /// </summary>
        [DataMember(Name="displayPositionTag")]
        public int displayPositionTag { get; set;}

        [DataMember(Name="displayPrice")]
        public string displayPrice { get; set;}

        [DataMember(Name="distributionType")]
        public string distributionType {get; set;}

        /// <summary>
        /// False when the key is missing, as with IsRetail.
        /// </summary>
        [DataMember(Name="isPurchasable")]
        public Boolean isPurchasable {get; set;}

        [DataMember(Name="listPrice")]
        public int listPrice {get; set;}

        [DataMember(Name="offerId")]
        public string offerId {get; set;}

        [DataMember (Name="prerequisiteProductId")]
        public string prerequisiteProductId { get; set;}

        [DataMember(Name="prerequisiteProductType")]
        public string prerequisiteProductType {get; set;}

        [DataMember(Name="price")]
        public int price {get; set;}

        [DataMember(Name="reducedTitle")]
        public string reducedTitle {get; set;}

        [DataMember(Name="taxTypeCode")]
        public string taxTypeCode {get; set;}
    }

    [DataContract]
    public class SubscriptionBenefitSet 
    {
        [DataMember(Name="ID")]
        public string ID { get; set; }

        [DataMember (Name="Benefits")]
        public List<string> Benefits {get; set; }
    }

    [DataContract]
    public class ParentalRatingSet
    {
        [DataMember (Name="RatingId")]
        public string RatingId { get; set; }

        [DataMember (Name="Rating")]
        public string Rating { get; set; }

        [DataMember (Name="RatingSystem")]
        public string RatingSystem { get; set; }

        /// <summary>
        /// Zero when absent, so a 0 here does not by itself mean there is no age limit.
        /// </summary>
        [DataMember(Name="RatingMinimumAge")]
        public int RatingMinimumAge { get; set; }

        /// <summary>
        /// One nested object per rating, holding short and long names plus rating images that each
        /// carry only a Url.
        /// </summary>
        [DataMember(Name="LocalizedDetails")]
        public LocalizedDetailSet LocalizedDetails { get; set;}
    }

    [DataContract]
    public class LocalizedDetailSet
    {
        [DataMember(Name="ShortName")]
        public string ShortName { get; set; }

        [DataMember (Name="LongName")]
        public string LongName { get; set; }

        [DataMember (Name="RatingImages")]
        public List<RatingImageSet> RatingImages { get; set; }
    }

  
    [DataContract]
    public class RatingImageSet
    {
        [DataMember(Name="Url")]
        public string Url { get; set; }
    }
}
