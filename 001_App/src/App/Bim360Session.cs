/*
 * Keeps one login session against a remote project service and routes every project, folder and
 * file call through it. The builder-style setters store login name, password, company id, server
 * location, API key and secret, and each one calls RefreshAuthorization. That method rebuilds
 * LoginCredentials once enough of these are set. SetLoginCredentials sends those credentials to
 * the auth service and stores the returned token, then RefreshProjectList combines credentials and
 * token into CommonCredentials for the project, folder and transfer clients. Project lists,
 * project info and flattened folder lists are cached in fields that later calls read and rebuild.
 * Dispose logs out when a token is held.
 */
namespace App
{
    internal sealed partial class Bim360Session : ServiceClientBase, IBim360Client, System.IDisposable, IServerConfig<IBim360Client>
    {
        #region Private Fields

        /// <summary>
        /// Guard read and written only by ReleaseResources.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Source for CommonCredentials and for upload requests. It is replaced by
        /// RefreshAuthorization, SetLoginCredentials or the second constructor.
        /// </summary>
        private BasicCredentials _loginCredentials;
        /// <summary>
        /// Built by RefreshProjectList from LoginCredentials plus AuthorizationToken, and passed to
        /// every project, folder and model call. ReleaseResources nulls it after logging out.
        /// </summary>
        private IApiCredentials _commonCredentials;
        private ISessionGateway _securityServiceCalls;
        private GlueProjectService _projectServiceCalls;
        private IGlueTransferClient _modelServiceCalls;
        private IFolderService _folderServiceCalls;
        /// <summary>
        /// Reply cached by Logout(projectId); GetFolderById and FindFolder read its Folders.
        /// </summary>
        private Talnelia.Bim360.Glue.Dto.Response.V1.ProjectInfoResponseDto_V1 _projectInfo;
        private System.Collections.Generic.List<Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode> _projectFolders;
        private string _loginName;
        private string _password;
        private string _companyId;
        private string _apiKey;
        private string _apiSecret;
        private string _authorizationToken;
        /// <summary>
        /// Project id to project name. Both WaitForUpload overloads replace it with a new
        /// dictionary, so a duplicate id in one reply makes Dictionary.Add throw.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> _projectList;
        private bool _authTokenIsValid;
        private bool _loginSucceeded;
        private bool _logFullRequest;
        /// <summary>
        /// Flattened folder nodes of the first type string, filled by AddFolderTree;
        /// AddNestedFolders searches it for parents.
        /// </summary>
        private System.Collections.Generic.List<Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode> _folderNodes = new System.Collections.Generic.List<Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode>();
        /// <summary>
        /// Flattened nodes of the second type string; GetFolderById searches this list by name.
        /// </summary>
        private System.Collections.Generic.List<Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode> _searchableFolders = new System.Collections.Generic.List<Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode>();
        /// <summary>
        /// Filled only by AddNestedFolders, which only adds to it, so its contents carry over
        /// between calls.
        /// </summary>
        private System.Collections.Generic.List<Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode> _nestedFolderNodes = new System.Collections.Generic.List<Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode>();

        #endregion
        #region Constructors

        /// <summary>
        /// Base receives the logger as passed. A null one is then swapped for a new Logger before
        /// the four service clients are built, so each client gets a non-null logger. No login
        /// happens here.
        /// </summary>
        public Bim360Session(WelvaVia.Logging.Logger logger) : base(logger)
        {
            if (logger == null)
            {
                Logger = new WelvaVia.Logging.Logger();
            }
            SecurityServiceCalls = new AuthService(Logger);
            ProjectServiceCalls = new GlueProjectService(Logger);
            ModelServiceCalls = new GlueTransferClient(Logger);
            FolderServiceCalls = new CreateFolderService(Logger);

        }

        /// <summary>
        /// Same wiring as the other constructor, plus initial credentials. SetLoginCredentials or
        /// ValidateToken must still run before any call that needs CommonCredentials.
        /// </summary>
        public Bim360Session(BasicCredentials credentials, WelvaVia.Logging.Logger logger) : base(logger)
        {
            if (logger == null)
            {
                Logger = new WelvaVia.Logging.Logger();
            }
            LoginCredentials = credentials;
            SecurityServiceCalls = new AuthService(Logger);
            ProjectServiceCalls = new GlueProjectService(Logger);
            ModelServiceCalls = new GlueTransferClient(Logger);
            FolderServiceCalls = new CreateFolderService(Logger);
        }

        #endregion
        #region Public Properties
        public BasicCredentials LoginCredentials
        {
            get { return _loginCredentials; }
            set { _loginCredentials = value; }
        }
        public IApiCredentials CommonCredentials
        {
            get { return _commonCredentials; }
            set { _commonCredentials = value; }
        }
        public ISessionGateway SecurityServiceCalls
        {
            get { return _securityServiceCalls; }
            set { _securityServiceCalls = value; }
        }
        public GlueProjectService ProjectServiceCalls
        {
            get { return _projectServiceCalls; }
            set { _projectServiceCalls = value; }
        }
        public IGlueTransferClient ModelServiceCalls
        {
            get { return _modelServiceCalls; }
            set { _modelServiceCalls = value; }
        }
        public IFolderService FolderServiceCalls
        {
            get { return _folderServiceCalls; }
            set { _folderServiceCalls = value; }
        }
        public Talnelia.Bim360.Glue.Dto.Response.V1.ProjectInfoResponseDto_V1 ProjectInfo
        {
            get { return _projectInfo; }
            set { _projectInfo = value; }
        }

        public System.Collections.Generic.List<Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode> ProjectFolders
        {
            get { return _projectFolders; }
            set { _projectFolders = value; }
        }

        public string LoginName
        {
            get { return _loginName; }
            set { _loginName = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public string CompanyId
        {
            get { return _companyId; }
            set { _companyId = value; }
        }

        /// <summary>
        /// Stored only; ApplyServerLocation sets it and RefreshAuthorization copies it into the
        /// credentials.
        /// </summary>
        public Talnelia.Bim360.Glue.Enumerations.ApiServerLocation ServerLocation { get; set; }

        public string ApiKey
        {
            get { return _apiKey; }
            set { _apiKey = value; }
        }

        public string ApiSecret
        {
            get { return _apiSecret; }
            set { _apiSecret = value; }
        }

        /// <summary>
        /// Set from the login reply through WithAuthorizationToken, and reset to empty by
        /// ReleaseResources after logout.
        /// </summary>
        public string AuthorizationToken
        {
            get { return _authorizationToken; }
            set { _authorizationToken = value; }
        }

        public System.Collections.Generic.Dictionary<string, string> ProjectList
        {
            get { return _projectList; }
            set { _projectList = value; }
        }

        public bool AuthTokenIsValid
        {
            get { return _authTokenIsValid; }
            set { _authTokenIsValid = value; }
        }

        public bool LoginSucceeded
        {
            get { return _loginSucceeded; }
            set { _loginSucceeded = value; }
        }

        /// <summary>
        /// When true, LogRequest includes request headers and LogRequestBody includes the body;
        /// otherwise those slots log an empty string.
        /// </summary>
        public bool LogFullRequest
        {
            get { return _logFullRequest; }
            set { _logFullRequest = value; }
        }

        private System.Collections.Generic.List<Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode> FolderNodes { get { return _folderNodes; } set { _folderNodes = value; } }

        private System.Collections.Generic.List<Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode> SearchableFolders { get { return _searchableFolders; } set { _searchableFolders = value; } }

        private System.Collections.Generic.List<Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode> NestedFolderNodes { get { return _nestedFolderNodes; } set { _nestedFolderNodes = value; } }
        #endregion

        #region Public Methods

        /// <summary>
        /// Runs a full login with the current LoginCredentials and reads the outcome from
        /// LoginSucceeded. Each path (success, failure, exception) returns its own table constant
        /// and shows its own dialog only when showMessages is set. SetLoginCredentials swallows its
        /// own exceptions, so the catch here only sees failures from the notifier or table lookups.
        /// </summary>
        public bool ValidateToken(bool showMessages = true)
        {
            try
            {
                SetLoginCredentials(LoginCredentials);
                if (LoginSucceeded)
                {
                    if (showMessages)
                    {
                        UserNotifier.ShowInformation(
                            StringTable.Get(281420), StringTable.Get(139560));
                    }

                    return ConstantTable.Get(72332) != 0;
                }
                if (showMessages)
                {
                    UserNotifier.ShowError(
                        StringTable.Get(281465), StringTable.Get(18703));
                }
                
                return ConstantTable.Get(72336) != 0;
            }
            catch (System.Exception e)
            {
                if (showMessages)
                {
                    UserNotifier.ShowError(
                        StringTable.Get(281611) + e.Message, StringTable.Get(18703));
                }
                
                return ConstantTable.Get(72340) != 0;
            }
        }

        /// <summary>
        /// Assigns both flags from table constants before calling Login, so a throw leaves them as
        /// set here or in the catch. A reply counts as accepted only when Content is non-null and
        /// the status code differs from a table value. The token is then read from the gateway's
        /// LoginResponse, not from res.
        /// </summary>
        public void SetLoginCredentials(BasicCredentials credentials)
        {
            try
            {
                LoginCredentials = credentials;
                AuthTokenIsValid = ConstantTable.Get(72344) != 0;

                LoginSucceeded = ConstantTable.Get(72348) != 0;
                ApiResponse2 res = SecurityServiceCalls.Login(LoginCredentials);
                // This is the token that you need for all the other API Calls.
                if (res.Content != null)
                {
                    // Only on inequality with this table status code is the token taken; every
                    // other reply falls through to the failure flag below.
                    if ((int)res.StatusCode != ConstantTable.Get(72352))
                    {
                        // Sets AuthorizationToken and rebuilds CommonCredentials; the next line
                        // rebuilds them again from the same inputs.
                        WithAuthorizationToken(SecurityServiceCalls.LoginResponse.auth_token);
                        RefreshProjectList();   // Set the authorization token
                        LoginSucceeded = ConstantTable.Get(72356) != 0;
                        return;
                    }
                }

                LoginSucceeded = ConstantTable.Get(72360) != 0;
            }
            catch (System.Exception)
            {
                LoginSucceeded = ConstantTable.Get(72364) != 0;
            }
        }

        /// <summary>
        /// Fetches a single page with the caller's offset and token, then rebuilds ProjectList from
        /// ProjectServiceCalls.Projects. If Projects is null after the fetch, the foreach throws
        /// and nothing here catches it.
        /// </summary>
        public void WaitForUpload(int offset, int limit, string accessToken = "")
        {
            ProjectServiceCalls.GetProjectList(CommonCredentials, offset, limit,
                accessToken, ConstantTable.Get(72368) != 0);
            ProjectList = new System.Collections.Generic.Dictionary<string, string>();
            foreach (
                Talnelia.Bim360.Glue.Dto.Response.V1.GlueProjectListResponseDto_V1 result in
                ProjectServiceCalls.Projects)
            {
                ProjectList.Add(result.project_id, result.ProjectName);
            }
        }

        /// <summary>
        /// Pages through projects until a fetch leaves Projects.Count different from offset times
        /// limit. For example, with offset 2 and limit 10 the loop fetches again only when Count is
        /// exactly 20. Start offset and step both come from the table. ProjectList is rebuilt from
        /// whatever Projects holds after the last fetch, and the passed token is always empty.
        /// </summary>
        public bool WaitForUpload(int limit = 10)
        {
            int offset = ConstantTable.Get(72372);
            string accessToken = "";
            int nCurrentPassRecords = ConstantTable.Get(72376);
            ProjectServiceCalls.Projects = null;       // Clear the list of projects in case this is called more than once.

            ProjectServiceCalls.GetProjectList(CommonCredentials, offset,
                limit, accessToken, ConstantTable.Get(72380) != 0);
            // A null list after the first fetch returns a table constant and leaves the previous
            // ProjectList untouched.
            if (ProjectServiceCalls.Projects != null)
            {
                nCurrentPassRecords = ProjectServiceCalls.Projects.Count;
                while (nCurrentPassRecords == offset * limit)
                {
                    offset = offset + ConstantTable.Get(72384);
                    ProjectServiceCalls.GetProjectList(CommonCredentials, offset,
                        limit, accessToken, ConstantTable.Get(72388) != 0);
                    nCurrentPassRecords = ProjectServiceCalls.Projects.Count;
                }
                ProjectList = new System.Collections.Generic.Dictionary<string, string>();
                foreach (
                    Talnelia.Bim360.Glue.Dto.Response.V1.GlueProjectListResponseDto_V1 result in
                    ProjectServiceCalls.Projects)
                {
                    ProjectList.Add(result.project_id, result.ProjectName);
                }
                return ConstantTable.Get(72392) != 0;
            }
            return ConstantTable.Get(72396) != 0;
        }

        /// <summary>
        /// Fetches project info with table-valued flags and caches it. ProjectInfo is overwritten
        /// even when the service returns null, which clears the earlier cache. ProjectFolders keeps
        /// its old value in that case. Returns whether info was received.
        /// </summary>
        public bool Logout(string projectId)
        {
            ProjectServiceCalls.GetProjectInfo(CommonCredentials, projectId,
                ConstantTable.Get(72400) != 0, ConstantTable.Get(72404), ConstantTable.Get(72408) != 0,
                ConstantTable.Get(72412) != 0);

            ProjectInfo = ProjectServiceCalls.ProjectInfo;
            if (ProjectInfo != null)
            {
                ProjectFolders = ProjectServiceCalls.ProjectInfo.Folders;
            }
            return ProjectInfo != null;
        }

        /// <summary>
        /// Delegates with CommonCredentials, so a successful login must come first.
        /// </summary>
        public Talnelia.Bim360.Glue.Dto.Response.V1.CreateFolderResponseDto_V1 CreateFolder(string projectId, string folderName, string parentFolderId)
        {
            return FolderServiceCalls.CreateFolder(CommonCredentials, projectId, folderName, parentFolderId);
        }
         
        /// <summary>
        /// NormalizePath returns folderPath plus fileName, with folderPath already ending in the
        /// separator. Path.GetDirectoryName returns null for a root path, which aborts the upload
        /// with null. A null from BuildUploadRequest (for example, a bad path) is passed on to the
        /// transfer client unchanged.
        /// </summary>
        public Talnelia.Bim360.Glue.Dto.Response.V1.GlueUploadFileResponseDto_V1 UploadFile(string folderPath, string fileName, string projectId, string folderGuid, string objectName = null)
        {
            // Add the trailing separator if it doesn't already exist
            if (!folderPath.EndsWith(StringTable.Get(47612)))
            {
                folderPath = folderPath + StringTable.Get(47612);
            }

            string uploadFilePath = NormalizePath(ref folderPath, ref fileName);
            if (System.IO.Path.GetDirectoryName(folderPath) == null)
            {
                return null;
            }
            IUploadBuilder request = BuildUploadRequest(uploadFilePath, projectId, folderGuid, objectName);
            return ModelServiceCalls.UploadFile(request);
        }

        /// <summary>
        /// Judges existence by whether a download succeeds, so a positive check writes the file to
        /// the request's FileFullPath. BuildRequest matches the folder by fileName among searchable
        /// folders and submits the request. If it returns null, reading FullUrl throws, and the
        /// catch returns its table constant.
        /// </summary>
        public bool FileExists(string folderPath, string fileName, string projectId)
        {
            try
            {
                // Add the trailing separator if it doesn't already exist
                if (!folderPath.EndsWith(StringTable.Get(47612)))
                {
                    folderPath = folderPath + StringTable.Get(47612);
                }

                string uploadFilePath = NormalizePath(ref folderPath, ref fileName);
                if (System.IO.Path.GetDirectoryName(folderPath) == null)
                {
                    return ConstantTable.Get(72416) != 0;
                }

                ITranscriptionRequest detailsRequest = BuildRequest(uploadFilePath, fileName, projectId);

                return TryDownloadFile(detailsRequest.FullUrl, detailsRequest.FileFullPath);
            }
            catch (System.Exception)
            {
                return ConstantTable.Get(72420) != 0;
            }
        }

        public ApiResponse2 GetFolderContents(string folderName)
        {
            // GetFolderById returns null when ProjectInfo is unset or no searchable folder has
            // this name; no call is made then, and the reply carries only a message.
            Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode folderNode = GetFolderById(folderName);
            if (folderNode == null)
            {
                return new ApiResponse2 { Message = "No folder named " + folderName + " in the loaded project." };
            }
            return ModelServiceCalls.GetFolderModels(CommonCredentials, folderNode.Id);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// No-op without a logger. A null exception message is replaced by a table string before
        /// formatting with the details.
        /// </summary>
        private void LogException(System.Exception exception, string details)
        {
            if (Logger != null)
            {
                WelvaVia.Logging.Logger logger = Logger;
                string logStamp = StringTable.Get(249963);
                string exceptionMessage = exception.Message ??
                                        StringTable.Get(250002);
                logger.ErrorFormat(logStamp,
                    exceptionMessage, details);
            }
        }

        /// <summary>
        /// Returns a fresh request id so LogResponse can tag the matching reply; with no logger it
        /// returns null. The format values are an indented line prefix (newline plus padding
        /// spaces), the URI, headers only when LogFullRequest is set, the body (a table string when
        /// null) and the id. Array size and slot positions come from the table.
        /// </summary>
        private string LogRequest(System.Net.HttpWebRequest request, string body)
        {
            if (Logger != null)
            {
                string requestId = CreateRequestId();
                if (body == null)
                {
                    body = StringTable.Get(152692);
                }
                WelvaVia.Logging.Logger logger = Logger;
                string logStamp = StringTable.Get(250025);
                object[] values = new object[ConstantTable.Get(72424)];
                values[ConstantTable.Get(72428)] = System.Environment.NewLine + "".PadLeft(ConstantTable.Get(72432));
                values[ConstantTable.Get(72436)] = request.RequestUri;
                values[ConstantTable.Get(72440)] = LogFullRequest
                    ? request.Headers.ToString()
                    : "";
                values[ConstantTable.Get(72444)] = body;
                values[ConstantTable.Get(72448)] = requestId;
                logger.InfoFormat(logStamp, values);
                return requestId;
            }
            return null;
        }

        /// <summary>
        /// The status code goes through a round trip. For example, 404 becomes "NotFound", is
        /// parsed back to HttpStatusCode.NotFound and is logged as "404". Requires
        /// response.HttpResponse to be non-null.
        /// </summary>
        private void LogResponse(ApiResponse2 response, string requestId)
        {
            if (Logger != null)
            {
                WelvaVia.Logging.Logger logger = Logger;
                string logStamp = StringTable.Get(250080);
                object[] values = new object[ConstantTable.Get(72452)];
                values[ConstantTable.Get(72456)] = System.Environment.NewLine + "".PadLeft(ConstantTable.Get(72460));
                int statusCode = (int)EnumParser.Parse<System.Net.HttpStatusCode>(response.HttpResponse.StatusCode.ToString());
                values[ConstantTable.Get(72464)] = statusCode.ToString();
                values[ConstantTable.Get(72468)] = response.HttpResponse.StatusDescription;
                values[ConstantTable.Get(72472)] = response.Content;
                values[ConstantTable.Get(72476)] = requestId;
                logger.InfoFormat(logStamp, values);
            }
        }

        /// <summary>
        /// Like LogRequest, but logs a body and a file name. The body is blanked unless
        /// LogFullRequest is set, and the id returned is null when there is no logger.
        /// </summary>
        private string LogRequestBody(string requestBody, string fileName)
        {
            if (Logger != null)
            {
                string requestId = CreateRequestId();
                WelvaVia.Logging.Logger logger = Logger;
                string logStamp = StringTable.Get(250137);
                object[] values = new object[ConstantTable.Get(72480)];
                values[ConstantTable.Get(72484)] = System.Environment.NewLine + "".PadLeft(ConstantTable.Get(72488));
                values[ConstantTable.Get(72492)] = LogFullRequest ? requestBody : "";
                values[ConstantTable.Get(72496)] = fileName;
                values[ConstantTable.Get(72500)] = requestId;
                logger.InfoFormat(logStamp, values);
                return requestId;
            }
            return null;
        }

        /// <summary>
        /// Logs one message under an existing request id with the same indented prefix; does
        /// nothing without a logger.
        /// </summary>
        private void LogMessage(string message, string requestId)
        {
            if (Logger != null)
            {
                Logger.InfoFormat(StringTable.Get(250198),
                    System.Environment.NewLine + "".PadLeft(ConstantTable.Get(72504)), message, requestId);
            }
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Takes a slice of a new GUID's text, with bounds from the table, and then replaces two
        /// table-defined substrings.
        /// </summary>
        private static string CreateRequestId()
        {
            return System.Text.RegularExpressions.Regex.Replace(System.Guid.NewGuid().ToString(), "", "")
                .Substring(ConstantTable.Get(72508), ConstantTable.Get(72512))
                .Replace(StringTable.Get(33653), StringTable.Get(158003))
                .Replace(StringTable.Get(139383), StringTable.Get(158170));
        }

        #endregion

        /// <summary>
        /// Credentials are rebuilt only once login name, password and company id are all non-empty.
        /// Until then each builder call leaves LoginCredentials unchanged. An API key or secret set
        /// through the builder replaces the request's default.
        /// </summary>
        public void RefreshAuthorization()
        {
            // Was this object initialized?
            if (!string.IsNullOrEmpty(LoginName) &&
                !string.IsNullOrEmpty(Password) &&
                !string.IsNullOrEmpty(CompanyId) &&
                !string.IsNullOrEmpty(string.Format(StringTable.Get(228657), ServerLocation)))
            {
                // Build the login credentials from the current settings
                LoginCredentials = new AuthenticationRequest().WithLoginName(LoginName).WithPassword(
                    Password).WithCompanyId(CompanyId).ApplyServerLocation(ServerLocation);
                // Runs on every builder call, so the key is applied whenever the credentials are
                // rebuilt, whatever order the setters are called in.
                if (!string.IsNullOrEmpty(ApiKey))
                {
                    LoginCredentials.ApiKey = ApiKey;
                }
                if (!string.IsNullOrEmpty(ApiSecret))
                {
                    LoginCredentials.ApiSecret = ApiSecret;
                }
            }
        }

        /// <summary>
        /// Reads AuthorizationToken at call time, so it must run after the token is set;
        /// WithAuthorizationToken ensures that. With null LoginCredentials, the previous
        /// CommonCredentials stays in place.
        /// </summary>
        public void RefreshProjectList()
        {
            if (LoginCredentials != null)
            {
                CommonCredentials = new GlueConnectionBuilder().WithCompanyId(LoginCredentials.CompanyId)
                    .ApplyServerLocation(LoginCredentials.ServerLocation)
                    .WithApiKey(LoginCredentials.ApiKey).WithApiSecret(
                        LoginCredentials.ApiSecret).WithAuthorizationToken(
                            AuthorizationToken);
            }
        }

        /// <summary>
        /// Uses LoginCredentials and AuthorizationToken rather than CommonCredentials. The object
        /// key is objectName when given, else the file's own name. Any exception, such as an
        /// invalid path in the FileInfo constructor or null LoginCredentials, returns null.
        /// </summary>
        public IUploadBuilder BuildUploadRequest(string filePath, string projectId, string folderGuid, string objectName = null)
        {
            try
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);
                string objectKey = objectName ?? fileInfo.Name;
                IUploadBuilder request = new GlueUploadBuilder();
                request.WithFileFullPath(fileInfo.FullName);
                request.WithFileName(objectKey);
                request.WithApiKey(LoginCredentials.ApiKey);
                request.WithApiSecret(LoginCredentials.ApiSecret);
                request.WithCompanyId(LoginCredentials.CompanyId);
                request.ApplyServerLocation(LoginCredentials.ServerLocation);
                request.WithProjectId(projectId);
                request.WithFolderGuid(folderGuid);
                request.WithResponseFormat(StringTable.Get(105562));
                request.WithAuthorizationToken(AuthorizationToken);
                if (fileInfo != null)
                {
                    if (request != null)
                    {
                        return request;
                    }
                }
                return null;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a transfer request whose model id is the Id of the searchable folder named
        /// fileName, and Submit sends it here. If no folder matches, reading Id throws and the
        /// method returns null. The call also rebuilds the folder lists through GetFolderById.
        /// </summary>
        public ITranscriptionRequest BuildRequest(string filePath, string fileName, string projectId)
        {
            try
            {
                Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode folderNode = GetFolderById(fileName);
                FileTransferRequest request = new FileTransferRequest();
                request.WithFileFullPath(filePath);
                request.WithFileName(fileName);
                request.WithApiKey(CommonCredentials.ApiKey);
                request.WithApiSecret(CommonCredentials.ApiSecret);
                request.WithCompanyId(CommonCredentials.CompanyId);
                request.ApplyServerLocation(CommonCredentials.ServerLocation);
                request.WithProjectId(projectId);
                request.WithModelId(folderNode.Id);
                request.WithResponseFormat(StringTable.Get(105562));
                request.WithAuthorizationToken(CommonCredentials.AuthorizationToken);
                request.Submit();
                return request;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        #region getters and setters hell

        /// <summary>
        /// The ref parameter also hands the separator-terminated folder back to the caller. For
        /// example, with separator S, folder "out" and file "a" give "outSa", and folderPath
        /// becomes "outS".
        /// </summary>
        internal static string NormalizePath(ref string folderPath, ref string fileName)
        {
            if (!folderPath.EndsWith(StringTable.Get(47612)))
            {
                folderPath = folderPath + StringTable.Get(47612);
            }
            return folderPath + fileName;
        }

        /// <summary>
        /// Depth-first walk. A node goes into FolderNodes or SearchableFolders by its type, or into
        /// neither. Recursion follows only children of first-type nodes (see GetChildFolders), so
        /// nodes below any other type are never visited. The lists are not cleared here;
        /// GetFolderById clears them first to avoid duplicates.
        /// </summary>
        internal void AddFolderTree(Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode folderNode)
        {
            if (string.Equals(folderNode.type,
                StringTable.Get(281652)))
            {
                FolderNodes.Add(folderNode);
            }
            if (string.Equals(folderNode.type,
                StringTable.Get(281665)))
            {
                SearchableFolders.Add(folderNode);
            }

            System.Collections.Generic.List<Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode> children = GetChildFolders(folderNode);
            if (children != null)
            {
                foreach (Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode node in children)
                {
                    AddFolderTree(node);
                }
            }
        }

        /// <summary>
        /// Walks upward. It adds the node when it has the first type, then recurses into every
        /// FolderNodes entry whose Id equals this node's ParentId. It depends on a prior
        /// AddFolderTree pass having filled FolderNodes.
        /// </summary>
        internal void AddNestedFolders(Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode folderNode)
        {
            if (string.Equals(folderNode.type,
                StringTable.Get(281652)))
            {
                NestedFolderNodes.Add(folderNode);
            }

            foreach (Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode node in FolderNodes)
            {
                if (string.Equals(node.Id, folderNode.ParentId))
                {
                    AddNestedFolders(node);
                }
            }
        }

        /// <summary>
        /// Null for any other type, which ends AddFolderTree's descent at that node.
        /// </summary>
        internal static System.Collections.Generic.List<Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode> GetChildFolders(Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode folderNode)
        {
            if (string.Equals(folderNode.type, StringTable.Get(281652)))
            {
                return folderNode.Children;
            }
            return null;
        }

        /// <summary>
        /// Matches on name, not id. Each call clears and rebuilds both flattened lists from
        /// ProjectInfo.Folders, so the result always reflects the latest Logout(projectId) reply.
        /// With duplicate names, the first in depth-first order wins. Returns null when ProjectInfo
        /// is unset or nothing matches.
        /// </summary>
        public Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode GetFolderById(string folderName)
        {
            if (ProjectInfo != null)
            {
                SearchableFolders.Clear();
                FolderNodes.Clear();
                foreach (Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode item in ProjectInfo.Folders)
                {
                    AddFolderTree(item);
                }

                // Next, search the collected nodes for the folder with the given name.
                Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode result =
                    System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Where(SearchableFolders,
                        node => string.Equals(node.name, folderName)));
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// An empty address and any download exception each return their own table constant without
        /// throwing; the WebClient is disposed either way.
        /// </summary>
        private static bool TryDownloadFile(string address, string localFilePath)
        {
            if (string.IsNullOrEmpty(address))
            {
                return ConstantTable.Get(72524) != 0;
            }

            using (System.Net.WebClient client = new System.Net.WebClient())
            {
                try
                {
                    client.DownloadFile(address, localFilePath);
                    return ConstantTable.Get(72528) != 0;
                }
                catch (System.Exception)
                {
                    return ConstantTable.Get(72532) != 0;
                }
            }
        }

        /// <summary>
        /// Scans only top-level folders. The loop doesn't stop at a match, so the last match wins.
        /// With no match, or no ProjectInfo, it returns a new empty FolderNode rather than null.
        /// </summary>
        public Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode FindFolder(string folderType, string folderName)
        {
            var result = new Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode();
            if (ProjectInfo != null)
            {
                foreach (Talnelia.Bim360.Glue.Dto.Response.V1.FolderNode item in ProjectInfo.Folders)
                {
                    if (string.Equals(item.type, folderType))
                    {
                        if (string.Equals(item.name, folderName))
                        {
                            result = item;
                        }
                    }
                }
            }
            return result;
        }

        #endregion

        #region Builder Methods


        /// <summary>
        /// Replaces only this object's logger; the service clients keep the one given at
        /// construction.
        /// </summary>
        public IBim360Client WithLogger(WelvaVia.Logging.Logger logger)
        {
            Logger = logger;
            return this;
        }

        /// <summary>
        /// Stores the login name and retries RefreshAuthorization; the setters below do the same
        /// for their own values.
        /// </summary>
        public IBim360Client SelectProject(string loginName)
        {
            LoginName = loginName;
            RefreshAuthorization();
            return this;
        }

        public IBim360Client SelectModel(string password)
        {
            Password = password;
            RefreshAuthorization();
            return this;
        }
        public IBim360Client SelectHub(string companyId)
        {
            CompanyId = companyId;
            RefreshAuthorization();
            return this;
        }

        public IBim360Client ApplyServerLocation(Talnelia.Bim360.Glue.Enumerations.ApiServerLocation serverLocation)
        {
            ServerLocation = serverLocation;
            RefreshAuthorization();
            return this;
        }

        public IBim360Client SelectAccount(string apiKey)
        {
            ApiKey = apiKey;
            RefreshAuthorization();
            return this;
        }
        public IBim360Client SelectRegion(string apiSecret)
        {
            ApiSecret = apiSecret;
            RefreshAuthorization();
            return this;
        }

        /// <summary>
        /// Private, so only the login path sets the token; setting it rebuilds CommonCredentials at
        /// once.
        /// </summary>
        private IBim360Client WithAuthorizationToken(string authorizationToken)
        {
            AuthorizationToken = authorizationToken;
            RefreshProjectList();
            return this;
        }

        #endregion


        #region IDispose

        public void Dispose()
        {
            ReleaseResources(ConstantTable.Get(72536) != 0);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The flag is compared as 0 or 1 with a table value and combined with disposing using a
        /// non-short-circuit &amp;. Logout runs only when CommonCredentials holds a non-empty
        /// token, and credentials and token are cleared after it. If Logout throws, the flag stays
        /// unset and the exception leaves Dispose.
        /// </summary>
        protected void ReleaseResources(bool disposing)
        {
            if ((_disposed ? 1 : 0) == ConstantTable.Get(72540) & disposing)
            {
                if (CommonCredentials != null)
                {
                    if (!string.IsNullOrEmpty(CommonCredentials.AuthorizationToken))
                    {
                        SecurityServiceCalls.Logout(CommonCredentials);

                        CommonCredentials = null;
                        AuthorizationToken = string.Empty;
                    }
                }
                _disposed = ConstantTable.Get(72544) != 0;
            }
        }

        #endregion
    }
}
