using System;

namespace Talnelia.Bim360.Field
{
    /// <summary>
    /// A location of a Field project.
    /// </summary>
    [Serializable]
    internal sealed class Location
    {
    }
}
