using System;

namespace Talnelia.Bim360.Field
{
    /// <summary>
    /// One Field issue.
    /// </summary>
    [Serializable]
    internal sealed class Issue
    {
    }
}
