using System;

namespace Talnelia.Bim360.Field
{
    /// <summary>
    /// Id and name of one project.
    /// </summary>
    [Serializable]
    internal sealed class ProjectName
    {
    }
}
