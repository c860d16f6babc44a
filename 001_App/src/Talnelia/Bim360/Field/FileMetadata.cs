using System;

namespace Talnelia.Bim360.Field
{
    /// <summary>
    /// Metadata reply for one library file.
    /// </summary>
    [Serializable]
    internal sealed class FileMetadata
    {
        public File document { get; set; }
    }
}
