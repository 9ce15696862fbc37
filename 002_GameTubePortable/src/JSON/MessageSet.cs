/*
 * A data contract for a message entry: two HeaderSet arrays, under the keys header and
 * messageSummary, and a messageUrl string.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace GameTubePortable.JSON
{
    [DataContract]
    public class MessageSet
    {
        [DataMember(Name = "header")]
        public HeaderSet[] header { get; set; }

        [DataMember(Name = "messageSummary")]
        public HeaderSet[] messageSummary { get; set; }

        [DataMember(Name = "messageUrl")]
        public string messageUrl { get; set; }


    }
}
