/*
 * A data contract for one message header that binds each JSON key to a string property of the same
 * name. The read and content flags and the sent and expiration times are all kept as strings, so
 * callers must parse them before using them as booleans or dates.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace GameTubePortable.JSON
{
    [DataContract]
    public class HeaderSet
    {
        [DataMember(Name = "id")]
        public string id { get; set; }

        [DataMember(Name = "isRead")]
        public string isRead { get; set; }

        [DataMember(Name = "senderXuid")]
        public string senderXuid { get; set; }

        [DataMember(Name = "sender")]
        public string sender { get; set; }

        [DataMember(Name = "sent")]
        public string sent { get; set; }

        [DataMember(Name = "expiration")]
        public string expiration { get; set; }

        [DataMember(Name = "messageType")]
        public string messageType { get; set; }

        [DataMember(Name = "hasText")]
        public string hasText { get; set; }

        [DataMember(Name = "hasPhoto")]
        public string hasPhoto { get; set; }

        [DataMember(Name = "hasAudio")]
        public string hasAudio { get; set; }

        [DataMember(Name = "messageFolderType")]
        public string messageFolderType { get; set; }
    }
}
