/*
 * Flattens a `GameDiscountStub` into public fields for a discount list. Prices, messages, flags
 * and URLs are copied as strings. Four pairs of start and end dates (regular, gold, ea, xgp) are
 * parsed with fallbacks. The latest of the four start dates is kept in `global_start_date` for
 * sorting.
 */
using System;
using System.Collections.Generic;

namespace GameTubePortable.Models
{
    public class GameDiscountDataModel
    {
        /// <summary>
        /// Marks the item that begins a group in the list. The constructor does not set it, so it
        /// starts false.
        /// </summary>
        public bool SHOW_HEADER = false;

        // TAG : TITLE_SOONER or DISCOUNT_SOONER
        public string tag = "";

        // Common for both
        public string title = "";

        /// <summary>
        /// Copied from the stub as a string. Any numeric meaning is left to whoever reads it.
        /// </summary>
        public string id = "";

        public string original_price = "";

        public string rating = "";

        public string rating_count = "";

        public string country = "";

        public string discount_price = "";

        public string discount_message = "";

        public string discount_goldprice = "";

        public string discount_goldpricemessage = "";

        public string discount_eaprice = "";

        public string discount_eapricemessage = "";

        public string discount_xgpprice = "";

        public string discount_xgppricemessage = "";

        /// <summary>
        /// Every date field starts at the construction time, but the constructor overwrites each of
        /// the eight range dates. `global_start_date` is overwritten last.
        /// </summary>
        public DateTime start_date = DateTime.Now;

        public DateTime end_date = DateTime.Now;

        public DateTime gold_start_date = DateTime.Now;

        public DateTime gold_end_date = DateTime.Now;

        public DateTime ea_start_date = DateTime.Now;

        public DateTime ea_end_date = DateTime.Now;

        public DateTime xgp_start_date = DateTime.Now;

        public DateTime xgp_end_date = DateTime.Now;

        public string image_url = "";

        public string store_url = "";

        /// <summary>
        /// The `is_*` flags stay strings exactly as the stub gives them. Callers compare their text
        /// rather than reading booleans.
        /// </summary>
        public string is_xpa = "";

        public string is_preorder = "";

        public string is_enhance = "";

        public string is_addon = "";

        public string is_gold = "";

        public string is_xgp = "";

        public string is_ea = "";

        /// <summary>
        /// Neither `tag` nor `comment` is filled by the constructor, so both keep "" until a caller
        /// sets them.
        /// </summary>
        public string comment = "";

        public string titleid = "";

        public DateTime global_start_date = DateTime.Now;

        /// <summary>
        /// Dates are handled in four start/end pairs using one pattern. A missing or unusable start
        /// becomes 30 days before now. A missing or unusable end becomes now. A blank range
        /// therefore reads as already running and ending today.
        /// </summary>
        public GameDiscountDataModel(GameDiscountStub _GameDiscountStub)
        {
            this.title = _GameDiscountStub.title;
            this.id = _GameDiscountStub.id;
            this.original_price = _GameDiscountStub.original_price;
            this.rating = _GameDiscountStub.rating;
            this.rating_count = _GameDiscountStub.rating_count;
            this.country = _GameDiscountStub.country;
            this.discount_price = _GameDiscountStub.discount_price;
            this.discount_message = _GameDiscountStub.discount_message;
            this.discount_goldprice = _GameDiscountStub.discount_goldprice;
            this.discount_goldpricemessage = _GameDiscountStub.discount_goldpricemessage;
            this.discount_eaprice = _GameDiscountStub.discount_eaprice;
            this.discount_eapricemessage = _GameDiscountStub.discount_eapricemessage;
            this.discount_xgpprice = _GameDiscountStub.discount_xgpprice;
            this.discount_xgppricemessage = _GameDiscountStub.discount_xgppricemessage;
            this.image_url = _GameDiscountStub.image_url;
            this.store_url = _GameDiscountStub.store_url;
            this.is_xpa = _GameDiscountStub.is_xpa;
            this.is_preorder = _GameDiscountStub.is_preorder;
            this.is_enhance = _GameDiscountStub.is_enhance;
            this.is_addon = _GameDiscountStub.is_addon;
            this.is_gold = _GameDiscountStub.is_gold;
            this.is_xgp = _GameDiscountStub.is_xgp;
            this.is_ea = _GameDiscountStub.is_ea;
            this.titleid = _GameDiscountStub.titleid;

            // Four spellings count as "no date": "0000-00-00", "0000-00-00 00:00:00", "0" and "".
            // These are checked before parsing, because the all-zero forms cannot be converted to
            // a `DateTime`.
            try
            {
                if (_GameDiscountStub.start_date == "0000-00-00" || _GameDiscountStub.start_date == "0000-00-00 00:00:00" ||
                    _GameDiscountStub.start_date == "0" || _GameDiscountStub.start_date == "")
                {
                    this.start_date = DateTime.Now.AddDays(-30);
                }
                else
                {
                    // `Convert.ToDateTime` parses with the current culture. Text it cannot read
                    // throws, and the catch below applies the same fallback. A null string does
                    // not throw; it gives `DateTime.MinValue`.
                    this.start_date = Convert.ToDateTime(_GameDiscountStub.start_date);
                }
            }
            catch
            {
                this.start_date = DateTime.Now.AddDays(-30);
            }

            try
            {
                // End dates fall back to now rather than to an earlier time. An empty end keeps
                // the range from closing before its fallback start, which is 30 days ago.
                if (_GameDiscountStub.end_date == "0000-00-00" || _GameDiscountStub.end_date == "0000-00-00 00:00:00" ||
                   _GameDiscountStub.end_date == "0" || _GameDiscountStub.end_date == "")
                {
                    this.end_date = DateTime.Now;
                }
                else
                {
                    this.end_date = Convert.ToDateTime(_GameDiscountStub.end_date);
                }
            }
            catch
            {
                this.end_date = DateTime.Now;
            }

            try
            {
                // The gold range uses the same sentinel checks and fallbacks as the regular range.
                if (_GameDiscountStub.gold_start_date == "0000-00-00" || _GameDiscountStub.gold_start_date == "0000-00-00 00:00:00" ||
                    _GameDiscountStub.gold_start_date == "0" || _GameDiscountStub.gold_start_date == "")
                {
                    this.gold_start_date = DateTime.Now.AddDays(-30);
                }
                else
                {
                    this.gold_start_date = Convert.ToDateTime(_GameDiscountStub.gold_start_date);
                }
            }
            catch
            {
                this.gold_start_date = DateTime.Now.AddDays(-30);
            }

            try
            {
                if (_GameDiscountStub.gold_end_date == "0000-00-00" || _GameDiscountStub.gold_end_date == "0000-00-00 00:00:00" ||
                   _GameDiscountStub.gold_end_date == "0" || _GameDiscountStub.gold_end_date == "")
                {
                    this.gold_end_date = DateTime.Now;
                }
                else
                {
                    this.gold_end_date = Convert.ToDateTime(_GameDiscountStub.gold_end_date);
                }
            }
            catch
            {
                this.gold_end_date = DateTime.Now;
            }

            try
            {
                // The ea range uses the same rules: the start falls back to 30 days ago, the end
                // to now.
                if (_GameDiscountStub.ea_start_date == "0000-00-00" || _GameDiscountStub.ea_start_date == "0000-00-00 00:00:00" ||
                   _GameDiscountStub.ea_start_date == "0" || _GameDiscountStub.ea_start_date == "")
                {
                    this.ea_start_date = DateTime.Now.AddDays(-30);
                }
                else
                {
                    this.ea_start_date = Convert.ToDateTime(_GameDiscountStub.ea_start_date);
                }
            }
            catch
            {
                this.ea_start_date = DateTime.Now.AddDays(-30);
            }

            try
            {
                if (_GameDiscountStub.ea_end_date == "0000-00-00" || _GameDiscountStub.ea_end_date == "0000-00-00 00:00:00" ||
                    _GameDiscountStub.ea_end_date == "0" || _GameDiscountStub.ea_end_date == "")
                {
                    this.ea_end_date = DateTime.Now;
                }
                else
                {
                    this.ea_end_date = Convert.ToDateTime(_GameDiscountStub.ea_end_date);
                }
            }
            catch
            {
                this.ea_end_date = DateTime.Now;
            }

            try
            {
                // The xgp range follows the same pattern.
                if (_GameDiscountStub.xgp_start_date == "0000-00-00" || _GameDiscountStub.xgp_start_date == "0000-00-00 00:00:00" ||
                    _GameDiscountStub.xgp_start_date == "0" || _GameDiscountStub.xgp_start_date == "")
                {
                    this.xgp_start_date = DateTime.Now.AddDays(-30);
                }
                else
                {
                    this.xgp_start_date = Convert.ToDateTime(_GameDiscountStub.xgp_start_date);
                }
            }
            catch
            {
                this.xgp_start_date = DateTime.Now.AddDays(-30);
            }

            try
            {
                if (_GameDiscountStub.xgp_end_date == "0000-00-00" || _GameDiscountStub.xgp_end_date == "0000-00-00 00:00:00" ||
                   _GameDiscountStub.xgp_end_date == "0" || _GameDiscountStub.xgp_end_date == "")
                {
                    this.xgp_end_date = DateTime.Now;
                }
                else
                {
                    this.xgp_end_date = Convert.ToDateTime(_GameDiscountStub.xgp_end_date);
                }
            }
            catch
            {
                this.xgp_end_date = DateTime.Now;
            }

            // Get latest start date for Title Sooner Sort
            List<DateTime> _DateList = new List<DateTime>();
            // The list collects the four start dates in the order regular, ea, xgp, gold. The
            // order does not matter, because the list is sorted next.
            _DateList.Add(this.start_date);
            _DateList.Add(this.ea_start_date);
            _DateList.Add(this.xgp_start_date);
            _DateList.Add(this.gold_start_date);
            // Swapping the arguments to `y.CompareTo(x)` sorts newest first. Example: the regular
            // start is 2 days ago and the other three fell back to 30 days ago. Sorted, the
            // 2-days-ago date comes first.
            _DateList.Sort((x, y) => y.CompareTo(x));
            // Index 0 is the latest start of the four. A real recent start outranks the 30-day
            // fallbacks. If every start fell back, the result is about 30 days ago. The list
            // always has four entries, so index 0 exists.
            this.global_start_date = _DateList[0];
        }
    }
}
