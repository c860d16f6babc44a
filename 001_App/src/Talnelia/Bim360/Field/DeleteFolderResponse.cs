using System;

namespace Talnelia.Bim360.Field
{
    /// <summary>
    /// Reply to a folder deletion.
    /// </summary>
    [Serializable]
    internal sealed class DeleteFolderResponse
    {
        public int count { get; set; }
    }
}
