/*
 * Binds one JSON object to five string members keyed numItems, activityItems, pollingToken,
 * pollingIntervalSeconds and contToken; numeric-looking values such as numItems stay text, so
 * callers parse them before arithmetic.
 */
using System.Runtime.Serialization;

namespace GameTubePortable.JSON
{
    [DataContractAttribute()]
    public class XuidActivitySet
    {
        [DataMemberAttribute(Name = "numItems")]
        public string numItems { get; set; }

        [DataMemberAttribute(Name = "activityItems")]
        public string activityItems { get; set; }

        [DataMemberAttribute(Name = "pollingToken")]
        public string pollingToken { get; set; }

        [DataMemberAttribute(Name = "pollingIntervalSeconds")]
        public string pollingIntervalSeconds { get; set; }

        [DataMemberAttribute(Name = "contToken")]
        public string contToken { get; set; }
    }
}
