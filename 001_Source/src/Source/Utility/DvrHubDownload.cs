/*
 * Passes a DownloadLibrary's state changes on to callers as DOWNLOAD_STATE values. StartDownload
 * saves the package and deletes any existing copy of the target file, raising DOWNLOAD_AGAIN
 * first, then hands the package to the library. HandleDownloadStateChanged receives the library's
 * callbacks and raises the matching state. On SUCCESS it uses the saved package's folder and file
 * names to report the stored path, so StartDownload must have run before the library reports
 * success.
 */
using Android.Webkit;
using downloadlibrary;

namespace utilityDvrHub
{
    public class DvrHubDownload
    {
        /// <summary>
        /// Derives from DownloadLibrary.DownloadContent, so it can be passed straight to
        /// DownloadLibrary.StartDownload; it adds no members of its own.
        /// </summary>
        public class DownloadPackage : DownloadLibrary.DownloadContent
        {
            public DownloadPackage()
            {

            }
        }

        /// <summary>
        /// START, SUCCESS, FAIL, CANCEL, RUNNING, PAUSE and PENDING come from translating library
        /// states; DOWNLOAD_AGAIN is raised only by StartDownload when the target file already
        /// exists.
        /// </summary>
        public enum DOWNLOAD_STATE
        {
            START,
            SUCCESS,
            FAIL,
            CANCEL,
            RUNNING,
            PAUSE,
            PENDING,
            DOWNLOAD_AGAIN
        }

        /// <summary>
        /// inMessage carries the stored file path on SUCCESS and the library's information text on
        /// FAIL, PAUSE and RUNNING; the other states pass the default empty string.
        /// </summary>
        public delegate void NotifyDownloadState(DOWNLOAD_STATE inState, string inMessage = "");
        public event NotifyDownloadState ListenDownloadStateChanged;

        private DownloadLibrary gDownloadLibrary = null;
        /// <summary>
        /// The most recent package given to StartDownload. A later call replaces it, so a SUCCESS
        /// report always uses the latest package's folder and file names.
        /// </summary>
        private DownloadPackage gDownloadPackage = null;
        private common.CommonLibrary gCommonLibrary = null;

        public DvrHubDownload()
        {
            this.gDownloadLibrary = new DownloadLibrary();
            // From here on, every state change of this library instance reaches
            // HandleDownloadStateChanged.
            this.gDownloadLibrary.ListenDownloadStateChanged += this.HandleDownloadStateChanged;

            this.gCommonLibrary = new common.CommonLibrary();
        }

        public void StartDownload(DownloadPackage inDownloadPackage)
        {
            this.gDownloadPackage = inDownloadPackage;

            // If the target already exists, listeners are told DOWNLOAD_AGAIN and the old file is
            // deleted before the new download starts.
            if (this.IsFileExist(
                inDownloadPackage.TargetFolderName,
                inDownloadPackage.TargetFileName))
            {
                this.ListenDownloadStateChanged?.Invoke(
                    DOWNLOAD_STATE.DOWNLOAD_AGAIN);

                // The path comes from the library, so the file deleted is the one at the library's
                // own storage location.
                this.gCommonLibrary.DeleteFile(
                    this.gDownloadLibrary.GetStorageFilePath(
                        inDownloadPackage.TargetFolderName,
                        inDownloadPackage.TargetFileName));
            }


            // Runs whether or not an old file was deleted.
            this.gDownloadLibrary.StartDownload(inDownloadPackage);
        }

        public bool IsFileExist(
            string inFolderName,
            string inFileName)
        {
            return this.gDownloadLibrary.IsFileExist(inFolderName, inFileName);
        }

        public string GetDownloadPath(
            string inFolderName,
            string inFileName)
        {
            return this.gDownloadLibrary.GetStorageFilePath(
                inFolderName,
                inFileName);
        }

        public bool IsDownloading(string inID)
        {
            return this.gDownloadLibrary.IsDownloading(inID);
        }

        /// <summary>
        /// Maps each library state to one DOWNLOAD_STATE; PROGRESS becomes RUNNING with the
        /// library's information passed through. A library state not listed here reaches no
        /// listener.
        /// </summary>
        private void HandleDownloadStateChanged(
            DownloadLibrary.DOWNLOAD_LIBRARY_STATE inState,
            string inInformation)
        {
            switch (inState)
            {
                case DownloadLibrary.DOWNLOAD_LIBRARY_STATE.START:
                    {
                        this.ListenDownloadStateChanged?.Invoke(
                            DOWNLOAD_STATE.START);

                        break;
                    }

                case DownloadLibrary.DOWNLOAD_LIBRARY_STATE.SUCCESS:
                    {
                        // Reports the full storage path built from the package saved by
                        // StartDownload, not the library's information text.
                        this.ListenDownloadStateChanged?.Invoke(
                            DOWNLOAD_STATE.SUCCESS,
                            this.gDownloadLibrary.GetStorageFilePath(
                                this.gDownloadPackage.TargetFolderName,
                                this.gDownloadPackage.TargetFileName));

                        break;
                    }

                case DownloadLibrary.DOWNLOAD_LIBRARY_STATE.FAIL:
                    {
                        this.ListenDownloadStateChanged?.Invoke(
                            DOWNLOAD_STATE.FAIL,
                            inInformation);

                        break;
                    }

                case DownloadLibrary.DOWNLOAD_LIBRARY_STATE.PAUSE:
                    {
                        this.ListenDownloadStateChanged?.Invoke(
                            DOWNLOAD_STATE.PAUSE,
                            inInformation);

                        break;
                    }

                case DownloadLibrary.DOWNLOAD_LIBRARY_STATE.PROGRESS:
                    {
                        this.ListenDownloadStateChanged?.Invoke(
                            DOWNLOAD_STATE.RUNNING,
                            inInformation);

                        break;
                    }

                case DownloadLibrary.DOWNLOAD_LIBRARY_STATE.CANCEL:
                    {
                        this.ListenDownloadStateChanged?.Invoke(
                            DOWNLOAD_STATE.CANCEL);

                        break;
                    }

                case DownloadLibrary.DOWNLOAD_LIBRARY_STATE.PENDING:
                    {
                        this.ListenDownloadStateChanged?.Invoke(
                            DOWNLOAD_STATE.PENDING);

                        break;
                    }
            }
        }
    }
}
