using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// Attribute settings of a folder: the character replacements applied to names and the
    /// attribute names found along the folder path.
    /// </summary>
    internal sealed class AttributeConfig
    {
        public List<string> Replacements { get; set; }

        public List<string> AttributeNames { get; set; }
    }
}
