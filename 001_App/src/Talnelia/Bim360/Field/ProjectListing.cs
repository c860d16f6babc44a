using System;

namespace Talnelia.Bim360.Field
{
    /// <summary>
    /// One project of the account in the project list.
    /// </summary>
    [Serializable]
    internal sealed class ProjectListing
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
