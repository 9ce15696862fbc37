/*
 * A view model for a game's extra details. Its constructor sets every string to empty, Image to a
 * zero-length array, Result to true and ConnectStatus to 0.
 */
using System;

namespace GameTubePortable.Models
{
    public class GameDetailStub
    {
        //게임 부가상세 스텁 모델
        public String Enhance { get; set; }
        public String Publisher { get; set; }
        public String Category { get; set; }
        public String Description { get; set; }
        public String Price { get; set; }
        public String RatingType { get; set; }
        public String RatingDescription { get; set; }
        public String RatingImage { get; set; }
        public String Error { get; set; }
        public String[] Image { get; set; }
        public bool Result { get; set; }
        public int ConnectStatus { get; set; }

        public GameDetailStub()
        {
            Enhance = "";
            Publisher = "";
            Category = "";
            Description = "";
            Price = "";
            RatingType = "";
            RatingDescription = "";
            RatingImage = "";
            Error = "";
            // A zero-length array rather than null lets callers read Image.Length or loop over it
            // without a null check.
            Image = new string[0];
            // Result starts true here, whereas ProfileStub starts it false.
            Result = true;
            ConnectStatus = 0;
        }
    }
}
