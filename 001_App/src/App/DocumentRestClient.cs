using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Talnelia.Common.Config;
using Talnelia.Seldedex.Dto.Document;
using Talnelia.Seldedex.Dto.Folder;
using WelvaVia.Logging;

namespace App
{
    /// <summary>
    /// Document requests of a session: listing a folder, downloading a document with its related
    /// items, and the two forms of upload. Replies are returned as text.
    /// </summary>
    internal sealed class DocumentRestClient : SeldedexServiceBase
    {
        private Logger _ServiceLogger = new Logger(new Config().SYNC_LOGGER_FILE, typeof(DocumentRestClient), null);

        public DocumentRestClient(string cookie) : base(cookie) { }

        protected override Logger ServiceLogger { get => _ServiceLogger; set => _ServiceLogger = value; }

        public string GetDocumentList(SeldedexFolder folder) => LogFullExceptions(() => PerformPostWithJsonResponse(StringTable2.Get(133338), PathCombiner.Combine(folder.FolderID, "documents"), null, true));

        public Task<DownloadResults> DownloadDocumentAsync(SeldedexDocument document, string filePath) => DownloadAsync(PathCombiner.Combine(document.DocumentId, "download"), filePath);

        public Task<DownloadResults> DownloadMarkupsAsync(SeldedexDocument document, string filePath) => DownloadAsync(PathCombiner.Combine(document.DocumentId, "markups"), filePath);

        public Task<DownloadResults> DownloadAttachmentsAsync(SeldedexDocument document, string filePath) => DownloadAsync(PathCombiner.Combine(document.DocumentId, "attachments"), filePath);

        public string UploadDocument(SeldedexFolder folder, string fileName, string filePath, Dictionary<string, string> form) => LogFullExceptions(() =>
        {
            var content = new MultipartFormDataContent();
            foreach (var field in form)
            {
                content.Add(new StringContent(field.Value ?? string.Empty), field.Key);
            }
            content.Add(new ByteArrayContent(File.ReadAllBytes(filePath)), "file", fileName);
            return PerformPostWithJsonResponse(StringTable2.Get(133338), PathCombiner.Combine(folder.FolderID, "upload"), content, true);
        });

        public string UploadDocumentWithCustomAttributes(SeldedexFolder folder, string fileName, string filePath, string uploadDetails) => LogFullExceptions(() =>
        {
            var content = new MultipartFormDataContent();
            content.Add(new StringContent(uploadDetails ?? string.Empty), "details");
            content.Add(new ByteArrayContent(File.ReadAllBytes(filePath)), "file", fileName);
            return PerformPostWithJsonResponse(StringTable2.Get(133338), PathCombiner.Combine(folder.FolderID, "uploadwithattributes"), content, true);
        });

        /// <summary>
        /// A thrown exception is kept in the result instead of escaping; a failed reply is kept as
        /// the result's error (read from its body when it is one) and nothing is written.
        /// </summary>
        private Task<DownloadResults> DownloadAsync(string url, string filePath)
        {
            var results = new DownloadResults();
            try
            {
                using (HttpResponseMessage response = Send(StringTable2.Get(218757), url, null))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        results.IsError = true;
                        if (ResponseDeserializer.TryDeserialize(response.Content.ReadAsStringAsync().GetAwaiter().GetResult(), out Talnelia.Seldedex.Dto.Validation.APIError error))
                        {
                            results.Error = error;
                        }
                    }
                    else
                    {
                        File.WriteAllBytes(filePath, response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult());
                    }
                }
            }
            catch (System.Exception ex)
            {
                results.IsException = true;
                results.Exception = ex;
            }
            return Task.FromResult(results);
        }
    }
}
