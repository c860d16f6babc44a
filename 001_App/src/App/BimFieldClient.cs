/*
 * Wraps a remote field-data web service for one signed-in user. The constructor fills a
 * ConnectionInfo with credentials and server region. StartSession runs an OAuth login through
 * LoginContext, and AuthenticateWithTicket trades an access token for an API ticket held in
 * _apiAuthenticationTicket. Data calls build their parameters with BuildParameters, which adds
 * that ticket and the current ProjectId, send them through SendRequest and deserialize the JSON
 * reply with a serializer from CreateSerializer. Uploads and URL downloads go through
 * TimeoutWebClient instead. Disposing sends one final ticketed request when a ticket is held.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Net;
using System.Security;
using System.Web;
using System.Web.Script.Serialization;
using System.Linq;
using Talnelia.Bim360.Field;
using Talnelia.Bim360.Forge.Dto.Credentials;
using WelvaVia.Logging;

namespace App
{
    internal sealed partial class BimFieldClient : IDisposable
    {
        /// <summary>
        /// Set only after ReleaseResources finishes its cleanup, so a second Dispose sends nothing.
        /// If the final request throws, this stays false and the ticket is kept.
        /// </summary>
        private bool _disposed;
        private const string BaseUrlFormat = "https://bim360field{0}.autodesk.com";
        /// <summary>
        /// Chooses the host suffix in GetBaseUrl, and is fixed at construction.
        /// </summary>
        private ApiServerLocation ServerLocation;
        public Logger Logger;
        public const string PhotosFolderName = "__photos";

        /// <summary>
        /// Read once when the type is first used and shared by every instance. Each
        /// TimeoutWebClient in UploadFile and WriteLogFile gets this value.
        /// </summary>
        public static int ConnectionTimeout = FeatureFlags.Get(66204);

        /// <summary>
        /// The username goes into ClientId and the password into ClientSecret. AuthType starts as
        /// Field and is switched to ThreeLegged only when LoginContext.RunLogin succeeds.
        /// </summary>
        public BimFieldClient(
            string username,
            SecureString password,
            PermissionScope scope,
            Logger logger,
            bool use2LeggedToken,
            ApiServerLocation location = ApiServerLocation.US
        )
        {
            // With a null logger, this and the connection's logger are two separate new instances,
            // so their output is not shared.
            Logger = logger ?? new Logger();
            LogFullRequest = false;
            ServerLocation = location;

            var fieldConnectionData = new ConnectionInfo();
            fieldConnectionData.Logger = logger ?? new Logger();
            fieldConnectionData.UseTwoLeggedToken = use2LeggedToken;
            fieldConnectionData.ServerLocation = location;

            var credentials = new ForgeCredentials();
            credentials.ClientId = username;
            credentials.ClientSecret = password;
            credentials.Permissions = scope;
            credentials.AuthType = AuthenticationType.Field;
            fieldConnectionData.Credentials = credentials;

            // Reports false until RunLogin replaces it with a completion check.
            fieldConnectionData.FallbackCredentialsFunction = () => false;

            FieldConnectionData = fieldConnectionData;
        }

        /// <summary>
        /// Set by AuthenticateWithTicket, cleared by ReleaseResources, and added to every parameter
        /// set built with includeTicket true.
        /// </summary>
        internal string _apiAuthenticationTicket { get; private set; }

        /// <summary>
        /// When null or empty, BuildParameters leaves the project key out entirely.
        /// </summary>
        public string ProjectId { get; set; }

        /// <summary>
        /// Off by default. When set, request headers and the full upload URL are written to the
        /// log.
        /// </summary>
        public bool LogFullRequest { get; set; }

        internal ConnectionInfo FieldConnectionData { get; set; }

        public void Dispose()
        {
            ReleaseResources(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path does work; there is no finalizer path here.
        /// </summary>
        protected void ReleaseResources(bool disposing)
        {
            if (_disposed == false && disposing)
            {
                // The final request is sent only while a ticket is held, and the ticket is blanked
                // afterwards so it cannot be sent again.
                if (string.IsNullOrEmpty(_apiAuthenticationTicket) == false)
                {
                    SendRequest(StringTable2.Get(248180), StringTable2.Get(133338), BuildParameters());
                    _apiAuthenticationTicket = "";
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// Later entries overwrite earlier ones with the same key. Extra pairs with a null or empty
        /// key or value are dropped, and kept values are trimmed. Example: ProjectId "p1" plus
        /// extras ("k"," 5 ") and ("n","") gives ticket, project "p1" and k "5", with no n.
        /// </summary>
        public Dictionary<string, string> BuildParameters(bool includeTicket = true, bool includeProject = true, params Tuple<string, string>[] additionalParameters)
        {
            var dictionary = new Dictionary<string, string>();

            if (includeTicket)
                dictionary[StringTable2.Get(248203)] = _apiAuthenticationTicket;

            if (includeProject && string.IsNullOrEmpty(ProjectId) == false)
                dictionary[StringTable2.Get(226478)] = ProjectId;

            // This filter is what lets callers pass "" or null for optional values, such as page 0
            // in GetIssues, and have them left out.
            if (additionalParameters != null)
                foreach (var additionalParameter in additionalParameters.Where(p => !string.IsNullOrEmpty(p.Item1) && !string.IsNullOrEmpty(p.Item2)))
                    dictionary[additionalParameter.Item1] = additionalParameter.Item2.Trim();

            return dictionary;
        }

        /// <summary>
        /// The raw result is released before returning, so callers only ever get the text and never
        /// the response or stream.
        /// </summary>
        public string SendRequest(string path, string contentType, Dictionary<string, string> parameters, bool includeTicket = true)
        {
            HttpResult result = SendRawRequest(path, contentType, parameters, null, includeTicket);
            string responseText = result.ResponseText;
            ReleaseResult(result);
            return responseText;
        }

        /// <summary>
        /// The US suffix is empty. Any location value outside the switch also gets an empty suffix,
        /// because the variable starts as "".
        /// </summary>
        private string GetBaseUrl()
        {
            string suffix = "";
            switch (ServerLocation)
            {
                case ApiServerLocation.US:
                    suffix = "";
                    break;
                case ApiServerLocation.EU:
                    suffix = StringTable2.Get(248216);
                    break;
            }
            return string.Format(StringTable2.Get(248223), suffix);
        }

        /// <summary>
        /// Values are URL-encoded but keys are not, so keys must already be URL-safe. With
        /// HttpUtility, a value "a b" becomes "a+b".
        /// </summary>
        private static string GetFormParameters(Dictionary<string, string> parameters)
        {
            var items = parameters.Select(item => item.Key + StringTable2.Get(118999) + HttpUtility.UrlEncode(item.Value)).ToArray();
            return string.Join(StringTable2.Get(79750), items);
        }

        /// <summary>
        /// Either member may be null. Each one is disposed only when present.
        /// </summary>
        private static void ReleaseResult(HttpResult result)
        {
            if (result.Response != null)
                result.Response.Dispose();
            if (result.ResponseStream != null)
                result.ResponseStream.Dispose();
        }

        #region Data calls
        /// <summary>
        /// Each list call below sends the default parameters (ticket and project) and turns the
        /// JSON array into a typed array.
        /// </summary>
        public Area[] GetAreas()
            => CreateSerializer()
                .Deserialize<List<Area>>(SendRequest(StringTable2.Get(248759), StringTable2.Get(133338), BuildParameters()))
                .ToArray();

        public Company[] GetCompanies()
            => CreateSerializer()
                .Deserialize<List<Company>>(SendRequest(StringTable2.Get(248780), StringTable2.Get(133338), BuildParameters()))
                .ToArray();

        public Location[] GetLocations()
            => CreateSerializer()
                .Deserialize<List<Location>>(SendRequest(StringTable2.Get(248837), StringTable2.Get(133338), BuildParameters()))
                .ToArray();

        public ProjectListing[] GetProjectListings()
            => CreateSerializer()
                .Deserialize<List<ProjectListing>>(SendRequest(StringTable2.Get(248894), StringTable2.Get(133338), BuildParameters()))
                .ToArray();

        public ProjectName[] GetProjectNames()
            => CreateSerializer()
                .Deserialize<List<ProjectName>>(SendRequest(StringTable2.Get(248921), StringTable2.Get(133338), BuildParameters()))
                .ToArray();

        /// <summary>
        /// Unlike the list calls, this deserializes a single object.
        /// </summary>
        public Project GetProject()
            => CreateSerializer()
                .Deserialize<Project>(SendRequest(StringTable2.Get(248986), StringTable2.Get(133338), BuildParameters()));

        /// <summary>
        /// The server's timestamp string goes through ParseDateTime, so an unparseable value comes
        /// back as DateTime.MinValue rather than an error.
        /// </summary>
        public DateTime GetServerTime()
            => ParseDateTime(CreateSerializer()
                .Deserialize<ServerTimestamp>(SendRequest(StringTable2.Get(249011), StringTable2.Get(133338), BuildParameters()))
                .timestamp
            );

        /// <summary>
        /// Zero for page or pageSize means the parameter is not sent. A null searchParams joins to
        /// "", which BuildParameters drops.
        /// </summary>
        public Issue[] GetIssues(string[] searchParams = null, int page = 0, int pageSize = 0)
        {
            var json = CreateSerializer();
            string path = StringTable2.Get(249054);
            string contentType = StringTable2.Get(133338);
            // Example: searchParams null, page 2, pageSize 0 sends only the page value "2" on top
            // of the ticket and project.
            var parameters = BuildParameters(additionalParameters: new[]
            {
                Tuple.Create(StringTable2.Get(249103), string.Join(StringTable2.Get(56519), searchParams ?? new string[0])),
                Tuple.Create(StringTable2.Get(128864), page == 0 ? "" : page.ToString()),
                Tuple.Create(StringTable2.Get(249120), pageSize == 0 ? "" : pageSize.ToString()),
            });
            return json.Deserialize<List<Issue>>(SendRequest(path, contentType, parameters)).ToArray();
        }

        /// <summary>
        /// The filter is sent under the same key that GetItemCounts uses for its joined ids.
        /// </summary>
        public Issue[] GetIssuesByFilter(string filter)
        {
            var json = CreateSerializer();
            string path = StringTable2.Get(249131);
            string contentType = StringTable2.Get(133338);
            var parameters = BuildParameters(additionalParameters: new[]
            {
                Tuple.Create(StringTable2.Get(249188), filter),
            });
            return json.Deserialize<List<Issue>>(SendRequest(path, contentType, parameters)).ToArray();
        }

        public IssueType[] GetIssueTypes()
            => CreateSerializer()
                .Deserialize<List<IssueType>>(SendRequest(StringTable2.Get(249195), StringTable2.Get(133338), BuildParameters()))
                .ToArray();

        /// <summary>
        /// Root causes are read into the same IssueType shape as the issue types.
        /// </summary>
        public IssueType[] GetIssueRootCauses()
            => CreateSerializer()
                .Deserialize<List<IssueType>>(SendRequest(StringTable2.Get(249258), StringTable2.Get(133338), BuildParameters()))
                .ToArray();

        /// <summary>
        /// The parameters travel in the URL query, not the body, while the file content is posted
        /// by WebClient.UploadFile. A null fileName falls back to the file's own name. A null
        /// fileId, description or jobItemId is left out by BuildParameters.
        /// </summary>
        public UploadResponse UploadFile(string filePath, string folderHierarchyId, string fileId = null, string description = null, string jobItemId = null, string fileName = null)
        {
            var fileInfo = new FileInfo(filePath);
            var name = fileName ?? fileInfo.Name;
            folderHierarchyId = folderHierarchyId.ParseGuid();
            // The folder value gets a fixed string appended before sending.
            var additionalParameters = new[]
            {
                Tuple.Create(StringTable2.Get(249309), folderHierarchyId + StringTable2.Get(23353)),
                Tuple.Create(StringTable2.Get(249328), name),
                Tuple.Create(StringTable2.Get(249345), fileId),
                Tuple.Create(StringTable2.Get(249368), description),
                Tuple.Create(StringTable2.Get(249377), jobItemId),
            };
            var parameters = BuildParameters(additionalParameters: additionalParameters);

            using (var client = new TimeoutWebClient(ConnectionTimeout))
            {
                // Because the ticket is among these query parameters, LogUploadRequest writes this
                // URL only when LogFullRequest is set.
                string url = string.Format(StringTable2.Get(249392), GetBaseUrl(), StringTable2.Get(249413), GetFormParameters(parameters));
                string requestId = LogUploadRequest(url, fileInfo.FullName);
                // The reply bytes are decoded as UTF-8 before logging and deserializing.
                byte[] response = client.UploadFile(url, fileInfo.FullName);
                string output = Encoding.UTF8.GetString(response);
                LogUploadResponse(output, requestId);
                return CreateSerializer().Deserialize<UploadResponse>(output);
            }
        }

        /// <summary>
        /// The folder parameter uses the same key as UploadFile, and is added only when the parsed
        /// id is not null.
        /// </summary>
        public Talnelia.Bim360.Field.File[] GetFiles(string folderHierarchyId = null)
        {
            folderHierarchyId = folderHierarchyId.ParseGuid();
            var parameters = BuildParameters();
            if (folderHierarchyId != null)
                parameters[StringTable2.Get(249309)] = folderHierarchyId;

            var files = CreateSerializer().Deserialize<List<Talnelia.Bim360.Field.File>>(SendRequest(StringTable2.Get(249454), StringTable2.Get(133338), parameters));
            return files.ToArray();
        }

        /// <summary>
        /// Builds a path from fileId, the lower-cased resType and, unless it is -1, the version,
        /// joined by a separator. Example: ("f1","Original",3) gives segments f1, original, 3. Two
        /// resource types stream the body into serializedOutput and return true. One type returns
        /// the metadata's document. Any other type returns null without sending a request.
        /// </summary>
        public object DownloadFile(string fileId, int version = -1, string resType = "original", string serializedOutput = null)
        {
            resType = resType.ToLower();

            var uuids = new List<string>();
            uuids.Add(fileId);
            uuids.Add(resType);

            // -1 means no version segment, which leaves the version choice to the server.
            if (version != -1)
                uuids.Add(version.ToString());

            var path = string.Format(StringTable2.Get(249499), StringTable2.Get(249514), string.Join(StringTable2.Get(33653), uuids));

            if (resType == StringTable2.Get(86813) || resType == StringTable2.Get(249549))
            {
                HttpResult result = SendRawRequest(path, StringTable2.Get(133338), BuildParameters(), null, true);
                // For the streamed types, serializedOutput must name a writable path.
                // FileMode.Create overwrites an existing file.
                using (var fileStream = System.IO.File.Open(serializedOutput, FileMode.Create))
                {
                    result.ResponseStream.CopyTo(fileStream);
                }
                ReleaseResult(result);
                return true;
            }
            else if (resType == StringTable2.Get(86714))
            {
                return CreateSerializer().Deserialize<FileMetadata>(SendRequest(path, StringTable2.Get(133338), BuildParameters())).document;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the path the same way as DownloadFile but without a resource-type segment. The
        /// reply text is ignored.
        /// </summary>
        public void DeleteFile(string fileId, int version = -1)
        {
            var uuids = new List<string>();
            uuids.Add(fileId);

            if (version != -1)
                uuids.Add(version.ToString());

            var path = string.Format(StringTable2.Get(249499), StringTable2.Get(249560), string.Join(StringTable2.Get(33653), uuids));
            SendRequest(path, StringTable2.Get(133338), BuildParameters());
        }

        /// <summary>
        /// serverIds must not be null, since string.Join throws ArgumentNullException on a null
        /// array. The reply is a JSON object whose values must all be integers.
        /// </summary>
        public Dictionary<string, int> GetItemCounts(string[] serverIds)
        {
            var json = CreateSerializer();
            string path = StringTable2.Get(249599);
            string contentType = StringTable2.Get(133338);
            var parameters = BuildParameters(additionalParameters: new[]
            {
                Tuple.Create(StringTable2.Get(249188), string.Join(StringTable2.Get(56519), serverIds)),
            });

            return json.Deserialize<Dictionary<string, int>>(SendRequest(path, contentType, parameters));
        }

        /// <summary>
        /// Returns each folder's id field, not a display name.
        /// </summary>
        public string[] GetFolderNames()
        {
            return CreateSerializer()
                .Deserialize<List<Folder>>(SendRequest(StringTable2.Get(249650), StringTable2.Get(133338), BuildParameters()))
                .Select(f => f.id)
                .ToArray();
        }

        /// <summary>
        /// This call uses a different content type string from the other data calls.
        /// </summary>
        public FolderHierarchy[] GetFolderHierarchies()
        {
            return CreateSerializer()
                .Deserialize<List<FolderHierarchy>>(SendRequest(StringTable2.Get(249699), StringTable2.Get(218757), BuildParameters()))
                .ToArray();
        }

        /// <summary>
        /// Strips one trailing separator (the same one DownloadFile joins with) from the parsed id.
        /// It then tries the lookup with the ticket, and on any exception logs and retries once
        /// without it. A failure on the retry propagates to the caller.
        /// </summary>
        public Folder GetFolder(string folderId)
        {
            folderId = folderId.ParseGuid();
            if (folderId.EndsWith(StringTable2.Get(33653)))
                folderId = folderId.Substring(0, folderId.Length - 1);

            try
            {
                return FetchFolder(true);
            }
            catch (Exception)
            {
                Logger.InfoFormat(StringTable2.Get(249740));
                return FetchFolder(false);
            }

            // A local function that captures the cleaned folderId. The project parameter is still
            // added in both attempts.
            Folder FetchFolder(bool includeTicket)
            {
                var json = CreateSerializer();
                string path = StringTable2.Get(250399);
                string contentType = StringTable2.Get(133338);
                var parameters = BuildParameters(additionalParameters: new[]
                {
                    Tuple.Create(StringTable2.Get(34752), folderId),
                });
                return json.Deserialize<Folder>(SendRequest(path, contentType, parameters, includeTicket));
            }
        }

        /// <summary>
        /// Returns the count field from the server's reply.
        /// </summary>
        public int DeleteFolder(string folderId)
        {
            folderId = folderId.ParseGuid();
            var json = CreateSerializer();
            string path = StringTable2.Get(249910);
            string contentType = StringTable2.Get(133338);
            var parameters = BuildParameters(additionalParameters: new[]
            {
                Tuple.Create(StringTable2.Get(34752), folderId),
            });
            return json.Deserialize<DeleteFolderResponse>(SendRequest(path, contentType, parameters)).count;
        }
        #endregion

        /// <summary>
        /// A fallback string is logged when the message is null, and the request id ties the error
        /// to its request log.
        /// </summary>
        private void LogException(Exception exception, string requestId)
        {
            Logger.ErrorFormat(StringTable2.Get(249963), exception.Message ?? StringTable2.Get(250002), requestId);
        }

        /// <summary>
        /// A null body is logged as a placeholder string. The returned id should be passed to
        /// LogResponse so the pair can be matched.
        /// </summary>
        private string LogRequest(HttpWebRequest request, string body)
        {
            string requestId = CreateRequestId();
            if (body == null)
                body = StringTable2.Get(152692);

            Logger.InfoFormat(StringTable2.Get(250025),
                Environment.NewLine + "".Repeat(FeatureFlags.Get(66076)),
                request.RequestUri,
                LogFullRequest ? request.Headers.ToString() : "",
                body,
                requestId);
            return requestId;
        }

        private void LogResponse(HttpResult result, string requestId)
        {
            // Casting the parsed HttpStatusCode to int gives the numeric code, for example
            // NotFound becomes 404.
            int statusCode = (int)EnumParser.ParseEnum<HttpStatusCode>(result.Response.StatusCode.ToString());
            Logger.InfoFormat(StringTable2.Get(250080),
                Environment.NewLine + "".Repeat(FeatureFlags.Get(66104)),
                statusCode.ToString(),
                result.Response.StatusDescription,
                result.ResponseText,
                requestId);
        }

        /// <summary>
        /// The path argument is the full URL including query parameters, so it is written only when
        /// LogFullRequest is set.
        /// </summary>
        private string LogUploadRequest(string path, string fileName)
        {
            string requestId = CreateRequestId();
            Logger.InfoFormat(StringTable2.Get(250137),
                Environment.NewLine + "".Repeat(FeatureFlags.Get(66132)),
                LogFullRequest ? path : "",
                fileName,
                requestId);
            return requestId;
        }

        private void LogUploadResponse(string response, string requestId)
        {
            Logger.InfoFormat(StringTable2.Get(250198), Environment.NewLine + "".Repeat(FeatureFlags.Get(66148)), response, requestId);
        }

        /// <summary>
        /// Each logged request gets its own id from here, and that same id is passed to the
        /// matching response log.
        /// </summary>
        private static string CreateRequestId()
        {
            return IntegrationBuilder.Create(FeatureFlags.Get(66152)).ToString();
        }

        /// <summary>
        /// A new serializer is made per call. JavaScriptSerializer throws when the input is longer
        /// than MaxJsonLength, so the flag value caps the reply size any call can read.
        /// </summary>
        public static JavaScriptSerializer CreateSerializer()
        {
            var serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = FeatureFlags.Get(66156);
            return serializer;
        }

        /// <summary>
        /// A TryParse failure leaves the default, so "not a date" returns DateTime.MinValue instead
        /// of throwing.
        /// </summary>
        public static DateTime ParseDateTime(string value)
        {
            DateTime result = default(DateTime);
            DateTime.TryParse(value, out result);
            return result;
        }

        public static string FormatDateTime(DateTime value)
        {
            return value.ToString(StringTable2.Get(250253));
        }

        /// <summary>
        /// A null or empty url returns without touching filePath. Otherwise the URL content is
        /// downloaded over the shared timeout.
        /// </summary>
        internal static void WriteLogFile(string url, string filePath)
        {
            if (string.IsNullOrEmpty(url))
                return;

            using (var client = new TimeoutWebClient(ConnectionTimeout))
            {
                client.DownloadFile(url, filePath);
            }
        }

        /// <summary>
        /// The LoginContext carries the callbacks into RunLogin. Through RunSafely, a failed login
        /// returns null unless RethrowExceptions is set.
        /// </summary>
        public AuthSession StartSession(Func<string> inputProvider, Action<string> outputCallback, bool persistSession = false)
        {
            var context = new LoginContext();
            context.Client = this;
            context.OutputCallback = outputCallback;
            context.InputProvider = inputProvider;
            context.PersistSession = persistSession;
            return RunSafely(new Func<AuthSession>(context.RunLogin));
        }

        /// <summary>
        /// On success the ticket is stored for every later BuildParameters call. A null reply
        /// clears it to null.
        /// </summary>
        public Login AuthenticateWithTicket(string accessToken)
        {
            var json = CreateSerializer();
            string path = StringTable2.Get(250296);
            string contentType = StringTable2.Get(133338);
            // Ticket and project are both left out because no ticket exists yet at this point.
            var parameters = BuildParameters(false, false, new[]
            {
                Tuple.Create(StringTable2.Get(250345), accessToken),
            });
            var result = json.Deserialize<Login>(SendRequest(path, contentType, parameters));

            _apiAuthenticationTicket = result?.apiTicket;
            return result;
        }

        /// <summary>
        /// A bare throw keeps the original stack trace when exceptions are configured to propagate.
        /// Otherwise the error goes to the connection's logger and default(T) is returned.
        /// </summary>
        private T RunSafely<T>(Func<T> action)
        {
            try
            {
                return action.Invoke();
            }
            catch (Exception exception)
            {
                if (FieldConnectionData.RethrowExceptions)
                    throw;

                FieldConnectionData.Logger.LogError(StringTable2.Get(250368), exception);
                return default(T);
            }
        }

        private sealed partial class LoginContext
        {
            /// <summary>
            /// The client whose FieldConnectionData receives the token, auth type and fallback
            /// check.
            /// </summary>
            public BimFieldClient Client;

            public Action<string> OutputCallback;

            public Func<string> InputProvider;

            public bool PersistSession;

            /// <summary>
            /// Cached so repeated RunLogin calls subscribe the same delegate instance rather than
            /// creating a new one each time.
            /// </summary>
            public EventHandler<string> MessageHandler;

            /// <summary>
            /// Cached in the same way as MessageHandler and installed as the connection's fallback
            /// after login.
            /// </summary>
            public Func<bool> CompletionCheck;

            /// <summary>
            /// Authenticate is called with InputProvider and PersistSession. Only after it returns
            /// are the token, the ThreeLegged auth type and the new fallback written, so a thrown
            /// error leaves the Field credentials in place.
            /// </summary>
            internal AuthSession RunLogin()
            {
                var authenticator = new OAuthAuthenticator(Client.FieldConnectionData);
                // The forwarder is attached only when there is a callback to forward to, which
                // lets ForwardMessage invoke it without a null check.
                if (OutputCallback != null)
                    authenticator.AuthenticationCompleted += MessageHandler ?? (MessageHandler = new EventHandler<string>(ForwardMessage));

                Client.FieldConnectionData.Credentials.Token = authenticator.Authenticate(InputProvider, PersistSession);
                Client.FieldConnectionData.Credentials.AuthType = AuthenticationType.ThreeLegged;
                Client.FieldConnectionData.FallbackCredentialsFunction = CompletionCheck ?? (CompletionCheck = new Func<bool>(IsLoginComplete));
                return Client.FieldConnectionData.Credentials.Token;
            }

            /// <summary>
            /// Passes each authenticator message straight to the caller's output callback.
            /// </summary>
            internal void ForwardMessage(object sender, string message)
            {
                OutputCallback.Invoke(message);
            }
        }

        /// <summary>
        /// US maps to an empty host suffix and EU to a looked-up suffix in GetBaseUrl.
        /// </summary>
        public enum ApiServerLocation
        {
            US = 0,

            EU = 1
        }

        /// <summary>
        /// The response and its buffered stream are disposed by ReleaseResult, while ResponseText
        /// stays usable afterwards.
        /// </summary>
        private struct HttpResult
        {
            public HttpWebResponse Response;

            public MemoryStream ResponseStream;

            public string ResponseText;
        }

        /// <summary>
        /// Relative endpoint paths grouped by purpose: core reads, library publishing, library
        /// deletion and authentication.
        /// </summary>
        public struct ApiPaths
        {
            public struct CorePaths
            {
                public const string AreasPath = "/api/areas";

                public const string CompaniesPath = "/fieldapi/admin/v1/companies";

                public const string IssueRetrievePath = "/fieldapi/issues/v1/retrieve";

                public const string IssueListPath = "/fieldapi/issues/v1/list";

                public const string IssueRootCausesPath = "/fieldapi/issues/v1/root_causes";

                public const string IssueTypesPath = "/fieldapi/issues/v1/types";

                public const string LibraryFilePath = "/api/library/file";

                public const string LibraryAllFilesPath = "/api/library/all_files";

                public const string LibraryAllFoldersPath = "/api/library/all_folders";

                public const string LibraryFoldersPath = "/api/library/folders";

                public const string LocationsPath = "/fieldapi/admin/v1/locations";

                public const string ProjectPath = "/api/project";

                public const string ProjectsPath = "/api/projects";

                public const string ProjectNamesPath = "/fieldapi/admin/v1/project_names";

                public const string CurrentDatePath = "/api/get_current_date";
            }

            public struct LibraryPublishPaths
            {
                public const string LibraryPublishPath = "/api/library/publish";

                public const string LibraryFolderAddPath = "/api/library/folder/add";
            }

            public struct LibraryDeletePaths
            {
                public const string LibraryDeletePath = "/api/library/delete";

                public const string LibraryDeleteFilesPath = "/api/library/delete_files";

                public const string LibraryFolderDeletePath = "/api/library/folder/delete";
            }

            public struct AuthPaths
            {
                public const string LoginByAuthTokenPath = "/api/login_by_auth_token";

                public const string LogoutPath = "/api/logout";
            }
        }
    }
}
