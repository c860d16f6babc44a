namespace App
{
    /// <summary>
    /// Fluent contract for a model upload; each With method returns the builder.
    /// </summary>
    internal interface IUploadBuilder : IServerConfig<IUploadBuilder>
    {
        string FileFullPath { get; set; }

        string FileName { get; set; }

        string ApiKey { get; set; }

        string ApiSecret { get; set; }

        string CompanyId { get; set; }

        string ProjectId { get; set; }

        string GlueTargetFolderGuid { get; set; }

        string ResponseFormat { get; set; }

        string AuthorizationToken { get; set; }

        IUploadBuilder WithFileFullPath(string fileFullPath);

        IUploadBuilder WithFileName(string fileName);

        IUploadBuilder WithApiKey(string apiKey);

        IUploadBuilder WithApiSecret(string apiSecret);

        IUploadBuilder WithCompanyId(string companyId);

        IUploadBuilder WithProjectId(string projectId);

        IUploadBuilder WithFolderGuid(string folderGuid);

        IUploadBuilder WithResponseFormat(string responseFormat);

        IUploadBuilder WithAuthorizationToken(string authorizationToken);
    }
}
