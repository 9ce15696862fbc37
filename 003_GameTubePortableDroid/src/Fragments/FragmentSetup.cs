using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.Fragment.App;
using GameTubePortable.Droid.Classes;
using GameTubePortable.Models;
using GameTubePortable.ViewModels;
using Newtonsoft.Json.Linq;
using utilityWebServiceApi;
using AppSettings = GameTubePortable.Helpers.Settings;

namespace GameTubePortable.Droid.Fragments
{
    /// <summary>
    /// Setup page with a login part and a settings part. User choices go out as SETUP_ACTION values
    /// through Delegate_Notify_Setup_Action.
    /// </summary>
    public class FragmentSetup : Fragment
    {
        public enum SETUP_ACTION
        {
            SKIP_LOGIN,
            EMPTY_GAMERTAG,
            RESET_LOGIN,
            APPLY_LOGIN_WITH_GAMERTAG,
            CONTINUE_WITH_GAMERTAG,
            APPLY_LOGIN,
            AUTHORIZE_FAILED,
            CANCEL_LOGIN,
            REFRESH_TOKEN_SUCCESS,
            REFRESH_TOKEN_FAIL
        }

        private const string TOKEN_URL = "https://login.live.com/oauth20_token.srf";
        /// <summary>
        /// Sent as redirect_uri in every token request, so it must match the redirect the sign-in
        /// page uses.
        /// </summary>
        private const string REDIRECT_URL = "https://login.live.com/oauth20_desktop.srf";

        public delegate void Notify_FragmentReady(FRAGMENT_TYPE _Type);
        public event Notify_FragmentReady Delegate_Notify_FragmentReady;

        public delegate void Notify_Setup_Action(SETUP_ACTION _Action);
        public event Notify_Setup_Action Delegate_Notify_Setup_Action;

        private SettingViewModel _SettingViewModel = SettingViewModel.Instance;
        private XBOXLiveAuthorization _XBOXLiveAuthorization = new XBOXLiveAuthorization();

        private bool _ShowLogin = true;
        private bool _Authorized = false;
        private string _Message = "";
        private string _Gamertag = "";

        private View _View = null;
        private LinearLayout _LoginLayout = null;
        private LinearLayout _SettingsLayout = null;
        private TextView _MessageText = null;
        private EditText _GamertagText = null;
        private Button _ApplyButton = null;
        private Button _SigninButton = null;
        private Button _LaterButton = null;
        private WebView _WebView = null;
        private TextView _LanguageTitle = null;
        private ListView _LanguageList = null;
        private Switch _NotificationSwitch = null;

        public static FragmentSetup NewInstance()
        {
            return new FragmentSetup { Arguments = new Bundle() };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _View = inflater.Inflate(Resource.Layout.fragment_setup, container, false);
            _LoginLayout = _View.FindViewById<LinearLayout>(Resource.Id.setup_login_page);
            _SettingsLayout = _View.FindViewById<LinearLayout>(Resource.Id.setup_settings_page);
            _MessageText = _View.FindViewById<TextView>(Resource.Id.setup_info_text);
            _GamertagText = _View.FindViewById<EditText>(Resource.Id.setup_gamertag_text);
            _ApplyButton = _View.FindViewById<Button>(Resource.Id.setup_apply_button);
            _SigninButton = _View.FindViewById<Button>(Resource.Id.setup_signin_button);
            _LaterButton = _View.FindViewById<Button>(Resource.Id.setup_skip_button);
            _WebView = _View.FindViewById<WebView>(Resource.Id.setup_webview);
            _LanguageTitle = _View.FindViewById<TextView>(Resource.Id.setup_language_title);
            _LanguageList = _View.FindViewById<ListView>(Resource.Id.setup_language_list);
            _NotificationSwitch = _View.FindViewById<Switch>(Resource.Id.setup_notification_switch);

            _ApplyButton.Click += HandleApplyClicked;
            _SigninButton.Click += HandleSigninClicked;
            _LaterButton.Click += HandleLaterClicked;
            _NotificationSwitch.Click += HandleNotificationClicked;
            _LanguageList.ItemClick += HandleLanguageClicked;
            _LanguageList.Adapter = new LanguageAdapter(Activity);
            // XBOXLiveAuthorization and the LoadingAnimation singleton hold these handlers. They
            // must be removed in OnDestroyView, or the handlers keep firing for a view that no
            // longer exists.
            _XBOXLiveAuthorization.Delegate_Notify_Login_State += HandleLoginState;
            LoadingAnimation.Instance.Delegate_Notify_LoadingStatus_Updated += HandleLoadingUpdated;

            _GamertagText.Text = _SettingViewModel.GetGamertag();
            UpdatePage();
            return _View;
        }

        public override void OnStart()
        {
            base.OnStart();
            Delegate_Notify_FragmentReady?.Invoke(FRAGMENT_TYPE.SETUP);
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _ApplyButton.Click -= HandleApplyClicked;
            _SigninButton.Click -= HandleSigninClicked;
            _LaterButton.Click -= HandleLaterClicked;
            _NotificationSwitch.Click -= HandleNotificationClicked;
            _LanguageList.ItemClick -= HandleLanguageClicked;
            _XBOXLiveAuthorization.Delegate_Notify_Login_State -= HandleLoginState;
            LoadingAnimation.Instance.Delegate_Notify_LoadingStatus_Updated -= HandleLoadingUpdated;
            // A null _View tells UpdatePage and UpdateSetupInfoOnView to skip UI work until the
            // view is created again.
            _View = null;
        }

        public void ShowLoginPage(bool _Show)
        {
            _ShowLogin = _Show;
            UpdatePage();
        }

        public void ShowGamertagLogin(bool _IsAuthorized)
        {
            _Authorized = _IsAuthorized;
            UpdatePage();
        }

        public void ShowAuthorizePrompt()
        {
            _Message = Text(DESCRIPTION_CONTENT.LOGIN_GAMERTAG_COMMENT);
            UpdatePage();
        }

        public void UpdateSetupInfoOnView(bool _Reset, string _Info)
        {
            _Message = _Info;
            if (_Reset && _View != null)
            {
                // Send runs the write on the UI thread and waits for it, because this can be
                // called from a pool thread.
                Application.SynchronizationContext.Send(_ => _GamertagText.Text = _SettingViewModel.GetGamertag(), null);
            }
            UpdatePage();
        }

        public void TriggerLoginApply()
        {
            _SettingViewModel.Initialize(_Gamertag);
        }

        public void CancelLogin()
        {
            // Nothing is cancelled before the view has been created.
            if (_WebView != null)
            {
                Application.SynchronizationContext.Send(_ => _XBOXLiveAuthorization.CancelLogin(_WebView), null);
            }
            _Message = "";
            UpdatePage();
        }

        public bool CheckTokenExpiration()
        {
            // Returns false when not authorized or when the refresh expiry is still ahead. True
            // means a refresh has been started, and its result arrives later as
            // REFRESH_TOKEN_SUCCESS or REFRESH_TOKEN_FAIL.
            if (_SettingViewModel.IsAuthorized() == false || AppSettings.TokenRefreshExpire > DateTime.Now)
            {
                return false;
            }
            // Posted and then moved to a pool thread, so the caller returns at once and the
            // blocking token requests never run on the UI thread.
            Application.SynchronizationContext.Post(_ => Task.Factory.StartNew(RefreshAuthorization), null);
            return true;
        }

        private void RefreshAuthorization()
        {
            // A non-null result means both the token and the XSTS requests succeeded and the new
            // tokens are already stored.
            bool _Success = Authorize("grant_type=refresh_token&refresh_token=" + Uri.EscapeDataString(AppSettings.RefreshToken)) != null;
            if (_Success == false)
            {
                _Message = Text(DESCRIPTION_CONTENT.CONTENT_78);
            }
            NotifySetupAction(_Success ? SETUP_ACTION.REFRESH_TOKEN_SUCCESS : SETUP_ACTION.REFRESH_TOKEN_FAIL);
        }

        private void HandleAuthorizationCode(string _Url)
        {
            // Takes the text after "code=" up to the next '&' or the end. For example,
            // "...srf?code=abc123&lc=1" gives "abc123".
            string _Code = _Url.Substring(_Url.IndexOf("code=") + 5).Split('&')[0];
            JObject _Xsts = Authorize("grant_type=authorization_code&code=" + Uri.EscapeDataString(_Code));
            if (_Xsts == null)
            {
                _Message = Text(DESCRIPTION_CONTENT.SETUP_GAMERTAG_STATUS_UNEXCEPTION);
                UpdatePage();
                NotifySetupAction(SETUP_ACTION.AUTHORIZE_FAILED);
                return;
            }

            string _XstsGamertag = (string)_Xsts["gamertag"];
            // The initial sign-in reports the same action as a successful refresh.
            NotifySetupAction(SETUP_ACTION.REFRESH_TOKEN_SUCCESS);
            _Authorized = true;
            _Message = Text(DESCRIPTION_CONTENT.SETUP_LOGINED_ACCOUNT) + " : " + _XstsGamertag;
            UpdatePage();

            // Even with the gamertag already set, its lists are loaded again, now signed in.
            _SettingViewModel.Initialize(_XstsGamertag);
        }

        private JObject RequestToken(string _Grant)
        {
            try
            {
                using (var _Client = new HttpClient())
                {
                    // The form is client_id, the escaped redirect_uri, then the caller's grant.
                    // Callers escape their own values, e.g.
                    // "grant_type=refresh_token&refresh_token=<escaped>".
                    var _Form = new StringContent("client_id=" + GameTubeConfiguration.CLIENT_ID + "&redirect_uri=" + Uri.EscapeDataString(REDIRECT_URL) + "&" + _Grant,
                        Encoding.UTF8, "application/x-www-form-urlencoded");
                    // .Result blocks the calling thread. Both callers run on pool threads started
                    // with Task.Factory.StartNew.
                    var _Response = _Client.PostAsync(XboxLiveApi.UseServerSetting(TOKEN_URL), _Form).Result;
                    // A non-success status, like any exception below, yields null, so callers need
                    // only a null check.
                    if (_Response.IsSuccessStatusCode == false)
                    {
                        return null;
                    }
                    return JObject.Parse(_Response.Content.ReadAsStringAsync().Result);
                }
            }
            catch (Exception _Exception)
            {
                DebugMessage.Instance.CriticalError(_Exception.Message);
                return null;
            }
        }

        private JObject Authorize(string _Grant)
        {
            JObject _Token = RequestToken(_Grant);
            if (_Token == null)
            {
                return null;
            }

            // Second call to the same endpoint exchanges the access token for an XSTS token.
            JObject _Xsts = RequestToken("grant_type=xsts&access_token=" + Uri.EscapeDataString((string)_Token["access_token"]));
            if (_Xsts == null)
            {
                return null;
            }

            // Settings are written only after both requests succeed, so a failed refresh leaves
            // the previous tokens in place.
            AppSettings.AccessToken = (string)_Token["access_token"];
            AppSettings.RefreshToken = (string)_Token["refresh_token"];
            // expires_in is in seconds: 3600 gives one hour from now. It uses local DateTime.Now,
            // the same clock CheckTokenExpiration compares against.
            AppSettings.TokenRefreshExpire = DateTime.Now.AddSeconds((int)_Token["expires_in"]);
            // Stored as "XBL3.0 x=<uhs>;<token>", ready to use as a header value.
            AppSettings.XSTSToken = "XBL3.0 x=" + (string)_Xsts["uhs"] + ";" + (string)_Xsts["token"];
            return _Xsts;
        }

        private void HandleLoginState(XBOXLiveAuthorization.XBOXLIVE_AUTHORIZE_STATE _State, XBOXLiveAuthorization.XBOXLIVE_ACTION_STATE _ActionState, string _Url)
        {
            // States from sign-out and other actions are ignored.
            if (_ActionState != XBOXLiveAuthorization.XBOXLIVE_ACTION_STATE.SIGN_IN)
            {
                return;
            }

            if (_State == XBOXLiveAuthorization.XBOXLIVE_AUTHORIZE_STATE.START)
            {
                _Message = Text(DESCRIPTION_CONTENT.LOADING_AUTHORIZING);
                UpdatePage();
            }
            else if (_State == XBOXLiveAuthorization.XBOXLIVE_AUTHORIZE_STATE.FINISH)
            {
                // The code exchange blocks on HTTP, so it runs on a pool thread. This handler
                // returns immediately.
                Task.Factory.StartNew(() => HandleAuthorizationCode(_Url));
            }
            else if (_State == XBOXLiveAuthorization.XBOXLIVE_AUTHORIZE_STATE.CANCEL)
            {
                NotifySetupAction(SETUP_ACTION.CANCEL_LOGIN);
            }
        }

        private void HandleLoadingUpdated(LOADING_TYPE _Type, string _Label, MENU_ITEM _MenuItem, bool _UpdateTextOnly, PAGE_TYPE _Page)
        {
            // Loading labels for these three menu items replace the message shown on the page.
            if (_MenuItem == MENU_ITEM.SETUP || _MenuItem == MENU_ITEM.GAMERTAG_CONNECTION_OPTION || _MenuItem == MENU_ITEM.GAMERTAG_LOGIN)
            {
                _Message = _Label;
                UpdatePage();
            }
        }

        private void HandleApplyClicked(object sender, EventArgs e)
        {
            // Trimmed first, so a whitespace-only entry counts as empty. The value is kept for
            // TriggerLoginApply.
            _Gamertag = _GamertagText.Text.Trim();
            NotifySetupAction(_Gamertag == "" ? SETUP_ACTION.EMPTY_GAMERTAG : SETUP_ACTION.APPLY_LOGIN_WITH_GAMERTAG);
        }

        private void HandleSigninClicked(object sender, EventArgs e)
        {
            // The same button signs in or out depending on _Authorized. UpdatePage sets its label
            // to match.
            if (_Authorized)
            {
                Signout();
                return;
            }
            NotifySetupAction(SETUP_ACTION.APPLY_LOGIN);
            _XBOXLiveAuthorization.SigninXBOXLive(_WebView);
        }

        private void Signout()
        {
            // Stored tokens are cleared before the web session is signed out.
            AppSettings.XSTSToken = "";
            AppSettings.AccessToken = "";
            AppSettings.RefreshToken = "";
            _XBOXLiveAuthorization.SignoutXBOXLive(_WebView);
            _Authorized = false;
            _Message = "";
            UpdatePage();
            NotifySetupAction(SETUP_ACTION.RESET_LOGIN);
        }

        private void HandleLaterClicked(object sender, EventArgs e)
        {
            // Set before notifying, so listeners already see the skip.
            _SettingViewModel.IsDoItLater = true;
            NotifySetupAction(SETUP_ACTION.SKIP_LOGIN);
        }

        private void HandleNotificationClicked(object sender, EventArgs e)
        {
            _SettingViewModel.IsNotification = !_SettingViewModel.IsNotification;
            UpdatePage();
        }

        private void HandleLanguageClicked(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The position indexes the same array the LanguageAdapter shows, so rows and cultures
            // line up.
            _SettingViewModel.Language = AppSettings._CultureInfo[e.Position];
            UpdatePage();
            _SettingViewModel.NotifySetupLanguageChanged();
        }

        private void NotifySetupAction(SETUP_ACTION _Action)
        {
            Delegate_Notify_Setup_Action?.Invoke(_Action);
        }

        private void UpdatePage()
        {
            if (_View == null)
            {
                return;
            }

            // Send blocks until the UI thread has applied the state. All labels are re-read on
            // each call, not only the changed ones.
            Application.SynchronizationContext.Send(_ =>
            {
                _LoginLayout.Visibility = _ShowLogin ? ViewStates.Visible : ViewStates.Gone;
                _SettingsLayout.Visibility = _ShowLogin ? ViewStates.Gone : ViewStates.Visible;
                _MessageText.Text = _Message;
                _GamertagText.Hint = Text(DESCRIPTION_CONTENT.SETUP_GAMERTAG_SUB);
                _ApplyButton.Text = Text(DESCRIPTION_CONTENT.LOGIN_TEXT_APPLY);
                _SigninButton.Text = Text(_Authorized ? DESCRIPTION_CONTENT.LOGOUT : DESCRIPTION_CONTENT.SETUP_GAMERTAG_LOGIN);
                _LaterButton.Text = Text(DESCRIPTION_CONTENT.LOGIN_DO_IT_LATER);
                _LanguageTitle.Text = Text(DESCRIPTION_CONTENT.SETUP_LANGUAGE);
                _NotificationSwitch.Text = Text(DESCRIPTION_CONTENT.SETUP_NOTIFICATION_TITLE);
                _NotificationSwitch.Checked = _SettingViewModel.IsNotification;
            }, null);
        }

        private static string Text(DESCRIPTION_CONTENT _Content)
        {
            return MultipleLanguage.Description(_Content);
        }

        /// <summary>
        /// One plain TextView per entry of AppSettings._CultureInfo. A recycled row is reused when
        /// it is a TextView.
        /// </summary>
        class LanguageAdapter : BaseAdapter<string>
        {
            private Activity _Activity = null;

            public LanguageAdapter(Activity _ParentActivity)
            {
                _Activity = _ParentActivity;
            }

            public override string this[int position] => AppSettings._CultureInfo[position];

            public override int Count => AppSettings._CultureInfo.Length;

            public override Java.Lang.Object GetItem(int position)
            {
                // Returns the position, not the culture string. Use the indexer for the text.
                return position;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                TextView _Row = convertView as TextView ?? new TextView(_Activity);
                _Row.Text = this[position];
                return _Row;
            }
        }
    }
}
