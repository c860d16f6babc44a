/*
 * Wraps a list of DocumentFolder entries that starts empty, though the setter may replace it with
 * null.
 */
using System.Collections.Generic;
namespace App
{
    internal sealed class DocumentListing
    {
        private List<DocumentFolder> folders = new List<DocumentFolder>();

        public DocumentListing()
        {
        }

        public List<DocumentFolder> Folders
        {
            get
            {
                return folders;
            }
            set
            {
                folders = value;
            }
        }
    }
}
