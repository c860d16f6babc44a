using System;

namespace Talnelia.Bim360.Field
{
    /// <summary>
    /// An area of a Field project.
    /// </summary>
    [Serializable]
    internal sealed class Area
    {
    }
}
