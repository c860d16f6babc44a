using System;
using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// The sheet folder of a sync: where the sheets go (folder URN, with the project root as the
    /// fallback), its path and project, and the sheets found there.
    /// </summary>
    public sealed class Folder3
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string FolderUrn { get; set; }

        public string RootUrn { get; set; }

        public string FolderPath { get; set; }

        public string ProjectName { get; set; }

        public object Source { get; set; }

        public DateTime? Timestamp { get; set; }

        public List<Document2> Documents { get; set; }
    }
}
