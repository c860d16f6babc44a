using System;

namespace App
{
    /// <summary>
    /// A sheet version set as the sheets service returns it after an upload or search: its id,
    /// who made it and when.
    /// </summary>
    public sealed class VersionRecord
    {
        public string Id { get; set; }

        public string CreatedBy { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }
    }
}
