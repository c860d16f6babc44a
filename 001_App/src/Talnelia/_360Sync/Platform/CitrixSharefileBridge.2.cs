using System.Collections.Generic;
using App;

namespace Talnelia._360Sync.Platform
{
    public partial class CitrixSharefileBridge
    {
        /// <summary>
        /// The ids of the folders above the selected one, nearest first; empty when none is
        /// selected. The walk stops at a folder without a parent or one that names itself.
        /// </summary>
        private List<string> BuildHistory(ServiceClient2 service, string selectedFolderId)
        {
            var history = new List<string>();
            string id = selectedFolderId;
            while (id != null)
            {
                string parentId = service.GetItem(id, false).Parent?.Id;
                if (parentId == null || parentId == id)
                {
                    break;
                }
                history.Add(parentId);
                id = parentId;
            }
            return history;
        }
    }
}
