/*
 * Holds one folder's contents as two separate ListRow lists, subfolders and files; each list stays
 * null until it is assigned.
 */
using System.Collections.Generic;

namespace Talnelia.Microsoft.SharePoint.Dto
{
    public class CustomCurrentFolder
    {
        private List<ListRow> folders;
        private List<ListRow> files;

        public CustomCurrentFolder() { }

        public List<ListRow> Folders
        {
            get { return folders; }
            set { folders = value; }
        }

        public List<ListRow> Files
        {
            get { return files; }
            set { files = value; }
        }
    }

}
