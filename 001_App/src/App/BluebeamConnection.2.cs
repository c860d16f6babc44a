using System;
using System.Collections.Generic;
using System.Net.Http;

namespace App
{
    internal sealed partial class BluebeamConnection
    {
        /// <summary>A session of a signed-in user: the user's service host and access token.</summary>
        public BluebeamConnection(string hostUrl, string accessToken)
        {
            HttpHelper.BaseUrl = hostUrl;
            Token = new TokenResponse { access_token = accessToken, token_type = "bearer", expires_in = int.MaxValue / 2 };
        }

        /// <summary>
        /// Adds a file to a project folder: the file is created, its content put to the upload URL
        /// the reply names, and the upload confirmed. fileId is the new file's id.
        /// </summary>
        internal bool UploadFile(string inputFilePath, string fileName, string projectId, out long fileId, string comment, long folderId)
        {
            var formUrlDictionary = new Dictionary<string, string> { { "Name", fileName }, { "ParentFolderId", folderId.ToString() } };
            FolderEntry created = SendRequest<FolderEntry>(HttpMethod.Post.Method, string.Format(Endpoints.ProjectFiles, projectId), null, new FormUrlEncodedContent(formUrlDictionary), null);
            fileId = created.id;
            return UploadFile(inputFilePath, created.uploadContentType, created.uploadUrl) && ConfirmUpload(projectId, fileId, comment);
        }
    }

    /// <summary>Makes the integration connection of a signed-in Bluebeam client.</summary>
    internal static class BluebeamIntegrationApiClientFactory
    {
        internal static Talnelia._360Sync.Platform.Extension.IIntegrationConnection CreateClient(BluebeamConnection client, DateTime expiresAt, string userName, string connectionId)
            => new Talnelia._360Sync.Platform.Extension.IntegrationConnection(client, userName, connectionId, "");
    }
}
