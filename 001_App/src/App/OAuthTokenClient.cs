/*
 * Obtains OAuth tokens either with client credentials or through a stored refresh token, falling
 * back to an interactive browser login. AcquireToken picks the path from the grant type. The
 * interactive path first tries the refresh token supplied by a callback. If that fails or none
 * exists, it shows a modal WebView2 dialog at a built authorization URL, and the navigation
 * handler captures the authorization code from the redirect into AuthenticationCode. SessionClient
 * exchanges the refresh token or code for a token, and the new refresh token is passed back
 * through the callback so the caller can store it. Two nested state classes carry the dialog, the
 * timer and the captured code between the event handlers.
 */
using Talnelia.Common;
using WelvaVia;
using WelvaVia.Exceptions;
using WelvaVia.Logging;
using App.Properties;
using HtmlAgilityPack;
using Microsoft.SharePoint.Client;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using alleBex.Trimble.Dto;
using BindingFlags = System.Reflection.BindingFlags;
using Convert = System.Convert;
using Encoding = System.Text.Encoding;
using File = System.IO.File;
using FormStartPosition = System.Windows.Forms.FormStartPosition;
using Path = System.IO.Path;
using SearchOption = System.IO.SearchOption;
using Timer = System.Windows.Forms.Timer;

namespace App
{
    /// <summary>
    /// Each instance keeps its redirect URI and last captured authorization code across calls, so a
    /// later call reuses both.
    /// </summary>
    internal sealed class OAuthTokenClient {
        private readonly string _clientId;
        /// <summary>
        /// Held as a SecureString and turned into a plain string only at the moment the client
        /// credentials request is made.
        /// </summary>
        private readonly SecureString _clientSecret;
        /// <summary>
        /// Not readonly, because a blank value is filled in on the first interactive call and kept
        /// for later calls.
        /// </summary>
        private string _redirectUri;
        private readonly string _scope;
        private readonly Logger _logger;
        private readonly OAuthGrantType _grantType;
        private Action<string> _refreshTokenCallback;
        private Func<string> _getCurrentRefreshToken;
        /// <summary>
        /// Written as a side effect of TryCaptureAuthorizationCode during navigation, and read by
        /// AcquireTokenInteractive instead of the dialog's return value.
        /// </summary>
        private string _authenticationCode;
        private OAuthToken _token;
        /// <summary>
        /// Initializes a new instance of the class where the token values are passed in. Then when callee calls
        /// AcquireToken() a stored refresh token is used first, before any interactive login.
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="clientSecret"></param>
        /// <param name="redirectUri"></param>
        /// <param name="scope"></param>
        /// <param name="refreshTokenCallback"></param>
        /// <param name="getCurrentRefreshToken"></param>
        /// <param name="logger"></param>
        /// <param name="oAuthGrantType"></param>
        public OAuthTokenClient(string clientId, SecureString clientSecret, string redirectUri, string scope, Action<string> refreshTokenCallback, Func<string> getCurrentRefreshToken, Logger logger, OAuthGrantType oAuthGrantType = OAuthGrantType.AuthorizationCode) {
            _clientId = clientId;
            _clientSecret = clientSecret;
            _redirectUri = redirectUri;
            _scope = scope;
            _logger = logger;
            _grantType = oAuthGrantType;
            RefreshTokenCallback = refreshTokenCallback;
            GetCurrentRefreshToken = getCurrentRefreshToken;
        }

        /// <summary>
        /// Callback that receives the refresh token after a token has been acquired.
        /// </summary>
        private Action<string> RefreshTokenCallback {
            get {
                return _refreshTokenCallback;
            }
            set {
                _refreshTokenCallback = value;
            }
        }
        /// <summary>
        /// Asked for the caller's current refresh token at the start of each interactive
        /// acquisition; a null delegate or null result counts as no token.
        /// </summary>
        private Func<string> GetCurrentRefreshToken {
            get {
                return _getCurrentRefreshToken;
            }
            set {
                _getCurrentRefreshToken = value;
            }
        }

        /// <summary>
        /// Authorization code captured from the redirect of the interactive login.
        /// </summary>
        private string AuthenticationCode {
            get {
                return _authenticationCode;
            }
            set {
                _authenticationCode = value;
            }
        }


        internal OAuthToken Token {
            get {
                return _token;
            }
            set {
                _token = value;
            }
        }

        /// <summary>
        /// Returns an access token
        /// </summary>
        /// <param name="skipInteractive">When set, no interactive login is shown</param>
        /// <returns>An OAuth token</returns>
        public OAuthToken AcquireToken(bool skipInteractive = false) {
            // Every grant type other than ClientCredentials, including the default
            // AuthorizationCode, goes through the refresh-token and login path.
            if(_grantType != OAuthGrantType.ClientCredentials)
                return AcquireTokenInteractive(skipInteractive);
            else
                return AcquireTokenWithClientCredentials();
        }

        public OAuthToken AcquireTokenInteractive(bool skipInteractive = false) {
            // Placeholder value only; every path below either assigns a session token or throws.
            OAuthToken token = ChangeHolder.Change;

            // Get the current refresh token from the callback/event if available first
            var refreshToken = GetCurrentRefreshToken?.Invoke() ?? string.Empty;
            // The redirect URI must be known before BuildAuthorizationUrl and
            // TryCaptureAuthorizationCode run, so a blank one is fetched once using the client id
            // and cached.
            if(string.IsNullOrWhiteSpace(_redirectUri))
                _redirectUri = SyncApi.GetResponseText(_clientId);

            if(!string.IsNullOrWhiteSpace(refreshToken)) {
                try {
                    // Any exception from the refresh-token exchange is treated as an unusable
                    // token and leads to an interactive login, unless skipInteractive is set, in
                    // which case the original exception propagates.
                    token = SessionClient.CreateSession(_clientId, null, refreshToken, _logger);
                } catch(Exception) {
                    if(!skipInteractive) {
                        var authorizationUrl = BuildAuthorizationUrl();
                        var code = ShowLoginDialog(authorizationUrl);
                        // ShowLoginDialog returns an empty string on timeout or close, so success
                        // is judged by AuthenticationCode, which the navigation handler set.
                        if(string.IsNullOrWhiteSpace(AuthenticationCode))
                            throw new OAuthCancelledException(String.Format(Resources.OAuthTokenCancelled));

                        token = SessionClient.CreateSession(_clientId, AuthenticationCode, null, _logger);
                    } else
                        throw;
                }
            } else {
                var authorizationUrl = BuildAuthorizationUrl();
                // When skipInteractive is set, no dialog is shown, so this path can only succeed
                // with a code an earlier dialog on this instance already captured.
                if(!skipInteractive) {
                    var code = ShowLoginDialog(authorizationUrl);
                }
                if(string.IsNullOrWhiteSpace(AuthenticationCode))
                    throw new OAuthCancelledException(String.Format(Resources.OAuthTokenCancelled));

                token = SessionClient.CreateSession(_clientId, AuthenticationCode, null, _logger);
            }

            // Hands the newly issued refresh token back so the next call can skip the login
            // dialog.
            RefreshTokenCallback?.Invoke(token.RefreshToken);

            return token;
        }

        private OAuthToken AcquireTokenWithClientCredentials() {
            try {
                // NetworkCredential with an empty user name is used only to read the SecureString
                // back as a plain string.
                string clientSecret = new System.Net.NetworkCredential(string.Empty, _clientSecret).Password;
                var result = SessionClient.RequestAccessToken(_clientId, clientSecret, _scope);

                return result;
            } catch(Exception ex) {
                _logger.LogError($"Failed to get access token via Client Credentials. Error: {ex.Message}", ex);
                // Rethrown after logging so callers still see the original failure.
                throw;
            }
        }

        /// <summary>
        /// Builds the authorization URL for the interactive login
        /// </summary>
        private string BuildAuthorizationUrl() {
            // Assembled from the runtime base URL and fixed fragments, with the client id inserted
            // raw, the scope formatted into its fragment and the redirect URI URL-encoded.
            return RuntimeInfo.GetBaseUrl() + StringTable2.Get(298071) + StringTable2.Get(134866) + StringTable2.Get(297491) + StringTable2.Get(135048)
                + _clientId + StringTable2.Get(297530) + string.Format(StringTable2.Get(299362), _scope) + StringTable2.Get(251808) + StringTable2.Get(135071)
                + HttpUtility.UrlEncode(_redirectUri);
        }

        private bool TryCaptureAuthorizationCode(Uri uri) {
            // Only a page whose address begins with the redirect URI, compared case-insensitively,
            // counts as the end of the login; earlier pages of the login flow return false.
            if(uri.ToString().StartsWith(_redirectUri, StringComparison.OrdinalIgnoreCase)) {
                var queryParams = HttpUtility.ParseQueryString(uri.Query);

                // If the redirect has no TrimbleData query parameter, this stores null, and the
                // dialog then treats the login as cancelled.
                AuthenticationCode = queryParams["TrimbleData"];

                return true;
            }

            return false;
        }

        /// <summary>
        /// Shows a dialog hosting a browser control at the authorization URL. The user logs in and goes through
        /// the OAuth sequence, after which the authorization code is captured from the redirect.
        /// </summary>
        /// <param name="authorizationUrl">Authorization URL to navigate to.</param>
        /// <returns>The authorization code, or an empty string on failure.</returns>
        private string ShowLoginDialog(string authorizationUrl) {
            // The dialog runs modally, so the handlers exchange results through this shared state
            // object instead of return values.
            OAuthTokenClient.AuthorizationState authState = new OAuthTokenClient.AuthorizationState();
            authState.authorizationUrl = authorizationUrl;
            authState.owner = this;
            try {
                authState.authorizationCode = string.Empty;
                authState.WasCancelled = false;

                // Default Timeout is 2 minutes. If no server response, user needs to re-initiate the login
                int authTimeout = 2;
                authState.dialog = new Form();
                try {
                    OAuthTokenClient.LoginDialogState loginState = new OAuthTokenClient.LoginDialogState();
                    loginState.state = authState;
                    loginState.state.dialog.Width = 800;
                    loginState.state.dialog.Height = 650;
                    loginState.state.dialog.StartPosition = FormStartPosition.CenterScreen;
                    loginState.state.dialog.Text = StringTable2.Get(299395);

                    loginState.webView = new WebView2 { Dock = DockStyle.Fill };
                    loginState.state.dialog.Controls.Add(loginState.webView);

                    loginState.timeoutTimer = new Timer();
                    try {
                        // With the two-minute timeout this gives 2 × 60 × 1000 = 120000 ms before
                        // OnTimeoutElapsed closes the dialog.
                        loginState.timeoutTimer.Interval = authTimeout * 60 * 1000;
                        loginState.timeoutTimer.Tick += new EventHandler(loginState.state.OnTimeoutElapsed);
                        loginState.timeoutTimer.Start();
                        loginState.state.dialog.FormClosing += new FormClosingEventHandler(loginState.OnFormClosing);

                        // WebView2 initializes asynchronously; navigation can only start once it
                        // has finished, so the continuation schedules it.
                        Task initialization = loginState.webView.EnsureCoreWebView2Async(null, WebView2ControllerOptionsHolder.Options).ContinueWith(new Action<Task>(loginState.OnLoginTaskCompleted));
                        // Blocks in a modal message loop until a handler or the user closes the
                        // form; the timer and dialog are disposed afterward in the finally blocks.
                        DialogResult dialogResult = loginState.state.dialog.ShowDialog();
                    } finally {
                        if(loginState.timeoutTimer != null) {
                            loginState.timeoutTimer.Dispose();
                        }
                    }
                } finally {
                    if(authState.dialog != null) {
                        authState.dialog.Dispose();
                    }
                }

                // OnFormClosing sets WasCancelled whenever no code was captured, so a user closing
                // the window ends here just like the timer does.
                if(authState.WasCancelled) {
                    throw new OAuthTimeoutException(String.Format(Resources.OAuthTimeout, authTimeout));
                }

                if(string.IsNullOrEmpty(authState.authorizationCode)) {
                    throw new OAuthCancelledException(Resources.OAuthCancelled);
                }
                return authState.authorizationCode;
            } catch(Exception) {
                return string.Empty;
            }
        }
        private sealed class AuthorizationState {
            public string authorizationUrl;
            public OAuthTokenClient owner;
            public bool WasCancelled;
            public string authorizationCode;
            public Form dialog;

            public AuthorizationState() {
            }

            /// <summary>
            /// Runs on the UI thread, because a Windows Forms timer ticks through the message loop,
            /// so the form can be closed directly.
            /// </summary>
            internal void OnTimeoutElapsed(object sender, EventArgs e) {
                WasCancelled = true;
                dialog.Close();
            }
        }
        private sealed class LoginDialogState {
            public WebView2 webView;
            public Timer timeoutTimer;

            public OAuthTokenClient.AuthorizationState state;
            /// <summary>
            /// Cached in a field so that repeated calls attach the same delegate instance rather
            /// than a new one each time.
            /// </summary>
            public EventHandler<CoreWebView2NavigationCompletedEventArgs> navigationCompletedHandler;
            public MethodInvoker closeInvoker;

            public LoginDialogState() {
            }

            /// <summary>
            /// Runs for every close, whether from the timer, a successful capture or the user;
            /// stopping the timer keeps it from firing after the dialog is gone.
            /// </summary>
            internal void OnFormClosing(object sender, FormClosingEventArgs e) {
                timeoutTimer.Stop();
                if(string.IsNullOrEmpty(state.authorizationCode)) {
                    state.WasCancelled = true;
                }
            }

            internal void OnLoginTaskCompleted(Task task) {
                if(task.IsCompleted) {
                    // The continuation may run off the UI thread, so Invoke marshals navigation
                    // onto the dialog's thread, where WebView2 must be used.
                    state.dialog.Invoke(
                        closeInvoker ?? (closeInvoker = new MethodInvoker(NavigateToAuthorizationUrl)));
                }
            }

            internal void NavigateToAuthorizationUrl() {
                webView.CoreWebView2.Navigate(state.authorizationUrl);
                CoreWebView2 coreWebView = webView.CoreWebView2;
                // Every completed navigation, including intermediate login pages, goes to
                // OnNavigationCompleted, which ignores pages outside the redirect URI.
                coreWebView.NavigationCompleted += navigationCompletedHandler ?? (navigationCompletedHandler = new EventHandler<CoreWebView2NavigationCompletedEventArgs>(OnNavigationCompleted));
            }

            internal void OnNavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e) {
                string source = webView.CoreWebView2.Source;
                // The current page address is checked rather than the event arguments, so whatever
                // page the browser ends on is what is matched.
                if(state.owner.TryCaptureAuthorizationCode(new Uri(source))) {
                    timeoutTimer.Stop();
                    // Copied before Close so that OnFormClosing sees a non-empty code and does not
                    // mark the login as cancelled.
                    state.authorizationCode = state.owner.AuthenticationCode;
                    state.dialog.Close();
                }
            }
        }
    }
}
