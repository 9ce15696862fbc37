/*
 * Names a collection contract over XuidGameClipSavedSet, a data contract with no members, so each
 * array element deserializes empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GameTubePortable.JSON
{
    [CollectionDataContract(Name = "XBOXAPI_XUID_GAMECLIP_SAVED_JSON")]
    public class XBOXAPI_XUID_GAMECLIP_SAVED_JSON : List<XuidGameClipSavedSet> { }

    [DataContractAttribute()]
    public class XuidGameClipSavedSet
    {

    }
}
