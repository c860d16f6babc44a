using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.SharePoint.Client;
using Talnelia.Microsoft.SharePoint.Dto;

namespace Talnelia.Microsoft.SharePoint
{
    /// <summary>
    /// The program's own tests and loads on SharePoint folders, files and lists.
    /// </summary>
    public static class ClientObjectExtensions
    {
        public static bool HasContent(this Folder folder) => folder.ItemCount > 0;

        public static bool IsEmpty(this Folder folder) => folder.ItemCount == 0;

        /// <summary>Folders SharePoint keeps for itself: the library's "Forms" folder and names starting with "_".</summary>
        public static bool IsSystemFolder(this Folder folder) => folder.Name == "Forms" || folder.Name.StartsWith("_");

        public static bool IsHidden(this Folder folder) => folder.IsSystemFolder();

        public static bool FolderExists(this Folder folder) => folder.Exists;

        public static bool IsCheckedOut(this global::Microsoft.SharePoint.Client.File file) => file.CheckOutType != CheckOutType.None;

        /// <summary>Loads the given properties of every folder in one query.</summary>
        public static void LoadFolders(this IEnumerable<Folder> folders, params Expression<Func<Folder, object>>[] retrievals)
        {
            ClientRuntimeContext context = null;
            foreach (Folder folder in folders)
            {
                context = folder.Context;
                context.Load(folder, retrievals);
            }
            context?.ExecuteQuery();
        }

        /// <summary>The lists that load, as rows keyed by their root folder's id.</summary>
        public static IEnumerable<ListRow> TestAndLoadTitle(this IEnumerable<List> lists, ClientRuntimeContext context)
        {
            var rows = new List<ListRow>();
            foreach (List list in lists)
            {
                try
                {
                    Connection.Load(list.RootFolder, context);
                    rows.Add(new ListRow { ID = list.RootFolder.UniqueId.ToString(), Title = list.Title, Hidden = list.Hidden });
                }
                catch (Exception)
                {
                    // A list that cannot be loaded is left out.
                }
            }
            return rows;
        }
    }
}
