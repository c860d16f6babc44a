using System;
using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// One relationship between entities (for example an RFI and a document).
    /// </summary>
    public sealed class ShareRecord
    {
        public string Id { get; set; }

        public DateTime? CreatedOn { get; set; }

        public bool IsDeleted { get; set; }

        public List<EntityRef> Entities { get; set; }
    }
}
