/*
 * Runs account sign-in and sign-out inside a WebView that the caller supplies, and reports
 * progress through Delegate_Notify_Login_State. Each sign-in or sign-out call sets gAction_State,
 * enables JavaScript, attaches a new OverrideWebClient bound to this instance and loads the page.
 * The client reads gAction_State on every page event. It reports START as each page begins. When a
 * page finishes, it reports FINISH with the URL once the sign-in code prefix appears, CANCEL on an
 * access_denied redirect, or FINISH with an empty message once a sign-out URL contains
 * logoutsession. CancelLogin hides the view and switches the state to SIGN_OUT, so later events
 * take the sign-out branch.
 */
using System;
using Android.Views;
using Android.Webkit;

namespace GameTubePortable.Droid.Classes
{
	public class XBOXLiveAuthorization
	{
        /// <summary>
        /// CANCEL and FAIL take the next values, 3 and 4. Only START, FINISH and CANCEL are raised
        /// in this class.
        /// </summary>
        public enum XBOXLIVE_AUTHORIZE_STATE
        {
            START = 0,
            FINISH = 1,
            TOKEN_UPDATE = 2,
            CANCEL,
            FAIL
        }

        public enum XBOXLIVE_ACTION_STATE
        {
            SIGN_IN = 0,
            SIGN_OUT = 1
        }

        public delegate void Notify_Login_State(XBOXLIVE_AUTHORIZE_STATE _State, XBOXLIVE_ACTION_STATE _ActionState, string _Message = "");
        /// <summary>
        /// Read by the client on each page event. It must be set before a page is loaded, as both
        /// sign-in and sign-out do.
        /// </summary>
        public XBOXLIVE_ACTION_STATE gAction_State = XBOXLIVE_ACTION_STATE.SIGN_IN;

        public event Notify_Login_State Delegate_Notify_Login_State;

        public XBOXLiveAuthorization()
		{            
        }

        public void SignoutXBOXLive(WebView inWebView)
        {
            this.gAction_State = XBOXLIVE_ACTION_STATE.SIGN_OUT;

            WebSettings _WebSetting = inWebView.Settings;
            _WebSetting.JavaScriptEnabled = true;
            _WebSetting.JavaScriptCanOpenWindowsAutomatically = true;

            var _Client = new OverrideWebClient(this);            
            // Sign-out stays hidden throughout, because OnPageStarted reveals the view only for
            // SIGN_IN.
            inWebView.Visibility = ViewStates.Gone;
            inWebView.SetWebViewClient(_Client);
            inWebView.LoadUrl(utilityWebServiceApi.XboxLiveApi.UseServerSetting("https://login.microsoftonline.com/consumer/oauth2/v2.0/logout"));
        }

        public void SigninXBOXLive(WebView inWebView)
        {
            this.gAction_State = XBOXLIVE_ACTION_STATE.SIGN_IN;

            WebSettings _WebSetting = inWebView.Settings;
            _WebSetting.JavaScriptEnabled = true;
            _WebSetting.JavaScriptCanOpenWindowsAutomatically = true;

            var _Client = new OverrideWebClient(this);
            inWebView.SetWebViewClient(_Client);            
            inWebView.LoadUrl(utilityWebServiceApi.XboxLiveApi.UseServerSetting("https://login.live.com/oauth20_authorize.srf?client_id=YOUR_CLIENT_ID&response_type=code&redirect_uri=https://login.live.com/oauth20_desktop.srf&scope=Xboxlive.signin+Xboxlive.offline_access"));
        }

        /// <summary>
        /// Does not stop a page that is loading. Pages that finish afterwards are checked for the
        /// sign-out marker instead of the sign-in results.
        /// </summary>
        public void CancelLogin(WebView inWebView)
        {
            inWebView.Visibility = ViewStates.Gone;
            this.gAction_State = XBOXLIVE_ACTION_STATE.SIGN_OUT;
        }


        /// <summary>
        /// Holds a reference to its owner so it can read gAction_State and raise the owner's event.
        /// </summary>
        class OverrideWebClient : WebViewClient
        {
            /// <summary>
            /// Holds the URL of the most recent request seen by ShouldInterceptRequest or
            /// ShouldOverrideUrlLoading.
            /// </summary>
            string _Token = "";
            XBOXLiveAuthorization _XBOXLiveAuthorization = null;

            public OverrideWebClient(XBOXLiveAuthorization inXBOXLiveAuthorization)
            {
                _XBOXLiveAuthorization = inXBOXLiveAuthorization;
            }

            public void OnReceiveValue(Java.Lang.Object value)
            {
            }

            public override void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
            {
                // Raised for every page start, redirects included, and in both sign-in and
                // sign-out, with an empty message.
                this._XBOXLiveAuthorization.Delegate_Notify_Login_State?.Invoke(XBOXLIVE_AUTHORIZE_STATE.START, this._XBOXLiveAuthorization.gAction_State, ""); 

                if(XBOXLIVE_ACTION_STATE.SIGN_IN == this._XBOXLiveAuthorization.gAction_State)
                {
                    view.Visibility = ViewStates.Visible;
                }

                base.OnPageStarted(view, url, favicon);
            }

            public override WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request)
            {
                _Token = request.Url.ToString();

                // Returning the base result leaves the WebView to load the request as usual.
                return base.ShouldInterceptRequest(view, request);
            }

            public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
            {
                _Token = request.Url.ToString();
                return base.ShouldOverrideUrlLoading(view, request);
            }

            public override void OnPageFinished(WebView view, string url)
            {
                // Base handling runs before any state is reported.
                base.OnPageFinished(view, url);

                if (XBOXLIVE_ACTION_STATE.SIGN_IN == this._XBOXLiveAuthorization.gAction_State)
                {
                    // Built through the same XboxLiveApi.UseServerSetting call as the sign-in URL,
                    // and matched with Contains so the query after code= can be anything.
                    string _SuccessToken = utilityWebServiceApi.XboxLiveApi.UseServerSetting("https://login.live.com/oauth20_desktop.srf?code=");

                    if (url.Contains(_SuccessToken))
                    {
                        view.Visibility = ViewStates.Gone;
                        // The full redirected URL is passed as the message, so the listener can
                        // read the code from it.
                        this._XBOXLiveAuthorization.Delegate_Notify_Login_State?.Invoke(XBOXLIVE_AUTHORIZE_STATE.FINISH, this._XBOXLiveAuthorization.gAction_State, url);
                    }
                    else if (url.Contains("error=access_denied"))
                    {
                        view.Visibility = ViewStates.Gone;
                        this._XBOXLiveAuthorization.Delegate_Notify_Login_State?.Invoke(XBOXLIVE_AUTHORIZE_STATE.CANCEL, this._XBOXLiveAuthorization.gAction_State, url);
                    }
                }
                else if(XBOXLIVE_ACTION_STATE.SIGN_OUT == this._XBOXLiveAuthorization.gAction_State)
                {
                    string _LogOutURLString = "logoutsession";

                    if (url.Contains(_LogOutURLString))
                    {
                        // Sign-out reports FINISH with an empty message and, unlike sign-in,
                        // leaves the view's visibility unchanged.
                        this._XBOXLiveAuthorization.Delegate_Notify_Login_State?.Invoke(XBOXLIVE_AUTHORIZE_STATE.FINISH, this._XBOXLiveAuthorization.gAction_State, "");
                    }
                }
            }

            [Obsolete]
            public override void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
            {
                base.OnReceivedError(view, errorCode, description, failingUrl);
            }
        }
    }
}
