/*
 * Builds one BaseStub from either a GameclipSet or a ScreenshotSet, so clips and screenshots can
 * be shown through the same model. Each source's id, scid, title, first thumbnail, first media
 * URI, publish date and state are mapped onto the shared fields. Null source fields fall back to
 * the same defaults that reset uses, and a null source runs reset itself.
 */
using GameTubePortable.JSON;

namespace GameTubePortable.Models
{
    public class MediaDataStub : BaseStub
    {
        public MediaDataStub()
        {
            reset();
        }

        /// <summary>
        /// Sets every inherited field, continueToken included, which the base constructor leaves
        /// null.
        /// </summary>
        void reset() {
            id = "";
            titleName = "";
            scid = "";
            thumbnailUri = "";
            mainUri = "";
            publishedDate = "2017-08-02T02:57:13.1787207Z";
            gameName = "";
            duration = "00";
            continueToken = "";
        }

        public MediaDataStub(GameclipSet gameclip)
        {
            if (gameclip == null)
            {
                reset();
            }
            else
            {
                id = (gameclip.gameClipId != null ? gameclip.gameClipId : "");
                scid = (gameclip.scid != null ? gameclip.scid : "");
                titleName = (gameclip.titleName != null ? gameclip.titleName : "");
                // Only element 0 is read, so the list must be non-null and non-empty or indexing
                // fails; if element 0 itself is null, the URI becomes "".
                thumbnailUri = (gameclip.thumbnails[0] != null ? gameclip.thumbnails[0].uri : "");
                mainUri = (gameclip.gameClipUris[0] != null ? gameclip.gameClipUris[0].uri : "");
                // For example, a clip whose datePublished is null gets the fixed default
                // timestamp, and a null durationInSeconds gives "00".
                publishedDate = (gameclip.datePublished != null ? gameclip.datePublished : "2017-08-02T02:57:13.1787207Z");
                // gameName repeats titleName, because both come from the same source field.
                gameName = (gameclip.titleName != null ? gameclip.titleName : "");
                duration = (gameclip.durationInSeconds != null ? gameclip.durationInSeconds : "00");
                // The source's state string is what gets stored in continueToken.
                continueToken = (gameclip.state != null ? gameclip.state : "");
            }
        }

        public MediaDataStub(ScreenshotSet screenshot)
        {
            if (screenshot == null)
            {
                reset();
            }
            else
            {
                id = (screenshot.screenshotId != null ? screenshot.screenshotId : "");
                scid = (screenshot.scid != null ? screenshot.scid : "");
                titleName = (screenshot.titleName != null ? screenshot.titleName : "");
                thumbnailUri = (screenshot.thumbnails[0] != null ? screenshot.thumbnails[0].uri : "");
                mainUri = (screenshot.screenshotUris[0] != null ? screenshot.screenshotUris[0].uri : "");
                publishedDate = (screenshot.datePublished != null ? screenshot.datePublished : "2017-08-02T02:57:13.1787207Z");
                gameName = (screenshot.titleName != null ? screenshot.titleName : "");
                // Screenshots set no duration, so it keeps the "00" from the base constructor.
                continueToken = (screenshot.state != null ? screenshot.state : "");
            }
        }
    }
}
