/*
 * Lists the language choices; SYSTEM comes first, so it has the underlying value zero and is the
 * enum's default value.
 */
namespace GameTubePortable.Helpers
{
    public enum LANGUAGE_ITEM
    {
        SYSTEM,
        ENGLISH,
        TRADITIONAL_CHINESE,
        SIMPLE_CHINESE,
        SPAIN,
        PORTUGAL, 
        RUSSIAN,
        UKRAINIAN,
        BRAZILIAN_PORTUGUESE,
        FRENCH,
        GERMAN,
    }

}
