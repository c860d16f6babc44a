using System;

namespace Talnelia.Bim360.Field
{
    /// <summary>
    /// A company of a Field project.
    /// </summary>
    [Serializable]
    internal sealed class Company
    {
    }
}
