using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Talnelia._360Sync.Platform.Extension;

namespace App {
    internal sealed partial class FolderClient {
        /// <summary>
        /// The listing of a folder path, kept per user and path; with useCache false it is read
        /// again and replaces the kept one.
        /// </summary>
        public FolderListing GetFolderListing(string folderPath, bool useCache) {
            var key = (CurrentUser?.Id ?? 0L, folderPath);
            if (useCache && folderCache.TryGetValue(key, out FolderListing cached)) {
                return cached;
            }
            FolderListing listing = GetFolder(folderPath);
            folderCache[key] = listing;
            return listing;
        }

        private FolderListing GetRemoteFolder(string folderPath, bool useCache) => GetFolderListing(folderPath, useCache);

        public FolderListing GetFolderById(string folderId, bool useCache) {
            return responseHandler.Execute<FolderListing>(StringTable.Get(218757), ApiEndpoints2.FileEndpoints.JoinFolderUrl(folderId), null, null, null, HttpResponseMessageActionHolder.Value);
        }

        /// <summary>This client as the connection of the given user.</summary>
        public IIntegrationConnection CreateConnection(string userId, string connectionName, string version) {
            return new IntegrationConnection(this, userId, connectionName, version);
        }

        /// <summary>
        /// Sends one chunk of a chunked upload (chunks are numbered from 1 on the wire). The first
        /// chunk goes without an upload id and its reply's upload id is returned; later chunks
        /// return the reply body.
        /// </summary>
        private string SendChunk(HttpClient client, string fileName, byte[] data, int index, string uploadId, IDictionary<int, string> parts, int retries, bool withChecksum, bool isLast) {
            for (int attempt = 0; ; attempt++) {
                using (var request = new HttpRequestMessage(HttpMethod.Post, EncodePath(fileName)) { Content = new ByteArrayContent(data) }) {
                    request.Headers.Add("X-Egnyte-Chunk-Num", (index + 1).ToString());
                    if (!string.IsNullOrEmpty(uploadId)) {
                        request.Headers.Add("X-Egnyte-Upload-Id", uploadId);
                    }
                    if (withChecksum) {
                        request.Headers.Add("X-Egnyte-Chunk-Sha512-Checksum", ComputeHash(data, data.Length));
                    }
                    if (isLast) {
                        request.Headers.Add("X-Egnyte-Last-Chunk", "true");
                    }
                    HttpResponseMessage response = client.SendAsync(request).GetAwaiter().GetResult();
                    string body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (response.IsSuccessStatusCode) {
                        return string.IsNullOrEmpty(uploadId) && response.Headers.TryGetValues("X-Egnyte-Upload-Id", out IEnumerable<string> ids) ? ids.First() : body;
                    }
                    if (attempt >= retries) {
                        ResponseHandler.ThrowForStatus(response, body);
                    }
                }
            }
        }
    }
}
