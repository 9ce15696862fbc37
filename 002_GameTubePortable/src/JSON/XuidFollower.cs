/*
 * Deserializes a top-level JSON array into XuidProfileSet elements under a named collection
 * contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GameTubePortable.JSON
{
    [CollectionDataContract(Name = "XBOXAPI_XUID_FOLLOWER_JSON")]
    public class XBOXAPI_XUID_FOLLOWER_JSON : List<XuidProfileSet> { }
}
