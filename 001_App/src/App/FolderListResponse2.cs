/*
 * Wraps a list of FolderListing3 entries in its Folders property; the list is stored by reference
 * and is null until assigned.
 */
using System.Collections.Generic;

namespace App
{
    internal sealed class FolderListResponse2
    {
        private IList<FolderListing3> _folders;

        public IList<FolderListing3> Folders
        {
            get
            {
                return _folders;
            }
            set
            {
                _folders = value;
            }
        }
    }

}
