/*
 * Uploads a local file into the context's current folder and returns the created file's id, name
 * and size. Files over 50 MiB are passed to FetchDocumentAsync for chunked upload, while smaller
 * ones go whole as one multipart POST. SyncApi is re-initialized when its host differs from the
 * context's, before a client is created.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace App {
    internal sealed partial class ChunkedUploader : TransferHandlerBase {
        /// <summary>
        /// Throws ArgumentNullException when the path is empty or names no existing file, or when
        /// fileName is empty.
        /// </summary>
        internal async Task<FileVersion> GetDocument(string url, string fileName) {
            if (string.IsNullOrEmpty(url) || !File.Exists(url)) {
                throw new ArgumentNullException("fileLoc");
            }

            if (string.IsNullOrEmpty(fileName)) {
                throw new ArgumentNullException("fileName", "Did not receive a filename.");
            }

            long num = new FileInfo(url).Length;
            string name = Path.GetFileName(url);
            // 52428800 is 50 × 1024 × 1024, so a 60,000,000-byte file takes the chunked path,
            // while a file of exactly 52,428,800 bytes is posted in one request.
            if (num > 52428800L) {
                Log.Info("This file is too big to upload in one piece. Uploading in chunks.", num);
                return await FetchDocumentAsync(url, fileName, name);
            }

            MultipartFormDataContent multipartFormDataContent = new MultipartFormDataContent();
            try {
                // SyncApi keeps its host between calls, so it is re-initialized only when this
                // context targets a different host.
                if (SyncApi.ServiceHost != context.ServiceHost) {
                    SyncApi.Initialize(context.ServiceHost);
                }

                HttpClient httpClient = SyncApi.CreateClient(Log, settingsWrapper.Settings, null);
                try {
                    // Builds the target from the folder-files URL plus "/" and fileName, passed
                    // through TransformValue. Portfolio may be null here, but Folder is
                    // dereferenced directly.
                    string text = SyncApi.TransformValue(Endpoints.PortfolioEndpoints.FolderEndpoints.FolderFilesUrl(context.Portfolio?.Id, context.Folder.Id) + "/" + fileName);
                    multipartFormDataContent.Add(new StringContent(fileName), "name");
                    // The whole file is read into memory, which is bounded by the 50 MiB check
                    // above.
                    ByteArrayContent byteArrayContent = new ByteArrayContent(File.ReadAllBytes(url));
                    byteArrayContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
                    multipartFormDataContent.Add(byteArrayContent, "file", name);
                    HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(text, multipartFormDataContent);
                    // A non-success status throws before the body is read or parsed.
                    httpResponseMessage.EnsureSuccessStatusCode();
                    string strContent = await httpResponseMessage.Content.ReadAsStringAsync();
                    FileMetadata3 filesResponseApi = JsonConvert.DeserializeObject<FileMetadata3>(strContent);
                    FileVersion fileResult = new FileVersion();
                    fileResult.id = filesResponseApi.id;
                    fileResult.name = filesResponseApi.name;
                    fileResult.sizeInBytes = filesResponseApi.sizeInBytes;
                    fileResult.sizeInBytes = filesResponseApi.sizeInBytes.Value;
                    return fileResult;
                }
                finally {
                    if (httpClient != null) {
                        httpClient.Dispose();
                    }
                }
            }
            finally {
                if (multipartFormDataContent != null) {
                    multipartFormDataContent.Dispose();
                }
            }
        }
    }
}
