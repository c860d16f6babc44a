using System;

namespace App
{
    /// <summary>
    /// One sheet of a project: its number and title, the version set it belongs to and the file
    /// behind it.
    /// </summary>
    public sealed class Document2
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Number { get; set; }

        public string Title { get; set; }

        public string Type { get; set; }

        public string VersionSetId { get; set; }

        public string FileId { get; set; }

        public bool Deleted { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }
    }
}
