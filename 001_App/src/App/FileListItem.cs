/*
 * Holds one file-list entry as a plain mutable record that Json.NET can fill from JSON or write
 * back out. Every property carries a JsonProperty attribute whose name matches the property name,
 * so the JSON key is pinned to that string even if the identifier changes. No property validates
 * or derives anything: each getter and setter only reads or writes its private backing field.
 * Instances therefore carry no behaviour, share no state and need no particular call order.
 */
using Newtonsoft.Json;
using System;

namespace App
{
    /// <summary>
    /// Sealed and internal, with no declared constructor, so the implicit public parameterless
    /// constructor is the one a deserializer can use to create instances.
    /// </summary>
    internal sealed class FileListItem
    {
        private int tableType;
        private int fileLinkId;
        private string guid;
        /// <summary>
        /// Nullable, so an absent DeleteRequested key leaves this null, a third state separate from
        /// an explicit false; Deleted below has no such state.
        /// </summary>
        private System.Nullable<bool> deleteRequested;

        /// <summary>
        /// The string given here is the JSON key written on serialization, independent of the C#
        /// property name.
        /// </summary>
        [JsonProperty("TableType")]
        public int TableType
        {
            get { return this.tableType; }
            set { this.tableType = value; }
        }

        /// <summary>
        /// Keeps the upper-case ID spelling of the key. FileLinkID is stored apart from FileID and
        /// FileVersionID, and nothing ties the three together.
        /// </summary>
        [JsonProperty("FileLinkID")]
        public int FileLinkID
        {
            get { return this.fileLinkId; }
            set { this.fileLinkId = value; }
        }

        [JsonProperty("GUID")]
        public string GUID
        {
            get { return this.guid; }
            set { this.guid = value; }
        }

        [JsonProperty("DeleteRequested")]
        public System.Nullable<bool> DeleteRequested
        {
            get { return this.deleteRequested; }
            set { this.deleteRequested = value; }
        }

        /// <summary>
        /// A plain bool, so an entry whose JSON omits Deleted reads as false, the same as one that
        /// sent false.
        /// </summary>
        private bool deleted;
        private int fileVersionId;
        /// <summary>
        /// Nullable, so an entry without a comment holds null rather than 0, which an int would
        /// otherwise default to.
        /// </summary>
        private System.Nullable<int> commentId;

        [JsonProperty("Deleted")]
        public bool Deleted
        {
            get { return this.deleted; }
            set { this.deleted = value; }
        }

        [JsonProperty("FileVersionID")]
        public int FileVersionID
        {
            get { return this.fileVersionId; }
            set { this.fileVersionId = value; }
        }

        [JsonProperty("CommentID")]
        public System.Nullable<int> CommentID
        {
            get { return this.commentId; }
            set { this.commentId = value; }
        }

        private bool includeInNotifications;
        private bool isLockedByOthers;
        private string source;

        [JsonProperty("IncludeInNotifications")]
        public bool IncludeInNotifications
        {
            get { return this.includeInNotifications; }
            set { this.includeInNotifications = value; }
        }

        [JsonProperty("IsLockedByOthers")]
        public bool IsLockedByOthers
        {
            get { return this.isLockedByOthers; }
            set { this.isLockedByOthers = value; }
        }

        [JsonProperty("Source")]
        public string Source
        {
            get { return this.source; }
            set { this.source = value; }
        }

        /// <summary>
        /// Numeric FileID and string FileSID are two independent identifiers; setting one never
        /// updates the other.
        /// </summary>
        private int fileId;
        private string fileSid;
        private string fileName;

        [JsonProperty("FileID")]
        public int FileID
        {
            get { return this.fileId; }
            set { this.fileId = value; }
        }

        [JsonProperty("FileSID")]
        public string FileSID
        {
            get { return this.fileSid; }
            set { this.fileSid = value; }
        }

        [JsonProperty("FileName")]
        public string FileName
        {
            get { return this.fileName; }
            set { this.fileName = value; }
        }

        private string fileType;
        /// <summary>
        /// As with the file identifiers, ParentID and ParentSID are kept separately and may
        /// disagree.
        /// </summary>
        private int parentId;
        private string parentSid;

        [JsonProperty("FileType")]
        public string FileType
        {
            get { return this.fileType; }
            set { this.fileType = value; }
        }

        [JsonProperty("ParentID")]
        public int ParentID
        {
            get { return this.parentId; }
            set { this.parentId = value; }
        }

        [JsonProperty("ParentSID")]
        public string ParentSID
        {
            get { return this.parentSid; }
            set { this.parentSid = value; }
        }

        /// <summary>
        /// Ordering is stored as given; this class neither sorts by it nor checks it for
        /// duplicates.
        /// </summary>
        private int ordering;
        private string fileLocation;
        private string requestedFileName;

        [JsonProperty("Ordering")]
        public int Ordering
        {
            get { return this.ordering; }
            set { this.ordering = value; }
        }

        [JsonProperty("FileLocation")]
        public string FileLocation
        {
            get { return this.fileLocation; }
            set { this.fileLocation = value; }
        }

        [JsonProperty("RequestedFileName")]
        public string RequestedFileName
        {
            get { return this.requestedFileName; }
            set { this.requestedFileName = value; }
        }

        private int projectId;
        /// <summary>
        /// DateTime is not nullable, so a missing WhenCreated key leaves DateTime.MinValue rather
        /// than null.
        /// </summary>
        private System.DateTime whenCreated;
        private string createdBy;

        [JsonProperty("ProjectID")]
        public int ProjectID
        {
            get { return this.projectId; }
            set { this.projectId = value; }
        }

        [JsonProperty("WhenCreated")]
        public System.DateTime WhenCreated
        {
            get { return this.whenCreated; }
            set { this.whenCreated = value; }
        }

        [JsonProperty("CreatedBy")]
        public string CreatedBy
        {
            get { return this.createdBy; }
            set { this.createdBy = value; }
        }

        /// <summary>
        /// CreatedByContactID is numeric while CreatedBy and CreatedByDisplayName are strings; all
        /// three are set independently and nothing keeps them consistent.
        /// </summary>
        private int createdByContactId;
        private string createdByDisplayName;
        /// <summary>
        /// Like WhenCreated, LastModified falls back to DateTime.MinValue when unset, and nothing
        /// orders it after WhenCreated.
        /// </summary>
        private System.DateTime lastModified;
        private string lastModifiedBy;

        [JsonProperty("CreatedByContactID")]
        public int CreatedByContactID
        {
            get { return this.createdByContactId; }
            set { this.createdByContactId = value; }
        }

        [JsonProperty("CreatedByDisplayName")]
        public string CreatedByDisplayName
        {
            get { return this.createdByDisplayName; }
            set { this.createdByDisplayName = value; }
        }

        [JsonProperty("LastModified")]
        public System.DateTime LastModified
        {
            get { return this.lastModified; }
            set { this.lastModified = value; }
        }

        [JsonProperty("LastModifiedBy")]
        public string LastModifiedBy
        {
            get { return this.lastModifiedBy; }
            set { this.lastModifiedBy = value; }
        }
    }
}
