/*
 * An empty data contract, so deserializing any JSON object into it gives an instance with no
 * members bound.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace GameTubePortable.JSON
{
    [DataContract]
    public class ConversationSet
    {

    }
}
