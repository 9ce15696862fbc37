/*
 * Names a collection contract over XuidGameClipTitleSet, a data contract with no members, so each
 * array element deserializes empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GameTubePortable.JSON
{
    [CollectionDataContract(Name = "XBOXAPI_XUID_GAMECLIP_TITLE_JSON")]
    public class XBOXAPI_XUID_GAMECLIP_TITLE_JSON : List<XuidGameClipTitleSet> { }

    [DataContractAttribute()]
    public class XuidGameClipTitleSet
    {

    }
}
