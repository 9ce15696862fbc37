/*
 * A collection contract that lets a top-level JSON array deserialize straight into a list of
 * ConversationSet items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace GameTubePortable.JSON
{
    [CollectionDataContract(Name = "XBOXAPI_CONVERSATION_JSON")]
    public class XBOXAPI_CONVERSATION_JSON : List<ConversationSet>
    {
    }
}
