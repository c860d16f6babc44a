using System.IO;
using System.Net;
using System.Text;
using Talnelia.Bim360.Glue.Dto.Response.V1;
using WelvaVia.Logging;

namespace App
{
    /// <summary>
    /// Model calls of a Glue account: upload a model file into a project folder, list the models
    /// of a folder and fetch one model.
    /// </summary>
    internal sealed class GlueTransferClient : ServiceBase, IGlueTransferClient
    {
        private const string ModelUploadPath = "model/upload";
        private const string FolderModelsPath = "model/list";
        private const string ModelDownloadPath = "model/info";

        public GlueTransferClient(Logger logger) : base(logger)
        {
        }

        public ModelUploadCallDto ModelUploadCallDto { get; set; }

        public ModelDownloadCallDto ModelDownloadCallDto { get; set; }

        /// <summary>
        /// Posts the file as a form upload to the signed address and reads the service's reply.
        /// </summary>
        public GlueUploadFileResponseDto_V1 UploadFile(IUploadBuilder request, FileInfo file)
        {
            ModelUploadCallDto = new ModelUploadCallDto(request);
            ModelUploadCallDto.BuildSignedUrl(ModelUploadPath, "POST");
            using (var client = new WebClient())
            {
                byte[] reply = client.UploadFile(ModelUploadCallDto.FullUrl + ModelUploadCallDto.AuthorizationToken, file.FullName);
                return CreateSerializer().Deserialize<GlueUploadFileResponseDto_V1>(Encoding.UTF8.GetString(reply));
            }
        }

        public GlueUploadFileResponseDto_V1 UploadFile(IUploadBuilder request)
        {
            return UploadFile(request, new FileInfo(request.FileFullPath));
        }

        public ApiResponse2 GetFolderModels(IApiCredentials credentials, string folderId)
        {
            ModelDownloadCallDto = new ModelDownloadCallDto(credentials);
            ModelDownloadCallDto.BuildSignedUrl(FolderModelsPath, "folder_id", folderId);
            return SendRequest(ModelDownloadCallDto, 0, 0);
        }

        public ApiResponse2 DownloadModel(IApiCredentials credentials, string modelId)
        {
            ModelDownloadCallDto = new ModelDownloadCallDto(credentials);
            ModelDownloadCallDto.BuildSignedUrl(ModelDownloadPath, "model_id", modelId);
            return SendRequest(ModelDownloadCallDto, 0, 0);
        }
    }

    /// <summary>
    /// Signed upload call: the account values come from the upload builder, and the project,
    /// target folder and file name are added to the query.
    /// </summary>
    internal sealed class ModelUploadCallDto : GlueCall
    {
        private readonly IUploadBuilder request;

        public ModelUploadCallDto(IUploadBuilder request)
            : base(new GlueConnectionBuilder().WithCompanyId(request.CompanyId).ApplyServerLocation(request.ServerLocation)
                .WithApiKey(request.ApiKey).WithApiSecret(request.ApiSecret).WithAuthorizationToken(request.AuthorizationToken))
        {
            this.request = request;
        }

        public void BuildSignedUrl(string resourcePath, string httpMethod)
        {
            Signed.BuildSignedUrl(resourcePath, "", httpMethod);
            AddParameter("auth_token", request.AuthorizationToken);
            AddParameter("project_id", request.ProjectId);
            AddParameter("folder_id", request.GlueTargetFolderGuid);
            AddParameter("file_name", request.FileName);
            AddParameter("format", request.ResponseFormat);
        }
    }

    /// <summary>
    /// Signed read call for one model or folder, named by one id parameter.
    /// </summary>
    internal sealed class ModelDownloadCallDto : GlueCall
    {
        private readonly IApiCredentials credentials;

        public ModelDownloadCallDto(IApiCredentials credentials) : base(credentials)
        {
            this.credentials = credentials;
        }

        public void BuildSignedUrl(string resourcePath, string idName, string id)
        {
            Signed.BuildSignedUrl(resourcePath, "", "GET");
            AddParameter("auth_token", credentials.AuthorizationToken);
            AddParameter(idName, id);
        }
    }
}
