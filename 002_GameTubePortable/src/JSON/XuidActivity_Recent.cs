/*
 * Provides a named collection contract over XuidActivityRecentSet, which declares no data members,
 * so each element deserializes with no fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GameTubePortable.JSON
{
    [CollectionDataContract(Name = "XBOXAPI_XUID_ACTIVITY_RECENT_JSON")]
    public class XBOXAPI_XUID_ACTIVITY_RECENT_JSON : List<XuidActivityRecentSet> { }

    [DataContractAttribute()]
    public class XuidActivityRecentSet
    {
     
    }

}
