/*
 * Declares a weekly recurrence value and two contracts: one for moving files between local paths
 * and remote folders, items and versions, and one for uploading files and downloading models
 * through credentialed requests that return response objects.
 */
namespace App {
    /// <summary>
    /// Holds a week interval together with the Task Scheduler library's DaysOfTheWeek value, which
    /// can combine several days.
    /// </summary>
    internal struct WeeklySchedule {
    public ushort WeeksInterval;

    public Microsoft.Win32.TaskScheduler.DaysOfTheWeek DaysOfTheWeek;
}

internal interface IFileSyncService
{
    void Initialize();

    bool IsFileChanged(bool compareContent, FileEntry4 sourceFile, FileEntry4 targetFile);

    DocumentFolder GetFolder(string folderPath, bool createIfMissing = true);

    FolderItem5 GetItem(string folderId, string itemName);

    bool ItemExists(string itemId);

    bool FolderExists(string folderPath);

    void DownloadFile(FileEntry4 file, string localPath);

    FileVersion UploadFile(string localPath, string folderPath, FileEntry4 existingFile, Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo syncInfo);

    void Disconnect();
}

internal interface IGlueTransferClient : IAuthContract
{
    ModelUploadCallDto ModelUploadCallDto
    {
        get;
        set;
    }

    ModelDownloadCallDto ModelDownloadCallDto
    {
        get;
        set;
    }

    /// <summary>
    /// This overload takes the file explicitly; the one below relies on the request alone.
    /// </summary>
    Talnelia.Bim360.Glue.Dto.Response.V1.GlueUploadFileResponseDto_V1 UploadFile(IUploadBuilder request, System.IO.FileInfo file);

    Talnelia.Bim360.Glue.Dto.Response.V1.GlueUploadFileResponseDto_V1 UploadFile(IUploadBuilder request);

    ApiResponse2 DownloadModel(IApiCredentials request, string modelId);

    ApiResponse2 GetFolderModels(IApiCredentials request, string folderId);
}
}
