/*
 * Represents one row inside a FolderListing3: its type, name, identifier, modification time and
 * capabilities, plus a FileDetails for file data and a Details listing for folder data. Nothing
 * here links Type to which of File or Details is filled, so both can be null or both can be set.
 */
using System;
using System.Collections.Generic;

namespace App
{
    internal sealed class ItemEntry
    {
        private string _type;

        private string _name;

        private string _nrn;

        /// <summary>
        /// DateTime is a value type, so this reads as DateTime.MinValue, not null, when never
        /// assigned.
        /// </summary>
        private DateTime _lastModified;

        private List<string> _capabilities;

        /// <summary>
        /// Null until set; FileDetails keeps its own size and date as strings, not as numbers or
        /// DateTime.
        /// </summary>
        private FileDetails _file;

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

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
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

        public DateTime LastModified
        {
            get
            {
                return _lastModified;
            }
            set
            {
                _lastModified = value;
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

        public FileDetails File
        {
            get
            {
                return _file;
            }
            set
            {
                _file = value;
            }
        }

        /// <summary>
        /// The listing of a folder entry, filled in by the bridge; null until then.
        /// </summary>
        public FolderListing3 Details { get; set; }
    }
}
