/*
 * Pairs one page of AttributeOption results with its Pagination2 data, and is visible only inside
 * this assembly.
 */
using Talnelia.Bim360.Forge.HelperClasses;
using System.Collections.Generic;

namespace App
{
    internal sealed class AttributeOptionPage
    {
        public List<AttributeOption> Results { get; set; }
        public Pagination2 Pagination { get; set; }
    }
}
