/*
 * Downloads files through the Android system DownloadManager into a named subfolder of the public
 * Pictures directory, then watches each download and reports its progress through the
 * ListenDownloadStateChanged event. StartDownload makes sure the folder exists, enqueues the
 * request, records the returned ID under the target file name and starts a background task that
 * polls that ID. The poll loop turns each status into a DOWNLOAD_LIBRARY_STATE event and stops on
 * success, on failure or on a pause it gives up on. Before it exits it removes its entry from the
 * shared queue, which IsDownloading reads and Cancel uses to look up the ID.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Media;
using Android.Net;
using Android.OS;
using System.Collections.Generic;
using Java.IO;
using System.Threading.Tasks;
using File = Java.IO.File;
using Android.Database;

namespace downloadlibrary
{
    public class DownloadLibrary
    {
        /// <summary>
        /// Static, so every instance shares it: maps a target file name to its DownloadManager ID,
        /// and is cleared whenever a new DownloadLibrary is constructed.
        /// </summary>
        private static Dictionary<string, long> gDownloadQueue = new Dictionary<string, long>();

        // 다운로드 단계를 함수에 전달
        public delegate void ListenDownloadState(DOWNLOAD_LIBRARY_STATE inState, string inInformation = "");
        public event ListenDownloadState ListenDownloadStateChanged;

        public enum DOWNLOAD_LIBRARY_STATE
        {
            START = 0,
            SUCCESS = 1,
            FAIL = 2,
            CANCEL = 3,
            PAUSE = 4,
            PENDING = 5,
            PROGRESS = 6
        }

        private DownloadManager gDownloadManager = null;
        private string gTargetDownloadFolderPath = string.Empty;

        public DownloadLibrary()
        {
            Context lBaseContext = Application.Context;

            gDownloadManager = (DownloadManager)lBaseContext.GetSystemService(Context.DownloadService);

            // Clears the static queue, so constructing another instance drops the entries that
            // earlier instances are still tracking.
            gDownloadQueue.Clear();

            if (lBaseContext != null)
            {
                // The trailing slash lets the path helpers append a folder name directly; if the
                // context is null this path stays empty.
                gTargetDownloadFolderPath = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).Path + "/";
            }
        }

        /// <summary>
        /// For example, folder "Clips" and file "a.mp4" give "&lt;Pictures&gt;/Clips/a.mp4".
        /// </summary>
        public string GetStorageFilePath(string inFolderName, string inFileName)
        {
            return gTargetDownloadFolderPath + inFolderName + @"/" + inFileName;
        }
        public string GetStorageFolderPath(string inFolderName)
        {
            return gTargetDownloadFolderPath + inFolderName;
        }
        private Android.Net.Uri GetStorageFileURI(string inFolderName, string inFileName)
        {
            File lTargetFile = new File(GetStorageFilePath(inFolderName, inFileName));

            return Android.Net.Uri.FromFile(lTargetFile);
        }
        /// <summary>
        /// The DownloadManager writes to a file URI, so the folder must exist before the request is
        /// enqueued; Mkdirs also creates any missing parent folders.
        /// </summary>
        private void SetupTargetFileEnvironment(DownloadContent inDownloadContent)
        {
            File lStorageFolderCheck = new File(GetStorageFolderPath(inDownloadContent.TargetFolderName));

            if (!lStorageFolderCheck.Exists())
            {
                lStorageFolderCheck.Mkdirs();
            }

            lStorageFolderCheck.SetWritable(true);
        }
        public void StartDownload(DownloadContent inDownloadContent)
        {
            SetupTargetFileEnvironment(inDownloadContent);

            Android.Net.Uri lTargetFilePathURI = GetStorageFileURI(inDownloadContent.TargetFolderName, inDownloadContent.TargetFileName);

            DownloadManager.Request lDownloadRequest = new DownloadManager.Request(Android.Net.Uri.Parse(inDownloadContent.SourcePath));

            lDownloadRequest.SetDestinationUri(lTargetFilePathURI);
            // Lets the download run on either Wi-Fi or mobile data.
            lDownloadRequest.SetAllowedNetworkTypes(DownloadNetwork.Wifi | DownloadNetwork.Mobile);
            lDownloadRequest.SetDescription("Download File");
            lDownloadRequest.SetMimeType(inDownloadContent.MimeType);
            lDownloadRequest.SetTitle(inDownloadContent.TargetFileName);

            try
            {
                long lCurrentDownloadID = gDownloadManager.Enqueue(lDownloadRequest);

                // Keyed by file name, so a second download with the same file name replaces the
                // stored ID of the first.
                gDownloadQueue[inDownloadContent.TargetFileName] = lCurrentDownloadID;

                // Monitoring runs off the caller's thread, so listeners receive every event from
                // this task and not from the thread that called StartDownload.
                Task.Factory.StartNew(() => MonitorDownloadStatus(lCurrentDownloadID, inDownloadContent.TargetFileName, lTargetFilePathURI, inDownloadContent.MimeType));
            }
            catch (Exception lOuterException)
            {
                // An enqueue failure is caught here and no event is raised, so listeners hear
                // nothing for this request.
                string localmessage = lOuterException.Message;
            }
        }
        private void MonitorDownloadStatus(long inDownloadID, string inKeyID, Android.Net.Uri inTargetFilePath, string inMimeType)
        {
            // 다운로드 스레드 핸들링 상태를 수신하는 PUSH 함수

            bool lReportingDownloadProgress = true;
            bool lDownloadIsComplete = false;
            // Retry budget for pauses that wait on the network or on a retry: each such poll uses
            // one, and the eleventh one drives the counter below zero and ends the download as a
            // failure.
            int lDownloadPendingTryCount = 10;

            // Filters the query to this download's ID, so each cursor holds at most that one row.
            DownloadManager.Query lQueryParameter = new DownloadManager.Query().SetFilterById(inDownloadID);

            ListenDownloadStateChanged?.Invoke(DOWNLOAD_LIBRARY_STATE.START);

            while (lReportingDownloadProgress)
            {
                ICursor lCursor = gDownloadManager.InvokeQuery(lQueryParameter);

                try
                {
                    if (lCursor != null)
                    {
                        lCursor.MoveToFirst();
                    }
                    else
                    {
                        // Clearing the flag before continue makes the loop exit on its next check;
                        // "99" is the reason sent when no cursor comes back.
                        lReportingDownloadProgress = false;

                        ListenDownloadStateChanged?.Invoke(DOWNLOAD_LIBRARY_STATE.FAIL, "99");

                        continue;
                    }

                    int lDownloadStatusCode = lCursor.GetInt(lCursor.GetColumnIndex(DownloadManager.ColumnStatus));

                    int lDownloadReasonCode = lCursor.GetInt(lCursor.GetColumnIndex(DownloadManager.ColumnReason));

                    // Each pass reads the current row once; only success, failure or a given-up
                    // pause clear the flag, while running and pending keep polling.
                    if (lDownloadStatusCode == (int)DownloadManager.StatusSuccessful)
                    {
                        lReportingDownloadProgress = false;

                        // Asks the media scanner to index the new file so that gallery apps can
                        // list it, and the broadcast below requests the same scan by intent.
                        MediaScannerConnection.ScanFile(Android.App.Application.Context, new string[] { inTargetFilePath.Path }, new string[] { inMimeType }, null);

                        Intent scanIntent = new Intent(Intent.ActionMediaScannerScanFile);
                        scanIntent.SetData(Android.Net.Uri.FromFile(new File(inTargetFilePath.Path)));
                        Android.App.Application.Context.SendBroadcast(scanIntent);
                        
                        ListenDownloadStateChanged?.Invoke(DOWNLOAD_LIBRARY_STATE.SUCCESS, inTargetFilePath.Path);
                    }
                    else if (lDownloadStatusCode == (int)DownloadManager.StatusFailed)
                    {
                        // Marks the entry for removal from the DownloadManager after the loop
                        // ends.
                        lDownloadIsComplete = true;

                        // 실패 유형 파악을 위한 콜백 함수 대기
                        CatchDownloadFailReason(lDownloadReasonCode);

                        lReportingDownloadProgress = false;


                        // 다운로드 받으려 만들어놓은 쓰레기 파일 정리
                        DeleteFile(inTargetFilePath.Path);


                        ListenDownloadStateChanged?.Invoke(DOWNLOAD_LIBRARY_STATE.FAIL, lDownloadReasonCode.ToString());
                    }
                    else if (lDownloadStatusCode == (int)DownloadManager.StatusRunning)
                    {
                        // Read as floats so the division below is not integer division; for
                        // example 512 of 2048 bytes gives 0.25, then 25 and the string "25".
                        float lDownloadBytesSoFar = lCursor.GetLong(lCursor.GetColumnIndex(DownloadManager.ColumnBytesSoFar));

                        float lDownloadAllFileBytes = lCursor.GetLong(lCursor.GetColumnIndex(DownloadManager.ColumnTotalSize));

                        // Skips the report while the total size is unknown or zero, which also
                        // avoids dividing by zero.
                        if (lDownloadAllFileBytes > 0)
                        {
                            ListenDownloadStateChanged?.Invoke(DOWNLOAD_LIBRARY_STATE.PROGRESS, ((int)((lDownloadBytesSoFar / lDownloadAllFileBytes) * 100)).ToString());
                        }
                    }
                    else if (lDownloadStatusCode == (int)DownloadManager.StatusPending)
                    {

                        ListenDownloadStateChanged?.Invoke(DOWNLOAD_LIBRARY_STATE.PENDING);
                    }
                    else if (lDownloadStatusCode == (int)DownloadManager.StatusPaused)
                    {
                        bool lManualCloseDownload = false;
                        // Only these two pause reasons use up the retry budget; any other reason,
                        // such as waiting for Wi-Fi, ends the download on the first paused poll.
                        if (lDownloadReasonCode == (int)DownloadManager.PausedWaitingToRetry || lDownloadReasonCode == (int)DownloadManager.PausedWaitingForNetwork)
                        {
                            lDownloadPendingTryCount -= 1;
                            if (lDownloadPendingTryCount < 0)
                            {
                                lManualCloseDownload = true;
                            }
                        }
                        else
                        {
                            lManualCloseDownload = true;
                        }

                        // A PAUSE event is sent on every paused poll, and a FAIL follows it once
                        // the download is given up.
                        ListenDownloadStateChanged?.Invoke(DOWNLOAD_LIBRARY_STATE.PAUSE, lDownloadReasonCode.ToString());


                        if (lManualCloseDownload == true)
                        {
                            // 다운로드 자체가 비정상임, 실패로 간주하고 스레드 중지
                            lDownloadIsComplete = true;
                            lReportingDownloadProgress = false;


                            ListenDownloadStateChanged?.Invoke(DOWNLOAD_LIBRARY_STATE.FAIL, lDownloadReasonCode.ToString());


                            CatchDownloadPauseReason(lDownloadReasonCode);
                        }
                    }

                    lCursor.Close();
                }
                catch (Exception lOuterException)
                {
                    // Any exception during a poll, such as a missing column, stops monitoring and
                    // reports the message as the FAIL detail.
                    lReportingDownloadProgress = false;

                    string lExceptionMessage = lOuterException.Message;

                    ListenDownloadStateChanged?.Invoke(DOWNLOAD_LIBRARY_STATE.FAIL, lExceptionMessage);
                }
            }
            // Set only on failure or a given-up pause, so successful downloads stay listed in the
            // DownloadManager.
            if (lDownloadIsComplete)
            {
                gDownloadManager.Remove(inDownloadID);
            }

            // Runs however the loop ended, so IsDownloading reports false for this file name
            // afterwards.
            gDownloadQueue.Remove(inKeyID);
        }
        private void CatchDownloadFailReason(int inReason)
        {
            switch (inReason)
            {
                case ((int)DownloadManager.ErrorHttpDataError):
                    break;
                case ((int)DownloadManager.ErrorFileAlreadyExists):
                    break;
                case ((int)DownloadManager.ErrorInsufficientSpace):
                    break;
                case ((int)DownloadManager.ErrorUnknown):
                    break;
                case ((int)DownloadManager.ErrorCannotResume):
                    break;
                case ((int)DownloadManager.ErrorDeviceNotFound):
                    break;
                case ((int)DownloadManager.ErrorFileError):
                    break;
                case ((int)DownloadManager.ErrorUnhandledHttpCode):
                    break;
                case ((int)DownloadManager.ErrorTooManyRedirects):
                    break;
                default:
                    break;
            }
        }
        private void CatchDownloadPauseReason(int inReason)
        {
            switch (inReason)
            {
                case ((int)DownloadManager.PausedWaitingForNetwork):
                    break;
                case ((int)DownloadManager.PausedWaitingToRetry):
                    break;
                case ((int)DownloadManager.PausedQueuedForWifi):
                    break;
                case ((int)DownloadManager.PausedUnknown):
                    break;
                default:
                    break;
            }
        }

        private void DeleteFile(string inFilePath)
        {
            // Path.Combine with a single argument returns it as it is.
            var lFileFullName = System.IO.Path.Combine(inFilePath);
            File lDeleteFile = new File(lFileFullName);

            if (lDeleteFile.Exists())
            {
                lDeleteFile.SetWritable(true);

                lDeleteFile.Delete();
                lDeleteFile.Dispose();
            }
        }
        /// <summary>
        /// Deletes only the folder's direct children; the folder itself is kept.
        /// </summary>
        private void DeleteFilesInFolder(string inFolderPath)
        {
            var lFolderFullName = System.IO.Path.Combine(inFolderPath);

            File f = new File(lFolderFullName);

            f.SetWritable(true);


            if (f.IsDirectory)
            {
                string[] children = f.List();
                for (int i = 0; i < children.Length; i++)
                {
                    new File(f, children[i]).Delete();
                }
            }

            f.Dispose();
        }
        public bool IsFileExist(string inFolderName, string inFileName)
        {
            File lStorageFileCheck = new File(GetStorageFilePath(inFolderName, inFileName));

            return lStorageFileCheck.Exists();
        }
        /// <summary>
        /// An empty ID asks whether any download is still being monitored; otherwise it checks that
        /// one file name.
        /// </summary>
        public bool IsDownloading(string inID = "")
        {
            if (inID != "")
            {
                if (gDownloadQueue.ContainsKey(inID))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return (gDownloadQueue.Count > 0);
            }
        }
        /// <summary>
        /// CANCEL is raised before removal; a key not in the queue yields ID 0 from
        /// GetValueOrDefault.
        /// </summary>
        public void Cancel(string inDownloadKey)
        {
            ListenDownloadStateChanged?.Invoke(DOWNLOAD_LIBRARY_STATE.CANCEL);

            gDownloadManager.Remove(gDownloadQueue.GetValueOrDefault(inDownloadKey));
        }
        /// <summary>
        /// SourcePath is parsed as the download URI, and the folder and file names together build
        /// the target path under Pictures.
        /// </summary>
        public class DownloadContent
        {
            public string SourcePath = string.Empty;
            public string TargetFolderName = string.Empty;
            public string TargetFileName = string.Empty;
            public string MimeType = string.Empty;

            public DownloadContent()
            {

            }
        }
    }
}
