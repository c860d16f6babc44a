using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// One relationship between entities (for example an RFI and a document).
    /// </summary>
    public sealed class ShareRecord
    {
        public List<EntityRef> Entities { get; set; }
    }
}
