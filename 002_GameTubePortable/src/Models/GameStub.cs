/*
 * Copies the nine string fields of a GameSet into same-named GameStub properties, replacing a null
 * set with a new GameSet and any null field with an empty string.
 */
using GameTubePortable.JSON;
using System;

namespace GameTubePortable.Models
{
    public class GameStub
    {
        public String TitleName { get; set; }
        public String TitleImage { get; set; }
        public String TitleId { get; set; }
        public String ID { get; set; }
        public String ReleaseDate { get; set; }
        public String GoldWeekendText { get; set; }
        public String SubscriptionImage { get; set; }
        public String ListPriceText { get; set; }
        public String DiscountedPriceText { get; set; }

        /// <summary>
        /// There is no parameterless constructor here, unlike ClubStub, GameDiscountStub and
        /// GameInfoStub. Every GameStub is therefore built from a GameSet argument, which may be
        /// null.
        /// </summary>
        public GameStub(GameSet _GameSet)
        {
            _GameSet = _GameSet ?? new GameSet();
            this.TitleName = _GameSet.TitleName ?? "";
            this.TitleImage = _GameSet.TitleImage ?? "";
            this.TitleId = _GameSet.TitleId ?? "";
            this.ID = _GameSet.ID ?? "";
            this.ReleaseDate = _GameSet.ReleaseDate ?? "";
            this.GoldWeekendText = _GameSet.GoldWeekendText ?? "";
            this.SubscriptionImage = _GameSet.SubscriptionImage ?? "";
            this.ListPriceText = _GameSet.ListPriceText ?? "";
            this.DiscountedPriceText = _GameSet.DiscountedPriceText ?? "";
        }
    }
}
