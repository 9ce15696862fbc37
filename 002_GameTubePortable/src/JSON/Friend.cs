/*
 * Maps a top-level JSON array onto FriendSet records; the list subclass carries the
 * XBOXAPI_FRIEND_JSON collection contract name, and each record holds six string members whose
 * JSON keys match the property names.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GameTubePortable.JSON
{
    [CollectionDataContract(Name = "XBOXAPI_FRIEND_JSON")]
    public class XBOXAPI_FRIEND_JSON : List<FriendSet> { }

    [DataContractAttribute()]
    public class FriendSet
    {
        [DataMemberAttribute(Name = "gamertag")]
        public string gamertag { get; set; }

        [DataMemberAttribute(Name = "displayname")]
        public string displayname { get; set; }

        /// <summary>
        /// online is declared as a string, so a caller reads its state by comparing text rather
        /// than testing a bool.
        /// </summary>
        [DataMemberAttribute(Name = "online")]
        public string online { get; set; }

        [DataMemberAttribute(Name = "image")]
        public string image { get; set; }

        [DataMemberAttribute(Name = "primaryinfo")]
        public string primaryinfo { get; set; }

        [DataMemberAttribute(Name = "realname")]
        public string realname { get; set; }

    }
}
