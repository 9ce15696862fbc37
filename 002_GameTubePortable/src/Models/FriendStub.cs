/*
 * A display model for a friend, built from a FriendSet by copying six string fields and replacing
 * each null with an empty string. The parameterless constructor and a null FriendSet both go
 * through reset, so every friend field is non-null after construction. The inherited BaseStub
 * fields keep the defaults set by the base constructor, which runs first.
 */
using GameTubePortable.JSON;
using System;

namespace GameTubePortable.Models
{
    public class FriendStub : BaseStub
    {
        public String gamertag { get; set; }
        public String displayname { get; set; }
        public String online { get; set; }
        public String image { get; set; }
        public String primaryinfo { get; set; }
        public String realname { get; set; }

        public FriendStub()
        {
            reset();
        }

        /// <summary>
        /// Clears only the six friend fields, leaving inherited fields such as id and continueToken
        /// as the base constructor set them.
        /// </summary>
        void reset() {
            gamertag = "";
            displayname = "";
            online = "";
            image = "";
            primaryinfo = "";
            realname = "";
        }

        public FriendStub(FriendSet _FriendSet)
        {
            if (_FriendSet == null)
            {
                reset();
            }
            else
            {
                // Each field is checked on its own, so one missing value does not blank the
                // others; for example, a FriendSet with gamertag "A" and realname null gives
                // gamertag "A" and realname "".
                if (_FriendSet.gamertag != null)
                {
                    this.gamertag = _FriendSet.gamertag;
                }
                else {
                    this.gamertag = "";
                }

                if (_FriendSet.displayname != null)
                {
                    this.displayname = _FriendSet.displayname;
                }
                else
                {
                    this.displayname = "";
                }

                if (_FriendSet.online != null)
                {
                    this.online = _FriendSet.online;
                }
                else
                {
                    this.online = "";
                }

                if (_FriendSet.image != null)
                {
                    this.image = _FriendSet.image;
                }
                else
                {
                    this.image = "";
                }

                if (_FriendSet.primaryinfo != null)
                {
                    this.primaryinfo = _FriendSet.primaryinfo;
                }
                else
                {
                    this.primaryinfo = "";
                }

                if (_FriendSet.realname != null)
                {
                    this.realname = _FriendSet.realname;
                }
                else
                {
                    this.realname = "";
                }

            }            
        }              
    }
}
