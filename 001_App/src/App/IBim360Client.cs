using System.Collections.Generic;
using System.Threading.Tasks;
using Talnelia.Bim360.Glue.Dto.Response.V1;

namespace App
{
    /// <summary>
    /// A signed-in Glue account: its projects, the loaded project with its folder tree, folder
    /// creation and model upload.
    /// </summary>
    internal interface IBim360Client : IServerConfig<IBim360Client>
    {
        ProjectInfoResponseDto_V1 ProjectInfo { get; }

        /// <summary>
        /// Loads the project's details and folder tree; true when they were loaded.
        /// </summary>
        bool Logout(string projectId);

        CreateFolderResponseDto_V1 CreateFolder(string projectId, string folderName, string parentFolderId);

        bool FileExists(string folderPath, string fileName, string projectId);

        GlueUploadFileResponseDto_V1 UploadFile(string folderPath, string fileName, string projectId, string folderGuid, string objectName = null);

        Task<Dictionary<string, string>> GetBim360Projects();

        Task<ProjectInfoResponseDto_V1> GetBim360ProjectById(string projectId);
    }
}
