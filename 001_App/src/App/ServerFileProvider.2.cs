namespace App
{
    using System.Collections.Generic;
    using System.Linq;
    using Talnelia._360Sync.WindowsSync;

    internal sealed partial class ServerFileProvider
    {
        /// <summary>
        /// The folders the project's attachments sit in, once each.
        /// </summary>
        private IEnumerable<FolderRef2> GetFolderRefs(string projectId, bool forceReload = false)
        {
            return GetFolderItems(projectId, forceReload)
                .Where(item => item.folderId != null)
                .GroupBy(item => item.folderId)
                .Select(group => new FolderRef2 { Uid = group.Key, FolderId = group.Key, Name = group.First().folder, ParentFolderId = group.First().parentFolderId });
        }

        public void Cleanup()
        {
            FileSync.RemoveFile(DownloadFile_ToCleanup, false);
            DownloadFile_ToCleanup = null;
        }
    }
}
