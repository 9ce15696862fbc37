/*
 * Wraps the same GameTitleSet and PagingInfoSet arrays as Xbox360GameSet, minus version, so
 * title-handling code serves both.
 */
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
namespace GameTubePortable.JSON
{
    [DataContract]
    public class XboxOneGameSet
    {
        [DataMember(Name = "titles")]
        public GameTitleSet[] titles { get; set; }

        [DataMember(Name = "pagingInfo")]
        public PagingInfoSet[] pagingInfo { get; set; }
    }

        
}
