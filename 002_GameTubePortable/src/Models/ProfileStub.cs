/*
 * A view model for a user profile. Its constructor makes every string non-null, sets GameScore to
 * "0", Result to false and ConnectStatus to 0.
 */
using System;

namespace GameTubePortable.Models
{
    public class ProfileStub
    {
        //유저 프로필 스텁 모델
        public String GameTag { get; set; }
        public String GameScore { get; set; }
        public String GameDisplayName { get; set; }
        public String GameDisplayPicRaw { get; set; }
        public String AccountTier { get; set; }
        public String XboxOneRep { get; set; }
        public String State { get; set; }
        public String Error { get; set; }
        public bool Result { get; set; }
        public String XUID { get; set; }
        public int ConnectStatus { get; set; }

        public ProfileStub()
        {
            GameTag = "";
            GameScore = "0";
            GameDisplayName = "";
            GameDisplayPicRaw = "";
            AccountTier = "";
            XboxOneRep = "";
            State = "";
            Error = "";
            // Result starts false, the opposite of GameDetailStub, so whatever fills the profile
            // has to set it explicitly.
            Result = false;
            XUID = "";
            ConnectStatus = 0;
        }
    }
}
