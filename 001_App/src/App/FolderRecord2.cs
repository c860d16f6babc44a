/*
 * Carries one folder row as a settable property bag. With no JsonProperty attributes, Json.NET
 * uses the property names as keys: it matches them without regard to case when reading and writes
 * them as spelled, such as FolderID or GUID.
 */
using Newtonsoft.Json;

namespace App
{
    internal sealed class FolderRecord2
    {
        /// <summary>
        /// The ids and TableType are int?, so a null or absent value stays null instead of becoming
        /// 0.
        /// </summary>
        private int? _tableType;
        private int? _folderId;
        private int? _parentId;
        private string _guid;
        /// <summary>
        /// Deleted is a plain bool, so an absent key reads as false.
        /// </summary>
        private bool _deleted;
        private string _folderSid;
        private string _folderName;
        private string _parentSid;
        private string _source;
        private int? _projectId;
        /// <summary>
        /// WhenCreated stays a string, and no date parsing happens here.
        /// </summary>
        private string _whenCreated;
        private string _createdBy;

        public int? TableType { get { return _tableType; } set { _tableType = value; } }
        public int? FolderID { get { return _folderId; } set { _folderId = value; } }
        public int? ParentID { get { return _parentId; } set { _parentId = value; } }
        public string GUID { get { return _guid; } set { _guid = value; } }
        public bool Deleted { get { return _deleted; } set { _deleted = value; } }
        public string FolderSID { get { return _folderSid; } set { _folderSid = value; } }
        public string FolderName { get { return _folderName; } set { _folderName = value; } }
        public string ParentSID { get { return _parentSid; } set { _parentSid = value; } }
        public string Source { get { return _source; } set { _source = value; } }
        public int? ProjectID { get { return _projectId; } set { _projectId = value; } }
        public string WhenCreated { get { return _whenCreated; } set { _whenCreated = value; } }
        public string CreatedBy { get { return _createdBy; } set { _createdBy = value; } }
        public string Url { get; set; }
    }
}
