/*
 * Plain data holder for one file attached to an issue: file identifiers, name and type, origin,
 * creator, URL and timestamps.
 */
using System;

namespace App
{
    public sealed class Attachment
    {
        public int FileLinkID { get; set; }
        public int FileID { get; set; }
        public string FileSID { get; set; }
        public string FileName { get; set; }
        public string FileType { get; set; }
        /// <summary>
        /// Nullable, so an attachment can carry no comment ID.
        /// </summary>
        public int? CommentID { get; set; }
        public string Source { get; set; }
        public DateTime WhenCreated { get; set; }
        public string CreatedByDisplayName { get; set; }
        public string Url { get; set; }
        public DateTime LastModified { get; set; }
    }
}
