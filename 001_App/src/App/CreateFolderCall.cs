namespace App
{
    /// <summary>
    /// Signed call that creates a folder in a project under a parent folder.
    /// </summary>
    internal sealed class CreateFolderCall : GlueCall
    {
        public CreateFolderCall(IApiCredentials credentials) : base(credentials)
        {
        }

        public void BuildSignedUrl(string resourcePath, string urlstring, string httpMethod, string projectId, string folderName, string parentFolderId,
            bool IsAutodeskServiceAccountSecure = true, bool IsAutodeskAuthorizationV1 = true)
        {
            Signed.BuildSignedUrl(resourcePath, urlstring, httpMethod, IsAutodeskServiceAccountSecure, IsAutodeskAuthorizationV1);
            AddParameter("project_id", projectId);
            AddParameter("folder_name", folderName);
            AddParameter("parent_folder_id", parentFolderId);
        }
    }
}
