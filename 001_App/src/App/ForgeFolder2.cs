using System;
using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// One folder of a project: its ids, names and times, its subfolders and the items listed in
    /// it. Subfolders and items are filled by a folder sync and stay null until then.
    /// </summary>
    public sealed class ForgeFolder2
    {
        public string RawJsonResponse { get; set; }

        public string Id { get; set; }

        public string Type { get; set; }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string ProjectId { get; set; }

        /// <summary>
        /// Id of the parent folder; null for a top folder.
        /// </summary>
        public string ParentId { get; set; }

        public DateTime CreateTime { get; set; }

        public DateTime LastModifiedTime { get; set; }

        public List<ForgeFolder2> ProjectHierarchy { get; set; }

        public List<StorageItem> Items { get; set; }

        /// <summary>
        /// Item types the folder accepts (its allowedTypes attribute); a plans folder takes
        /// documents only.
        /// </summary>
        public System.Collections.ArrayList AllowedTypes { get; set; }

    }
}
