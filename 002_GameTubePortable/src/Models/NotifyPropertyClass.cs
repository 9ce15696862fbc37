/*
 * Declares the public class NotifyPropertyClass in GameTubePortable.Models, which has no members
 * of its own.
 */
namespace GameTubePortable.Models
{
    public class NotifyPropertyClass
    {
    }
}
