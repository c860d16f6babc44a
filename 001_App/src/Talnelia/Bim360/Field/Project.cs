using System;

namespace Talnelia.Bim360.Field
{
    /// <summary>
    /// The selected Field project.
    /// </summary>
    [Serializable]
    internal sealed class Project
    {
        public string name { get; set; }
        public bool isActive { get; set; }
    }
}
