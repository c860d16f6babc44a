/*
 * Wraps an HTTP file-storage API for user lookup, folder permission queries, existence checks,
 * downloads and uploads. The constructor obtains an OAuth token through TokenProvider and builds a
 * ResponseHandler with it, and most JSON calls go through that handler's Execute. Paths are
 * URL-encoded one segment at a time by EncodePath before they go into URLs. Downloads and uploads
 * create and dispose their own HttpClient per call using the handler's options. Large uploads are
 * split into chunks: the first chunk obtains an upload id, the middle chunks are sent on parallel
 * tasks, and the last chunk is sent after them, with each chunk's SHA-512 hex stored in a shared
 * dictionary.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Collections.Generic;
namespace App {
    internal sealed partial class FolderClient {
        /// <summary>
        /// Built in the constructor around the token. Its options are reused for every HttpClient
        /// this class creates itself.
        /// </summary>
        private readonly ResponseHandler responseHandler;
        private readonly TokenProvider tokenProvider;
        private readonly WelvaVia.Logging.Logger logger;
        private string baseAddress;
        /// <summary>
        /// Filled by GetCurrentUser and read by CreateFolder, so the user profile is requested once
        /// and then reused.
        /// </summary>
        private UserProfile3 currentUser;
        private readonly Dictionary<(long, string), FolderListing> folderCache = new Dictionary<(long, string), FolderListing>();
        /// <summary>
        /// Order matters here: ClientSettings must be initialised with the domain before BaseUrl is
        /// read. The token must exist before ResponseHandler is built, because the handler is
        /// created with it. readToken, saveToken and interactive are passed straight to
        /// TokenProvider.GetToken.
        /// </summary>
        public FolderClient(string userName, SecureString password, string clientId, string domain, Func<string> readToken, Action<string> saveToken, WelvaVia.Logging.Logger log, bool interactive) {
            logger = log;
            ClientSettings.Initialize(domain);
            BaseAddress = ClientSettings.BaseUrl;
            tokenProvider = new TokenProvider(userName, password, clientId, log);
            OAuthToken3 token = tokenProvider.GetToken(BaseAddress, readToken, saveToken, interactive);
            responseHandler = new ResponseHandler(log, token, BaseAddress);
        }
        public string BaseAddress {
            get {
                return baseAddress;
            }
            set {
                baseAddress = value;
            }
        }
        public UserProfile3 CurrentUser {
            get {
                return currentUser;
            }
            set {
                currentUser = value;
            }
        }
        /// <summary>
        /// Requests the caller's profile through the response handler and caches it in CurrentUser.
        /// On failure it logs and rethrows, leaving any earlier CurrentUser in place.
        /// </summary>
        public UserProfile3 GetCurrentUser() {
            try {
                UserProfile3 user = responseHandler.Execute<UserProfile3>(StringTable.Get(218757), StringTable.Get(294268), null, null, null, HttpResponseMessageActionHolder.Value);
                CurrentUser = user;
                return user;
            } catch (Exception ex) {
                logger.LogError(string.Concat(StringTable.Get(294307), ex.Message), ex);
                throw;
            }
        }
        /// <summary>
        /// Despite the name, this only queries the permission a user has on a folder path and
        /// returns it with the path and user name. ApiErrorException is turned into a None
        /// permission, while any other error is logged and rethrown.
        /// </summary>
        public FolderInfo2 CreateFolder(string folderPath, string userName = null) {
            try {
                // With no user name given, the cached profile is used, and it is fetched on first
                // use.
                if (string.IsNullOrWhiteSpace(userName)) {
                    userName = (CurrentUser ?? GetCurrentUser()).UserName;
                }
                alleBex.Egnyte.Dto.FolderPermission permission;
                // The permission string is parsed with case sensitivity set by a ConstantTable
                // flag. A null or unrecognised value falls back to Restricted rather than failing.
                if (!Enum.TryParse<alleBex.Egnyte.Dto.FolderPermission>(responseHandler.Execute<PermissionResult>(StringTable.Get(218757), string.Format(StringTable.Get(294366), userName, EncodePath(folderPath)), null, null, null, HttpResponseMessageActionHolder.Value).Permission, ConstantTable.Get(74924) != 0, out permission)) {
                    permission = alleBex.Egnyte.Dto.FolderPermission.Restricted;
                }
                return new FolderInfo2 {
                    UserName = userName,
                    FolderPath = folderPath,
                    Permission = permission
                };
            } catch (ApiErrorException ex) {
                // An API error is treated as "no access": it is logged as a warning and the method
                // returns None, so callers get a result instead of an exception.
                logger.Warn(string.Concat(new string[] {
                    StringTable.Get(294439),
                    userName,
                    StringTable.Get(294488),
                    folderPath,
                    StringTable.Get(15716),
                    ex.Message
                }));
                return new FolderInfo2 {
                    UserName = userName,
                    FolderPath = folderPath,
                    Permission = alleBex.Egnyte.Dto.FolderPermission.None
                };
            } catch (Exception ex) {
                logger.LogError(string.Concat(StringTable.Get(294307), ex.Message), ex);
                throw;
            }
        }
        /// <summary>
        /// Encodes the path and asks ApiEndpoints2 for the listing URL, passing a ConstantTable
        /// flag. Errors are logged with the original path and rethrown.
        /// </summary>
        public FolderListing GetFolder(string folderPath) {
            try {
                string encodedPath = EncodePath(folderPath);
                return responseHandler.Execute<FolderListing>(StringTable.Get(218757), ApiEndpoints2.FileEndpoints.BuildSignedFileUrl(encodedPath, ConstantTable.Get(74968) != 0), null, null, null, HttpResponseMessageActionHolder.Value);
            } catch (Exception ex) {
                logger.LogError(string.Concat(StringTable.Get(294572), folderPath, StringTable.Get(18526), ex.Message), ex);
                throw;
            }
        }
        /// <summary>
        /// Joins parent and name with CombinePath, encodes the result, and sends a JSON action body
        /// to that path's file URL.
        /// </summary>
        public FolderRef CreateLink(string parentPath, string folderName) {
            try {
                string encodedPath = EncodePath(CombinePath(parentPath, folderName));
                // The body is an ActionWrapper holding a single action string, serialized with
                // Newtonsoft.Json as UTF-8.
                StringContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(new ActionWrapper<string>(StringTable.Get(294633))), Encoding.UTF8, StringTable.Get(113697));
                return responseHandler.Execute<FolderRef>(StringTable.Get(133338), ApiEndpoints2.FileEndpoints.ResolveFilePath(encodedPath), null, content, null, HttpResponseMessageActionHolder.Value);
            } catch (ApiErrorException ex) {
                logger.LogError(string.Concat(new string[] {
                    StringTable.Get(294654),
                    folderName,
                    StringTable.Get(294699),
                    parentPath,
                    StringTable.Get(18526),
                    ex.Message
                }), ex);
                // ApiErrorException is rethrown unchanged so callers can still tell API failures
                // apart.
                throw;
            } catch (Exception ex) {
                logger.LogError(string.Concat(new string[] {
                    StringTable.Get(294654),
                    folderName,
                    StringTable.Get(294699),
                    parentPath,
                    StringTable.Get(18526),
                    ex.Message
                }), ex);
                // Any other failure is wrapped in a plain Exception that names the folder and
                // parent, with the original kept as the inner exception.
                throw new Exception(string.Concat(StringTable.Get(294718), folderName, StringTable.Get(294767), parentPath), ex);
            }
        }
        /// <summary>
        /// Returns true when the lookup yields a non-null ItemInfo. Every exception, including the
        /// argument check just below, is caught, logged and mapped to a ConstantTable result, so
        /// callers cannot tell an error from absence.
        /// </summary>
        public bool FileExists(string fileId) {
            try {
                // Whitespace-only ids are rejected here, whereas FolderExists rejects only null or
                // empty ids.
                if (null == fileId || string.IsNullOrWhiteSpace(fileId)) {
                    throw new ArgumentException(StringTable.Get(294788), StringTable.Get(130872));
                }
                string url = ApiEndpoints2.FileEndpoints.JoinFileIdsUrl(fileId);
                return null != responseHandler.Execute<ItemInfo>(StringTable.Get(221490), url, null, null, null, HttpResponseMessageActionHolder.Value);
            } catch (Exception ex) {
                logger.LogError(string.Concat(StringTable.Get(294853), fileId, StringTable.Get(18526), ex.Message), ex);
                return ConstantTable.Get(75028) != 0;
            }
        }
        /// <summary>
        /// Same pattern as FileExists: a non-null ItemInfo means it exists, and any failure is
        /// logged and converted to a constant result instead of propagating.
        /// </summary>
        public bool FolderExists(string folderId) {
            try {
                if (string.IsNullOrEmpty(folderId)) {
                    throw new ArgumentException(StringTable.Get(294910), StringTable.Get(130032));
                }
                string url = ApiEndpoints2.FileEndpoints.JoinFolderUrl(folderId);
                return null != responseHandler.Execute<ItemInfo>(StringTable.Get(221490), url, null, null, null, HttpResponseMessageActionHolder.Value);
            } catch (Exception ex) {
                logger.LogError(string.Concat(StringTable.Get(294979), folderId, StringTable.Get(18526), ex.Message), ex);
                return ConstantTable.Get(75032) != 0;
            }
        }
        /// <summary>
        /// The argument checks sit outside the try, so their ArgumentExceptions are thrown without
        /// being logged. The download URL is built from entry.EntryId, not from entry.Path.
        /// </summary>
        public bool DownloadFile(FileEntry3 entry, string localPath) {
            if (null == entry) {
                throw new ArgumentException(StringTable.Get(295040), StringTable.Get(157962));
            }
            if (string.IsNullOrEmpty(localPath)) {
                throw new ArgumentException(StringTable.Get(295081), StringTable.Get(295178));
            }
            string url = ApiEndpoints2.FileEndpoints.JoinUserInfoUrl(entry.EntryId);
            try {
                System.Net.Http.HttpClient client = ClientSettings.CreateHttpClient(logger, responseHandler.options);
                try {
                    HttpClientTimeoutSetter.Invoke(client, ClientSettings.Header);
                    // With ResponseHeadersRead, GetAsync returns once the headers arrive and the
                    // body is streamed to disk rather than buffered in memory.
                    var completion = HttpCompletionOption.ResponseHeadersRead;
                    System.Runtime.CompilerServices.TaskAwaiter<System.Net.Http.HttpResponseMessage> responseAwaiter = client.GetAsync(url, completion).GetAwaiter();
                    System.Net.Http.HttpResponseMessage response = responseAwaiter.GetResult();
                    if (true == response.IsSuccessStatusCode) {
                        // Creates any missing parent folder. GetDirectoryName yields an empty
                        // string for a bare file name, and the whitespace check skips that case.
                        string directory = Path.GetDirectoryName(localPath);
                        if (!string.IsNullOrWhiteSpace(directory) && !Directory.Exists(directory)) {
                            Directory.CreateDirectory(directory);
                        }
                        System.Runtime.CompilerServices.TaskAwaiter<Stream> streamAwaiter = response.Content.ReadAsStreamAsync().GetAwaiter();
                        Stream content = streamAwaiter.GetResult();
                        try {
                            // FileMode.Create overwrites an existing file, and FileShare.None
                            // blocks other access while it is written.
                            using (FileStream file = File.Open(localPath, FileMode.Create, FileAccess.Write, System.IO.FileShare.None)) {
                                content.CopyTo(file);
                            }
                        } finally {
                            if (content != null) {
                                content.Dispose();
                            }
                        }
                        logger.Info(StringTable.Get(295223));
                    } else {
                        // On a non-success status, the body is read and passed with the response
                        // to ResponseHandler.ThrowForStatus.
                        System.Runtime.CompilerServices.TaskAwaiter<string> bodyAwaiter = response.Content.ReadAsStringAsync().GetAwaiter();
                        string body = bodyAwaiter.GetResult();
                        ResponseHandler.ThrowForStatus(response, body);
                    }
                } finally {
                    if (client != null) {
                        client.Dispose();
                    }
                }
                // Reached only after the success path or after ThrowForStatus returns; the result
                // comes from a ConstantTable flag.
                return ConstantTable.Get(75052) != 0;
            } catch (Exception ex) {
                logger.LogError(string.Concat(StringTable.Get(295282), entry.Path, StringTable.Get(18526), ex.Message), ex);
                throw;
            }
        }
        /// <summary>
        /// Both arguments are checked before the try, and the local file must already exist. The
        /// target path is the resolved remote folder, then the separator string, then the local
        /// file name.
        /// </summary>
        public FileRef UploadFile(string localPath, string remotePath) {
            if (string.IsNullOrWhiteSpace(localPath) || false == File.Exists(localPath)) {
                throw new ArgumentException(StringTable.Get(295347), StringTable.Get(91620));
            }
            if (string.IsNullOrWhiteSpace(remotePath)) {
                throw new ArgumentException(StringTable.Get(295406), StringTable.Get(295489));
            }
            string targetPath, shareLink;
            FileRef result;
            try {
                var info = new FileInfo(localPath);
                targetPath = string.Concat(PathProvider.Invoke(GetRemoteFolder(remotePath, ConstantTable.Get(75056) != 0)), StringTable.Get(33653), Path.GetFileName(localPath));
                // Files longer than the ConstantTable size threshold go to the chunked upload at a
                // share-link URL. Smaller files go in one request to the user-path URL.
                if (info.Length > ConstantTable.Get(75060)) {
                    shareLink = ApiEndpoints2.FileEndpoints.ResolveShareLink(targetPath);
                    result = UploadChunked(localPath, shareLink);
                } else {
                    string userPath = ApiEndpoints2.FileEndpoints.ResolveUserPath(targetPath);
                    result = UploadSingle(localPath, userPath);
                }
            } catch (Exception ex) {
                // Any failure that carries an inner exception is replaced by an ApiErrorException
                // with a fixed message, which drops the original. Other failures are wrapped
                // together with remotePath.
                if (ex.InnerException != null) {
                    throw new ApiErrorException(StringTable.Get(295510));
                }
                throw new Exception(string.Concat(StringTable.Get(295886), remotePath), ex);
            }
            return result;
        }
        /// <summary>
        /// The fileName parameter receives a full URL from ResolveUserPath, which is run through
        /// EncodePath here. The file is opened for shared reading and streamed as the request body
        /// with a fixed media type.
        /// </summary>
        private FileRef UploadSingle(string localPath, string fileName) {
            System.Net.Http.HttpClient client = ClientSettings.CreateHttpClient(logger, responseHandler.options);
            try {
                System.IO.FileStream stream = File.Open(localPath, FileMode.Open, FileAccess.Read, System.IO.FileShare.Read);
                try {
                    HttpClientTimeoutSetter.Invoke(client, ClientSettings.Header);
                    System.Net.Http.StreamContent content = new StreamContent(stream);
                    content.Headers.ContentType = new MediaTypeHeaderValue(StringTable.Get(9382));
                    System.Runtime.CompilerServices.TaskAwaiter<System.Net.Http.HttpResponseMessage> responseAwaiter = HttpContentPoster.Invoke(client, EncodePath(fileName), content).GetAwaiter();
                    System.Net.Http.HttpResponseMessage response = responseAwaiter.GetResult();
                    System.Runtime.CompilerServices.TaskAwaiter<string> bodyAwaiter;
                    if (true == response.IsSuccessStatusCode) {
                        logger.Info(string.Concat(StringTable.Get(239215), localPath, StringTable.Get(295953)));
                        bodyAwaiter = response.Content.ReadAsStringAsync().GetAwaiter();
                        // The success body is deserialized with Newtonsoft.Json into the FileRef
                        // returned to UploadFile.
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<FileRef>(bodyAwaiter.GetResult());
                    }
                    bodyAwaiter = response.Content.ReadAsStringAsync().GetAwaiter();
                    string body = bodyAwaiter.GetResult();
                    // ThrowForStatus receives the failed response and body. If it returns, the
                    // method falls through to OpaqueHolderG.Target.
                    ResponseHandler.ThrowForStatus(response, body);
                    return OpaqueHolderG.Target;
                } finally {
                    if (stream != null) {
                        stream.Dispose();
                    }
                }
            } finally {
                if (client != null) {
                    client.Dispose();
                }
            }
        }
        /// <summary>
        /// Uploads in three phases over one shared client and one sequentially read stream: a first
        /// chunk that yields the upload id, parallel middle chunks, and a final chunk at index
        /// chunkCount. Any failure is logged without the exception object and rethrown.
        /// </summary>
        private FileRef UploadChunked(string localPath, string fileName) {
            System.Net.Http.HttpClient client = ClientSettings.CreateHttpClient(logger, responseHandler.options);
            try {
                FileStream stream = File.Open(localPath, FileMode.Open, FileAccess.Read, System.IO.FileShare.Read);
                try {
                    HttpClientTimeoutSetter.Invoke(client, ClientSettings.Header);
                    long length = stream.Length;
                    // The chunk count is the length divided by a ConstantTable number, passed
                    // through CeilingRounder. For example, if this yields 4, the loop sends the
                    // middle indices below 4 and the final chunk uses index 4.
                    int chunkCount = (int)CeilingRounder.Invoke(length / ConstantTable.GetNumber(75088));
                    // This starts as DefaultPath.Value and is replaced by the id returned from the
                    // first SendChunk. That call must finish before any task starts, because every
                    // later chunk reuses the id.
                    string uploadId = DefaultPath.Value;
                    // Maps chunk index to the SHA-512 hex of that chunk. The same dictionary is
                    // passed to every SendChunk call.
                    ConcurrentDictionary<int, string> parts = new ConcurrentDictionary<int, string>();
                    logger.Info(string.Format(StringTable.Get(296000), localPath, length, chunkCount));
                    try {
                        byte[] firstChunk = new byte[ConstantTable.Get(75096)];
                        // Read may return fewer bytes than the buffer holds, so only the first
                        // firstLength bytes are sent and hashed.
                        int firstLength = stream.Read(firstChunk, ConstantTable.Get(75100), ConstantTable.Get(75104));
                        uploadId = SendChunk(client, fileName, Enumerable.Take(firstChunk, firstLength).ToArray(), ConstantTable.Get(75108), uploadId, parts, ConstantTable.Get(75112), ConstantTable.Get(75116) != 0, ConstantTable.Get(75120) != 0);
                        parts[ConstantTable.Get(75124)] = ComputeHash(firstChunk, firstLength);
                        var tasks = new List<Task>();
                        // All stream reads happen on this thread before each task starts, so the
                        // order of bytes in the file matches the chunk index order. The tasks
                        // never touch the stream.
                        for (int position = ConstantTable.Get(75128); position < chunkCount; position += ConstantTable.Get(75144)) {
                            byte[] chunk = new byte[ConstantTable.Get(75132)];
                            int chunkLength = stream.Read(chunk, ConstantTable.Get(75136), ConstantTable.Get(75140));
                            // A zero-byte read means end of file, so no more middle chunks are
                            // queued.
                            if (chunkLength == 0) {
                                break;
                            }
                            // The index is copied into a fresh local so each lambda captures its
                            // own chunk number rather than the changing loop variable.
                            int index = position;
                            // Each task sends its chunk concurrently over the shared client and
                            // records its hash. The hash is computed only after the send returns.
                            tasks.Add(System.Threading.Tasks.Task.Run<string>(() => {
                                string result = SendChunk(client, fileName, Enumerable.Take(chunk, chunkLength).ToArray(), index, uploadId, parts, ConstantTable.Get(89720), ConstantTable.Get(89724) != 0, ConstantTable.Get(89728) != 0);
                                string hash = ComputeHash(chunk, chunkLength);
                                // Writes from the parallel tasks to the shared dictionary are
                                // serialised on the dictionary object.
                                lock (parts) {
                                    parts[index] = hash;
                                }
                                return result;
                            }));
                        }
                        // Blocks until every middle chunk has finished. Any task failure surfaces
                        // here and reaches the catch below.
                        System.Runtime.CompilerServices.TaskAwaiter allChunks = Task.WhenAll(tasks).GetAwaiter();
                        allChunks.GetResult();
                        byte[] lastChunk = new byte[ConstantTable.Get(75148)];
                        int lastLength = stream.Read(lastChunk, ConstantTable.Get(75152), ConstantTable.Get(75156));
                        // The last chunk's hash is stored before it is sent, so the final
                        // SendChunk receives a complete set of chunk hashes.
                        parts[chunkCount] = ComputeHash(lastChunk, lastLength);
                        string response = SendChunk(client, fileName, Enumerable.Take(lastChunk, lastLength).ToArray(), chunkCount, uploadId, parts, ConstantTable.Get(75160), ConstantTable.Get(75164) != 0, ConstantTable.Get(75168) != 0);
                        logger.Info(string.Concat(StringTable.Get(239215), localPath, StringTable.Get(296148), uploadId));
                        // Only the response to the final chunk is deserialized into the returned
                        // FileRef.
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<FileRef>(response);
                    } catch (Exception ex) {
                        logger.LogError(string.Concat(StringTable.Get(296227), ex.Message));
                        throw;
                    }
                } finally {
                    if (stream != null) {
                        stream.Dispose();
                    }
                }
            } finally {
                if (client != null) {
                    client.Dispose();
                }
            }
        }
        /// <summary>
        /// Avoids a doubled separator: a parent that already ends with the separator string is
        /// joined directly, and otherwise one separator is inserted. A null parentPath throws
        /// NullReferenceException on EndsWith.
        /// </summary>
        private string CombinePath(string parentPath, string folderName) {
            if (parentPath.EndsWith(StringTable.Get(33653))) {
                return string.Concat(parentPath, folderName);
            }
            return string.Concat(parentPath, StringTable.Get(33653), folderName);
        }
        /// <summary>
        /// A blank path is logged and rejected with InvalidOperationException. A path equal to the
        /// bare separator is returned as is. Any other path is split on a single character taken
        /// from ConstantTable, each segment is passed through UrlEncoder, and the segments are
        /// joined back with the separator string.
        /// </summary>
        private string EncodePath(string path) {
            if (string.IsNullOrWhiteSpace(path)) {
                logger.LogError(StringTable.Get(297020));
                throw new InvalidOperationException(StringTable.Get(297020));
            }
            if (path == StringTable.Get(33653)) {
                return path;
            }
            string value = path;
            char[] separators = new char[ConstantTable.Get(75180)];
            separators[ConstantTable.Get(75184)] = (char)ConstantTable.Get(75188);
            // Encoding segment by segment keeps the separators between segments literal, while
            // characters inside each segment are escaped.
            var segments = Enumerable.Select<string, string>(value.Split(separators), segment => {
                return UrlEncoder.Invoke(segment);
            }).ToList<string>();
            return string.Join(StringTable.Get(33653), segments);
        }
        /// <summary>
        /// Hashes the first count bytes of the buffer with SHA-512, so the unused tail of a partly
        /// filled chunk buffer is ignored. BitConverter.ToString gives hyphen-separated uppercase
        /// hex pairs; the StringTable entry is removed from that text and the result is lowercased.
        /// </summary>
        private string ComputeHash(byte[] buffer, int count) {
            var sha = SHA512.Create();
            try {
                return LowerCaser.Invoke(BitConverter.ToString(sha.ComputeHash(buffer, ConstantTable.Get(75192), count)).Replace(StringTable.Get(10358), ""));
            } finally {
                if (sha != null) {
                    sha.Dispose();
                }
            }
        }
        /// <summary>
        /// Sorts the chunk hashes by index, concatenates them, hashes the UTF-8 bytes with SHA-512,
        /// and formats the hex result together with the first and last chunk numbers. For example,
        /// {2:"bb", 1:"aa"} is hashed as "aabb". An empty dictionary makes Aggregate throw
        /// InvalidOperationException.
        /// </summary>
        private string ComputePartsHash(IDictionary<int, string> parts, int firstChunk, int lastChunk) {
            var sha = SHA512.Create();
            try {
                string joined = Enumerable.Aggregate<string>(Enumerable.Select<KeyValuePair<int, string>, string>(Enumerable.OrderBy<KeyValuePair<int, string>, int>(parts, part => part.Key), part => part.Value), (left, right) => {
                    return string.Concat(left, right);
                });
                byte[] bytes = Encoding.UTF8.GetBytes(joined);
                string hash = LowerCaser.Invoke(BitConverter.ToString(sha.ComputeHash(bytes)).Replace(StringTable.Get(10358), ""));
                return string.Format(StringTable.Get(297079), firstChunk, lastChunk, hash);
            } finally {
                if (sha != null) {
                    sha.Dispose();
                }
            }
        }
    }
}
