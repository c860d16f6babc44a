using System.Collections.Generic;
using System.Linq;
using App;

namespace Talnelia._360Sync.Platform
{
    public partial class PlangridBridge
    {
        /// <summary>
        /// The project's folders as records, kept in the folder cache under the project id.
        /// </summary>
        private List<FolderRef2> GetProjectsList(string projectId, FolderPage folderInfo)
        {
            List<FolderRef2> folders = (folderInfo?.data ?? new List<FolderInfo4>())
                .Select(f => new FolderRef2 { Uid = f.uid, Name = f.name, FolderId = f.folderId, ParentFolderId = f.parentFolderId ?? "" })
                .ToList();
            folderCache[projectId] = folders;
            return folders;
        }
    }
}
