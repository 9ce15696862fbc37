/*
 * Shares images, videos or text through a ShareLibrary, first using a DownloadLibrary to fetch
 * image and video files that are not already stored. StartShare runs under a static lock. It
 * refuses a media share while the library reports a download in progress, copies the package into
 * the static shared package, then starts a download, shares the stored file, or shares text at
 * once. When a download succeeds, HandleDownloadStateChanged takes the stored package, puts the
 * library's information into MainURL and shares it. The package and lock are static, so every
 * instance reads and overwrites the same package.
 */
using sharelibrary;
using downloadlibrary;

namespace utilityDvrHub
{
    public class DvrHubShare
    {
        /// <summary>
        /// Listeners of this class receive SHARE_START and SHARE_DOWNLOAD from StartShare,
        /// DOWNLOAD_IS_BUSY when a media share is refused, and SHARE_FINISH, DOWNLOAD_FAIL,
        /// DOWNLOAD_PAUSE and SHARE_CANCEL from the download handler.
        /// </summary>
        public enum SHARE_STATUS
        {
            DOWNLOAD_START,
            DOWNLOAD_EXISTED,
            DOWNLOAD_REDOWNLOAD,
            DOWNLOAD_CANCELED,
            DOWNLOAD_RUNNING,
            DOWNLOAD_FAIL,
            DOWNLOAD_PAUSE,
            DOWNLOAD_PROGRESS,

            SHARE_START,
            SHARE_DOWNLOAD,
            SHARE_FAIL,
            SHARE_CANCEL,
            SHARE_FINISH,

            DOWNLOAD_IS_BUSY
        }

        public enum SHARE_TYPE
        {
            IMAGE,
            VIDEO,
            TEXT
        }

        public delegate void NotifyShareStatus(SHARE_STATUS inStatus, string inMessage = "");
        /// <summary>
        /// Receives the information string of each library PROGRESS state unchanged.
        /// </summary>
        public delegate void NotifyShareProgress(string inPercent);
        public event NotifyShareStatus ListenShareStateChanged;
        public event NotifyShareProgress ListenShareProgress;


        private ShareLibrary gShareLibrary = null;
        private DownloadLibrary gDownloadLibrary = null;
        private common.CommonLibrary gCommonLibrary = null;

        /// <summary>
        /// The caller's description of what to share. For images and videos, MainURL is the source
        /// address for the download and is replaced with the stored file before sharing. FolderName
        /// and FileName locate the stored copy.
        /// </summary>
        public class SharePackage
        {
            public string Text = string.Empty;
            public string Title = string.Empty;
            public string ThumbnailURL = string.Empty;
            public string MainURL = string.Empty;
            public string FileName = string.Empty;
            public string FolderName = string.Empty;
            public SHARE_TYPE ShareMediaType = SHARE_TYPE.IMAGE;

            public SharePackage()
            {

            }
        }

        /// <summary>
        /// Static, so all instances share one package. Each StartShare that passes the busy check
        /// overwrites it field by field, and the success handler reads it back.
        /// </summary>
        private static SharePackage gSharePackage = null;
        /// <summary>
        /// Static lock object, so StartShare calls on any instance run one at a time.
        /// </summary>
        private static readonly object gShareMutex = new object();

        public DvrHubShare()
        {
            this.gShareLibrary = new ShareLibrary();

            this.gDownloadLibrary = new DownloadLibrary();

            this.gCommonLibrary = new common.CommonLibrary();

            // Each new instance replaces the static package, which discards whatever an earlier
            // share had stored.
            DvrHubShare.gSharePackage = new SharePackage();

            this.gDownloadLibrary.ListenDownloadStateChanged += this.HandleDownloadStateChanged;
        }

        /// <summary>
        /// Turns library download states into share statuses. START is ignored and SUCCESS performs
        /// the share. FAIL, PAUSE and CANCEL are forwarded with the library's information, and
        /// PROGRESS goes to ListenShareProgress. Any other state is dropped.
        /// </summary>
        private void HandleDownloadStateChanged(
            DownloadLibrary.DOWNLOAD_LIBRARY_STATE inState,
            string inInformation = "")
        {
            switch (inState)
            {
                case DownloadLibrary.DOWNLOAD_LIBRARY_STATE.START:

                    break;

                case DownloadLibrary.DOWNLOAD_LIBRARY_STATE.SUCCESS:
                    {
                        SharePackage tSharePackage = this.GetSharePackage();
                        // The information text that comes with SUCCESS becomes the file to share,
                        // replacing the source URL that StartShare stored.
                        tSharePackage.MainURL = inInformation;
                        this.gShareLibrary.StartShare(ConvertPackage2Content(tSharePackage));
                        // SHARE_FINISH is raised as soon as the share library's StartShare call
                        // returns.
                        this.ListenShareStateChanged?.Invoke(SHARE_STATUS.SHARE_FINISH);
                      
                        break;
                    }
                    
                case DownloadLibrary.DOWNLOAD_LIBRARY_STATE.FAIL:
                    {
                        this.ListenShareStateChanged?.Invoke(
                            SHARE_STATUS.DOWNLOAD_FAIL,
                            inInformation);

                        break;
                    }

                case DownloadLibrary.DOWNLOAD_LIBRARY_STATE.PAUSE:
                    {
                        this.ListenShareStateChanged?.Invoke(
                            SHARE_STATUS.DOWNLOAD_PAUSE,
                            inInformation);

                        break;
                    }

                case DownloadLibrary.DOWNLOAD_LIBRARY_STATE.PROGRESS:
                    {
                        this.ListenShareProgress?.Invoke(inInformation);

                        break;
                    }

                case DownloadLibrary.DOWNLOAD_LIBRARY_STATE.CANCEL:
                    {
                        // A cancelled download is reported as SHARE_CANCEL, not as a download
                        // status.
                        this.ListenShareStateChanged?.Invoke( SHARE_STATUS.SHARE_CANCEL, inInformation);

                        break;
                    }
            }
        }

        /// <summary>
        /// Copies the fields into the existing static object instead of keeping the caller's
        /// reference. Later changes to the caller's package, such as the MainURL change in
        /// StartShare, do not reach the stored copy.
        /// </summary>
        private void SetSharePackage(SharePackage inSharePackage)
        {
            DvrHubShare.gSharePackage.Title = inSharePackage.Title;
            DvrHubShare.gSharePackage.ThumbnailURL = inSharePackage.ThumbnailURL;
            DvrHubShare.gSharePackage.ShareMediaType = inSharePackage.ShareMediaType;

            DvrHubShare.gSharePackage.MainURL = inSharePackage.MainURL;
            DvrHubShare.gSharePackage.Text = inSharePackage.Text;
            DvrHubShare.gSharePackage.FolderName = inSharePackage.FolderName;
            DvrHubShare.gSharePackage.FileName = inSharePackage.FileName;
        }

        private SharePackage GetSharePackage()
        {
            return DvrHubShare.gSharePackage;
        }

        /// <summary>
        /// Cancels by the FileName of the most recently stored package, which is what
        /// DownloadLibrary.Cancel receives.
        /// </summary>
        public void CancelShare()
        {
            string tFileName = this.GetSharePackage().FileName;
            this.gDownloadLibrary.Cancel(tFileName);
        }

        public void StartShare(SharePackage inSharePackage)
        {
            lock (DvrHubShare.gShareMutex)
            {
                // IsDownloading is called with an empty identifier. When it returns true, image
                // and video shares end with DOWNLOAD_IS_BUSY and the stored package is left
                // unchanged. Text shares go ahead because they need no download.
                if (this.gDownloadLibrary.IsDownloading(""))
                {
                    if (inSharePackage.ShareMediaType == SHARE_TYPE.IMAGE || inSharePackage.ShareMediaType == SHARE_TYPE.VIDEO)
                    {
                        this.ListenShareStateChanged?.Invoke(SHARE_STATUS.DOWNLOAD_IS_BUSY);
                        return;
                    }
                }
                // Stored before any download starts, so the success handler finds this package's
                // folder, file and metadata.
                this.SetSharePackage(inSharePackage);

                if (inSharePackage.ShareMediaType == SHARE_TYPE.VIDEO || inSharePackage.ShareMediaType == SHARE_TYPE.IMAGE)
                {
                    this.ListenShareStateChanged?.Invoke(SHARE_STATUS.SHARE_START);

                    // The library checks for the file by folder and file name; if it is already
                    // there, it is shared without downloading again.
                    bool tNeedStartDownload = !(this.gDownloadLibrary.IsFileExist(inSharePackage.FolderName, inSharePackage.FileName));

                    if (tNeedStartDownload)
                    {
                        this.ListenShareStateChanged?.Invoke(SHARE_STATUS.SHARE_DOWNLOAD);

                        DownloadLibrary.DownloadContent tDownloadTask = new DownloadLibrary.DownloadContent();

                        tDownloadTask.SourcePath = inSharePackage.MainURL;
                        tDownloadTask.TargetFolderName = inSharePackage.FolderName;
                        tDownloadTask.TargetFileName = inSharePackage.FileName;
                        // The mime type depends only on the media type: IMAGE gives the png type
                        // and anything else the mp4 type, whatever the file's actual extension.
                        tDownloadTask.MimeType = this.GetMimeTypeFromShareType(inSharePackage.ShareMediaType);

                        // A downloaded file is shared only from HandleDownloadStateChanged, once
                        // the library reports SUCCESS.
                        this.gDownloadLibrary.StartDownload(tDownloadTask);
                    }

                    else
                    {
                        string tStorageFilePath = this.gDownloadLibrary.GetStorageFilePath(inSharePackage.FolderName, inSharePackage.FileName);

                        if (inSharePackage.ShareMediaType == SHARE_TYPE.IMAGE || inSharePackage.ShareMediaType == SHARE_TYPE.VIDEO)
                        {
                            // Changes the caller's own package, so afterwards its MainURL holds
                            // the local storage path while the stored static copy keeps the source
                            // URL.
                            inSharePackage.MainURL = tStorageFilePath;
                            this.gShareLibrary.StartShare(this.ConvertPackage2Content(inSharePackage));
                        }
                    }
                }

                //For Text
                else
                {
                    // Text shares skip the download path and go straight to the share library with
                    // the package as given.
                    this.gShareLibrary.StartShare(this.ConvertPackage2Content(inSharePackage));
                }
            }
        }

        /// <summary>
        /// Copies each field one to one and maps the media type to the share library's enum value
        /// of the same name.
        /// </summary>
        private ShareLibrary.ShareContent ConvertPackage2Content(SharePackage inSharePackage)
        {
            ShareLibrary.ShareContent tShareContent = new ShareLibrary.ShareContent();

            tShareContent.FileName = inSharePackage.FileName;
            tShareContent.FolderName = inSharePackage.FolderName;
            tShareContent.MainURL = inSharePackage.MainURL;
            tShareContent.Text = inSharePackage.Text;
            tShareContent.ThumbnailURL = inSharePackage.ThumbnailURL;
            tShareContent.Title = inSharePackage.Title;

            switch (inSharePackage.ShareMediaType)
            {
                case SHARE_TYPE.IMAGE:
                    tShareContent.ShareMediaType = ShareLibrary.SHARE_TYPE.IMAGE;
                    break;

                case SHARE_TYPE.VIDEO:
                    tShareContent.ShareMediaType = ShareLibrary.SHARE_TYPE.VIDEO;
                    break;

                case SHARE_TYPE.TEXT:
                    tShareContent.ShareMediaType = ShareLibrary.SHARE_TYPE.TEXT;
                    break;
            }

            return tShareContent;
        }

        /// <summary>
        /// For example, IMAGE asks the platform MimeTypeMap for the png extension; VIDEO and TEXT
        /// both ask for mp4.
        /// </summary>
        private string GetMimeTypeFromShareType(SHARE_TYPE _Type)
        {
            if (_Type == SHARE_TYPE.IMAGE)
            {
                return this.gCommonLibrary.GetMimeTypeFromFileType("png");
            }

            else
            {
                return this.gCommonLibrary.GetMimeTypeFromFileType("mp4");
            }
        }
    }

}
