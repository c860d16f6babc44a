/*
 * Gathers the fields describing one RFI: subject, status flags, people ids, question, cost and
 * schedule impacts, dates and owning project.
 */
using System.Collections.Generic;

namespace App
{
    public sealed class RfiDetail
    {
        public string Subject { get; set; }
        public string Reference { get; set; }
        public bool Draft { get; set; }
        public bool Accepted { get; set; }
        public List<long> AssigneeIds { get; set; }
        public long RfiManagerId { get; set; }
        public string Number { get; set; }
        public RfiQuestion Question { get; set; }
        /// <summary>
        /// Cost impact holds a decimal value, while ScheduleImpact below holds a whole long value.
        /// </summary>
        public CostAmount CostImpact { get; set; }
        public ScheduleAmount ScheduleImpact { get; set; }
        public List<string> Discipline { get; set; }
        public List<long> DistributionIds { get; set; }
        /// <summary>
        /// Kept as a plain string, so no date parsing or validation happens here.
        /// </summary>
        public string DueDate { get; set; }
        public string DrawingNumber { get; set; }

        public bool IsPrivate { get; set; }
        public long ProjectId { get; set; }
    }
}
