/*
 * Plain settings holder for a rated flag, `userGamerTag`, `userXUID` and a default `CultureInfo`.
 * The constructor sets nothing, so the strings and culture start null and the flag false.
 */
using System.Globalization;

namespace GameTubePortable.Models
{
    public class AppSetting
    {
        public AppSetting()
        {
        }

        public bool isRated
        {
            get;
            set;
        }

        public string userGamerTag
        {
            get;
            set;
        }

        public string userXUID
        {
            get;
            set;
        }

        public CultureInfo defaultLanguage
        {
            get;
            set;
        }
    }
}
