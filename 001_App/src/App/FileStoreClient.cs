using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using FileInfo = Alphaleonis.Win32.Filesystem.FileInfo;

namespace App
{
    public sealed partial class FileStoreClient : ApiClientBase4
    {
        /// <summary>
        /// Given the id of a file already on the server, produces the version to return in place of
        /// a fresh upload. UploadFileVersion calls it on a name match. The chunked submit methods
        /// pass lambdas that upload a new version through UploadToSubmittal or UploadToProject.
        /// </summary>
        internal delegate FileVersion2 FileIdSelector(long fileId);
        /// <summary>
        /// The value is 200 × 1024 × 1024 bytes, so a 199 MiB file falls below it and a 201 MiB
        /// file above it.
        /// </summary>
        private const long LargeFileThreshold = 209715200L; // 200MB.
        /// <summary>
        /// Shared by all instances. Its timeout is set once in the static constructor, which runs
        /// before any instance is created.
        /// </summary>
        private static readonly HttpClient largeFileClient = HttpClientCreator.Create();
        /// <summary>
        /// Passes apiClient to the base constructor and adds nothing else.
        /// </summary>
        public FileStoreClient(ApiClient2 apiClient)
            : base(apiClient)
        {
        }

        /// <summary>
        /// Converts a configured number of seconds to a TimeSpan and applies it as the timeout of
        /// the shared largeFileClient.
        /// </summary>
        static FileStoreClient()
        {
            HttpClientTimeoutSetter.Apply(largeFileClient, SecondsToTimeSpanConverter.ToTimeSpan(FeatureFlags.Get(64516)));
        }

        /// <summary>
        /// Shared folder read behind FetchRecord and FetchChildRecords. The two booleans become
        /// header values, so the server decides whether files and versions are included. When
        /// headers is null a new map is made; otherwise the two keys are set on the given map.
        /// IsNotFound is passed as the status predicate and EnsureSuccess2 as the callback;
        /// EnsureSuccess2 raises the request exception for one configured status code. A result
        /// whose name is null or empty is replaced by ConfigHolder2.Value, so callers get no
        /// nameless folder from here.
        /// </summary>
        internal FolderItem SendRequest(string url, bool includeFiles, bool includeVersions, Dictionary<string, string> headers = null)
        {
            try
            {
                // The tenant id only selects the client configuration here, because the URL
                // arrives already formatted by the caller.
                long tenantId = AppGroupIdReader.GetId(Endpoints);
                headers = headers ?? StringMapFactory.NewDictionary();
                DictionaryWriter2.Set(headers, StringTable2.Get(238157), StringConverter.Convert(ReferenceBoolReader.Convert(ref includeFiles)));
                DictionaryWriter2.Set(headers, StringTable2.Get(238188), StringConverter.Convert(ReferenceBoolReader.Convert(ref includeVersions)));
                // The nullable timeout goes through TimeSpanResetter before CreateClient. The same
                // two steps precede every client creation in this class.
                TimeSpan? timeout = null;
                TimeSpanResetter.ResetTimeout(ref timeout);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, tenantId, isValidated, FeatureFlags.Get(64276) != 0, timeout);
                var result = serializer.SendRequest<FolderItem>(client, StringTable2.Get(218757), url, headers, null, IsNotFound, EnsureSuccess2);
                return StringNullOrEmptyChecker.IsEmpty(FolderItemNameReader.GetName(result)) ? ConfigHolder2.Value : result;
            }
            catch (Exception ex)
            {
                // Failure pattern used throughout: log a formatted line made of a method-specific
                // table string and the JSON form of the exception. Then a bare throw rethrows the
                // original exception with its stack trace intact.
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(238215), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Reads a folder on the project path. The URL is formatted with the tenant id and
        /// folderId, and no headers are sent beyond the two inclusion flags that SendRequest adds.
        /// </summary>
        public FolderItem FetchRecord(long folderId, bool includeFiles = false, bool includeVersions = false)
        {
            try
            {
                long tenantId = AppGroupIdReader.GetId(Endpoints);
                return SendRequest(InstanceHolder1332.Format(ApiConstants.ProjectEndpoints.ProjectFilesUrl, tenantId, folderId), includeFiles, includeVersions, NoHeaders.Value);
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(238234), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Submittal-path counterpart of FetchRecord. The URL holds only folderId; scopeId reaches
        /// the server through the headers built by HttpHelpers.AddTimestamp.
        /// </summary>
        public FolderItem FetchChildRecords(long scopeId, long folderId, bool includeFiles = false, bool includeVersions = false)
        {
            try
            {
                return SendRequest(OneValueFormatter.Format(ApiConstants.SubmittalEndpoints.SubmittalFilesUrl, folderId), includeFiles, includeVersions,
                    HttpHelpers.AddTimestamp(scopeId, NoHeaders.Value));
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(238275), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Get-or-create for a folder. It first loads the parent through fetchFolder and returns
        /// the first child whose name matches the criteria's name under StringMatcher, with no
        /// create request in that case. Otherwise it posts a multipart form to url carrying the
        /// name, the tracked and explicit-permission flags as integer text, and the parent id. If
        /// the response status equals a configured code, the callback throws the request exception
        /// naming the folder, which the catch here logs and rethrows.
        /// </summary>
        private FolderItem EnsureFolder(string url, FolderRequest criteria, Func<long, FolderItem> fetchFolder, Dictionary<string, string> headers = null)
        {
            try
            {
                long tenantId = AppGroupIdReader.GetId(Endpoints);

                // The parent is fetched by the id stored in criteria, so that id must be set
                // beforehand. If several children share the name, the first in the returned order
                // wins.
                FolderItem existing = ChildrenSelector.GetChildren(FolderFetchInvoker.Invoke(fetchFolder, ParentIdReader.Get(criteria))).FirstOrDefault(child => StringMatcher.Call(FolderItemNameReader.GetName(child), FolderRequestNameReader.GetName(criteria)));
                if (existing != null)
                {
                    return existing;
                }

                var form = MultipartFormFactory.Create();
                FormPartAdder.Add(form, StringContentFactory.Create(FolderRequestNameReader.GetName(criteria)), StringTable2.Get(238316));
                // Booleans go through BoolToInt and NumberFormatter, so each form part carries the
                // text of an integer.
                int flag = BoolToInt.Convert(FolderRequestIsTrackedReader.Get(criteria));
                FormPartAdder.Add(form, StringContentFactory.Create(NumberFormatter.ToText(ref flag)), StringTable2.Get(238341));
                flag = BoolToInt.Convert(ExplicitPermissionsReader.Get(criteria));
                FormPartAdder.Add(form, StringContentFactory.Create(NumberFormatter.ToText(ref flag)), StringTable2.Get(238398));
                long parentId = ParentIdReader.Get(criteria);
                FormPartAdder.Add(form, StringContentFactory.Create(ExpiryWrapper.ToText(ref parentId)), StringTable2.Get(238435));
                TimeSpan? timeout = null;
                TimeSpanResetter.ResetTimeout(ref timeout);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, tenantId, isValidated, FeatureFlags.Get(64280) != 0, timeout);
                // Unlike the reads, a null status predicate is passed here. The lambda turns one
                // configured status code into an exception whose message includes the requested
                // folder name.
                FolderItem created = serializer.SendRequest<FolderItem>(client, StringTable2.Get(133338), url, headers, form, null, (response, body) =>
                {
                    if ((int)HttpResponseStatusCodeReader.GetStatus(response) == FeatureFlags.Get(87744))
                    {
                        throw new ProcoreRequestException(ThreeStringConcatenator.Concat(StringTable2.Get(333577), FolderRequestNameReader.GetName(criteria), StringTable2.Get(10361)));
                    }
                });
                return created;
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(133057), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Builds the criteria from the arguments and ensures the folder exists on the project
        /// path. Existing children are looked up through FetchFolder. A create goes to the URL
        /// formatted from ProjectMembersAddUrl with the tenant id.
        /// </summary>
        public FolderItem FetchRecordByName(string name, long parentId, bool restricted = false, bool includeDetails = false)
        {
            try
            {
                long tenantId = AppGroupIdReader.GetId(Endpoints);

                var criteria = new FolderRequest();
                FolderRequestNameSetter.Set(criteria, name);
                FolderRequestIsTrackedSetter.Set(criteria, includeDetails);
                RestrictedFlagSetter.Set(criteria, restricted);
                ParentIdSetter.Set(criteria, parentId);

                return EnsureFolder(OneValueFormatter.Format(ApiConstants.ProjectEndpoints.ProjectMembersAddUrl, tenantId), criteria, FetchFolder, NoHeaders.Value);
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(238470), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Submittal-path counterpart of FetchRecordByName. Children come from FetchChildRecords
        /// under scopeId with configured inclusion flags. The create request also carries scopeId
        /// in timestamp headers.
        /// </summary>
        public FolderItem FetchRecordInFolder(long scopeId, string name, long parentId, bool restricted = false, bool includeDetails = false)
        {
            try
            {
                long tenantId = AppGroupIdReader.GetId(Endpoints);

                var criteria = new FolderRequest();
                FolderRequestNameSetter.Set(criteria, name);
                FolderRequestIsTrackedSetter.Set(criteria, includeDetails);
                RestrictedFlagSetter.Set(criteria, restricted);
                ParentIdSetter.Set(criteria, parentId);

                return EnsureFolder(ApiConstants.SubmittalEndpoints.SubmittalsUrl, criteria, id => FetchChildRecords(scopeId, id, FeatureFlags.Get(87748) != 0, FeatureFlags.Get(87752) != 0),
                    HttpHelpers.AddTimestamp(scopeId, NoHeaders.Value));
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(238509), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Deletes a folder on the submittal path. folderId is turned into text before it is
        /// formatted into the URL, scopeId travels in headers, and Delete's result is returned.
        /// </summary>
        public bool DeleteRecord(long scopeId, long folderId)
        {
            try
            {
                return Delete(OneValueFormatter.Format(ApiConstants.SubmittalEndpoints.SubmittalFilesUrl, ExpiryWrapper.ToText(ref folderId)),
                    HttpHelpers.AddTimestamp(scopeId, NoHeaders.Value));
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(238548), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Sends newName as a single form part to the submittal stats URL for fileId, with scopeId
        /// written straight into a header rather than through AddTimestamp. A null or whitespace
        /// name returns a configured flag without any request. Success means a non-null ProjectFile
        /// came back. Any exception is logged and mapped to another configured flag rather than
        /// rethrown, so callers only ever see a bool.
        /// </summary>
        public bool TryUploadFile(long scopeId, long fileId, string newName)
        {
            if (StringNullOrWhiteSpaceChecker.IsEmpty(newName))
            {
                return FeatureFlags.Get(64300) != 0;
            }

            try
            {
                long tenantId = AppGroupIdReader.GetId(Endpoints);
                var url = OneValueFormatter.Format(ApiConstants.SubmittalEndpoints.SubmittalStatsUrl, fileId);

                var headers = StringMapFactory.NewDictionary();
                DictionaryWriter2.Set(headers, StringTable2.Get(226478), ExpiryWrapper.ToText(ref scopeId));
                TimeSpan? timeout = null;
                TimeSpanResetter.ResetTimeout(ref timeout);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, tenantId, isValidated, FeatureFlags.Get(64304) != 0, timeout);
                var form = MultipartFormFactory.Create();
                FormPartAdder.Add(form, StringContentFactory.Create(newName), StringTable2.Get(238634));
                var updated = serializer.SendRequest<ProjectFile>(client, StringTable2.Get(227406), url, headers, form, null, HttpResponseMessageActionHolder.Value);
                return updated != null;
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(238655), JsonSerializer3.Serialize(ex)));
                return FeatureFlags.Get(64308) != 0;
            }
        }

        /// <summary>
        /// Project-path counterpart of TryUploadFile. It has the same empty-name and failure
        /// handling with its own configured flags, a URL holding the tenant id and fileId, and no
        /// headers.
        /// </summary>
        public bool TryUploadDocument(long fileId, string newName)
        {
            if (StringNullOrWhiteSpaceChecker.IsEmpty(newName))
            {
                return FeatureFlags.Get(64328) != 0;
            }

            try
            {
                long tenantId = AppGroupIdReader.GetId(Endpoints);
                string url = InstanceHolder1332.Format(ApiConstants.ProjectEndpoints.ProjectStatsUrl, tenantId, fileId);
                TimeSpan? timeout = null;
                TimeSpanResetter.ResetTimeout(ref timeout);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, tenantId, isValidated, FeatureFlags.Get(64332) != 0, timeout);
                var form = MultipartFormFactory.Create();
                FormPartAdder.Add(form, StringContentFactory.Create(newName), StringTable2.Get(238634));
                var updated = serializer.SendRequest<ProjectFile>(client, StringTable2.Get(227406), url, null, form, null, HttpResponseMessageActionHolder.Value);
                return updated != null;
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(238729), JsonSerializer3.Serialize(ex)));
                return FeatureFlags.Get(64336) != 0;
            }
        }

        /// <summary>
        /// Deletes a folder on the project path through Delete. Unlike the Try upload methods,
        /// failures here are rethrown.
        /// </summary>
        public bool TryDeleteRecord(long folderId)
        {
            try
            {
                long tenantId = AppGroupIdReader.GetId(Endpoints);
                return Delete(InstanceHolder1332.Format(ApiConstants.ProjectEndpoints.ProjectFilesUrl, tenantId, folderId), NoHeaders.Value);
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(238764), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Reads one file's metadata with a client built by the caller. withUrls becomes a header
        /// value, and IsNotFoundResponse is the status predicate. A nameless response is swapped
        /// for NoFile.Value, matching how SendRequest treats folders.
        /// </summary>
        private ProjectFile GetFile(HttpClient client, string url, bool withUrls, Dictionary<string, string> headers = null)
        {
            try
            {
                headers = headers ?? StringMapFactory.NewDictionary();
                DictionaryWriter2.Set(headers, StringTable2.Get(238811), StringConverter.Convert(ReferenceBoolReader.Convert(ref withUrls)));
                ProjectFile file = serializer.SendRequest<ProjectFile>(client, StringTable2.Get(218757), url, headers, null, IsNotFoundResponse, HttpResponseMessageActionHolder.Value);
                return StringNullOrEmptyChecker.IsEmpty(FileNameReader.Get(file)) ? NoFile.Value : file;
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(238860), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Project-path file read; the URL takes the tenant id and fileId.
        /// </summary>
        public ProjectFile GetRecordBody(long fileId, bool withUrls = false)
        {
            try
            {
                long tenantId = AppGroupIdReader.GetId(Endpoints);
                TimeSpan? timeout = null;
                TimeSpanResetter.ResetTimeout(ref timeout);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, tenantId, isValidated, FeatureFlags.Get(64340) != 0, timeout);
                return GetFile(client, InstanceHolder1332.Format(ApiConstants.ProjectEndpoints.ProjectItemsUrl, tenantId, fileId), withUrls, NoHeaders.Value);
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(238875), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Submittal-path file read; the URL holds fileId only and scopeId goes into the headers.
        /// </summary>
        public ProjectFile GetRecordBodyByName(long scopeId, long fileId, bool withUrls = false)
        {
            try
            {
                long tenantId = AppGroupIdReader.GetId(Endpoints);
                TimeSpan? timeout = null;
                TimeSpanResetter.ResetTimeout(ref timeout);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, tenantId, isValidated, FeatureFlags.Get(64344) != 0, timeout);
                string url = OneValueFormatter.Format(ApiConstants.SubmittalEndpoints.SubmittalItemsUrl, fileId);
                return GetFile(client, url, withUrls, HttpHelpers.AddTimestamp(scopeId, NoHeaders.Value));
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(238912), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Posts the includeDetails flag as a form part to the project stats URL for fileId and
        /// returns the first entry of the response's version list. projectId picks both the URL and
        /// the client, in place of the tenant id from Endpoints. If no versions come back, First
        /// throws InvalidOperationException, which is logged and rethrown. The callback throws the
        /// request exception for one configured status, with message text chosen by includeDetails.
        /// </summary>
        public FileVersion2 UploadDocument(long projectId, long fileId, bool includeDetails = false)
        {
            try
            {
                string url = InstanceHolder1332.Format(ApiConstants.ProjectEndpoints.ProjectStatsUrl, projectId, fileId);
                var form = MultipartFormFactory.Create();
                int flag = BoolToInt.Convert(includeDetails);
                FormPartAdder.Add(form, StringContentFactory.Create(NumberFormatter.ToText(ref flag)), StringTable2.Get(238949));
                TimeSpan? timeout = null;
                TimeSpanResetter.ResetTimeout(ref timeout);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, projectId, isValidated, FeatureFlags.Get(64348) != 0, timeout);
                return ProjectFileFileVersionsReader.GetVersions(serializer.SendRequest<ProjectFile>(client, StringTable2.Get(227406), url, null, form, null, (response, body) =>
                {
                    if ((int)HttpResponseStatusCodeReader.GetStatus(response) == FeatureFlags.Get(87724))
                    {
                        throw new ProcoreRequestException(ThreeStringConcatenator.Concat(StringTable2.Get(333285), includeDetails ? StringTable2.Get(333428) : StringTable2.Get(333415), StringTable2.Get(10361)));
                    }
                })).First();
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(239002), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Posts the includeDetails flag to the project archive URL for folderId and returns the
        /// folder item from the response. One configured status code raises the request exception,
        /// worded according to includeDetails.
        /// </summary>
        public FolderItem PostFileAttachment(long projectId, long folderId, bool includeDetails = false)
        {
            try
            {
                string url = InstanceHolder1332.Format(ApiConstants.ProjectEndpoints.ProjectArchiveUrl, projectId, folderId);
                TimeSpan? timeout = null;
                TimeSpanResetter.ResetTimeout(ref timeout);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, projectId, isValidated, FeatureFlags.Get(64352) != 0, timeout);
                var form = MultipartFormFactory.Create();
                int flag = BoolToInt.Convert(includeDetails);
                FormPartAdder.Add(form, StringContentFactory.Create(NumberFormatter.ToText(ref flag)), StringTable2.Get(238341));
                return serializer.SendRequest<FolderItem>(client, StringTable2.Get(227406), url, null, form, null, (response, body) =>
                {
                    if ((int)HttpResponseStatusCodeReader.GetStatus(response) == FeatureFlags.Get(87728))
                    {
                        throw new ProcoreRequestException(ThreeStringConcatenator.Concat(StringTable2.Get(333443), includeDetails ? StringTable2.Get(333428) : StringTable2.Get(333415), StringTable2.Get(10361)));
                    }
                });
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(239049), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Submittal counterpart of PostFileAttachment. scopeId goes directly into a header, and
        /// projectId is used only to create the client.
        /// </summary>
        public FolderItem UpdateRecord(long projectId, long scopeId, long folderId, bool includeDetails = false)
        {
            try
            {
                string url = OneValueFormatter.Format(ApiConstants.SubmittalEndpoints.SubmittalArchiveUrl, folderId);
                var headers = StringMapFactory.NewDictionary();
                DictionaryWriter2.Set(headers, StringTable2.Get(226478), ExpiryWrapper.ToText(ref scopeId));
                TimeSpan? timeout = null;
                TimeSpanResetter.ResetTimeout(ref timeout);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, projectId, isValidated, FeatureFlags.Get(64356) != 0, timeout);
                var form = MultipartFormFactory.Create();
                int flag = BoolToInt.Convert(includeDetails);
                FormPartAdder.Add(form, StringContentFactory.Create(NumberFormatter.ToText(ref flag)), StringTable2.Get(238341));
                return serializer.SendRequest<FolderItem>(client, StringTable2.Get(227406), url, headers, form, null, (response, body) =>
                {
                    if ((int)HttpResponseStatusCodeReader.GetStatus(response) == FeatureFlags.Get(87732))
                    {
                        throw new ProcoreRequestException(ThreeStringConcatenator.Concat(StringTable2.Get(333443), includeDetails ? StringTable2.Get(333428) : StringTable2.Get(333415), StringTable2.Get(10361)));
                    }
                });
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(239088), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Submittal counterpart of UploadDocument. It sends the same form part and returns the
        /// first version, but targets the submittal stats URL with scopeId in a header.
        /// </summary>
        public FileVersion2 UploadWithTag(long projectId, long scopeId, long fileId, bool includeDetails = false)
        {
            try
            {
                TimeSpan? timeout = null;
                TimeSpanResetter.ResetTimeout(ref timeout);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, projectId, isValidated, FeatureFlags.Get(64360) != 0, timeout);
                string url = OneValueFormatter.Format(ApiConstants.SubmittalEndpoints.SubmittalStatsUrl, fileId);
                var form = MultipartFormFactory.Create();
                int flag = BoolToInt.Convert(includeDetails);
                FormPartAdder.Add(form, StringContentFactory.Create(NumberFormatter.ToText(ref flag)), StringTable2.Get(238949));

                var headers = StringMapFactory.NewDictionary();
                DictionaryWriter2.Set(headers, StringTable2.Get(226478), ExpiryWrapper.ToText(ref scopeId));

                return ProjectFileFileVersionsReader.GetVersions(serializer.SendRequest<ProjectFile>(client, StringTable2.Get(227406), url, headers, form, null, (response, body) =>
                {
                    if ((int)HttpResponseStatusCodeReader.GetStatus(response) == FeatureFlags.Get(87736))
                    {
                        throw new ProcoreRequestException(ThreeStringConcatenator.Concat(StringTable2.Get(333285), includeDetails ? StringTable2.Get(333428) : StringTable2.Get(333415), StringTable2.Get(10361)));
                    }
                })).First();
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(239127), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Single-request upload of a local file into a folder, unless a file with the same
        /// normalized name is already there. A match short-circuits to loadExisting with the
        /// match's id, so no content is sent from this method. With no match, the file is streamed
        /// as one multipart form along with its display name, flags, optional description and
        /// optional folder id. The first version in the response is returned.
        /// </summary>
        private FileVersion2 UploadFileVersion(long projectId, string url, Dictionary<string, string> headers, FolderItem folder, FileIdSelector loadExisting, FolderInfo file, long? folderId = null)
        {
            try
            {
                // Throws before any network call when the local path is not a file.
                if (!FileOperations.IsFile(LocalPathReader.Get(file)))
                {
                    throw ExceptionFactory.Create(StringTable2.Get(239174));
                }
                string normalizedName = HttpHelpers.NormalizePath(file.DisplayPath);
                // Both sides are passed through HttpHelpers.NormalizePath before comparison.
                // Without a folder, NoFile.Value is used as the lookup result.
                ProjectFile existing = folder != null
                    ? FileListReader.Read(folder).FirstOrDefault(candidate => FlagChecker.Matches(HttpHelpers.NormalizePath(FileNameReader.Get(candidate)), normalizedName))
                    : NoFile.Value;
                if (existing != null)
                {
                    // Zero-length guard: if the server copy reports size 0 and the local file
                    // exists and is also 0 bytes, two log lines are written and the upload is
                    // refused with an exception. If either side is non-empty, or the long-path
                    // FileInfo reports the file missing, the code falls through to loadExisting.
                    if (SizeReader.Get(existing) == 0L)
                    {
                        FileInfo info = LongPathFileInfoFactory.GetInfo(LocalPathReader.Get(file));
                        if (FileInfoExistsReader.Exists(info))
                        {
                            if (FileInfoLengthReader.Length(info) == 0L)
                            {
                                InfoLogger.Write(Log, ThreeStringConcatenator.Concat(StringTable2.Get(239215), file.DisplayPath, StringTable2.Get(239226)));
                                InfoLogger.Write(Log, ThreeStringConcatenator.Concat(StringTable2.Get(239353), file.DisplayPath, StringTable2.Get(239366)));
                                throw ExceptionFactory.Create(ThreeStringConcatenator.Concat(StringTable2.Get(239215), file.DisplayPath, StringTable2.Get(239540)));
                            }
                        }
                    }
                    // The selector decides what a match yields; none of the local file's bytes are
                    // sent on this branch.
                    return FileIdSelectorInvoker.Invoke(loadExisting, ProcoreFileIdReader.GetId(existing));
                }

                // The using block keeps the stream open for the whole send, because the form reads
                // the file content from it. The stream is closed once the response returns or an
                // exception leaves the block.
                using (FileStream stream = FileOperations.Open(LocalPathReader.Get(file), (FileMode)FeatureFlags.Get(64364)))
                {
                    var form = MultipartFormFactory.Create();
                    FormPartAdder.Add(form, StringContentFactory.Create(file.DisplayPath), StringTable2.Get(238634));
                    int flag = BoolToInt.Convert(FolderInfoIsTrackedReader.Get(file));
                    FormPartAdder.Add(form, StringContentFactory.Create(NumberFormatter.ToText(ref flag)), StringTable2.Get(238949));
                    flag = BoolToInt.Convert(FolderInfoExplicitPermissionsReader.Get(file));
                    FormPartAdder.Add(form, StringContentFactory.Create(NumberFormatter.ToText(ref flag)), StringTable2.Get(239846));
                    HttpHelpers.AddFile(ref form, StringTable2.Get(239879), stream, file.DisplayPath);
                    // A null description adds no form part, while an empty string is still sent.
                    if (FolderInfoDescriptionReader.Get(file) != null)
                    {
                        FormPartAdder.Add(form, StringContentFactory.Create(FolderInfoDescriptionReader.Get(file)), StringTable2.Get(239900));
                    }
                    // The folder id part is added only when folderId has a value.
                    if (NullableChecker.HasValue(ref folderId))
                    {
                        FormPartAdder.Add(form, StringContentFactory.Create(folderId.ToString()), StringTable2.Get(239935));
                    }
                    TimeSpan? timeout = null;
                    TimeSpanResetter.ResetTimeout(ref timeout);
                    HttpClient client = ApiGateway.CreateClient(Log, Transport, projectId, isValidated, FeatureFlags.Get(64368) != 0, timeout);
                    // The long request timeout from ApiGateway replaces the client's timeout,
                    // because this request carries the whole file.
                    HttpClientTimeoutSetter.Apply(client, ApiGateway.RequestTimeout);
                    return ProjectFileFileVersionsReader.GetVersions(serializer.SendRequest<ProjectFile>(client, StringTable2.Get(133338), url, headers, form, null, HttpResponseMessageActionHolder.Value)).First();
                }
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(133103), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Chunked upload into a submittal folder. The steps run in order: describe the local file,
        /// load the folder listing, post the chunk manifest to the submittal root URL, upload the
        /// segments, and register their paths with SendAccessLog. It then hands off to
        /// UploadLatestVersionAsync with the listing fetched at the start. The steps after the
        /// manifest use the upload id from the manifest response, so the manifest post must succeed
        /// first.
        /// </summary>
        public FileVersion2 SubmitDocument(string localPath, long scopeId, long folderId, string description = null, bool includeDetails = false, bool restricted = false)
        {
            try
            {
                long tenantId = AppGroupIdReader.GetId(Endpoints);

                var file = new FolderInfo();
                FolderInfoDescriptionSetter.Set(file, description);
                FolderInfoIsTrackedSetter.Set(file, includeDetails);
                FolderInfoExplicitPermissionsSetter.Set(file, restricted);
                FolderPathSetter.Set(file, localPath);

                // This listing goes to both CreateMultipartUpload and UploadLatestVersionAsync. It
                // is not fetched again after the segments are registered, whereas
                // SubmitDocumentAsync does refetch.
                var folder = FetchChildRecords(scopeId, folderId, FeatureFlags.Get(64372) != 0, FeatureFlags.Get(64376) != 0);

                var rootUrl = OneValueFormatter.Format(ApiConstants.SubmittalEndpoints.SubmittalRootUrl, scopeId);

                // The FileIdSelector lambda pushes a new version onto an existing submittal file
                // through UploadToSubmittal, using the scopeId captured from this call.
                var upload = CreateMultipartUpload(tenantId, ApiConstants.SubmittalEndpoints.SubmittalSpecUrl, HttpHelpers.AddTimestamp(scopeId, NoHeaders.Value), folder, new FileIdSelector(fileId =>
                {
                    return UploadToSubmittal(localPath, scopeId, fileId, DefaultPath.Value);
                }), file, rootUrl, new long?(folderId));

                // The segment upload task's result is read through its awaiter; it is the list of
                // paths that SendAccessLog reports.
                var namesAwaiter = TaskAwaiterProvider.Invoke(SegmentUploader.UploadAsync(LocalPathReader.Get(file), upload));

                var paths = ResponseAccessor.Get(ref namesAwaiter);
                // scopeId has a value here, so SendAccessLog uses the submittal links URL.
                SendAccessLog(tenantId, UploadIdReader.Get(upload), paths, scopeId);
                var versionAwaiter = TaskAwaiterProvider.Invoke(UploadLatestVersionAsync(tenantId, UploadIdReader.Get(upload), file.DisplayPath, folder, new FileIdSelector(fileId =>
                {
                    return UploadToSubmittal(localPath, scopeId, fileId, DefaultPath.Value);
                }), file, new long?(folderId), FeatureFlags.Get(64380) != 0, new long?(scopeId)));
                return ResponseAccessor.Get(ref versionAwaiter);
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(239966), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Project-path version of the chunked upload. It follows the same steps as SubmitDocument
        /// but uses a tenant-based root URL, the project folders URL with no manifest headers, and
        /// a FileIdSelector that goes through UploadToProject. It returns the awaited version
        /// rather than a task.
        /// </summary>
        public FileVersion2 SubmitDocumentAsync(string localPath, long folderId, string description = null, bool includeDetails = false, bool restricted = false)
        {
            try
            {
                long tenantId = AppGroupIdReader.GetId(Endpoints);

                var file = new FolderInfo();
                FolderInfoDescriptionSetter.Set(file, description);
                FolderInfoIsTrackedSetter.Set(file, includeDetails);
                FolderInfoExplicitPermissionsSetter.Set(file, restricted);
                FolderPathSetter.Set(file, localPath);

                var folder = FetchRecord(folderId, FeatureFlags.Get(64384) != 0, FeatureFlags.Get(64388) != 0);

                string rootUrl = OneValueFormatter.Format(ApiConstants.ProjectEndpoints.ProjectRootUrl, tenantId);

                var upload = CreateMultipartUpload(tenantId, OneValueFormatter.Format(ApiConstants.ProjectEndpoints.ProjectFoldersUrl, tenantId), null, folder, new FileIdSelector(fileId =>
                {
                    return UploadToProject(localPath, fileId, DefaultPath.Value);
                }), file, rootUrl, new long?(folderId));

                var namesAwaiter = TaskAwaiterProvider.Invoke(SegmentUploader.UploadAsync(LocalPathReader.Get(file), upload));

                var paths = ResponseAccessor.Get(ref namesAwaiter);
                // scopeId is declared null here, so SendAccessLog and UploadLatestVersionAsync
                // take their project branches. It goes through the reset helper again before the
                // second use.
                long? scopeId = null;
                NullableLongResetter.ResetNullableLong(ref scopeId);
                SendAccessLog(tenantId, UploadIdReader.Get(upload), paths, scopeId);
                // The folder listing is fetched again after the segments are registered.
                // UploadLatestVersionAsync therefore sees the folder as it stands after the
                // upload, not the listing used for the manifest.
                var refreshedFolder = FetchRecord(folderId, FeatureFlags.Get(64392) != 0, FeatureFlags.Get(64396) != 0);
                NullableLongResetter.ResetNullableLong(ref scopeId);
                var versionAwaiter = TaskAwaiterProvider.Invoke(UploadLatestVersionAsync(tenantId, UploadIdReader.Get(upload), file.DisplayPath, refreshedFolder, new FileIdSelector(fileId =>
                {
                    return UploadToProject(localPath, fileId, DefaultPath.Value);
                }), file, new long?(folderId), FeatureFlags.Get(64400) != 0, scopeId));
                return ResponseAccessor.Get(ref versionAwaiter);
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(240005), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Common delete helper: sends with a table method and no body. It returns true when the
        /// deserialized response is null and false for any non-null object. Exceptions from the
        /// send are logged and rethrown.
        /// </summary>
        private bool Delete(string url, Dictionary<string, string> headers = null)
        {
            try
            {
                long tenantId = AppGroupIdReader.GetId(Endpoints);
                TimeSpan? timeout = null;
                TimeSpanResetter.ResetTimeout(ref timeout);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, tenantId, isValidated, FeatureFlags.Get(64404) != 0, timeout);
                return serializer.SendRequest<object>(client, StringTable2.Get(221490), url, headers, null, null, HttpResponseMessageActionHolder.Value) == null;
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(240044), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Sends Delete to the project items URL for fileId and returns that result.
        /// </summary>
        public bool RecordExists(long fileId)
        {
            try
            {
                long tenantId = AppGroupIdReader.GetId(Endpoints);
                return Delete(InstanceHolder1332.Format(ApiConstants.ProjectEndpoints.ProjectItemsUrl, tenantId, fileId), NoHeaders.Value);
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(240081), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Deletes a file on the submittal path, using the items URL holding fileId and scopeId in
        /// the headers.
        /// </summary>
        public bool RemoveRecord(long scopeId, long fileId)
        {
            try
            {
                return Delete(OneValueFormatter.Format(ApiConstants.SubmittalEndpoints.SubmittalItemsUrl, fileId),
                    HttpHelpers.AddTimestamp(scopeId, NoHeaders.Value));
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(240124), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Orders the file's versions ascending by the key from VersionKeyStub, takes the download
        /// URL of the last, highest-keyed version, and has context.FetchAndSave write it to
        /// localPath. For keys 1, 3 and 2, the version keyed 3 is fetched. A file with no versions
        /// makes Last throw InvalidOperationException, which is logged and rethrown.
        /// </summary>
        public void PublishLatestVersion(ProjectFile file, string localPath)
        {
            try
            {
                context.FetchAndSave(
                    ProjectFileFileVersionsReader.GetVersions(file).OrderBy(version => VersionKeyStub.InvokeStubVirtual(version)).Select(version => DownloadUrlReader.Get(version)).Last(),
                    localPath
                );
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(69183), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Reloads the submittal folder listing and picks the file whose id equals fileId. First
        /// throws when nothing matches, so a file missing from the listing surfaces as an exception
        /// before any download starts.
        /// </summary>
        public void SyncLatestRecord(string localPath, long scopeId, long folderId, long fileId)
        {
            try
            {
                var file = FileListReader.Get(FetchChildRecords(scopeId, folderId, FeatureFlags.Get(64408) != 0, FeatureFlags.Get(64412) != 0)).First(candidate => ProcoreFileIdReader.GetId(candidate) == fileId);
                PublishLatestVersion(file, localPath);
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(240167), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Project-path counterpart of SyncLatestRecord, using FetchRecord with its own configured
        /// inclusion flags.
        /// </summary>
        public void ReplicateRecord(string localPath, long folderId, long fileId)
        {
            try
            {
                var file = FileListReader.Get(FetchRecord(folderId, FeatureFlags.Get(64416) != 0, FeatureFlags.Get(64420) != 0)).First(candidate => ProcoreFileIdReader.GetId(candidate) == fileId);
                PublishLatestVersion(file, localPath);
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(240214), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Recovers upload parameters from a header map. The file id header is required and must
        /// parse; otherwise the exception from InvalidOperationFactory is thrown. toProject comes
        /// from matching url against a table string. When toProject is false, a scope id header, if
        /// present, is parsed into scopeId. The file name is taken from localPath, and
        /// UploadVersion rebuilds the URL and headers from these values.
        /// </summary>
        private FileVersion2 UploadFromHeaders(string url, Dictionary<string, string> headers, string localPath, string checksum)
        {
            try
            {
                string rawFileId = null;
                long fileId = 0;
                if (!DictionaryValueTryGetter.TryGet(headers, StringTable2.Get(240261), ref rawFileId) || !LookupValue.TryParse(rawFileId, ref fileId))
                {
                    throw InvalidOperationFactory.Create(StringTable2.Get(240276));
                }
                // Only the url decides the branch; the header contents play no part in it.
                bool toProject = ErrorCodeComparer.Matches(url, StringTable2.Get(240337));
                // scopeId starts without a value and stays that way on the project branch or when
                // the header is absent.
                long? scopeId = null;
                NullableLongResetter.ResetNullableLong(ref scopeId);
                if (!toProject)
                {
                    string rawScopeId = null;
                    if (DictionaryValueTryGetter.TryGet(headers, StringTable2.Get(226478), ref rawScopeId))
                    {
                        GreenMarker.Assign(ref scopeId, IdParser.Parse(rawScopeId));
                    }
                }
                long tenantId = AppGroupIdReader.GetId(Endpoints);
                var fileName = PathPartsCombiner.GetFileName(localPath);
                return UploadVersion(tenantId, fileId, toProject, scopeId, null, localPath, fileName, checksum);
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(240360), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Packs fileId, plus scopeId through AddTimestamp, into headers and passes them with the
        /// submittal tasks URL to UploadFromHeaders, which reads them back out.
        /// </summary>
        private FileVersion2 UploadToSubmittal(string localPath, long scopeId, long fileId, string checksum = null)
        {
            try
            {
                long timestampId = scopeId;
                var fileHeaders = StringMapFactory.NewDictionary();
                DictionaryWriter2.Set(fileHeaders, StringTable2.Get(240261), ExpiryWrapper.ToText(ref fileId));
                var headers = HttpHelpers.AddTimestamp(timestampId, fileHeaders);
                return UploadFromHeaders(ApiConstants.SubmittalEndpoints.SubmittalTasksUrl, headers, localPath, checksum);
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(240395), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Project-path counterpart of UploadToSubmittal. Only the file id header is set, and the
        /// URL is the project tasks URL for the tenant id.
        /// </summary>
        private FileVersion2 UploadToProject(string localPath, long fileId, string checksum = null)
        {
            try
            {
                long tenantId = AppGroupIdReader.GetId(Endpoints);
                string tasksUrl = OneValueFormatter.Format(ApiConstants.ProjectEndpoints.ProjectTasksUrl, tenantId);
                string url = tasksUrl;
                var headers = StringMapFactory.NewDictionary();
                DictionaryWriter2.Set(headers, StringTable2.Get(240261), ExpiryWrapper.ToText(ref fileId));
                return UploadFromHeaders(url, headers, localPath, checksum);
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(240448), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Reads one report's file version on the submittal path; the URL holds reportId and
        /// scopeId goes in the headers.
        /// </summary>
        public FileVersion2 FetchDocument(long scopeId, long reportId)
        {
            try
            {
                long tenantId = AppGroupIdReader.GetId(Endpoints);
                TimeSpan? timeout = null;
                TimeSpanResetter.ResetTimeout(ref timeout);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, tenantId, isValidated, FeatureFlags.Get(64424) != 0, timeout);
                return serializer.SendRequest<FileVersion2>(
                    client,
                    StringTable2.Get(218757),
                    OneValueFormatter.Format(ApiConstants.SubmittalEndpoints.SubmittalReportsUrl, reportId),
                    HttpHelpers.AddTimestamp(scopeId, NoHeaders.Value),
                    null, null, HttpResponseMessageActionHolder.Value
                );
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(240501), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Project-path report read, sent with no headers and no status predicate.
        /// </summary>
        public FileVersion2 FetchDocumentByRef(long reportId)
        {
            try
            {
                long tenantId = AppGroupIdReader.GetId(Endpoints);
                TimeSpan? timeout = null;
                TimeSpanResetter.ResetTimeout(ref timeout);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, tenantId, isValidated, FeatureFlags.Get(64428) != 0, timeout);
                return serializer.SendRequest<FileVersion2>(
                    client,
                    StringTable2.Get(218757),
                    InstanceHolder1332.Format(ApiConstants.ProjectEndpoints.ProjectReportsUrl, tenantId, reportId),
                    null, null, null,
                    HttpResponseMessageActionHolder.Value
                );
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(240552), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Lists custom fields for the tenant. ThrowOnReportFailure turns one configured status
        /// into the request exception. The first catch maps that exception to
        /// ClientListHolder.Clients without logging, since the callback already wrote a warning.
        /// Any other exception is logged and rethrown. The specific catch has to stay ahead of the
        /// general one.
        /// </summary>
        public List<CustomField> ListDocuments()
        {
            try
            {
                string url = OneValueFormatter.Format(ApiConstants.ReportEndpoints.ReportUrl, AppGroupIdReader.GetId(Endpoints));
                TimeSpan? timeout = null;
                TimeSpanResetter.ResetTimeout(ref timeout);
                var client = ApiGateway.CreateClient(Log, Transport, AppGroupIdReader.GetId(Endpoints), isValidated, FeatureFlags.Get(64432) != 0, timeout);
                return serializer.SendRequest<List<CustomField>>(client, StringTable2.Get(218757), url, null, null, null, ThrowOnReportFailure);
            }
            catch (ProcoreRequestException)
            {
                return ClientListHolder.Clients;
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(240603), JsonSerializer3.Serialize(ex)));
                throw;
            }
        }

        /// <summary>
        /// Builds and posts the chunk manifest for a local file. The file is read front to back in
        /// slices of a configured size, and each slice records its byte count plus lowercase
        /// SHA-256 and MD5 hex digests. The JSON body holds the file name and the ordered chunk
        /// list and is posted to targetUrl. The response object supplies the upload id used by the
        /// later steps. Failures are neither caught nor logged here.
        /// </summary>
        private UploadManifest.MultipartUpload CreateMultipartUpload(long projectId, string url, Dictionary<string, string> headers, FolderItem folder, FileIdSelector loadExisting, FolderInfo file, string targetUrl, long? folderId = null)
        {
            var fileName = PathPartsCombiner.GetFileName(LocalPathReader.Get(file));
            var checksums = ChecksumListFactory.Create();

            using (var stream = FileOperations.Open(LocalPathReader.Get(file), (FileMode)FeatureFlags.Get(64436), (FileAccess)FeatureFlags.Get(64440)))
            {
                // Example: with a chunk size of 5,000,000 and a 12,000,000-byte file, reads that
                // fill their buffers give slices of 5,000,000, 5,000,000 and 2,000,000 bytes. An
                // empty file produces no chunks, and an empty list is sent.
                long chunkSize = FeatureFlags.Get(64444);
                while (StreamPositionReader.GetPosition(stream) < StreamLengthReader.GetLength(stream))
                {
                    // The minimum is taken on longs before the cast, so the length never exceeds
                    // chunkSize or the bytes remaining.
                    int length = (int)MinimumSelector.Min(chunkSize, StreamLengthReader.GetLength(stream) - StreamPositionReader.GetPosition(stream)); // Limit buffer length to remaining length
                    byte[] buffer = ByteArrayFactory.CreateByteArray(length);
                    // The loop ends only when this read advances the stream position to the end.
                    StreamChunkReader.Invoke(stream, buffer, FeatureFlags.Get(64452), length);

                    var checksum = new UploadManifest.FileChecksum();
                    FileChecksumSizeSetter.Set(checksum, length);
                    Sha256Setter.Set(checksum, Sha256Hex(buffer));
                    ChecksumMd5Setter.Invoke(checksum, Md5Hex(buffer));
                    ChecksumListAdder.Add(checksums, checksum);
                }
            }

            // The anonymous object's property names become the JSON keys name and chunks.
            var body = InstanceHolder0162.Create(JsonSerializer3.Serialize(new
            {
                name = fileName,
                chunks = checksums
            }), InstanceHolder04311.Get(), StringTable2.Get(113697));

            TimeSpan? timeout = null;
            TimeSpanResetter.ResetTimeout(ref timeout);
            var client = ApiGateway.CreateClient(Log, Transport, projectId, isValidated, FeatureFlags.Get(64460) != 0, timeout);
            // The manifest goes to targetUrl with no headers and no status predicate.
            var upload = serializer.SendRequest<UploadManifest.MultipartUpload>(
                client,
                StringTable2.Get(133338),
                targetUrl,
                null, body, null, HttpResponseMessageActionHolder.Value);
            return upload;
        }

        /// <summary>
        /// Posts the uploaded segment paths as a JSON list of objects with a path property; paths a
        /// and b become two entries. When scopeId has a value, the URL is the submittal links URL
        /// with scopeId and uploadId. Otherwise it is the project links URL with projectId and
        /// uploadId. The response is discarded, and exceptions are not caught here.
        /// </summary>
        public void SendAccessLog(long projectId, string uploadId, List<string> paths, long? scopeId = null)
        {
            var body = InstanceHolder0162.Create(JsonSerializer3.Serialize(new
            {
                files = paths.Select(x => new { path = x }).ToList()
            }), InstanceHolder04311.Get(), StringTable2.Get(113697));

            TimeSpan? timeout = null;
            TimeSpanResetter.ResetTimeout(ref timeout);
            var client = ApiGateway.CreateClient(Log, Transport, projectId, isValidated, FeatureFlags.Get(64464) != 0, timeout);
            string url;
            if (NullableChecker.HasValue(ref scopeId))
            {
                url = InstanceHolder1332.Format(ApiConstants.SubmittalEndpoints.SubmittalLinksUrl, NullableLongValueReader.GetValue(ref scopeId), uploadId);
            }
            else
            {
                url = InstanceHolder1332.Format(ApiConstants.ProjectEndpoints.ProjectLinksUrl, projectId, uploadId);
            }
            serializer.SendRequest<ProjectFile>(client, StringTable2.Get(227406), url, null, body, null, HttpResponseMessageActionHolder.Value);
        }

        /// <summary>
        /// Adds a version from a remote source URL instead of local content. localPath is null, so
        /// UploadVersion takes the sourceUrl branch when the URL is non-empty and throws when it is
        /// empty.
        /// </summary>
        private FileVersion2 UploadFromUrl(long projectId, string sourceUrl, long fileId, bool toProject, long? scopeId = null)
        {
            return UploadVersion(projectId, fileId, toProject, scopeId, sourceUrl, null, null, DefaultPath.Value);
        }

        /// <summary>
        /// Picks the URL and headers for a version upload. For a project target: the project tasks
        /// URL for projectId and a map holding only the file id. For a submittal target: the fixed
        /// submittal tasks URL and a map with the file id plus AddTimestamp headers built from
        /// scopeId's value, so submittal callers must supply a scopeId.
        /// </summary>
        private (string, Dictionary<string, string>) GetUploadTarget(long projectId, long fileId, bool toProject, long? scopeId = null)
        {
            Dictionary<string, string> headers;
            if (toProject)
            {
                string projectUrl = OneValueFormatter.Format(ApiConstants.ProjectEndpoints.ProjectTasksUrl, projectId);
                var fileHeaders = StringMapFactory.NewDictionary();
                DictionaryWriter2.Set(fileHeaders, StringTable2.Get(240261), ExpiryWrapper.ToText(ref fileId));
                headers = fileHeaders;
                return (projectUrl, headers);
            }
            string submittalUrl = ApiConstants.SubmittalEndpoints.SubmittalTasksUrl;
            long timestampId = NullableValue.GetValue(ref scopeId);
            var idHeaders = StringMapFactory.NewDictionary();
            DictionaryWriter2.Set(idHeaders, StringTable2.Get(240261), ExpiryWrapper.ToText(ref fileId));
            var stampedHeaders = HttpHelpers.AddTimestamp(timestampId, idHeaders);
            return (submittalUrl, stampedHeaders);
        }

        /// <summary>
        /// Sends one version upload as a multipart form. A non-empty sourceUrl wins and is sent as
        /// a single part. Otherwise a non-empty localPath is streamed as file content under
        /// fileName, or the path's file name, with an optional checksum part. With neither set, it
        /// throws. The long request timeout is applied only for local content. The finally block
        /// disposes the stream whether the send succeeds or fails.
        /// </summary>
        private FileVersion2 UploadVersion(long projectId, long fileId, bool toProject, long? scopeId = null, string sourceUrl = null, string localPath = null, string fileName = null, string checksum = null)
        {
            FileStream stream = null;
            try
            {
                var target = GetUploadTarget(projectId, fileId, toProject, scopeId);
                string url = target.Item1;
                Dictionary<string, string> headers = target.Item2;
                var form = MultipartFormFactory.Create();
                if (!StringNullOrEmptyChecker.IsEmpty(sourceUrl))
                {
                    FormPartAdder.Add(form, StringContentFactory.Create(sourceUrl), StringTable2.Get(240656));
                }
                else if (!StringNullOrEmptyChecker.IsEmpty(localPath))
                {
                    string uploadName = fileName ?? PathPartsCombiner.GetFileName(localPath);
                    FormPartAdder.Add(form, StringContentFactory.Create(uploadName), StringTable2.Get(240707));
                    // The stream stays open until the send further down returns, because the form
                    // reads the file content from it.
                    stream = FileOperations.Open(localPath, (FileMode)FeatureFlags.Get(64476));
                    HttpHelpers.AddFile(ref form, StringTable2.Get(240744), stream, uploadName);
                    if (!StringNullOrEmptyChecker.IsEmpty(checksum))
                    {
                        FormPartAdder.Add(form, StringContentFactory.Create(checksum), StringTable2.Get(240781));
                    }
                }
                else
                {
                    // Reached when both sourceUrl and localPath are null or empty.
                    throw InvalidOperationFactory.Create(StringTable2.Get(240820));
                }
                TimeSpan? timeout = null;
                TimeSpanResetter.ResetTimeout(ref timeout);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, projectId, isValidated, FeatureFlags.Get(64480) != 0, timeout);
                if (StringNullOrEmptyChecker.IsEmpty(sourceUrl))
                {
                    HttpClientTimeoutSetter.Apply(client, ApiGateway.RequestTimeout);
                }
                return serializer.SendRequest<FileVersion2>(client, StringTable2.Get(133338), url, headers, form, null, HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                InfoLogger.Write(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(240915), JsonSerializer3.Serialize(ex)));
                throw;
            }
            finally
            {
                stream?.Dispose();
            }
        }

        /// <summary>
        /// Hashes the buffer, formats the digest bytes as hex, removes every occurrence of a table
        /// string from that text, and lowercases the result. CreateMultipartUpload calls it once
        /// per chunk.
        /// </summary>
        private static string Sha256Hex(byte[] data)
        {
            using (var sha = Sha256HasherFactory.Create())
            {
                return LowerCaser.ToLower(StringReplacer.Invoke(ByteHexFormatter.ToHex(HashComputer.ComputeHash(sha, data)), StringTable2.Get(10358), ""));
            }
        }
        /// <summary>
        /// Applies the same formatting as Sha256Hex to an MD5 digest of the buffer.
        /// </summary>
        private static string Md5Hex(byte[] data)
        {
            using (var md5 = Md5HasherFactory.Create())
            {
                return LowerCaser.ToLower(StringReplacer.Invoke(ByteHexFormatter.ToHex(HashComputer.ComputeHash(md5, data)), StringTable2.Get(10358), ""));
            }
        }
        /// <summary>
        /// Status predicate for SendRequest. For a success status it returns a configured flag;
        /// otherwise it reports whether the status code equals a configured code.
        /// </summary>
        internal static bool IsNotFound(HttpResponseMessage response)
        {
            return HttpResponseMessageIsSuccessStatusCodeReader.IsSuccess(response) ? FeatureFlags.Get(64488) != 0 : (int)HttpResponseStatusCodeReader.GetStatus(response) == FeatureFlags.Get(64484);
        }
        /// <summary>
        /// Status callback for SendRequest that throws the request exception when the status equals
        /// a configured code. Any other status passes through here without action.
        /// </summary>
        internal static void EnsureSuccess2(HttpResponseMessage response, string body)
        {
            if ((int)HttpResponseStatusCodeReader.GetStatus(response) == FeatureFlags.Get(64492))
            {
                throw new ProcoreRequestException(StringTable2.Get(240958));
            }
        }

        /// <summary>
        /// Lookup delegate for FetchRecordByName. It fixes the inclusion flags to configured
        /// values, which controls which children EnsureFolder compares names against.
        /// </summary>
        private FolderItem FetchFolder(long folderId)
        {
            return FetchRecord(folderId, FeatureFlags.Get(64496) != 0, FeatureFlags.Get(64500) != 0);
        }

        /// <summary>
        /// Same shape as IsNotFound but with its own configured values; GetFile passes it to
        /// SendRequest.
        /// </summary>
        internal static bool IsNotFoundResponse(HttpResponseMessage response)
        {
            return HttpResponseMessageIsSuccessStatusCodeReader.IsSuccess(response) ? FeatureFlags.Get(64508) != 0 : (int)HttpResponseStatusCodeReader.GetStatus(response) == FeatureFlags.Get(64504);
        }
        /// <summary>
        /// Status callback for ListDocuments. For one configured status it logs a warning and
        /// throws the request exception, which ListDocuments turns into its fallback list.
        /// </summary>
        private void ThrowOnReportFailure(HttpResponseMessage response, string body)
        {
            if ((int)HttpResponseStatusCodeReader.GetStatus(response) == FeatureFlags.Get(64512))
            {
                string message = StringTable2.Get(241051);
                ObjectWarningLogger.Warn(Log, message);
                throw new ProcoreRequestException(message);
            }
        }
    }
}
