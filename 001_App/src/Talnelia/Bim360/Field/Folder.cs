using System;

namespace Talnelia.Bim360.Field
{
    /// <summary>
    /// One library folder.
    /// </summary>
    [Serializable]
    internal sealed class Folder
    {
        public string id { get; set; }
    }
}
