/*
 * Holds metadata for one file version as a mutable record of 64-bit numbers, strings and one bool,
 * where each accessor only passes values through with no checks. Unlike FileListItem it has no
 * JsonProperty attributes, so Json.NET would use the property names exactly as written.
 */
namespace App
{
    internal sealed class FileMetadata3
    {
        /// <summary>
        /// Identifiers here are long, while FileListItem stores TableType, FileID, FileVersionID
        /// and ProjectID as int. Copying a value from this class into that one needs an explicit
        /// narrowing cast.
        /// </summary>
        private long tableType;
        private long fileId;

        public long TableType
        {
            get { return this.tableType; }
            set { this.tableType = value; }
        }

        public long FileID
        {
            get { return this.fileId; }
            set { this.fileId = value; }
        }

        private long folderId;
        private string guid;
        /// <summary>
        /// A plain bool that defaults to false when never set.
        /// </summary>
        private bool deleted;

        public long FolderID
        {
            get { return this.folderId; }
            set { this.folderId = value; }
        }

        public string GUID
        {
            get { return this.guid; }
            set { this.guid = value; }
        }

        public bool Deleted
        {
            get { return this.deleted; }
            set { this.deleted = value; }
        }

        private string description;
        private string fileName;
        private string fileType;

        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        public string FileName
        {
            get { return this.fileName; }
            set { this.fileName = value; }
        }

        public string FileType
        {
            get { return this.fileType; }
            set { this.fileType = value; }
        }

        /// <summary>
        /// Being a long, FileSize holds sizes beyond int.MaxValue, which is 2,147,483,647 bytes. It
        /// stays 0 if never assigned.
        /// </summary>
        private long fileSize;
        /// <summary>
        /// FileVersionID and VersionNumber are separate values, and nothing here derives one from
        /// the other.
        /// </summary>
        private long fileVersionId;
        private long versionNumber;

        public long FileSize
        {
            get { return this.fileSize; }
            set { this.fileSize = value; }
        }

        public long FileVersionID
        {
            get { return this.fileVersionId; }
            set { this.fileVersionId = value; }
        }

        public long VersionNumber
        {
            get { return this.versionNumber; }
            set { this.versionNumber = value; }
        }

        private string fileSid;
        private string folderSid;

        public string FileSID
        {
            get { return this.fileSid; }
            set { this.fileSid = value; }
        }

        public string FolderSID
        {
            get { return this.folderSid; }
            set { this.folderSid = value; }
        }

        private string source;
        private long projectId;
        private string createdBy;

        public string Source
        {
            get { return this.source; }
            set { this.source = value; }
        }

        public long ProjectID
        {
            get { return this.projectId; }
            set { this.projectId = value; }
        }

        public string CreatedBy
        {
            get { return this.createdBy; }
            set { this.createdBy = value; }
        }

        /// <summary>
        /// These three are auto-implemented properties with no named backing field, and like the
        /// other strings they start as null.
        /// </summary>
        public string Path { get; set; }

        public string LmvUrn { get; set; }

        public string UfId { get; set; }
    }
}
