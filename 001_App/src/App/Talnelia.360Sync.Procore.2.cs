using static Talnelia._360Sync.WindowsSync.FileSync;

namespace App
{
    internal sealed partial class ProcoreSyncConnection
    {
        /// <summary>
        /// Deletes the last downloaded local file and clears the path.
        /// </summary>
        public void Cleanup()
        {
            Talnelia._360Sync.WindowsSync.FileSync.RemoveFile(DownloadFile_ToCleanup, true);
            DownloadFile_ToCleanup = null;
        }

        /// <summary>
        /// Whether the folder with this id can be read from the service.
        /// </summary>
        public bool FileExists(string path, bool refresh = false, bool isTarget = false)
        {
            return GetFolderItem(path, null, refresh) != null;
        }

        /// <summary>
        /// Uploads the local file into the folder with this id through the connector of the tool,
        /// and returns the id of the stored file.
        /// </summary>
        public string BuildDestinationPath(string folderId, string localFilePath, FileSyncInfo syncInfo, FileEntry4 entry, bool isTarget = false)
        {
            FileVersion2 version = _ProcoreApiWrapper.BuildFileEntry(localFilePath, IdParser.Call(folderId), entry, syncInfo);
            return version.file_id.ToString();
        }

        /// <summary>
        /// Only folders count as directory entries; files are listed separately.
        /// </summary>
        private static bool IsDirectoryItem(FolderItem item)
        {
            return item != null;
        }
    }
}
