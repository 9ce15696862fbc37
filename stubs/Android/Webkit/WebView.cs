// Stands in for Android.Webkit.WebView of Mono.Android: loading a URL fetches it and follows its redirects,
// telling the WebViewClient of each URL reached; no page is rendered.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace Android.Webkit
{
    public enum ClientError
    {
        Unknown = -1
    }

    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
    }

    public class WebResourceResponse : Java.Lang.Object
    {
    }

    public abstract class WebSettings : Java.Lang.Object
    {
        /// <summary>
        /// No script is ever run in this stub, so these settings change nothing, whereas WebView
        /// honours them.
        /// </summary>
        public bool JavaScriptEnabled { get; set; }

        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
        }

        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;

        public virtual WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request) => null;

        public virtual void OnPageFinished(WebView view, string url)
        {
        }

        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
        {
        }
    }

    public class WebView : AbsoluteLayout
    {
        private static readonly HttpClient _Http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() });
        private WebViewClient _Client = new WebViewClient();
        private string _Url;

        public WebView(Context context) : base(context)
        {
        }

        public WebSettings Settings { get; } = new Settings_();

        public void SetWebViewClient(WebViewClient client)
        {
            _Client = client;
        }

        public void LoadUrl(string url)
        {
            Task.Run(() => Load(url));
        }

        internal override string Content => _Url;

        private async Task Load(string url)
        {
            while (url != null)
            {
                string tUrl = url;
                url = null;
                Send(() =>
                {
                    _Url = tUrl;
                    _Client.OnPageStarted(this, tUrl, null);
                });
                try
                {
                    // Asked on the loading thread, as WebView does.
                    HttpResponseMessage tResponse = _Client.ShouldInterceptRequest(this, new Request(tUrl)) == null ? await _Http.GetAsync(tUrl) : null;
                    Send(() => _Client.OnPageFinished(this, tUrl));
                    if (tResponse?.Headers.Location is System.Uri tLocation && (int)tResponse.StatusCode / 100 == 3)
                    {
                        string tNext = new System.Uri(new System.Uri(tUrl), tLocation).AbsoluteUri;
                        Send(() => url = _Client.ShouldOverrideUrlLoading(this, new Request(tNext)) ? null : tNext);
                    }
                }
                catch (HttpRequestException e)
                {
                    Send(() => _Client.OnReceivedError(this, ClientError.Unknown, e.Message, tUrl));
                }
            }
        }

        private static void Send(Action action)
        {
            Android.Stub.UiThread.Instance.Send(_ => action(), null);
        }

        private class Settings_ : WebSettings
        {
        }

        private class Request : Java.Lang.Object, IWebResourceRequest
        {
            public Request(string url)
            {
                Url = Android.Net.Uri.Parse(url);
            }

            public Android.Net.Uri Url { get; }
        }
    }
}
