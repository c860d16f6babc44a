/*
 * Declares an internal contract for creating a named folder beneath a parent folder in a project.
 */
using Talnelia.Bim360.Glue.Dto.Response.V1;

namespace App
{
    internal interface IFolderService
    {
        CreateFolderResponseDto_V1 CreateFolder(IApiCredentials credentials, string projectId, string parentFolderId, string folderName);
    }
}
