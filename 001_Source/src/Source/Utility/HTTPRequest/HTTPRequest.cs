/*
 * Performs a blocking HTTP GET with a 30-second limit and reports the outcome as an
 * HTTPRequestResult: a REQUEST_STATE, the response if there is one, and an exception message.
 * HandleResponse starts the request asynchronously and waits on its handle. Once the request
 * completes, GetRequestResult ends it and still gets a response out of a WebException.
 * ExtractContent is called separately on the returned response to read its body within the same
 * limit.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using System.IO;

namespace utilityHTTPRequest
{
    public class HTTPRequest
    {
        /// <summary>
        /// Used both for the response wait in HandleResponse and for the body read in
        /// ExtractContent, so fetching and reading can take up to twice this long.
        /// </summary>
        private TimeSpan gRequestTimeout =
            new TimeSpan(
                0, //int hours, 
                0, //int minutes, 
                30); //int seconds);

        public HTTPRequest()
        {
           
        }

        /// <summary>
        /// The request is created and started before the try block, so exceptions from CreateHttp
        /// or BeginGetResponse go to the caller instead of becoming EXCEPTION.
        /// </summary>
        public HTTPRequestResult HandleResponse(String inURL)
        {
            // Create Http Web Request
            HttpWebRequest tHttpWebRequest = WebRequest.CreateHttp(inURL);
            if (tHttpWebRequest==null)
            {
                return new HTTPRequestResult(
                    HTTPRequest.REQUEST_STATE.CREATE_REQUEST_FAIL,
                    null,
                    String.Empty);
            }

            // Set request type GET/POST
            tHttpWebRequest.Method = "GET";

            // Asynchronously Get Response
            IAsyncResult tGetResponse = tHttpWebRequest.BeginGetResponse(new AsyncCallback(this.FinishWebRequest), tHttpWebRequest);

            try
            {
                if (tGetResponse == null)
                {
                    return new HTTPRequestResult(
                        HTTPRequest.REQUEST_STATE.BEGIN_GET_RQUEST_FAIL,
                        null,
                        String.Empty);
                }

                HttpWebResponse tHttpWebResponse = null;

                // WaitOne returns after at most 30 seconds; its return value is not used because
                // IsCompleted is checked next.
                tGetResponse.AsyncWaitHandle.WaitOne(this.gRequestTimeout);

                // If the request has not completed by then, REQUEST_TIMEOUT is returned; the
                // request is not aborted here.
                if (tGetResponse.IsCompleted)
                {
                    // An HTTP error status arrives as a WebException whose response
                    // GetRequestResult returns, so the caller still gets COMPLETE with that
                    // response. EMPTY_RESULT means no response exists at all. Other exceptions
                    // land in the catch as EXCEPTION.
                    tHttpWebResponse = this.GetRequestResult(tGetResponse);

                    if (tHttpWebResponse == null)
                    {
                        return new HTTPRequestResult(
                            HTTPRequest.REQUEST_STATE.EMPTY_RESULT,
                            null,
                            String.Empty);
                    }
                }

                else
                {
                    return new HTTPRequestResult(
                        HTTPRequest.REQUEST_STATE.REQUEST_TIMEOUT,
                        null,
                        String.Empty);
                }

                return new HTTPRequestResult(
                    HTTPRequest.REQUEST_STATE.COMPLETE,
                    tHttpWebResponse,
                    String.Empty);
            }

            catch (Exception tException)
            {
                return new HTTPRequestResult(
                    HTTPRequest.REQUEST_STATE.EXCEPTION,
                    null,
                    tException.Message);
            }
        }

        private HttpWebResponse GetRequestResult(IAsyncResult inIAsyncResult)
        {
            HttpWebResponse tResult = null;

            if (inIAsyncResult == null)
            {
                return tResult;
            }

            try
            {
                // AsyncState is the HttpWebRequest that was passed as state to BeginGetResponse,
                // so EndGetResponse is called on that same request.
                tResult = (inIAsyncResult.AsyncState as HttpWebRequest).EndGetResponse(inIAsyncResult) as HttpWebResponse;
            }

            catch (WebException webEx)
            {
                // The exception carries the server's response for HTTP error statuses and null
                // when no response was received.
                tResult = (HttpWebResponse)webEx.Response;
            }

            return tResult;
        }

        /// <summary>
        /// Returns the whole body as text, or null if reading did not finish within the limit.
        /// Returns an empty string if anything throws, including a null response. The stream and
        /// reader are disposed on return.
        /// </summary>
        public String ExtractContent(HttpWebResponse _Response)
        {
            try
            {
                using (System.IO.Stream ResponseStream = _Response.GetResponseStream())
                {
                    using (StreamReader tStreamReader = new StreamReader(ResponseStream))
                    {
                        Task<string> tGetcontent = tStreamReader.ReadToEndAsync();

                        // Wait with a TimeSpan returns false on timeout, which IsCompleted then
                        // catches; a failed read makes Wait throw, which lands in the catch.
                        tGetcontent.Wait(this.gRequestTimeout);
                        if (tGetcontent.IsCompleted)
                        {
                            return tGetcontent.Result;
                        }

                        else
                        {
                            return null;
                        }
                    }
                }
            }

            catch
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// The callback given to BeginGetResponse. HandleResponse waits on the handle and ends the
        /// request itself, so this has nothing to do.
        /// </summary>
        private void FinishWebRequest(IAsyncResult result)
        {

        }

        public class HTTPRequestResult
        {
            public HTTPRequestResult(
            REQUEST_STATE inREQUEST_STATE,
            HttpWebResponse inHttpWebResponse = null,
            String inExceptionMessage = "")
            {
                this.RequestState = inREQUEST_STATE;
                this.RequestResult = inHttpWebResponse;
                this.ExceptionMessage = inExceptionMessage;
            }

            public REQUEST_STATE RequestState { get; set; }
            public HttpWebResponse RequestResult { get; set; }
            public string ExceptionMessage { get; set; }
        }

        public enum REQUEST_STATE
        {
            EXCEPTION,
            REQUEST_TIMEOUT,
            CREATE_REQUEST_FAIL,
            BEGIN_GET_RQUEST_FAIL,
            EMPTY_RESULT,
            COMPLETE
        }
    }
}
