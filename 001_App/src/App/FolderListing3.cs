/*
 * Describes one folder listing: its identifier, display path, type and capability strings, the
 * ItemEntry rows it contains, and a PageCursor for further pages. ItemEntry.Details points back to
 * this type, so listings can nest through folder entries.
 */
using System.Collections.Generic;

namespace App
{
    internal sealed class FolderListing3
    {
        private string _type;

        private string _nrn;

        private string _displayPath;

        /// <summary>
        /// Null until set; the list is kept by reference, so adding to the caller's list also
        /// changes Items.
        /// </summary>
        private List<ItemEntry> _items;

        private List<string> _capabilities;

        /// <summary>
        /// Null when never assigned, so callers reading Paging.OffsetToken need to check it first.
        /// </summary>
        private PageCursor _paging;

        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public string Nrn
        {
            get
            {
                return _nrn;
            }
            set
            {
                _nrn = value;
            }
        }

        public string DisplayPath
        {
            get
            {
                return _displayPath;
            }
            set
            {
                _displayPath = value;
            }
        }

        public List<ItemEntry> Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
            }
        }

        public List<string> Capabilities
        {
            get
            {
                return _capabilities;
            }
            set
            {
                _capabilities = value;
            }
        }

        public PageCursor Paging
        {
            get
            {
                return _paging;
            }
            set
            {
                _paging = value;
            }
        }

        /// <summary>
        /// Parent, Name and Title are auto-properties with no explicit backing field, but they act
        /// like the others: null until set, with no checks.
        /// </summary>
        public string Parent { get; set; }

        public string Name { get; set; }

        public string Title { get; set; }
    }
}
