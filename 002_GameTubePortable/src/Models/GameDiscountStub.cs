/*
 * Copies a GameDiscountSet into a GameDiscountStub whose properties use lower-case, underscore
 * names, renaming most source fields on the way and turning a null set or any null field into an
 * empty string. All 32 properties are strings, so prices, ratings, the is_ flags and the start and
 * end dates pass through unparsed. Callers that compare, sort or total them must convert them
 * first.
 */
using GameTubePortable.JSON;
using System;

namespace GameTubePortable.Models
{
    public class GameDiscountStub
    {
        public String title { get; set; }
        public String id { get; set; }
        public String original_price { get; set; }
        public String rating { get; set; }
        public String rating_count { get; set; }
        public String country { get; set; }
        public String discount_price { get; set; }
        public String discount_message { get; set; }
        public String discount_goldprice { get; set; }
        public String discount_goldpricemessage { get; set; }
        public String discount_eaprice { get; set; }
        public String discount_eapricemessage { get; set; }
        public String discount_xgpprice { get; set; }
        public String discount_xgppricemessage { get; set; }
        public String image_url { get; set; }
        public String store_url { get; set; }
        public String is_xpa { get; set; }
        public String is_preorder { get; set; }
        public String is_enhance { get; set; }
        public String is_addon { get; set; }
        public String is_gold { get; set; }
        public String is_xgp { get; set; }
        public String is_ea { get; set; }
        public String titleid { get; set; }
        public String start_date { get; set; }
        public String end_date { get; set; }
        public String gold_start_date { get; set; }
        public String gold_end_date { get; set; }
        public String ea_start_date { get; set; }
        public String ea_end_date { get; set; }
        public String xgp_start_date { get; set; }
        public String xgp_end_date { get; set; }

        /// <summary>
        /// The parameterless form delegates to the main constructor with a new GameDiscountSet, so
        /// both paths share the null-to-empty rule.
        /// </summary>
        public GameDiscountStub() : this(new GameDiscountSet())
        {
        }

        public GameDiscountStub(GameDiscountSet _GameDiscountSet)
        {
            // A null argument is swapped for a new GameDiscountSet before any field is read, so
            // each property below ends up holding that set's value or "" rather than throwing.
            _GameDiscountSet = _GameDiscountSet ?? new GameDiscountSet();
            this.title = _GameDiscountSet.Title ?? "";
            // id comes from ProductId, while titleid further down comes from the separate TitleID
            // field, so the two can differ.
            this.id = _GameDiscountSet.ProductId ?? "";
            // original_price takes StrikethroughPrice and discount_price takes Price, so the
            // discounted amount is the one the source calls plain Price.
            this.original_price = _GameDiscountSet.StrikethroughPrice ?? "";
            this.rating = _GameDiscountSet.AverageRating ?? "";
            this.rating_count = _GameDiscountSet.RatingCount ?? "";
            this.country = _GameDiscountSet.Country ?? "";
            this.discount_price = _GameDiscountSet.Price ?? "";
            this.discount_message = _GameDiscountSet.PromoMessage ?? "";
            // The gold, EA and XGP price and message pairs each copy their own source fields; a
            // missing tier price becomes "" and does not fall back to Price.
            this.discount_goldprice = _GameDiscountSet.GoldPrice ?? "";
            this.discount_goldpricemessage = _GameDiscountSet.GoldPriceMessage ?? "";
            this.discount_eaprice = _GameDiscountSet.EAPrice ?? "";
            this.discount_eapricemessage = _GameDiscountSet.EAPriceMessage ?? "";
            this.discount_xgpprice = _GameDiscountSet.XGPPrice ?? "";
            this.discount_xgppricemessage = _GameDiscountSet.XGPPriceMessage ?? "";
            // image_url is filled from Url, not from StoreURL, which goes to store_url on the next
            // line.
            this.image_url = _GameDiscountSet.Url ?? "";
            this.store_url = _GameDiscountSet.StoreURL ?? "";
            this.is_xpa = _GameDiscountSet.IsXPA ?? "";
            this.is_preorder = _GameDiscountSet.IsPreorder ?? "";
            this.is_enhance = _GameDiscountSet.IsEnhance ?? "";
            this.is_addon = _GameDiscountSet.IsAddon ?? "";
            // is_gold reads IsDealWithGold; the other is_ flags keep their source names apart from
            // case, and all of them stay strings rather than booleans.
            this.is_gold = _GameDiscountSet.IsDealWithGold ?? "";
            this.is_xgp = _GameDiscountSet.IsXGP ?? "";
            this.is_ea = _GameDiscountSet.IsEAPlay ?? "";
            this.titleid = _GameDiscountSet.TitleID ?? "";
            // Each date pair (general, gold, EA, XGP) is copied as raw text, so an empty string
            // means the source gave no value.
            this.start_date = _GameDiscountSet.StartDate ?? "";
            this.end_date = _GameDiscountSet.EndDate ?? "";
            this.gold_start_date = _GameDiscountSet.GoldStartDate ?? "";
            this.gold_end_date = _GameDiscountSet.GoldEndDate ?? "";
            this.ea_start_date = _GameDiscountSet.EAStartDate ?? "";
            this.ea_end_date = _GameDiscountSet.EAEndDate ?? "";
            this.xgp_start_date = _GameDiscountSet.XGPStartDate ?? "";
            this.xgp_end_date = _GameDiscountSet.XGPEndDate ?? "";
        }
    }
}
