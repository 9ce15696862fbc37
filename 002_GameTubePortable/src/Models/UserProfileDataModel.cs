/*
 * Profile state for the signed-in user: gamer tag, score, icon, display name, account tier, state,
 * reputation, and screenshot and clip counts. The strings start empty and the counts start at 0.
 * One check reports whether a gamer tag has been filled in.
 */
namespace GameTubePortable.Models
{
    public class UserProfileDataModel : NotifyPropertyClass
    {
        private string _GameTag = string.Empty;

        /// <summary>
        /// The score is kept as a string, so callers must parse it before doing any arithmetic.
        /// </summary>
        private string _GameScore = string.Empty;

        private string _GameIcon = string.Empty;

        private string _GameDisplayName = string.Empty;

        private string _AccountTier = string.Empty;

        private string _State = string.Empty;

        private string _Reputation = string.Empty;

        private int _ScreenshotCount = 0;

        private int _GameclipCount = 0;

        public string GameTag
        {
            get
            {
                return this._GameTag;
            }
            set
            {
                this._GameTag = value;
            }
        }

        public string GameScore
        {
            get
            {
                return this._GameScore;
            }
            set
            {
                this._GameScore = value;
            }
        }

        public string GameIcon
        {
            get
            {
                return this._GameIcon;
            }

            set
            {
                this._GameIcon = value;
            }
        }

        public string GameDisplayName
        {
            get
            {
                return this._GameDisplayName;
            }

            set
            {
                this._GameDisplayName = value;
            }
        }

        public string AccountTier
        {
            get
            {
                return this._AccountTier;
            }

            set
            {
                this._AccountTier = value;
            }
        }

        public string State
        {
            get
            {
                return this._State;
            }

            set
            {
                this._State = value;
            }
        }

        public string Reputation
        {
            get
            {
                return this._Reputation;
            }

            set
            {
                this._Reputation = value;
            }
        }

        /// <summary>
        /// Only null and "" count as missing. A tag of "   " returns true. Because `_GameTag`
        /// starts as "", a fresh profile returns false until `GameTag` is assigned.
        /// </summary>
        public bool IsGamerTagAvailable()
        {
            if (this.GameTag == null || this.GameTag == "")
                return false;
            else
                return true;
        }

        /// <summary>
        /// Starts at 0. Nothing here keeps it in line with any screenshot list; callers set it
        /// directly.
        /// </summary>
        public int ScreenshotCount
        {
            get
            {
                return this._ScreenshotCount;
            }
            set
            {
                this._ScreenshotCount = value;
            }
        }

        public int GameclipCount
        {
            get
            {
                return this._GameclipCount;
            }
            set
            {
                this._GameclipCount = value;
            }
        }
    }
}
