/*
 * Wraps an OAuth-authenticated API and exposes its resource clients and a few direct calls. Each
 * constructor builds an OAuthClient, gets or stores a token, and then creates a ServiceHub over
 * this instance, which backs the resource properties. The direct calls share one pattern: read the
 * current credentials from AuthService, build a fresh HttpClient through ApiGateway, and send the
 * request through ApiClient. On failure they log the error and rethrow it. ExportReport reads
 * CurrentCompany, so that value must be set first, for example by LoadDefaultCompany.
 */
using WelvaVia.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security;
using System.Threading.Tasks;

namespace App
{
    public sealed partial class ApiClient2
    {
        /// <summary>
        /// Company used by ExportReport to build its URL; stays null until LoadDefaultCompany or a
        /// caller assigns it.
        /// </summary>
        private AppGroup currentCompany;
        private Project2 currentProject;
        /// <summary>
        /// Shared by every instance; any constructor given a non-null log replaces it for all of
        /// them, not only for the new client.
        /// </summary>
        internal static Logger logger;
        private string clientId;
        private SecureString clientSecret;
        private bool useSandbox;
        private Action<string> refreshTokenCallback;
        private Func<string> currentRefreshTokenGetter;
        private OAuthClient authService;
        private ApiClient3 apiClient;
        /// <summary>
        /// 200 * 1024 * 1024 = 209,715,200 bytes.
        /// </summary>
        private const long maxUploadBytes = 200 * 1024 * 1024;
        private static readonly HttpClient Client;
        private readonly ServiceHub resources;

        internal ApiClient2(ApiCredentials credentials)
        {
            // The field is always null at this point, so an OAuthClient is always created here,
            // with a null client id, secret and callbacks, an empty redirect URI and sandbox off,
            // since none of these are set in this constructor.
            if (AuthService == null)
                AuthService = new OAuthClient(ClientId, ClientSecret, string.Empty, RefreshTokenCallback, GetCurrentRefreshToken, logger, UseSandbox);

            AuthService.StoreToken(credentials);

            // Because resources is readonly and starts null, the hub is always created; it is
            // built last so it receives an instance whose auth fields are already set.
            if (resources == null)
            {
                resources = new ServiceHub(this);
            }
        }

        public ApiClient2(string clientId, SecureString clientSecret, string redirectUri, Func<string> getRefreshToken, Action<string> onRefreshToken, Logger log, bool interactive = false, bool sandbox = false)
        {
            if (log != null)
                logger = log;
            // The fields are assigned before the OAuthClient is built, because that call reads
            // them back through the properties.
            this.clientId = clientId;
            this.clientSecret = clientSecret;
            refreshTokenCallback = onRefreshToken;
            currentRefreshTokenGetter = getRefreshToken;
            useSandbox = sandbox;
            if (AuthService == null)
                AuthService = new OAuthClient(ClientId, ClientSecret, redirectUri, RefreshTokenCallback, GetCurrentRefreshToken, log, sandbox);

            // The token is requested before ApiClient3 is created, because ApiClient3 is handed
            // this same AuthService.
            AuthService.RequestToken(clientId, redirectUri, interactive);
            if (ApiClient == null)
                ApiClient = new ApiClient3(AuthService, log, sandbox, onRefreshToken);

            if (resources == null)
            {
                resources = new ServiceHub(this);
            }
        }

        /// <summary>
        /// Authorization-code variant: useSandbox is never set here, so both OAuthClient and
        /// ApiClient3 get false, and no refresh-token getter is passed.
        /// </summary>
        public ApiClient2(string clientId, SecureString clientSecret, string redirectUri, string authorizationCode, Action<string> onRefreshToken, Logger log, bool interactive = false)
        {
            if (log != null)
                logger = log;
            this.clientId = clientId;
            this.clientSecret = clientSecret;
            refreshTokenCallback = onRefreshToken;

            if (AuthService == null)
                AuthService = new OAuthClient(clientId, clientSecret, redirectUri, onRefreshToken, null, log, useSandbox);

            AuthService.RequestToken(clientId, redirectUri, authorizationCode);
            if (ApiClient == null)
                ApiClient = new ApiClient3(AuthService, log, useSandbox, onRefreshToken);

            if (resources == null)
            {
                resources = new ServiceHub(this);
            }
        }

        /// <summary>
        /// Runs once per process, before first use, and sets the default logger and a single shared
        /// HttpClient whose timeout comes from a feature-flag value.
        /// </summary>
        static ApiClient2()
        {
            logger = AppLoggerSource.Get();

            HttpClient client = HttpClientCreator.Get();
            HttpClientTimeoutSetter.Invoke(client, SecondsToTimeSpanConverter.Get(FeatureFlags.Lookup(63712)));

            Client = client;
        }

        public AppGroup CurrentCompany { get => currentCompany; set => currentCompany = value; }
        public Project2 CurrentProject { get => currentProject; set => currentProject = value; }
        private string ClientId { get => clientId; set => clientId = value; }
        private SecureString ClientSecret { get => clientSecret; set => clientSecret = value; }
        public bool UseSandbox { get => useSandbox; set => useSandbox = value; }
        private Action<string> RefreshTokenCallback { get => refreshTokenCallback; set => refreshTokenCallback = value; }
        private Func<string> GetCurrentRefreshToken { get => currentRefreshTokenGetter; set => currentRefreshTokenGetter = value; }
        internal OAuthClient AuthService { get => authService; set => authService = value; }
        internal ApiClient3 ApiClient { get => apiClient; set => apiClient = value; }

        /// <summary>
        /// These accessors forward to members of the hub made in every constructor, so they are
        /// non-null once construction succeeds.
        /// </summary>
        public RemoteClient Contacts
        {
            get { return resources.Sessions; }
        }

        public ProcoreDocumentClient Items
        {
            get { return resources.Router; }
        }

        public ApiClient5 Invoices
        {
            get { return resources.Templates; }
        }

        public FileApiClient Payments
        {
            get { return resources.Config; }
        }

        public FileStoreClient Executor
        {
            get { return resources.Renderer; }
        }

        public ForgeObservationClient Accounts
        {
            get { return resources.Events; }
        }

        public DocumentClient2 Organisations
        {
            get { return resources.Audit; }
        }

        public User3 GetProject()
        {
            // Both values start null and go through the resetters by reference before the
            // HttpClient is built.
            long? maxBufferSize = default;
            TimeSpan? timeout = default;
            try
            {
                ApiCredentials credentials = ClientTokenReader.Invoke(AuthService);
                NullableLongResetter.ResetNullableLong(ref maxBufferSize);
                TimeSpanResetter.ResetTimeout(ref timeout);
                // A new HttpClient is built on each call from the credentials current at that
                // moment, so a refreshed token is picked up.
                HttpClient http = ApiGateway.CreateClient(logger, credentials, maxBufferSize, UseSandbox, true, timeout);
                return ApiClient.SendRequest<User3>(http, StringTable2.Get(218757), ApiConstants.RootEndpoints.RootUrl, null, null, null, HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown with a bare throw, so callers see the
                // original exception and stack trace.
                InfoLogger.Invoke(logger, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(228771), JsonSerializer3.Get(ex)));
                throw;
            }
        }

        public void LoadDefaultCompany()
        {
            try
            {
                var companies = this.GetCompanies();
                // Yields null when no companies come back. GetCompanies adds its items in
                // parallel, so the company that ends up first is not guaranteed to follow the
                // server's order.
                this.CurrentCompany = companies.FirstOrDefault();
            }
            catch (Exception ex)
            {
                InfoLogger.Invoke(logger, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(228786), JsonSerializer3.Get(ex)));
                throw;
            }
        }

        public IEnumerable<AppGroup> GetCompanies()
        {
            var collector = new LinkCollector();
            collector.Owner = this;
            long? maxBufferSize = default;
            TimeSpan? timeout = default;
            try
            {
                ApiCredentials credentials = ClientTokenReader.Invoke(AuthService);
                NullableLongResetter.ResetNullableLong(ref maxBufferSize);
                TimeSpanResetter.ResetTimeout(ref timeout);
                HttpClient http = ApiGateway.CreateClient(logger, credentials, maxBufferSize, UseSandbox, true, timeout);
                var response = ApiClient.SendRequest<AppGroup[]>(http, StringTable2.Get(218757), ApiConstants.ProjectEndpoints.ProjectsBaseUrl, null, null, null, HttpResponseMessageActionHolder.Value);

                // Links must exist before the parallel loop, because AddIfAllowed writes into it
                // from several threads at once, so the collection must accept concurrent adds.
                collector.Links = AppGroupBagFactory.Get();

                // Eksekver Parallel.ForEach for at læse data konkurrent
                Parallel.ForEach(response, new Action<AppGroup>(collector.AddIfAllowed));

                // Only the companies that AddIfAllowed accepted are returned; a null response
                // makes Parallel.ForEach throw, which is logged and rethrown below.
                return collector.Links;

            }
            catch (Exception ex)
            {
                InfoLogger.Invoke(logger, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(228839), JsonSerializer3.Get(ex)));
                throw;
            }
        }

        public FolderItem ExportReport(bool includeDetails = false, bool forceReload = false)
        {
            try
            {
                // Needs CurrentCompany to be set; the company's id is formatted into the endpoint
                // passed to Executor.
                long projectId = AppGroupIdReader.Invoke(ApiClient2CurrentCompanyReader.Get(this));
                return Executor.SendRequest(OneValueFormatter.Get(ApiConstants.ProjectEndpoints.ProjectMembersAddUrl, projectId), includeDetails, forceReload, DefaultHeadersHolder.Value);
            }
            catch (Exception ex)
            {
                InfoLogger.Invoke(logger, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(228864), JsonSerializer3.Get(ex)));
                throw;
            }
        }

        public bool ExistsById(long maxLength)
        {
            // ResourceName is set before the try, so the catch block can compare the failure
            // message against it.
            var validator = new ResponseValidator();
            validator.Owner = this;
            validator.ResourceName = StringTable2.Get(228905);
            TimeSpan? timeout = default;
            try
            {
                ApiCredentials credentials = ClientTokenReader.Invoke(AuthService);
                TimeSpanResetter.ResetTimeout(ref timeout);
                // maxLength is used twice: as the buffer limit of this HttpClient and below as the
                // Content-Length header value.
                var http = ApiGateway.CreateClient(logger, credentials, maxLength, UseSandbox, true, timeout);
                Dictionary<string, string> headers = StringMapFactory.Get();
                DictionaryWriter2.Invoke(headers, "Content-Length", ExpiryWrapper.Get(ref maxLength));
                var response = ApiClient.SendRequest<AppInstall[]>(http, StringTable2.Get(218757), ApiConstants.AccountEndpoints.AccountUrl, headers, null, null, new Action<HttpResponseMessage, string>(validator.EnsureSuccess));
                // validator.EnsureSuccess checks the raw response, and IsRedirect then filters the
                // items that come back.
                var matches = response.Where(new Func<AppInstall, bool>(validator.IsRedirect));
                // The result is true only for more than 200 matches: 201 matches gives true, and
                // exactly 200 gives false.
                return matches.Count() > 200;
            }
            catch (Exception ex)
            {
                // A failure whose message matches ResourceName is treated as a positive result: it
                // is logged with maxLength and returns true. Any other failure is logged and
                // rethrown.
                if (FlagChecker.Get(ExceptionMessageGetter.Invoke(ex), validator.ResourceName))
                {
                    InfoLogger.Invoke(logger, $"Max length reached {maxLength}");
                    return true;
                }
                else
                {
                    InfoLogger.Invoke(logger, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(229255), JsonSerializer3.Get(ex)));
                    throw;
                }
            }
        }
    }
}
