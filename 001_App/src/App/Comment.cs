/*
 * Plain data holder for one comment on an issue: its ID, type, text, author display name and
 * timestamps.
 */
using System;

namespace App
{
    public sealed class Comment
    {
        public int CommentID { get; set; }
        public string Type { get; set; }
        public string Text { get; set; }
        public string CreatedByDisplayName { get; set; }
        public DateTime WhenCreated { get; set; }
        public DateTime LastModified { get; set; }
    }
}
