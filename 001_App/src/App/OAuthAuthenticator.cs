/*
 * Runs an OAuth-style sign-in for a connection and turns the token reply into an AuthSession.
 * Authenticate first tries a direct token request when the getter yields a non-empty server path.
 * If that request throws, the error is logged and control falls back to building an authorize URL
 * and showing a dialog on a worker thread. The dialog calls CheckCallback, which stores the
 * returned code in shared instance state. That code is then exchanged either by a form post, when
 * a client secret is set, or by a salted JSON request when it is null, and every successful path
 * ends in InvokeHandler.
 */
namespace App {
    using System;
    using System.Collections.Specialized;
    using System.Diagnostics;
    using System.Text;
    using System.Threading;
    using System.Web;
    using Newtonsoft.Json;

    internal sealed class OAuthAuthenticator {

        string _callbackUrl;
        /// <summary>
        /// Written by CheckCallback on the dialog's worker thread and read after Join, so this
        /// field carries the code from that thread back to the caller.
        /// </summary>
        string _authenticationCode;
        private ConnectionInfo _connectionData;

        public OAuthAuthenticator(ConnectionInfo connectionData) {
            FieldConnectionData = connectionData;
        }

        private string CallbackUrl {
            get {
                return _callbackUrl;
            }

            set {
                _callbackUrl = value;
            }
        }

        private string AuthenticationCode {
            get {
                return _authenticationCode;
            }

            set {
                _authenticationCode = value;
            }
        }

        protected ConnectionInfo FieldConnectionData {
            get {
                return _connectionData;
            }

            private set {
                _connectionData = value;
            }
        }

        public event EventHandler<string> AuthenticationCompleted;

        /// <summary>
        /// Fills a new session from a raw JSON string or a TokenRecord, chosen by exact runtime
        /// type. Any other type leaves the session empty but still raises the event. Response must
        /// not be null, since GetType is called on it.
        /// </summary>
        private AuthSession InvokeHandler(object response) {
            AuthSession authData = new AuthSession();
            if (response.GetType() == typeof(string)) {
                authData.ApplyTokenJson((string) response);
            } else if (response.GetType() == typeof(TokenRecord)) {
                authData.ApplyTokenRecord((TokenRecord) response);
            }

            // Listeners receive the token reply serialized as JSON, not the session object.
            AuthenticationCompleted?.Invoke(this, JsonConvert.SerializeObject(response));

            Debug.WriteLine(StringTable2.Get(251643) + JsonConvert.SerializeObject(authData.TokenType));

            return authData;
        }

        /// <summary>
        /// vaultServerPathGetter can be called up to three times, so it should return the same
        /// value on each call. loginOnBrowser only decides whether the dialog is shown; when true,
        /// AuthenticationCode keeps the DefaultPath value set below.
        /// </summary>
        public AuthSession Authenticate(Func<string> vaultServerPathGetter, bool loginOnBrowser = false) {
            AuthSession output;
            if (!string.IsNullOrEmpty(vaultServerPathGetter())) {
                string vaultServer;
                try {
                    // A null client secret selects the salted JSON exchange, with
                    // DefaultPath.Value as the code; otherwise TokenClient is asked directly with
                    // the connection and server path.
                    if (FieldConnectionData.Credentials.ClientSecret == null) {
                        output = FetchTokenRecord(vaultServerPathGetter(), DefaultPath.Value);
                        return output;
                    }

                    vaultServer = TokenClient.FetchResponse(FieldConnectionData, vaultServerPathGetter());
                    output = InvokeHandler(vaultServer);
                    return output;
                } catch (Exception ex) {
                    // Failure is only logged, so control falls through to the interactive flow
                    // below instead of propagating.
                    FieldConnectionData.Logger.ErrorFormat(StringTable2.Get(251672), ex.Message);
                }
            }

            // Stored before the dialog starts because CheckCallback compares every incoming URI
            // against it.
            CallbackUrl = GetCallbackUrl();
            string authorizeBase = StringTable2.Get(251753);
            StringBuilder query = new StringBuilder()
                .Append(StringTable2.Get(135011))
                .Append(StringTable2.Get(135048) + FieldConnectionData.Credentials.ClientId)
                .Append(StringTable2.Get(135071) + Uri.EscapeDataString(CallbackUrl));
            string scopePrefix = StringTable2.Get(222325);
            string scopeSeparator = Uri.EscapeDataString(StringTable2.Get(23353));
            // Array size and the filled slot come from flags; any unset slots are null, which
            // string.Join writes as empty entries between separators.
            string[] scopes = new string[FeatureFlags.Get(66760)];
            scopes[FeatureFlags.Get(66764)] = FieldConnectionData.Credentials.GetScope();
            string connectionUri = SyncApiClient2.BuildUrl(authorizeBase, query.Append(scopePrefix + string.Join(scopeSeparator, scopes)).Append(StringTable2.Get(251808)).ToString());

            // Reset before the dialog so that a dialog closed without a matching callback leaves
            // this value for the emptiness check below.
            AuthenticationCode = DefaultPath.Value;

            if (!loginOnBrowser) {
                ShowAuthDialog(connectionUri);
            }

            // A null or empty code, for example from a callback URI lacking the parameter, ends
            // the flow with an exception.
            if (string.IsNullOrEmpty(AuthenticationCode)) {
                throw new Exception(StringTable2.Get(251835));
            }

            if (FieldConnectionData.Credentials.ClientSecret == null) {
                return FetchTokenRecord(null, AuthenticationCode);
            }

            string response = TokenClient.PostForm(FieldConnectionData, AuthenticationCode, CallbackUrl);
            return InvokeHandler(response);
        }

        /// <summary>
        /// Called by the dialog for each URI it sees. The URI is lower-cased before the prefix
        /// test, so CallbackUrl is expected in lower case. The returned bools come from flags and
        /// tell the dialog how to proceed.
        /// </summary>
        bool CheckCallback(Uri uriCallback) {
            if (!uriCallback.ToString().ToLowerInvariant().StartsWith(CallbackUrl)) {
                return FeatureFlags.Get(66768) != 0;
            }

            NameValueCollection queryParams = HttpUtility.ParseQueryString(uriCallback.Query);
            // On a prefix match the named query parameter overwrites AuthenticationCode; a missing
            // parameter yields null.
            AuthenticationCode = queryParams[StringTable2.Get(134899)];
            return FeatureFlags.Get(66772) != 0;
        }

        private string GetCallbackUrl() {
            return SyncApiClient2.GetAccessToken(FieldConnectionData.Credentials.ClientId);
        }

        /// <summary>
        /// One fresh GUID string is the salt for every ComputeSignature call in this exchange,
        /// covering the outgoing fields and the returned tokens alike. vaultServer is null on the
        /// interactive path.
        /// </summary>
        private AuthSession FetchTokenRecord(string vaultServer, string code) {
            Guid nonce = Guid.NewGuid();
            string salt = nonce.ToString();
            TokenRecord record = RequestTokenRecord(
                SyncApiClient2.ComputeSignature(FieldConnectionData.Credentials.ClientId, salt, FeatureFlags.Get(66776) != 0, FeatureFlags.Get(66780) != 0),
                SyncApiClient2.ComputeSignature(vaultServer, salt, FeatureFlags.Get(66784) != 0, FeatureFlags.Get(66788) != 0),
                SyncApiClient2.ComputeSignature(code, salt, FeatureFlags.Get(66792) != 0, FeatureFlags.Get(66796) != 0),
                SyncApiClient2.ComputeSignature(FieldConnectionData.Credentials.GetScope(), salt, FeatureFlags.Get(66800) != 0, FeatureFlags.Get(66804) != 0),
                salt);
            // The returned tokens pass through ComputeSignature with the same salt before the
            // record reaches InvokeHandler.
            record.AccessToken = SyncApiClient2.ComputeSignature(record.AccessToken, salt, FeatureFlags.Get(66808) != 0, FeatureFlags.Get(66812) != 0);
            record.RefreshToken = SyncApiClient2.ComputeSignature(record.RefreshToken, salt, FeatureFlags.Get(66816) != 0, FeatureFlags.Get(66820) != 0);
            return InvokeHandler(record);
        }

        /// <summary>
        /// Packs the five values into one credentials object, posts it as JSON and deserializes the
        /// reply into a TokenRecord.
        /// </summary>
        private static TokenRecord RequestTokenRecord(string clientId, string vaultServer, string code, string scope, string salt) {
            return JsonConvert.DeserializeObject<TokenRecord>(SyncApiClient2.PostJson(JsonConvert.SerializeObject(new OAuthCredentials2<string, string, string, string, string>(clientId, vaultServer, code, scope, salt))));
        }

        /// <summary>
        /// Runs the callback server on a dedicated thread whose apartment state comes from a flag,
        /// and blocks on Join until it ends. Any exception captured on that thread is rethrown
        /// here, since it cannot propagate across threads by itself.
        /// </summary>
        private string ListenForCallback(string url) {
            BrowserAuthState state = new BrowserAuthState();
            state.Url = url;
            state.Owner = this;
            // Error starts from ExceptionHolder.Error, so a non-null value there is thrown after
            // Join even when the worker finishes without error.
            state.Error = ExceptionHolder.Error;
            Thread worker = new Thread(new ThreadStart(state.RunCallbackServer));
            worker.SetApartmentState((ApartmentState) FeatureFlags.Get(66824));
            worker.Start();
            worker.Join();
            if (state.Error != null) {
                throw state.Error;
            }

            return AuthenticationCode;
        }

        /// <summary>
        /// Same pattern as ListenForCallback but hosting AuthDialog. Authenticate ignores the
        /// return value and reads AuthenticationCode from the property.
        /// </summary>
        private string ShowAuthDialog(string url) {
            FormAuthState state = new FormAuthState();
            state.Url = url;
            state.Owner = this;
            state.Error = ExceptionHolder.Error;
            Thread worker = new Thread(new ThreadStart(state.RunAuthDialog));
            worker.SetApartmentState((ApartmentState) FeatureFlags.Get(66828));
            worker.Start();
            worker.Join();
            if (state.Error != null) {
                throw state.Error;
            }

            return AuthenticationCode;
        }

        /// <summary>
        /// Carries inputs to the worker thread and its captured exception back; the caller reads
        /// Error only after Join.
        /// </summary>
        private sealed class BrowserAuthState {
            public string Url;
            public OAuthAuthenticator Owner;
            public Exception Error;

            internal void RunCallbackServer() {
                try {
                    string url = Url;
                    Func<Uri, bool> callbackHandler = new Func<Uri, bool>(Owner.CheckCallback);
                    // Port list length, filled slot and port value all come from flags.
                    int[] ports = new int[FeatureFlags.Get(88408)];
                    ports[FeatureFlags.Get(88412)] = FeatureFlags.Get(88416);
                    using (CallbackServer server = new CallbackServer(url, callbackHandler, ports, FeatureFlags.Get(88420))) {
                        server.ShowDialog();
                    }
                } catch (Exception ex) {
                    // Stored rather than rethrown so the thread waiting in Join can raise it.
                    Error = ex;
                }
            }
        }

        /// <summary>
        /// Mirror of BrowserAuthState for the embedded dialog. AuthDialog receives null in its
        /// fourth argument, and the worker's result reaches the caller through Owner's
        /// AuthenticationCode.
        /// </summary>
        private sealed class FormAuthState {
            public string Url;
            public OAuthAuthenticator Owner;
            public Exception Error;

            internal void RunAuthDialog() {
                try {
                    string url = Url;
                    Func<Uri, bool> callbackHandler = new Func<Uri, bool>(Owner.CheckCallback);
                    int[] ports = new int[FeatureFlags.Get(88424)];
                    ports[FeatureFlags.Get(88428)] = FeatureFlags.Get(88432);
                    using (AuthDialog dialog = new AuthDialog(url, callbackHandler, ports, null, FeatureFlags.Get(88436))) {
                        dialog.ShowDialog();
                    }
                } catch (Exception ex) {
                    Error = ex;
                }
            }
        }
    }
}
