/*
 * Holds RFI list criteria: status and ball-in-court id lists, response and deleted flags, and an
 * optional creation date.
 */
using System;
using System.Collections.Generic;

namespace App
{
    public sealed class RfiFilter
    {
        public List<string> Statuses { get; set; }
        public List<string> BallInCourtIds { get; set; }
        public bool ResponsesOnly { get; set; }

        public DateTime? CreatedAfter { get; set; }
        public bool IncludeDeleted { get; set; }
    }
}
