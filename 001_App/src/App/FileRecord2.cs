/*
 * Carries one file's identifiers, name, content type, size, folder path list and last-update
 * record as plain mutable properties. Each setter only stores its value, so nothing ties
 * FolderNrn, ProjectNrn or ParentId together or checks them against Nrn. SearchHit wraps one of
 * these records, and LastUpdate nests an UpdateInfo2 that holds the modification time.
 */
using System.Collections.Generic;

namespace App
{
    internal sealed class FileRecord2
    {
        private string _nrn;

        private string _folderNrn;

        private string _projectNrn;

        private string _npcsId;

        private string _name;

        private string _contentType;

        /// <summary>
        /// Size is an int, so it tops out at int.MaxValue, 2,147,483,647 bytes (just under 2 GiB);
        /// it reads as 0 until assigned.
        /// </summary>
        private int _sizeInBytes;

        /// <summary>
        /// The setter keeps the caller's list reference, not a copy, so later changes to that list
        /// show through PathsToFolder; it is null until set.
        /// </summary>
        private List<string> _pathsToFolder;

        /// <summary>
        /// Null until set, so reading LastUpdate.ModifiedOn on a fresh record throws a
        /// NullReferenceException.
        /// </summary>
        private UpdateInfo2 _lastUpdate;

        private string _parentId;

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

        public string FolderNrn
        {
            get
            {
                return _folderNrn;
            }
            set
            {
                _folderNrn = value;
            }
        }

        public string ProjectNrn
        {
            get
            {
                return _projectNrn;
            }
            set
            {
                _projectNrn = value;
            }
        }

        public string NpcsId
        {
            get
            {
                return _npcsId;
            }
            set
            {
                _npcsId = value;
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

        public string ContentType
        {
            get
            {
                return _contentType;
            }
            set
            {
                _contentType = value;
            }
        }

        public int SizeInBytes
        {
            get
            {
                return _sizeInBytes;
            }
            set
            {
                _sizeInBytes = value;
            }
        }

        public List<string> PathsToFolder
        {
            get
            {
                return _pathsToFolder;
            }
            set
            {
                _pathsToFolder = value;
            }
        }

        public UpdateInfo2 LastUpdate
        {
            get
            {
                return _lastUpdate;
            }
            set
            {
                _lastUpdate = value;
            }
        }

        public string ParentId
        {
            get
            {
                return _parentId;
            }
            set
            {
                _parentId = value;
            }
        }
    }

}
