namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync
    {
        /// <summary>
        /// Renames the index entry of a synced file, so the next run finds the file under the
        /// name that carries its remote id and stamp.
        /// </summary>
        internal static void UpdateEntry(string fileKey, string newName, FileSyncInfo info)
        {
            info.SyncIndex.GetOrAddProject(info.IndexFileName).UpdateFileKey(fileKey, newName);
        }

        /// <summary>
        /// Records the remote id a synced file is stored under in its index entry.
        /// </summary>
        internal static void AssignId(FileSyncInfo info, string remoteId)
        {
            info.SyncIndex.GetOrAddProject(info.IndexFileName).GetOrAddFile(info.SourceFileName, out bool found).DestinationFileId = remoteId;
        }
    }
}
