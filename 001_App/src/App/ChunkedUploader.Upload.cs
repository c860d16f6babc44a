using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace App
{
    internal sealed partial class ChunkedUploader : TransferHandlerBase
    {
        /// <summary>
        /// Portfolio layout: the file goes to the current project's file list.
        /// </summary>
        private Task<FileVersion> GetDocumentAsync(string sourcePath, string fileName)
            => PostFileAsync(Endpoints.PortfolioEndpoints.FolderEndpoints.FolderFilesUrl(context.CurrentPortfolio?.ResolvedId, context.CurrentProject?.Id), sourcePath, fileName);

        /// <summary>
        /// Project layout: the file goes to the upload address.
        /// </summary>
        private Task<FileVersion> FetchPageAsync(string sourcePath, string fileName)
            => PostFileAsync(Endpoints.ProjectEndpoints.OfflineUrlBuilder.UploadFile, sourcePath, fileName);

        /// <summary>
        /// Sends the file in one multipart POST under fileName; the reply is read as the new
        /// version and a failed reply throws through ThrowForStatus.
        /// </summary>
        private async Task<FileVersion> PostFileAsync(string url, string sourcePath, string fileName)
        {
            using (HttpClient client = SyncApi.CreateClient(Log, settingsWrapper.Cache, null))
            using (MultipartFormDataContent content = new MultipartFormDataContent())
            {
                content.Add(new StringContent(fileName), "name");
                content.Add(new ByteArrayContent(File.ReadAllBytes(sourcePath)), "file", Path.GetFileName(sourcePath));
                HttpResponseMessage response = await client.PostAsync(SyncApi.TransformValue(url), content);
                string body = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    ApiResponseHandler.ThrowForStatus(response, body);
                }
                return JsonConvert.DeserializeObject<FileVersion>(body);
            }
        }

        /// <summary>
        /// Creates the named folder under the parent folder; the reply is read as the new folder.
        /// </summary>
        public FolderItem5 CreateFolder(string projectId, string portfolioId, string parentId, string name)
        {
            string json = JsonConvert.SerializeObject(new Dictionary<string, string> { { "name", name }, { "parentId", parentId } });
            return context.ApiClient.SendRequest<FolderItem5>(StringTable.Get(133338), BuildItemUrl(projectId, portfolioId), null, new StringContent(json, Encoding.UTF8, StringTable.Get(113697)), null, null);
        }
    }
}
