using System;

namespace Talnelia.Bim360.Field
{
    /// <summary>
    /// One node of the library folder tree.
    /// </summary>
    [Serializable]
    internal sealed class FolderHierarchy
    {
    }
}
