/*
 * Wraps a remote workspace API behind one client. The constructor picks the host and grant type,
 * gets an OAuth token and builds the request handler that every lookup method then calls. When an
 * encrypted host is supplied, the client runs in ProjectSight mode with client credentials and
 * stays on that host. Otherwise it starts on the default connect address and immediately asks the
 * service for its master dimension so it can switch hosts. Project and portfolio listings come
 * back as loose JSON and are turned into ConnectionSummary values, with the mode deciding which
 * DTO shape is read.
 */
namespace App
{
    using alleBex.Trimble.Dto;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security;
    using Talnelia._360Sync.Platform.Extension;
    using WelvaVia.Logging;

    internal sealed class ProjectSightClient
    {
        private OAuthTokenClient authService;
        private ApiResponseHandler apiClient;
        private readonly ServiceProvider serviceProvider;
        private string baseAddress;
        private bool isProjectSightConnection;
        private UserProfile4 currentUser;
        private ProjectInfo2 currentPortfolio;
        private ConnectionSummary currentProject;
        /// <summary>
        /// Set once in the constructor; Authenticate reads it to tell client-credential sessions
        /// apart from user sign-ins.
        /// </summary>
        private readonly OAuthGrantType grantType;

        public ProjectSightClient(string userName, SecureString password, string clientId, string clientSecret, string encryptedHost, Func<string> loadRefreshToken, Action<string> saveRefreshToken, Logger log, bool forceLogin)
        {
            // The logger is static, so all instances share it, and the most recently constructed
            // client decides where every instance writes.
            logger = log;
            OAuthGrantType selectedGrantType = OAuthGrantType.AuthorizationCode;
            if (!string.IsNullOrEmpty(encryptedHost))
            {
                // The host arrives as base64 of data protected with Windows DPAPI under the
                // current-user scope, so only the same Windows user can unprotect it, and only
                // with the matching entropy bytes built below.
                byte[] protectedHost = global::System.Convert.FromBase64String(encryptedHost);
                char[] entropy = "ENTROPY_PLACEHOLDER".ToCharArray();
                entropy[1] = 'a';
                encryptedHost = global::System.Text.Encoding.UTF8.GetString(global::System.Security.Cryptography.ProtectedData.Unprotect(protectedHost, global::System.Text.Encoding.UTF8.GetBytes(entropy), global::System.Security.Cryptography.DataProtectionScope.CurrentUser));
                SyncApi.Initialize(encryptedHost);
                IsProjectSightConnection = true;
                selectedGrantType = OAuthGrantType.ClientCredentials;
            }
            else
            {
                SyncApi.Initialize(ConnectBaseUrl);
            }
            // BaseAddress is read from whichever host SyncApi was just initialized with, so both
            // branches above must run before this line.
            BaseAddress = SyncApi.ActiveHost;
            grantType = selectedGrantType;
            AuthService = new OAuthTokenClient(userName, password, clientId, clientSecret, saveRefreshToken, loadRefreshToken, log, selectedGrantType);
            // The token has to exist before ApiResponseHandler is built, because the handler
            // receives it; forceLogin is handed to AcquireToken unchanged.
            OAuthToken token = AuthService.AcquireToken(forceLogin);
            ApiClient = new ApiResponseHandler(AuthService, log, token, BaseAddress);
            if (serviceProvider == null)
            {
                serviceProvider = new ServiceProvider(this);
            }
            // Only non-ProjectSight connections look up the active regional address. The flag is
            // set true only when an encrypted host is given, so a default client runs
            // RefreshConnection here.
            if (!IsProjectSightConnection)
            {
                RefreshConnection();
            }
        }
        internal static Logger logger;
        internal OAuthTokenClient AuthService { get => authService; set => authService = value; }
        internal ApiResponseHandler ApiClient { get => apiClient; set => apiClient = value; }
        public ChunkedUploader Portfolios { get => serviceProvider.First; }

        public PageCatalog Projects { get => serviceProvider.Second; }

        public string BaseAddress { get => baseAddress; set => baseAddress = value; }
        public bool IsProjectSightConnection { get => isProjectSightConnection; set => isProjectSightConnection = value; }
        /// <summary>
        /// Static and shared by every instance: RefreshConnection overwrites it, so clients created
        /// later without an encrypted host start from the last address discovered.
        /// </summary>
        public static string ConnectBaseUrl { get; set; } = "https://connect.example";
        public UserProfile4 CurrentUser { get => currentUser; set => currentUser = value; }
        public ProjectInfo2 CurrentPortfolio { get => currentPortfolio; set => currentPortfolio = value; }
        public ConnectionSummary CurrentProject { get => currentProject; set => currentProject = value; }

        /// <summary>
        /// True when the client signed in with its own client credentials, so there is no user
        /// account to check against the configured one.
        /// </summary>
        public bool Authenticate() => grantType == OAuthGrantType.ClientCredentials;

        /// <summary>
        /// Wraps this client as the connection the endpoints look up by type.
        /// </summary>
        public IIntegrationConnection CreateIntegrationConnection(string userId, string connectionId, string vaultVersion) => new IntegrationConnection(this, userId, connectionId, vaultVersion);

        public UserProfile4 FetchCurrentUser()
        {
            try
            {
                // CurrentUser is updated only on success; on failure the error is logged and
                // rethrown, and the previous CurrentUser stays in place.
                UserProfile4 user = ApiClient.SendRequest<UserProfile4>("get", "/session/getUserInfo", null, null, null, HttpResponseMessageActionHolder.Value);
                CurrentUser = user;
                return user;
            }
            catch (Exception ex)
            {
                logger.Error(string.Concat("GetCurrentUser() - ", ex.Message), ex);
                throw;
            }
        }

        public string GetPortfolioUrl()
        {
            return "/workspace/projects";
        }

        public IEnumerable<ProjectInfo2> GetPortfolios()
        {
            try
            {
                string url = GetPortfolioUrl();
                List<ProjectInfo2> result = ApiClient.SendRequest<List<ProjectInfo2>>("get", url, null, null, null, HttpResponseMessageActionHolder.Value);

                return result;
            }
            catch (DocumentStorageException)
            {
                // DocumentStorageException reaches the caller with only an info entry, while any
                // other exception is first logged as an error; both are rethrown.
                logger.Info("Throwing HttpRequestException to bug report");
                throw;
            }
            catch (Exception ex)
            {
                logger.Error(string.Concat("GetPortfolios() - ", ex.Message), ex);
                throw;
            }
        }

        /// <summary>
        /// In ProjectSight mode the URL comes from the portfolio endpoint table, and a null there
        /// becomes an empty string. In the other mode portfolioId is ignored and the fixed
        /// workspace projects path is returned, the same path GetPortfolioUrl gives.
        /// </summary>
        public string ResolveRelativeUrl(string portfolioId = "")
        {
            string url;
            if (IsProjectSightConnection)
            {
                url = Endpoints.PortfolioEndpoints.PortfolioItemUrl(portfolioId);
                if (url == null)
                {
                    return "";
                }
            }
            else
            {
                url = "/workspace/projects";
            }
            return url;
        }

        public IEnumerable<ConnectionSummary> GetProjects(string portfolioId)
        {
            try
            {
                string url = ResolveRelativeUrl(portfolioId);
                List<object> items = ApiClient.SendRequest<List<object>>("get", url, null, null, null, HttpResponseMessageActionHolder.Value);
                // ToConnectionSummaries is lazy, so JSON conversion and the corrupted-item
                // exception happen when the caller enumerates the result, after this try block has
                // returned. Items that are not JSON objects are dropped without notice.
                return ToConnectionSummaries(items);
            }
            catch (DocumentStorageException)
            {
                logger.Info("Throwing HttpRequestException to bug report");
                throw;
            }
            catch (Exception ex)
            {
                logger.Error(string.Concat("GetProjectsForPortfolio() - ", ex.Message), ex);
                throw;
            }
        }

        public ConnectionSummary FindProject(string projectId, string portfolioId = null)
        {
            try
            {
                // A null portfolioId falls back to the current portfolio's resolved id, or to
                // DefaultPath.Value when no portfolio is selected; an explicit empty string is
                // used as given. The id only shapes the URL in ProjectSight mode.
                string resolvedPortfolioId = portfolioId ?? (CurrentPortfolio == null ? DefaultPath.Value : CurrentPortfolio.ResolvedId);
                // In the other mode, projectId "42" gives "/itempart/42/pnumber".
                string url = (IsProjectSightConnection ? Endpoints.PortfolioEndpoints.PortfolioChildUrl(resolvedPortfolioId, projectId) : string.Concat("/itempart/", projectId) + "/pnumber");
                object response = ApiClient.SendRequest<object>("get", url, null, null, null, HttpResponseMessageActionHolder.Value);
                List<object> items = new List<object>();
                // The single response is wrapped in a list so the shared converter can be reused;
                // a response that is not a JSON object yields an empty sequence, and
                // FirstOrDefault then returns null.
                items.Add(response);
                return (from item in ToConnectionSummaries(items)
                        select item).FirstOrDefault();
            }
            catch (Exception)
            {
                // Every failure, including request errors and unrecognized items, is swallowed
                // here, so null stands both for a missing project and for any error.
                return null;
            }
        }

        private IEnumerable<ConnectionSummary> ToConnectionSummaries(IEnumerable<object> items)
        {
            if (IsProjectSightConnection)
            {
                // The mode, not the JSON content, picks the DTO: ProjectSight mode reads every
                // object as ProjectInfo, and the other mode reads every object as ProjectInfo3.
                return from token in items.OfType<JObject>().Select((JObject json) => json.ToObject<ProjectInfo>()).AsEnumerable()
                       select ToConnectionSummary(token);
            }
            return from token in items.OfType<JObject>().Select((JObject json) => json.ToObject<ProjectInfo3>()).AsEnumerable()
                   select ToConnectionSummary(token);
        }

        private ConnectionSummary ToConnectionSummary(object item)
        {
            // The element's runtime type sets the summary Type. ProjectInfo becomes a project
            // connection whose numeric ProjectID is turned into text, so ProjectID 42 gives Id
            // "42". ProjectInfo3 becomes a portfolio connection with its Id copied as is.
            ProjectInfo projectSightItem = item as ProjectInfo;
            if (projectSightItem != null)
            {
                ConnectionSummary summary = new ConnectionSummary();
                long id = projectSightItem.ProjectID;
                summary.Id = id.ToString();
                summary.Name = projectSightItem.Name;
                summary.Location = projectSightItem.Location;
                summary.Type = ConnectionType.ProjectSightProjectConnection;
                summary.ParentId = projectSightItem.ParentId;
                return summary;
            }
            ProjectInfo3 connectItem = item as ProjectInfo3;
            if (connectItem != null)
            {
                ConnectionSummary summary = new ConnectionSummary();
                summary.Id = connectItem.Id;
                summary.Name = connectItem.Name;
                summary.Location = connectItem.Location;
                summary.Type = ConnectionType.ProjectSightPortfolioConnection;
                summary.ParentId = connectItem.ParentId;
                return summary;
            }
            // Reached for null or for any type other than the two DTOs above.
            throw new Exception("Invalid/Corrupted Connect Item Part - Item is neither a Portfolio nor a Project");
        }

        public IEnumerable<EnvironmentConfig> GetConnections()
        {
            // No error handling here; failures propagate to the caller, and RefreshConnection logs
            // and rethrows them.
            return ApiClient.SendRequest<List<EnvironmentConfig>>("get", "/workspace/dimensions", null, null, null, HttpResponseMessageActionHolder.Value);
        }

        public void RefreshConnection()
        {
            try
            {
                IEnumerable<EnvironmentConfig> source = GetConnections();
                // Takes the first connection flagged IsMaster; if none exists or its TcApi is
                // empty, nothing changes and the client keeps its current host.
                EnvironmentConfig activeConnection = source.FirstOrDefault((EnvironmentConfig connection) => connection.IsMaster);
                if (activeConnection != null && !string.IsNullOrEmpty(activeConnection.TcApi))
                {
                    // The shared static default, this instance's BaseAddress and SyncApi are
                    // updated together so that all three name the same host.
                    ConnectBaseUrl = activeConnection.TcApi;
                    BaseAddress = ConnectBaseUrl;
                    SyncApi.Initialize(ConnectBaseUrl);
                }
            }
            catch (Exception ex)
            {
                // The constructor calls this for non-ProjectSight connections, so a failure here
                // is logged and rethrown, which aborts construction of the client.
                logger.Error(string.Concat("GetWSEASTDimensions() - ", ex.Message), ex);
                throw;
            }
        }
    }
}
