using System;

namespace Talnelia.Bim360.Field
{
    /// <summary>
    /// Reply to a library upload.
    /// </summary>
    [Serializable]
    internal sealed class UploadResponse
    {
        public string Id { get; set; }
        public string LastModified { get; set; }
    }
}
