/*
 * A collection contract that lets a top-level JSON array deserialize straight into a list of
 * MessageSet items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace GameTubePortable.JSON
{
    [CollectionDataContract(Name = "XBOXAPI_MESSAGE_JSON")]
    public class XBOXAPI_MESSAGE_JSON : List<MessageSet>
    {
    }
}
