/*
 * Holds one page of list rows together with its view and paging metadata: the row array, first and
 * last row positions, row limit, next-page link, filter link, folder permissions, hierarchy
 * settings and current folder item URL. Each property reads or writes its backing field directly,
 * with no checks. A new instance therefore has null strings and a null array, with zeros in the
 * numeric fields, until it is populated.
 */
namespace Talnelia.Microsoft.SharePoint.Dto
{
    public class ListRootobject
    {
        /// <summary>
        /// An array, so its length is fixed once assigned; nothing here keeps it consistent with
        /// FirstRow, LastRow or RowLimit.
        /// </summary>
        private ListRow[] row;
        private int firstRow;
        private string folderPermissions;
        private int lastRow;
        private int rowLimit;
        private string filterLink;
        /// <summary>
        /// Hierarchy settings are stored as strings rather than bools, so whatever text is assigned
        /// is kept unchanged.
        /// </summary>
        private string forceNoHierarchy;
        private string hierarchyHasIndention;
        private string currentFolderSpItemUrl;
        private string nextHref;
        public ListRootobject() { }

        public ListRow[] Row 
        { 
            get { return row; }
            set { row = value; }
        }

        public int FirstRow
        {
            get { return firstRow; }
            set { firstRow = value; }
        }

        public string FolderPermissions
        {
            get { return folderPermissions; }
            set { folderPermissions = value; }
        }

        public int LastRow
        {
            get { return lastRow; }
            set { lastRow = value; }
        }

        public int RowLimit
        {
            get { return rowLimit; }
            set { rowLimit = value; }
        }

        public string FilterLink
        {
            get { return filterLink; }
            set { filterLink = value; }
        }

        public string ForceNoHierarchy
        {
            get { return forceNoHierarchy; }
            set { forceNoHierarchy = value; }
        }

        public string HierarchyHasIndention
        {
            get { return hierarchyHasIndention; }
            set { hierarchyHasIndention = value; }
        }

        public string CurrentFolderSpItemUrl
        {
            get { return currentFolderSpItemUrl; }
            set { currentFolderSpItemUrl = value; }
        }

        public string NextHref
        {
            get { return nextHref; }
            set { nextHref = value; }
        }
    }

}
