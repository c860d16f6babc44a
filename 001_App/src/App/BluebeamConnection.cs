/*
 * Manages an OAuth 2 session with a REST API and wraps project, folder and file calls against it.
 * A public constructor either shows a login dialog on an STA thread to obtain an authorization
 * code, or starts from a stored refresh token. It then trades that code or token for a
 * TokenResponse, either directly with the client secret or through a proxy when no secret is
 * given. Every API call goes through SendRequest<T>, which renews an expired token first. It then
 * builds a fresh HttpClient carrying the current token and client id, and deserializes the reply.
 * The Token property is the shared state that all these paths read and replace.
 */
using WelvaVia.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;

namespace App
{
    internal sealed partial class BluebeamConnection
    {
        /// <summary>
        /// Base address of the REST API the connection talks to.
        /// </summary>
        internal const string baseURL = "https://api.bluebeam.com/";

        /// <summary>
        /// Marked as flags so several scopes can be combined; full_user is zero, so HasFlag reports
        /// it as set whatever the combination is.
        /// </summary>
        [Flags]
        public enum PermissionScopes
        {
            full_user = 0,
            read_prime = 1,
            full_prime = 2,
            jobs = 4,
            offline_access = 8,
        }

        #region URIs
        /// <summary>
        /// Path templates for the API: {0} takes a project id and {1} a folder or file id, filled
        /// in with string.Format.
        /// </summary>
        private struct Endpoints
        {
            public const string ProjectsList = "/projects?limit=1000";
            public const string ProjectById = "/projects/{0}";
            public const string ProjectFolders = "/projects/{0}/folders";
            public const string ProjectFolderById = "/projects/{0}/folders/{1}";
            public const string FolderItems = "/projects/{0}/folders/{1}/items?limit=1000";
            public const string ProjectFiles = "/projects/{0}/files?limit=1000";
            public const string FileById = "/projects/{0}/files/{1}";
            public const string FileCheckout = "/projects/{0}/files/{1}/checkout";
            public const string FileCheckin = "/projects/{0}/files/{1}/checkin";
            public const string FileConfirmCheckin = "/projects/{0}/files/{1}/confirm-checkin";
            public const string FileByPath = "/projects/{0}/files/{1}/by-path";
            public const string FileConfirmUpload = "/projects/{0}/files/{1}/confirm-upload";
            public const string CurrentUser = "/users/me";
        }
        #endregion URIs

        #region Member Vars

        /// <summary>
        /// The OAuth 2 Client ID
        /// </summary>
        private string ClientId { get; set; }

        /// <summary>
        /// The OAuth 2 Client Secret
        /// </summary>
        private SecureString ClientSecret { get; set; }

        /// <summary>
        /// The Redirect URL for the application -- this is sent to both the Start Process call and the Code Request call
        /// </summary>
        private string CallbackUrl { get; set; }
        /// <summary>
        /// The scope of permissions to to grant to this application for this user
        /// </summary>
        private PermissionScopes Scopes { get; set; }

        /// <summary>
        /// This is the access token and refresh token
        /// </summary>
        private TokenResponse Token { get; set; }

        /// <summary>
        /// This methods is called after a new access token is returned
        /// </summary>
        private Action<string, string> RefreshTokenCallback { get; set; }

        /// <summary>
        /// This method returns the refresh token so that it can be validated
        /// </summary>
        private Func<string> GetCurrentRefreshToken { get; set; }

        /// <summary>
        /// Each connection builds its own logger from the shared configuration; it is also passed
        /// into the logging handler of every HttpClient created here.
        /// </summary>
        private Logger BluebeamConnectionLogger { get; set; } = new Logger(UnityAppLogging.GetLoggerConfig());

        /// <summary>
        /// Set only by HandleLoginCallback from the redirect's query string, and read by the
        /// constructors after the login thread has joined.
        /// </summary>
        private string AuthenticationCode { get; set; }

        /// <summary>
        /// Random GUID made per instance; the redirect must echo it back or HandleLoginCallback
        /// throws, which ties the reply to this login attempt.
        /// </summary>
        private string StateString { get; set; }

        #endregion Member Vars

        #region Constructors

        /// <summary>
        /// Used only by CreateConnection when an authorization code is already known: it exchanges
        /// the code at once, with no dialog, no scopes and no refresh callback set.
        /// </summary>
        private BluebeamConnection(string clientId, string clientSecret, string callbackUrl, string code)
        {
            ClientId = clientId;
            ClientSecret = IntegrationBuilder.ToSecureString(clientSecret);
            CallbackUrl = callbackUrl;
            Token = GetTokenFromCode(code);
        }

        /// <summary>
        /// With no client secret, the redirect URL comes from HttpHelper and all token exchanges go
        /// through AuthenticateViaProxy instead of the direct token endpoint. With an empty refresh
        /// token, an interactive login runs first; otherwise the given refresh token is exchanged
        /// straight away.
        /// </summary>
        public BluebeamConnection(string clientId, SecureString clientSecret, PermissionScopes scopes, string callbackUrl, string refreshToken, Action<string, string> refreshTokenCallback)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
            bool noClientSecret = ClientSecret == null;
            CallbackUrl = noClientSecret ? HttpHelper.GetRedirectUrl(clientId) : callbackUrl;

            this.RefreshTokenCallback = refreshTokenCallback;

            Scopes = scopes;
            StateString = Guid.NewGuid().ToString();

            if (string.IsNullOrEmpty(refreshToken))
            {
                // Assembles the authorize URL from table strings around the state GUID, the scope
                // list, the client id and the URL-encoded callback address.
                string authorizeUrl = string.Concat(new string[]
                {
                    StringTable.Get(222189),
                    StateString,
                    StringTable.Get(222325),
                    GetScopeString(),
                    StringTable.Get(135048),
                    ClientId,
                    StringTable.Get(135071),
                    HttpUtility.UrlEncode(CallbackUrl),
                });
                // Exceptions thrown inside the login thread would not reach this caller, so they
                // are captured here and rethrown after Join.
                Exception threadException = null;
                Thread t = new Thread(() =>
                {
                    try
                    {
                        using (var dialog = new CallbackServer(authorizeUrl, HandleLoginCallback, new int[] { ConstantTable.Get(87008) }, ConstantTable.Get(87012)))
                        {
                            dialog.ShowDialog();
                        }
                    }
                    catch (Exception ex)
                    {
                        threadException = ex;
                    }
                });

                // *** This is requried for the token to come back properly
                t.SetApartmentState(ApartmentState.STA);

                // Join blocks the constructor until the dialog closes, so AuthenticationCode has
                // been set, or left null, before it is read below.
                t.Start();
                t.Join();
                if (threadException != null)
                {
                    throw threadException;
                }
                // Without a secret the code goes to the proxy; with one, it is exchanged directly,
                // and a missing code makes GetTokenFromCode throw.
                Token = noClientSecret ? AuthenticateViaProxy(AuthenticationCode, null) : GetTokenFromCode(AuthenticationCode);
                return;
            }
            // Refresh path: the proxy gets the stored refresh token, or the token endpoint is
            // called with it.
            Token = noClientSecret ? AuthenticateViaProxy(null, refreshToken) : RefreshAccessToken(refreshToken);
        }

        /// <summary>
        /// Same flow as the other public constructor, but the refresh token is read through a
        /// delegate each time it is needed rather than passed in once. This lets SendRequest later
        /// pick up a token that the callback has stored.
        /// </summary>
        public BluebeamConnection(string clientId, SecureString clientSecret, PermissionScopes scopes, string callbackUrl, Func<string> getCurrentRefreshToken, Action<string, string> refreshTokenCallback)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
            bool noClientSecret = ClientSecret == null;
            CallbackUrl = noClientSecret ? HttpHelper.GetRedirectUrl(clientId) : callbackUrl;
            //Set the vars needed for event handling
            this.GetCurrentRefreshToken = getCurrentRefreshToken;
            this.RefreshTokenCallback = refreshTokenCallback;

            Scopes = scopes;
            StateString = Guid.NewGuid().ToString();

            // The delegate is called here, so it must not be null for this constructor.
            if (string.IsNullOrEmpty(getCurrentRefreshToken()))
            {
                string authorizeUrl = string.Concat(new string[]
                {
                    StringTable.Get(222189),
                    StateString,
                    StringTable.Get(222325),
                    GetScopeString(),
                    StringTable.Get(135048),
                    ClientId,
                    StringTable.Get(135071),
                    HttpUtility.UrlEncode(CallbackUrl),
                });
                Exception threadException = null;
                Thread t = new Thread(() =>
                {
                    try
                    {
                        // Same dialog setup as the other constructor, with its own pair of table
                        // values for the listening port and the timeout argument.
                        using (var dialog = new CallbackServer(authorizeUrl, HandleLoginCallback, new int[] { ConstantTable.Get(87024) }, ConstantTable.Get(87028)))
                        {
                            dialog.ShowDialog();
                        }
                    }
                    catch (Exception ex)
                    {
                        threadException = ex;
                    }
                });
                // The dialog runs on its own STA thread, as in the other constructor.
                t.SetApartmentState(ApartmentState.STA);
                t.Start();
                t.Join();
                if (threadException != null)
                {
                    throw threadException;
                }
                Token = noClientSecret ? AuthenticateViaProxy(AuthenticationCode, null) : GetTokenFromCode(AuthenticationCode);
                return;
            }
            // Passing null makes RefreshAccessToken call GetCurrentRefreshToken itself.
            Token = noClientSecret ? AuthenticateViaProxy(null, GetCurrentRefreshToken()) : RefreshAccessToken(null);
        }
        #endregion Constructors

        #region HttpClient Construction

        /// <summary>
        /// Constructs an HTTPClient instance with the most common headers.
        /// </summary>
        /// <returns></returns>
        private HttpClient CreateHttpClient()
        {
            // The inner HttpClientHandler is wrapped by CustomHttpClientHandler together with the
            // connection's logger.
            var httpClient = new HttpClient(new CustomHttpClientHandler(BluebeamConnectionLogger, new HttpClientHandler()));
            if (Token != null)
            {
                // AppendAuthorizationHeader clears all default headers, so it must run before the
                // client id header is added below, or that header would be wiped.
                AppendAuthorizationHeader(Token, httpClient);
            }
            httpClient.DefaultRequestHeaders.Add(StringTable.Get(220098), ClientId);

            return httpClient;
        }

        /// <summary>
        /// Callback handed to CallbackServer: returns false for any URI that does not start with
        /// CallbackUrl, and true once the code has been read. Only the response URI is lowercased
        /// before the comparison, so CallbackUrl must itself be lower case to match.
        /// </summary>
        private bool HandleLoginCallback(Uri responseUri)
        {
            if (!responseUri.AbsoluteUri.ToLowerInvariant().StartsWith(CallbackUrl))
            {
                return false;
            }

            NameValueCollection queryString = HttpUtility.ParseQueryString(responseUri.Query);
            if (StateString != queryString[StringTable.Get(159191)])
            {
                // A missing or different state value aborts the login with an ApplicationException
                // that includes the received query and the expected state.
                throw new ApplicationException(string.Format(StringTable.Get(220117), queryString, StateString));
            }
            AuthenticationCode = queryString[StringTable.Get(134899)];
            return true;
        }

        /// <summary>
        /// Builds the scope parameter from the flags set in Scopes, in a fixed order, joined by a
        /// URL-encoded separator from the string table.
        /// </summary>
        private string GetScopeString()
        {
            var scopes = new List<string>();

            void AddScope(PermissionScopes scope, string name)
            {
                if (Scopes.HasFlag(scope))
                {
                    scopes.Add(name);
                }
            }

            // full_user is zero, so HasFlag is always true for it and its name always leads the
            // list; for example, read_prime | jobs yields three names.
            AddScope(PermissionScopes.full_user, StringTable.Get(220285));
            AddScope(PermissionScopes.read_prime, StringTable.Get(220304));
            AddScope(PermissionScopes.full_prime, StringTable.Get(220325));
            AddScope(PermissionScopes.jobs, StringTable.Get(220346));
            AddScope(PermissionScopes.offline_access, StringTable.Get(220355));
            return string.Join(HttpUtility.UrlEncode(StringTable.Get(23353)), scopes);
        }

        #endregion

        #region Construction Helpers
        /// <summary>
        /// Replaces all default headers with just an Authorization header whose scheme is
        /// token_type in title case, so "bearer" becomes "Bearer".
        /// </summary>
        private static void AppendAuthorizationHeader(TokenResponse token, HttpClient httpClient)
        {
            httpClient.DefaultRequestHeaders.Clear();
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(
                new CultureInfo(StringTable.Get(200473), ConstantTable.Get(60884) != 0).TextInfo.ToTitleCase(token.token_type),
                token.access_token);
        }
        #endregion

        #region Token Helper Methods

        /// <summary>
        /// Token data deserialized by JavaScriptSerializer from the token endpoint, or filled in by
        /// AuthenticateViaProxy.
        /// </summary>
        internal sealed class TokenResponse
        {
            public string access_token { get; set; }
            public string token_type { get; set; }
            public int expires_in { get; set; }
            public string refresh_token { get; set; }
            public int refresh_token_expires_in { get; set; }
            public string userName { get; set; }
            public string scope { get; set; }
            public long created_at { get; set; }

            public TokenResponse()
            {
                // Stamps creation time in Unix seconds on construction, so a token's age counts
                // from when it was deserialized or built here.
                this.created_at = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }

            /// <summary>
            /// A token counts as expired a safety margin (a table value) before its real lifetime
            /// ends. For example, with created_at 1000, expires_in 3600 and a margin of 60, it
            /// expires once the clock passes 4540.
            /// </summary>
            public bool IsExpired()
            {
                var expirationDate = this.created_at + this.expires_in - ConstantTable.Get(86988);
                return expirationDate < DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }
        }

        /// <summary>
        /// Reply shape of the proxy, mapped from camelCase JSON names by Newtonsoft.
        /// </summary>
        internal sealed class TokenPayload
        {
            [JsonProperty("accessToken")]
            public string AccessToken { get; set; }

            [JsonProperty("refreshToken")]
            public string RefreshToken { get; set; }

            [JsonProperty("tokenType")]
            public string TokenType { get; set; }

            [JsonProperty("expiresIn")]
            public int ExpiresIn { get; set; }

            [JsonProperty("createdAt")]
            public int? CreatedAt { get; set; }
        }

        /// <summary>
        /// Posts a form-encoded token request carrying the grant type, client id and plain-text
        /// client secret, plus each extra parameter whose value is not null or empty. A failed
        /// status throws through CheckResponse. On success the refresh callback is told of the new
        /// refresh token and user name.
        /// </summary>
        private TokenResponse RequestToken(string grantType, Dictionary<string, string> parameters)
        {
            BluebeamConnectionLogger.Debug(StringTable.Get(220384) + grantType);
            var formUrlDictionary = new Dictionary<string, string>();
            formUrlDictionary.Add(StringTable.Get(220445), grantType);
            formUrlDictionary.Add(StringTable.Get(220098), ClientId);
            formUrlDictionary.Add(StringTable.Get(220466), IntegrationBuilder.ToPlainString(ClientSecret));
            foreach (KeyValuePair<string, string> pair in parameters.Where(p => !string.IsNullOrEmpty(p.Value)))
            {
                formUrlDictionary.Add(pair.Key, pair.Value);
            }

            var formUrlEncodedPost = new FormUrlEncodedContent(formUrlDictionary);

            // CreateHttpClient also attaches the current Token, if any, as an Authorization header
            // to this request.
            string responseString = HttpHelper.SendRequest(CreateHttpClient(), StringTable.Get(133338), StringTable.Get(220493), null, formUrlEncodedPost, CheckResponse);
            TokenResponse result = new JavaScriptSerializer().Deserialize<TokenResponse>(responseString);
            BluebeamConnectionLogger.Debug(StringTable.Get(220554));

            RefreshTokenCallback?.Invoke(result.refresh_token, result.userName);

            return result;
        }

        /// <summary>
        /// Exchanges an authorization code; a null or empty code throws before any request is sent.
        /// The callback URL is sent again because the code was issued for it.
        /// </summary>
        private TokenResponse GetTokenFromCode(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                throw new ApplicationException(StringTable.Get(220587));
            }
            string grantType = StringTable.Get(220648);
            var parameters = new Dictionary<string, string>();
            parameters.Add(StringTable.Get(134899), code);
            parameters.Add(StringTable.Get(220685), CallbackUrl);
            return RequestToken(grantType, parameters);
        }

        /// <summary>
        /// A null argument means the token is read from the GetCurrentRefreshToken delegate, and an
        /// empty result throws. Without a client secret, the exchange is handed to
        /// AuthenticateViaProxy.
        /// </summary>
        private TokenResponse RefreshAccessToken(string refreshToken = null)
        {
            if (refreshToken == null)
            {
                refreshToken = GetCurrentRefreshToken();
            }
            if (string.IsNullOrEmpty(refreshToken))
            {
                throw new ApplicationException(StringTable.Get(220710));
            }
            if (ClientSecret == null)
            {
                return AuthenticateViaProxy(null, refreshToken);
            }
            BluebeamConnectionLogger.Debug(StringTable.Get(220898));
            string grantType = StringTable.Get(136197);
            var parameters = new Dictionary<string, string>();
            // The refresh token is sent under the same table key that names the grant type.
            parameters.Add(StringTable.Get(136197), refreshToken ?? Token.refresh_token);
            TokenResponse result = RequestToken(grantType, parameters);

            // RequestToken has already run the callback once with this result, so it is invoked a
            // second time here.
            RefreshTokenCallback?.Invoke(result.refresh_token, result.userName);

            return result;
        }

        /// <summary>
        /// Entry point returning only the token: a non-empty code takes the direct code exchange,
        /// otherwise the public constructor runs with no refresh callback, which may open the login
        /// dialog.
        /// </summary>
        internal static TokenResponse CreateConnection(string clientId, string clientSecret, PermissionScopes scopes, string callbackUrl, string refreshToken, string code)
        {
            if (!string.IsNullOrEmpty(code))
            {
                return new BluebeamConnection(clientId, clientSecret, callbackUrl, code).Token;
            }
            return new BluebeamConnection(clientId, IntegrationBuilder.ToSecureString(clientSecret), scopes, callbackUrl, refreshToken, null).Token;
        }

        /// <summary>
        /// Returns "" for null or empty text. Otherwise it derives a working key and two strings,
        /// first and second, from the given key using IntegrationBuilder. With decode it unwraps
        /// the text using first and second before transcoding. With encode it transcodes and then
        /// wraps the result.
        /// </summary>
        internal static string NormalizeText(string text, string key, bool encode = false, bool decode = false)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            key = key.Replace(StringTable.Get(56295), IntegrationBuilder.Transform(IntegrationBuilder.Hash(key + key.Substring(ConstantTable.Get(60892))).ToLowerInvariant().Substring(ConstantTable.Get(60896)), "", ""));
            string first = IntegrationBuilder.Transform(IntegrationBuilder.Hash(key), "", "").Substring(ConstantTable.Get(60900), ConstantTable.Get(60904));
            string second = IntegrationBuilder.Transform(first, key, key).Substring(ConstantTable.Get(60908), ConstantTable.Get(60912));
            if (decode)
            {
                text = IntegrationBuilder.Unwrap(text, first, second);
            }
            text = IntegrationBuilder.Transcode(text, key, encode, decode);
            if (encode)
            {
                text = IntegrationBuilder.Wrap(text, first, second);
            }
            return text;
        }

        /// <summary>
        /// A new GUID key is made for each call and used both to transform the client id, code and
        /// refresh token before sending and to transform the returned tokens back. The key is also
        /// sent with the request.
        /// </summary>
        private TokenResponse AuthenticateViaProxy(string code, string refreshToken)
        {
            Guid guid = Guid.NewGuid();
            string key = guid.ToString();
            string clientId = NormalizeText(ClientId, key, ConstantTable.Get(60916) != 0, ConstantTable.Get(60920) != 0);
            code = NormalizeText(code, key, ConstantTable.Get(60924) != 0, ConstantTable.Get(60928) != 0);
            refreshToken = NormalizeText(refreshToken, key, ConstantTable.Get(60932) != 0, ConstantTable.Get(60936) != 0);
            TokenPayload payload;
            // A non-empty code picks the code exchange; otherwise the refresh token is sent.
            if (!string.IsNullOrEmpty(code))
            {
                BluebeamConnectionLogger.Debug(StringTable.Get(220933));
                payload = RequestProxyToken(clientId, null, code, key);
            }
            else
            {
                BluebeamConnectionLogger.Debug(StringTable.Get(221018));
                payload = RequestProxyToken(clientId, refreshToken, null, key);
            }
            var token = new TokenResponse();
            token.access_token = NormalizeText(payload.AccessToken, key, ConstantTable.Get(60940) != 0, ConstantTable.Get(60944) != 0);
            token.refresh_token = NormalizeText(payload.RefreshToken, key, ConstantTable.Get(60948) != 0, ConstantTable.Get(60952) != 0);
            token.token_type = payload.TokenType;
            token.expires_in = payload.ExpiresIn;
            // Token must be stored before GetCurrentUser, because that call's HttpClient takes its
            // Authorization header from Token.
            Token = token;

            AuthResult user = GetCurrentUser();
            BluebeamConnectionLogger.Debug(StringTable.Get(221093) + user.Email);

            // Here the user name passed to the callback is the e-mail address from the user
            // endpoint, not a field of the token reply.
            RefreshTokenCallback?.Invoke(token.refresh_token, user.Email);

            return token;
        }

        /// <summary>
        /// Serializes the four values as one anonymous JSON object, posts it through
        /// HttpHelper.PostToProxy, and deserializes the reply; any exception propagates unchanged.
        /// </summary>
        private static TokenPayload RequestProxyToken(string clientId, string refreshToken, string code, string key)
        {
            try
            {
                return JsonConvert.DeserializeObject<TokenPayload>(HttpHelper.PostToProxy(JsonConvert.SerializeObject(new { clientId, refreshToken, code, key })));
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion Token Helper Methods

        #region API actions

        /// <summary>
        /// Every API call passes through here. An expired token is renewed first and then replaced.
        /// The request goes out on a new HttpClient, and the response text is deserialized into T.
        /// </summary>
        private T SendRequest<T>(
            string httpMethod,
            string relativePath,
            Dictionary<string, string> formUrlDictionary = null,
            HttpContent content = null,
            Predicate<HttpResponseMessage> ValidateResultAction = null)
        {
            if (Token != null)
            {
                if (Token.IsExpired())
                {
                    // Without a refresh-token delegate, the stored refresh token is passed in, or
                    // "" if there is none, which makes RefreshAccessToken throw. With a delegate,
                    // null is passed so the delegate supplies the token.
                    Token = RefreshAccessToken(GetCurrentRefreshToken == null ? (Token.refresh_token ?? string.Empty) : null);
                }
            }
            string result = HttpHelper.SendRequest(CreateHttpClient(), httpMethod, relativePath, formUrlDictionary, content, ValidateResultAction);
            return new JavaScriptSerializer().Deserialize<T>(result);
        }

        /// <summary>
        /// Reports success as a bool by passing a validator that records IsSuccessStatusCode; the
        /// response body is still read as a string.
        /// </summary>
        private bool SendRequest(
            string httpMethod,
            string relativePath,
            Dictionary<string, string> formUrlDictionary = null,
            HttpContent content = null)
        {
            bool succeeded = false;
            SendRequest<string>(httpMethod, relativePath, formUrlDictionary, content, response => succeeded = response.IsSuccessStatusCode);
            return succeeded;
        }

        public AuthResult GetCurrentUser()
        {
            return SendRequest<AuthResult>(StringTable.Get(218757), StringTable.Get(221180), null, null, null);
        }

        public IEnumerable<BluebeamProject> GetProjects()
        {
            return SendRequest<BluebeamProjects>(StringTable.Get(218757), StringTable.Get(221199), null, null, null).items;
        }

        public BluebeamProject GetProject(string projectId)
        {
            return SendRequest<BluebeamProject>(StringTable.Get(218757), string.Format(StringTable.Get(221240), projectId), null, null, null);
        }

        public IEnumerable<BluebeamFolder> GetFolders(string projectId)
        {
            return SendRequest<ProjectFolders>(StringTable.Get(218757), string.Format(StringTable.Get(221267), projectId), null, null, null).items;
        }

        public BluebeamFolder GetFolder(string projectId, long folderId)
        {
            return SendRequest<BluebeamFolder>(StringTable.Get(218757), string.Format(StringTable.Get(221310), projectId, folderId), null, null, null);
        }

        private BluebeamProjectFilesAndFolders GetFolderContents(string projectId, long folderId)
        {
            return SendRequest<BluebeamProjectFilesAndFolders>(StringTable.Get(218757), string.Format(StringTable.Get(221361), projectId, folderId), null, null, null);
        }

        public IEnumerable<BluebeamFolder> GetFolderItems(string projectId, long folderId)
        {
            return GetFolderContents(projectId, folderId).folders;
        }

        /// <summary>
        /// Returns the first folder under parentFolderId (0 by default) whose name exactly equals
        /// projectName; only when none matches does it create one. The create reply is used only
        /// for its id, and the folder is then fetched again.
        /// </summary>
        public BluebeamFolder GetOrCreateFolder(string projectId, string projectName, string comment = "", long parentFolderId = 0L)
        {
            BluebeamFolder existingFolder = GetFolderContents(projectId, parentFolderId).folders.FirstOrDefault(folder => folder.name == projectName);
            if (existingFolder != null)
            {
                return existingFolder;
            }

            var formUrlDictionary = new Dictionary<string, string>();
            formUrlDictionary.Add(StringTable.Get(49008), projectName);
            formUrlDictionary.Add(StringTable.Get(221446), comment);
            formUrlDictionary.Add(StringTable.Get(221461), parentFolderId.ToString());

            var formUrlEncodedContent = new FormUrlEncodedContent(formUrlDictionary);
            long newFolderId = SendRequest<BluebeamFolder>(StringTable.Get(133338), string.Format(StringTable.Get(221267), projectId), null, formUrlEncodedContent, null).id;
            return GetFolder(projectId, newFolderId);
        }

        public bool DeleteFolder(string projectId, long folderId)
        {
            return SendRequest(StringTable.Get(221490), string.Format(StringTable.Get(221310), projectId, folderId), null, null);
        }

        public IEnumerable<FolderEntry> GetProjectFiles(string projectId)
        {
            return SendRequest<BluebeamProjectFiles>(StringTable.Get(218757), string.Format(StringTable.Get(221503), projectId), null, null, null).items;
        }

        public FolderEntry GetFile(string projectId, long fileId)
        {
            return SendRequest<FolderEntry>(StringTable.Get(218757), string.Format(StringTable.Get(221564), projectId, fileId), null, null, null);
        }

        public IEnumerable<FolderEntry> GetFolderFiles(string projectId, long folderId)
        {
            return GetFolderContents(projectId, folderId).files;
        }

        public bool DeleteFile(string projectId, long fileId)
        {
            return SendRequest(StringTable.Get(221490), string.Format(StringTable.Get(221564), projectId, fileId), null, null);
        }

        internal bool CheckinFile(string projectId, long fileId)
        {
            return SendRequest(StringTable.Get(133338), string.Format(StringTable.Get(221611), projectId, fileId), null, null);
        }

        internal BluebeamCheckout CheckoutFile(string projectId, long fileId)
        {
            return SendRequest<BluebeamCheckout>(StringTable.Get(133338), string.Format(StringTable.Get(221676), projectId, fileId), null, null, null);
        }

        /// <summary>
        /// PUTs the file stream to an absolute upload URL with the given content type. The client's
        /// default headers are cleared, so neither the Authorization nor the client id header is
        /// sent there. A failed status throws with the response body included; otherwise it returns
        /// true.
        /// </summary>
        internal bool UploadFile(string inputFilePath, string contentType, string uploadUrl)
        {
            using (FileStream fileStream = File.Open(inputFilePath, FileMode.Open, FileAccess.Read))
            {
                var requestMessage = new HttpRequestMessage();
                requestMessage.Method = HttpMethod.Put;

                var fileUploadContent = new StreamContent(fileStream);
                fileUploadContent.Headers.Add(StringTable.Get(221739), contentType);

                requestMessage.Content = fileUploadContent;

                requestMessage.RequestUri = new Uri(uploadUrl);
                requestMessage.Headers.Add(StringTable.Get(221764), StringTable.Get(221821));

                HttpClient httpClient = CreateHttpClient();
                httpClient.DefaultRequestHeaders.Clear();
                httpClient.Timeout = HttpHelper.UploadTimeout;
                HttpHelper.SendRequest(httpClient, requestMessage, response =>
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        throw new ApplicationException(StringTable.Get(327075) + response.Content.ReadAsStringAsync().Result);
                    }
                    return true;
                });
                return true;
            }
        }

        /// <summary>
        /// Posts the optional comment as form content under the same key GetOrCreateFolder uses for
        /// its comment.
        /// </summary>
        public bool ConfirmUpload(string projectId, long fileId, string comment = null)
        {
            string httpMethod = StringTable.Get(133338);
            string relativePath = string.Format(StringTable.Get(221834), projectId, fileId);
            var formUrlDictionary = new Dictionary<string, string>();
            formUrlDictionary.Add(StringTable.Get(221446), comment);
            return SendRequest(httpMethod, relativePath, null, new FormUrlEncodedContent(formUrlDictionary));
        }

        /// <summary>
        /// Looks up the file to get its download URL, then downloads it with WebClient. When
        /// PathSanitizer.IsSafePath accepts the output path, the file goes to a temp path carrying
        /// the output's extension. Any existing output file is deleted before the temp file is
        /// moved into place. Otherwise it downloads straight to the output path.
        /// </summary>
        public void DownloadFile(string projectId, long fileId, string outputFilePath)
        {
            FolderEntry file = GetFile(projectId, fileId);
            string downloadPath = outputFilePath;
            if (PathSanitizer.IsSafePath(outputFilePath))
            {
                string tempPath = Path.GetTempFileName();
                string extension = Path.GetExtension(outputFilePath);
                if (!string.IsNullOrEmpty(extension))
                {
                    string renamedPath = Path.ChangeExtension(tempPath, extension);
                    // GetTempFileName has already created an empty file at the old name, which is
                    // removed once the extension is changed.
                    File.Delete(tempPath);
                    tempPath = renamedPath;
                }
                downloadPath = tempPath;
            }
            using (var webClient = new WebClient())
            {
                webClient.DownloadFile(file.downloadUrl, downloadPath);
            }
            if (downloadPath != outputFilePath)
            {
                if (File.Exists(outputFilePath))
                {
                    File.Delete(outputFilePath);
                }
                File.Move(downloadPath, outputFilePath);
            }
            // The name and size are logged only if the output file exists after the move.
            if (File.Exists(outputFilePath))
            {
                BluebeamConnectionLogger.Debug(string.Format(StringTable.Get(222055), file.name, file.size));
            }
        }

        #endregion API actions

        #region Mis. Helper Functions
        /// <summary>
        /// Validator for token requests: any non-success status throws an ApplicationException;
        /// otherwise it returns true.
        /// </summary>
        internal static bool CheckResponse(HttpResponseMessage response)
        {
            if (!response.IsSuccessStatusCode)
            {
                throw new ApplicationException(StringTable.Get(222124));
            }

            return true;
        }
        #endregion
    }
}
