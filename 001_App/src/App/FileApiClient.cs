/*
 * Wraps a remote file API. Each public call builds a URL from ApiConstants, gets an HTTP client
 * from ApiGateway and sends through the inherited serializer, using the base class's Log,
 * Transport, Endpoints, isValidated and context. A document upload runs in a fixed order:
 * CreateUpload hashes the file in chunks and posts a manifest, SegmentUploader sends the segments
 * and returns their etags, and SendTags posts those etags. Other calls list or find-or-create
 * albums, query and create records, map images to ProjectFile records and save attachments behind
 * a folder check. Most public methods log a caught exception as JSON and rethrow it.
 */
using WelvaVia.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;

namespace App
{
    public sealed partial class FileApiClient : ApiClientBase4
    {
        /// <summary>
        /// 200 * 1024 * 1024 = 209,715,200 bytes; the L suffix makes the multiplication run in
        /// long.
        /// </summary>
        private const long MaxFileSizeBytes = 200L * 1024 * 1024;

        /// <summary>
        /// The base class builds the shared members from the given context.
        /// </summary>
        public FileApiClient(ApiClient2 StorageContext) : base(StorageContext)
        {
        }

        /// <summary>
        /// Posts only form fields (the file name and the content type chosen by GetContentType) to
        /// the connection's submittal history URL; no file bytes are read or sent here.
        /// </summary>
        private UploadTarget UploadFile(long sharepointConnectionId, string filename)
        {
            try
            {
                var url = string.Format(ApiConstants.SubmittalEndpoints.SubmittalHistoryUrl, sharepointConnectionId);

                var httpClient = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64788) != 0, null);

                // Path.GetExtension keeps the leading dot and returns an empty string when there
                // is no extension, which reaches GetContentType's fallback; lowercasing makes
                // "X.PDF" and "x.pdf" match the same entry.
                var contentType = GetContentType(Path.GetExtension(filename).ToLower());

                var uploadContent = new MultipartFormDataContent();
                uploadContent.Add(new StringContent(filename), "filename");
                uploadContent.Add(new StringContent(contentType), "filepath");
                uploadContent.Add(new StringContent("testing file"), "description");

                return serializer.SendRequest<UploadTarget>(httpClient, HttpMethod.Post.ToString(),
                   url, null, uploadContent, null, null);
            }
            catch (Exception ex)
            {
                // The bare throw rethrows the same exception with its stack intact, so callers see
                // the failure after it has been logged.
                Log.Info(string.Format(StringTable2.Get(227142), StringTable2.Get(243076), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Compares the lowercased extension with string-table entries in order; the third branch
        /// and the final fallback return the same value, so any unmatched extension gets that type.
        /// </summary>
        private static string GetContentType(string extension)
        {
            if (extension == StringTable2.Get(67846))
            {
                return StringTable2.Get(243113);
            }
            if (extension == StringTable2.Get(97245))
            {
                return StringTable2.Get(243132);
            }
            if (extension == StringTable2.Get(67837) || extension == StringTable2.Get(67826) || extension == StringTable2.Get(97256))
            {
                return StringTable2.Get(243153);
            }
            return StringTable2.Get(243153);
        }

        /// <summary>
        /// Returns null when CreateUpload returns null; otherwise the result carries the server's
        /// upload uuid and the first segment's URL.
        /// </summary>
        public UploadTarget UploadDocument(long sharepointConnectionId, string filePath)
        {
            try
            {
                var fileName = Path.GetFileName(filePath);
                var upload = CreateUpload(sharepointConnectionId, fileName, filePath);
                if (upload != null)
                {
                    // GetAwaiter().GetResult() blocks until every segment is sent and rethrows the
                    // task's own exception rather than an AggregateException.
                    List<string> etags = SegmentUploader.UploadAsync(filePath, upload).GetAwaiter().GetResult();
                    // Must run after the segment upload, because the etags it posts only exist
                    // once SegmentUploader has finished.
                    SendTags(Endpoints.id, upload.uuid, etags);

                    return new UploadTarget
                    {
                        Uuid = upload.uuid,
                        Url = upload.segments?.FirstOrDefault()?.url,
                        ErrorMessage = null
                    };
                }
                return null;
            }
            catch (Exception ex)
            {
                Log.Info(string.Format(StringTable2.Get(227142), StringTable2.Get(243174), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        public List<PhotoAlbum2> ListItems(long sharepointConnectionId)
        {
            try
            {
                var url = string.Format(ApiConstants.WorkflowEndpoints.WorkflowUrl, sharepointConnectionId);

                var httpClient = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64792) != 0, null);

                var headers = new Dictionary<string, string>();
                // The connection id goes both into the URL and into this header.
                headers.Add("SharepointConnectionId", sharepointConnectionId.ToString());

                return serializer.SendRequest<List<PhotoAlbum2>>(httpClient, HttpMethod.Get.ToString(),
                                   url, headers, null, null, EnsureSuccess);
            }
            catch (Exception ex)
            {
                Log.Info(string.Format(StringTable2.Get(227142), StringTable2.Get(243209), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Headers are optional filters: a null maxFileSizeBytes adds no size header, and
        /// onlyPdfFiles adds its header only when it is exactly true, so null and false behave the
        /// same.
        /// </summary>
        public List<ImageFile> QueryRecords(
         long sharepointConnectionId,
         long? maxFileSizeBytes = null,
         bool? onlyPdfFiles = false)
        {
            try
            {
                var url = string.Format(ApiConstants.TemplateEndpoints.TemplateUrl, sharepointConnectionId);

                var httpClient = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64796) != 0, null);

                var headers = new Dictionary<string, string>();
                headers.Add("SharepointConnectionId", sharepointConnectionId.ToString());
                if (maxFileSizeBytes != null)
                {
                    // The value is sent as its decimal text, e.g. 1048576 becomes "1048576".
                    headers.Add("MaxFileSizeBytes", maxFileSizeBytes.ToString());
                }
                if (onlyPdfFiles == true)
                {
                    headers.Add("OnlyPdfFiles", StringTable2.Get(186802));
                }

                return serializer.SendRequest<List<ImageFile>>(httpClient, HttpMethod.Get.ToString(),
                                  url, headers, null, null, EnsureSuccess);
            }
            catch (Exception ex)
            {
                Log.Info(string.Format(StringTable2.Get(227142), StringTable2.Get(243310), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        public ImageFile SubmitReport(
           string name,
           string description,
           long sharepointConnectionId,
           long templateId,
           bool? includeDetails = false)
        {
            try
            {
                var url = string.Format(ApiConstants.TemplateEndpoints.TemplateListUrl, sharepointConnectionId);

                var httpClient = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64804) != 0, null);

                var headers = new Dictionary<string, string>();
                headers.Add("SharepointConnectionId", sharepointConnectionId.ToString());

                var uploadContent = new MultipartFormDataContent();
                uploadContent.Add(new StringContent(name), StringTable2.Get(243331));
                uploadContent.Add(new StringContent(description), StringTable2.Get(243354));
                uploadContent.Add(new StringContent(templateId.ToString()), StringTable2.Get(243375));
                // A nullable bool's ToString gives "True" or "False", lowercased to "true" or
                // "false"; a null includeDetails gives an empty string.
                uploadContent.Add(new StringContent(includeDetails.ToString().ToLower()), StringTable2.Get(243424));

                return serializer.SendRequest<ImageFile>(httpClient, HttpMethod.Post.ToString(),
                       url, headers, uploadContent, null, null);
            }
            catch (Exception ex)
            {
                Log.Info(string.Format(StringTable2.Get(227142), StringTable2.Get(243453), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        public FolderItem FetchAccount(long sharepointConnectionId, long albumId)
        {
            try
            {
                // The company id and the connection id are separate values: the first picks the
                // client, the second goes into the header.
                long companyId = Endpoints.id;
                var url = string.Format(ApiConstants.WorkflowEndpoints.WorkflowContentsUrl, albumId);

                var headers = new Dictionary<string, string>();
                headers.Add("SharepointConnectionId", sharepointConnectionId.ToString());

                var httpClient = ApiGateway.CreateClient(Log, Transport, companyId, isValidated, FeatureFlags.Get(64808) != 0, null);

                // ShouldRetry decides from the response whether to retry, and ThrowOnError turns
                // one configured status code into a request exception.
                var album = serializer.SendRequest<PhotoAlbum2>(httpClient, HttpMethod.Get.ToString(),
                                   url, headers, null, ShouldRetry, ThrowOnError);

                // An album with a null or empty name counts as not found and gives null rather
                // than a FolderItem.
                if (!string.IsNullOrEmpty(album.name))
                {
                    return new FolderItem
                    {
                        id = album.id,
                        name = album.name,
                        Description = album.Description,
                        name_with_path = string.Concat(StringTable2.Get(243476), album.name)
                    };
                }
                return null;
            }
            catch (Exception ex)
            {
                Log.Info(string.Format(StringTable2.Get(227142), StringTable2.Get(243491), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Copies fields one to one and builds a single FileVersion2 from the same image, so the
        /// record always has exactly one version.
        /// </summary>
        public ProjectFile MapToRecord(ImageFile image)
        {
            try
            {
                // name_with_path joins a table prefix, the category name, a table separator and
                // the file name; a null category name adds nothing under string.Concat.
                return new ProjectFile
                {
                    id = image.id,
                    name = image.filename,
                    description = image.description,
                    size = image.size,
                    ContentType = image.ContentType,
                    created_at = image.created_at,
                    updated_at = image.updated_at,
                    name_with_path = string.Concat(StringTable2.Get(243476), image.image_category_name, StringTable2.Get(33653), image.filename),
                    CreatedBy = image.CreatedBy,
                    @private = FeatureFlags.Get(64812) != 0,
                    is_tracked = FeatureFlags.Get(64816) != 0,
                    file_versions = new[]
                    {
                        new FileVersion2
                        {
                            // The version id is derived only from the file name, so neither
                            // content nor timestamps affect it.
                            id = HttpHelpers.Sha256ToLong(image.filename),
                            updated_at = image.updated_at,
                            size = image.size,
                            created_at = image.created_at
                        }
                    }
                };
            }
            catch (Exception ex)
            {
                Log.Info(string.Format(StringTable2.Get(227142), StringTable2.Get(243516), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Find-or-create: it returns the first listed album whose name matches exactly
        /// (case-sensitive) and only posts a new album when none matches.
        /// </summary>
        public PhotoAlbum2 FindItem(long sharepointConnectionId, string name)
        {
            try
            {
                // Lists every album on each call, so every lookup costs one full list request.
                var existing = ListItems(sharepointConnectionId).FirstOrDefault(album => album.name == name);
                if (existing != null)
                {
                    return existing;
                }

                var url = string.Format(ApiConstants.WorkflowEndpoints.WorkflowListUrl);

                var httpClient = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64828) != 0, null);

                var content = new StringContent(
                    JsonConvert.SerializeObject(new { image_category = new { name, @private = FeatureFlags.Get(64832) != 0 } }),
                    Encoding.UTF8,
                    StringTable2.Get(113697));

                // Headers come from HttpHelpers.AddTimestamp for the connection instead of the
                // SharepointConnectionId dictionary used elsewhere.
                return serializer.SendRequest<PhotoAlbum2>(httpClient, HttpMethod.Post.ToString(),
                       url, HttpHelpers.AddTimestamp(sharepointConnectionId, null), content, null, null);
            }
            catch (Exception ex)
            {
                Log.Info(string.Format(StringTable2.Get(227142), StringTable2.Get(243539), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        public FileVersion2 GetFirstEntry(long sharepointConnectionId, long templateId, bool includeDetails = false)
        {
            try
            {
                var url = string.Format(ApiConstants.TemplateEndpoints.TemplateDetailUrl, templateId);

                var uploadContent = new MultipartFormDataContent();
                uploadContent.Add(new StringContent(includeDetails.ToString().ToLower()), StringTable2.Get(243424));

                var httpClient = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64836) != 0, null);

                // The HTTP method string comes from the string table rather than HttpMethod, and
                // the callback runs on the response before the body is used.
                var file = serializer.SendRequest<ProjectFile>(httpClient, StringTable2.Get(227406),
                       url, null, uploadContent, null, (response, body) =>
                       {
                           // Only a status equal to the configured code throws; the message's
                           // middle part depends on includeDetails.
                           if ((int)response.StatusCode == FeatureFlags.Get(88092))
                           {
                               throw new ProcoreRequestException(string.Concat(
                                   StringTable2.Get(333285),
                                   includeDetails ? StringTable2.Get(333428) : StringTable2.Get(333415),
                                   StringTable2.Get(10361)));
                           }
                       });

                // First() throws if the returned record has no versions; the catch logs that and
                // rethrows it.
                return file.file_versions.First();
            }
            catch (Exception ex)
            {
                Log.Info(string.Format(StringTable2.Get(227142), StringTable2.Get(239002), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Does nothing when the image has no file name.
        /// </summary>
        public void SaveAttachment(ImageFile image, string filePath)
        {
            if (image.filename != null)
            {
                var targetFolder = Path.GetDirectoryName(filePath);
                // The file name in filePath is dropped and image.filename takes its place, e.g.
                // "C:\out\a.pdf" with "b.pdf" gives "C:\out\b.pdf".
                var targetPath = Path.Combine(targetFolder, image.filename);
                // Path.Combine returns the second part unchanged when it is absolute, and ".."
                // segments can climb out, so the combined path is checked before anything is
                // written.
                if (!IsWithinFolder(targetFolder, targetPath))
                {
                    throw new InvalidOperationException("The attachment file name resolves to a location outside the target folder.");
                }
                Log.Info(string.Concat(StringTable2.Get(243572), image.filename));
                context.FetchAndSave(image.url, targetPath);
            }
        }

        /// <summary>
        /// An empty or null folder falls back to the current directory.
        /// </summary>
        private static bool IsWithinFolder(string folder, string path)
        {
            var root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            // The trailing separator stops a sibling prefix from matching: without it, root
            // "C:\data" would accept "C:\database\x".
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                root += Path.DirectorySeparatorChar;
            }
            // GetFullPath resolves ".." segments, so "C:\out\..\evil.txt" becomes "C:\evil.txt"
            // and fails the prefix test.
            var fullPath = Path.GetFullPath(path);
            // The comparison ignores case, so "C:\OUT\b.pdf" counts as inside "C:\out\".
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads the whole file once to build one checksum entry per chunk and posts them as the
        /// manifest; the server's reply says where each segment goes.
        /// </summary>
        private UploadManifest.MultipartUpload CreateUpload(long sharepointConnectionId, string fileName, string filePath)
        {
            var checksums = new List<UploadManifest.FileChecksum>();

            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                // Every chunk has this size except the last, e.g. a 25-byte file with a chunk size
                // of 10 yields entries of 10, 10 and 5 bytes.
                long chunkSize = FeatureFlags.Get(64848);
                while (stream.Position < stream.Length)
                {
                    var size = (int)Math.Min(chunkSize, stream.Length - stream.Position);
                    // A fresh buffer sized to the chunk means each hash covers exactly that
                    // chunk's bytes, with no leftover data from the previous one.
                    var buffer = new byte[size];
                    stream.Read(buffer, 0, size);
                    checksums.Add(new UploadManifest.FileChecksum
                    {
                        size = size,
                        sha256 = ComputeSha256(buffer),
                        md5 = ComputeMd5(buffer)
                    });
                }
            }

            var content = new StringContent(
                JsonConvert.SerializeObject(new { response_filename = fileName, segments = checksums }),
                Encoding.UTF8,
                StringTable2.Get(113697));

            var httpClient = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64856) != 0, null);

            return serializer.SendRequest<UploadManifest.MultipartUpload>(httpClient, HttpMethod.Post.ToString(),
                   string.Format(ApiConstants.SubmittalEndpoints.SubmittalRootUrl, sharepointConnectionId), null, content, null, null);
        }

        /// <summary>
        /// Builds a body of the form { segments: [ { etag }, ... ] } that keeps the list's order,
        /// and posts it to the project links URL for this upload id.
        /// </summary>
        public void SendTags(long projectId, string uploadId, List<string> etags)
        {
            var content = new StringContent(
                JsonConvert.SerializeObject(new { segments = etags.ConvertAll(etag => new { etag }) }),
                Encoding.UTF8,
                StringTable2.Get(113697));

            // Here projectId picks the client, and UploadDocument passes Endpoints.id for it.
            var httpClient = ApiGateway.CreateClient(Log, Transport, projectId, isValidated, FeatureFlags.Get(64860) != 0, null);

            var url = string.Format(ApiConstants.ProjectEndpoints.ProjectLinksUrl, projectId, uploadId);

            serializer.SendRequest<ProjectFile>(httpClient, StringTable2.Get(227406),
                   url, null, content, null, null);
        }

        private static string ComputeSha256(byte[] data)
        {
            using (var sha256 = SHA256.Create())
            {
                // Hex text of the digest with the string-table entry removed and lowercased;
                // ComputeMd5 uses the same format.
                return BitConverter.ToString(sha256.ComputeHash(data)).Replace(StringTable2.Get(10358), "").ToLowerInvariant();
            }
        }

        private static string ComputeMd5(byte[] data)
        {
            using (var md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(data)).Replace(StringTable2.Get(10358), "").ToLowerInvariant();
            }
        }

        /// <summary>
        /// For a failed response, retries only when the status equals one configured code; for a
        /// successful one, the answer comes from a feature flag.
        /// </summary>
        internal static bool ShouldRetry(HttpResponseMessage response)
        {
            if (!response.IsSuccessStatusCode)
            {
                return (int)response.StatusCode == FeatureFlags.Get(64868);
            }
            return FeatureFlags.Get(64872) != 0;
        }

        /// <summary>
        /// Throws only for one configured status code; any other status returns without throwing.
        /// </summary>
        internal static void ThrowOnError(HttpResponseMessage response, string body)
        {
            if ((int)response.StatusCode == FeatureFlags.Get(64876))
            {
                throw new ProcoreRequestException(StringTable2.Get(240958));
            }
        }
    }
}
