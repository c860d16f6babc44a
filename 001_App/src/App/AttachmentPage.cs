/*
 * Pairs one page of Attachment3 results with the Pagination2 data that came with it.
 */
using Talnelia.Bim360.Forge.HelperClasses;
using System.Collections.Generic;

namespace App
{
    internal sealed class AttachmentPage
    {
        public List<Attachment3> Results { get; set; }
        public Pagination2 Pagination { get; set; }
    }
}
