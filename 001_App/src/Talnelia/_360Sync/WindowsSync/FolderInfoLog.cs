namespace Talnelia._360Sync.WindowsSync
{
    /// <summary>
    /// The log of a folder sync: its entries go to the integration's log.
    /// </summary>
    internal static class FolderInfoLog
    {
        internal static void AddLogEntry(this FileSync.FolderInfo folder, string entry)
        {
            FileSync.logger.Info(entry);
        }
    }
}
