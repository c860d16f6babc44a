namespace App
{
    /// <summary>
    /// One reviewer group of a project's submittals: its id and name.
    /// </summary>
    public sealed class CommentItem
    {
        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>Kind of the entry (a group, or a single reviewer).</summary>
        public string Type { get; set; }

        public System.DateTime CreatedAt { get; set; }
    }
}
