using System.Collections.Generic;
using System.Threading.Tasks;

namespace App
{
    public sealed partial class FileStoreClient
    {
        /// <summary>
        /// After the segments of an upload are sent, stores the file as a new file (or a new version
        /// of the file of the same name) in the folder, under the project or, with a scope id, under
        /// that scope. The upload id is kept on the file description.
        /// </summary>
        private Task<FileVersion2> UploadLatestVersionAsync(long projectId, string uploadId, string fileName, FolderItem folder, FileIdSelector loadExisting, FolderInfo file, long? folderId, bool waitForUpload, long? scopeId)
        {
            file.upload_uuid = uploadId;
            string url = scopeId.HasValue
                ? ApiConstants.SubmittalEndpoints.SubmittalSpecUrl
                : OneValueFormatter.Format(ApiConstants.ProjectEndpoints.ProjectFoldersUrl, projectId);
            Dictionary<string, string> headers = scopeId.HasValue ? HttpHelpers.AddTimestamp(scopeId.Value, NoHeaders.Value) : null;
            return Task.Run(() => UploadFileVersion(projectId, url, headers, folder, loadExisting, file, folderId));
        }
    }
}
