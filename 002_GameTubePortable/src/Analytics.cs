/*
 * Counts usage events by sending fire-and-forget HTTP GET requests to fixed endpoints, one URL per
 * event kind. Each Count method queues a task that passes its URL to CreateGetHttpResponse, which
 * starts an asynchronous GET whose completion callback has an empty body, so no response is ever
 * read.
 */
using System;
using System.Net;
using System.Threading.Tasks;

namespace GameTubePortable
{
    public class Analytics
    {
        private string ShareURL = "http://www.stats-host.example/app_develop/db.php?type=share";
        private string DownloadURL = "http://www.stats-host.example/app_develop/db.php?type=download";
        private string ReopenURL = "http://www.stats-host.example/app_develop/db.php?type=reopen";

        public Analytics()
        {
        }

        public void CountShare()
        {
            // StartNew returns at once and the task is discarded, so an exception thrown inside
            // it, such as the one for an empty URL, never reaches the caller.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    CreateGetHttpResponse(ShareURL);
                }
            );
        }

        public void CountDownload()
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    CreateGetHttpResponse(DownloadURL);
                }
            );
        }

        public void CountReopen()
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    CreateGetHttpResponse(ReopenURL);
                }
            );

        }

        private void CreateGetHttpResponse(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                throw new System.ArgumentNullException("url");
            }
            HttpWebRequest request = System.Net.WebRequest.CreateHttp(url);
            if (null == request)
            {
                return;
            }
            request.Method = "GET";
            // Passing the request as state makes it available to the callback through
            // result.AsyncState.
            request.BeginGetResponse(new AsyncCallback(FinishWebRequest), request);
        }

        private void FinishWebRequest(IAsyncResult result)
        {
        }
    }
}
