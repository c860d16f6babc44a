using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// Which metadata a sync node copies with each file: the names of the file properties and
    /// the names of the custom attributes.
    /// </summary>
    internal sealed class AttributeConfig
    {
        public List<string> PropertyNames { get; set; }

        public List<string> AttributeNames { get; set; }
    }
}
