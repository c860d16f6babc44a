using System;

namespace Talnelia.Bim360.Field
{
    /// <summary>
    /// One library file.
    /// </summary>
    [Serializable]
    internal sealed class File
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string FullFileName { get; set; }
        public string LastModified { get; set; }
        public long Size { get; set; }
        public int VersionNumber { get; set; }
        public int Revision { get; set; }
        /// <summary>
        /// True while the service is still processing an uploaded file.
        /// </summary>
        public bool IsProcessing { get; set; }
    }
}
