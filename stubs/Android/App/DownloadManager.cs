// Stands in for Android.App.DownloadManager of Mono.Android: a real HTTP GET of each request into its
// destination file, answered through a cursor with the status, reason and size columns; while the phone's network
// is off, a request waits for it, paused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Android.App
{
    [Flags]
    public enum DownloadNetwork
    {
        Mobile = 1,
        Wifi = 2
    }

    public class DownloadManager : Java.Lang.Object
    {
        public const string ColumnStatus = "status";
        public const string ColumnReason = "reason";
        public const string ColumnBytesSoFar = "bytes_so_far";
        public const string ColumnTotalSize = "total_size";
        public const int StatusPending = 1;
        public const int StatusRunning = 2;
        public const int StatusPaused = 4;
        public const int StatusSuccessful = 8;
        public const int StatusFailed = 16;
        public const int PausedWaitingToRetry = 1;
        public const int PausedWaitingForNetwork = 2;
        public const int PausedQueuedForWifi = 3;
        public const int PausedUnknown = 4;
        public const int ErrorUnknown = 1000;
        public const int ErrorFileError = 1001;
        public const int ErrorUnhandledHttpCode = 1002;
        public const int ErrorHttpDataError = 1004;
        public const int ErrorTooManyRedirects = 1005;
        public const int ErrorInsufficientSpace = 1006;
        public const int ErrorDeviceNotFound = 1007;
        public const int ErrorCannotResume = 1008;
        public const int ErrorFileAlreadyExists = 1009;

        internal static readonly DownloadManager Instance = new DownloadManager();
        private static readonly HttpClient _Http = new HttpClient();
        private readonly Dictionary<long, Download> _Downloads = new Dictionary<long, Download>();
        private long _NextId;

        private DownloadManager()
        {
        }

        public long Enqueue(Request request)
        {
            Download tDownload = new Download { Status = StatusPending };
            long tId;
            lock (_Downloads)
            {
                tId = ++_NextId;
                _Downloads[tId] = tDownload;
            }
            Task.Run(() => Run(tDownload, request));
            return tId;
        }

        public int Remove(params long[] ids)
        {
            int tRemoved = 0;
            foreach (long tId in ids)
            {
                Download tDownload;
                lock (_Downloads)
                {
                    if (!_Downloads.Remove(tId, out tDownload))
                    {
                        continue;
                    }
                }
                tDownload.Cancel.Cancel();
                lock (tDownload)
                {
                    if (tDownload.Path != null && System.IO.File.Exists(tDownload.Path))
                    {
                        System.IO.File.Delete(tDownload.Path);
                    }
                }
                tRemoved++;
            }
            return tRemoved;
        }

        public Android.Database.ICursor InvokeQuery(Query query)
        {
            List<long[]> tRows = new List<long[]>();
            lock (_Downloads)
            {
                foreach (long tId in query.Ids)
                {
                    if (_Downloads.TryGetValue(tId, out Download tDownload))
                    {
                        tRows.Add(new long[] { tDownload.Status, tDownload.Reason, tDownload.BytesSoFar, tDownload.TotalSize });
                    }
                }
            }
            // A query is a call into another process on the phone; it takes a moment.
            Thread.Sleep(20);
            return new Cursor(new[] { ColumnStatus, ColumnReason, ColumnBytesSoFar, ColumnTotalSize }, tRows);
        }

        private static async Task Run(Download download, Request request)
        {
            try
            {
                while (!Android.Stub.Phone.NetworkConnected)
                {
                    download.Finish(StatusPaused, PausedWaitingForNetwork);
                    await Task.Delay(100, download.Cancel.Token);
                }
                using (HttpResponseMessage tResponse = await _Http.GetAsync(request.Uri.ToString(), HttpCompletionOption.ResponseHeadersRead, download.Cancel.Token))
                {
                    if (!tResponse.IsSuccessStatusCode)
                    {
                        download.Finish(StatusFailed, (int)tResponse.StatusCode);
                        return;
                    }
                    download.TotalSize = tResponse.Content.Headers.ContentLength ?? -1;
                    download.Status = StatusRunning;
                    lock (download)
                    {
                        // With no destination set this stub has no path to write to, while the
                        // real DownloadManager saves into its own download cache.
                        download.Path = request.Destination.Path;
                    }
                    using (Stream tSource = await tResponse.Content.ReadAsStreamAsync(download.Cancel.Token))
                    using (FileStream tTarget = System.IO.File.Create(download.Path))
                    {
                        byte[] tBuffer = new byte[81920];
                        int tRead;
                        while ((tRead = await tSource.ReadAsync(tBuffer, download.Cancel.Token)) > 0)
                        {
                            await tTarget.WriteAsync(tBuffer.AsMemory(0, tRead), download.Cancel.Token);
                            download.BytesSoFar += tRead;
                        }
                    }
                    download.Finish(StatusSuccessful, 0);
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (HttpRequestException)
            {
                download.Finish(StatusFailed, ErrorHttpDataError);
            }
            catch (IOException)
            {
                download.Finish(StatusFailed, ErrorFileError);
            }
        }

        private class Download
        {
            public readonly CancellationTokenSource Cancel = new CancellationTokenSource();
            public int Status;
            public int Reason;
            public long BytesSoFar;
            public long TotalSize = -1;
            public string Path;

            public void Finish(int status, int reason)
            {
                Reason = reason;
                Status = status;
            }
        }

        public class Request : Java.Lang.Object
        {
            public Request(Android.Net.Uri uri)
            {
                Uri = uri;
            }

            internal Android.Net.Uri Uri { get; }

            internal Android.Net.Uri Destination { get; private set; }

            public Request SetDestinationUri(Android.Net.Uri uri)
            {
                Destination = uri;
                return this;
            }

            /// <summary>
            /// This stub ignores the flags and downloads on any connection, unlike the real
            /// DownloadManager, which waits for one of the allowed network types.
            /// </summary>
            public Request SetAllowedNetworkTypes(DownloadNetwork flags) => this;

            /// <summary>
            /// This stub drops the description, MIME type and title, which the real DownloadManager
            /// keeps for its notification and its query columns.
            /// </summary>
            public Request SetDescription(string description) => this;

            public Request SetMimeType(string mimeType) => this;

            public Request SetTitle(string title) => this;
        }

        public class Query : Java.Lang.Object
        {
            internal long[] Ids { get; private set; } = new long[0];

            public Query SetFilterById(params long[] ids)
            {
                Ids = ids;
                return this;
            }
        }

        private class Cursor : Java.Lang.Object, Android.Database.ICursor
        {
            private readonly string[] _Columns;
            private readonly List<long[]> _Rows;
            private int _Position = -1;

            public Cursor(string[] columns, List<long[]> rows)
            {
                _Columns = columns;
                _Rows = rows;
            }

            public bool MoveToFirst()
            {
                _Position = 0;
                return _Rows.Count > 0;
            }

            public int GetColumnIndex(string columnName) => Array.IndexOf(_Columns, columnName);

            public int GetInt(int columnIndex) => (int)_Rows[_Position][columnIndex];

            public long GetLong(int columnIndex) => _Rows[_Position][columnIndex];

            public void Close()
            {
            }
        }
    }
}
