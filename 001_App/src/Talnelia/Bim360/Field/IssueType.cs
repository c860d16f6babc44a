using System;

namespace Talnelia.Bim360.Field
{
    /// <summary>
    /// An issue type or root cause.
    /// </summary>
    [Serializable]
    internal sealed class IssueType
    {
    }
}
