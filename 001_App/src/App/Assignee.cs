/*
 * Plain data holder for one assignee of an issue: its status, company and contact identity, and
 * due and resolved dates.
 */
using System;

namespace App
{
    public sealed class Assignee
    {
        public int AssigneeID { get; set; }
        public string Status { get; set; }
        public int CompanyID { get; set; }
        public string CompanyName { get; set; }
        public int ContactID { get; set; }
        public string ContactName { get; set; }
        public string ContactEmail { get; set; }
        /// <summary>
        /// Both dates are nullable, so either can hold no value.
        /// </summary>
        public DateTime? DateDue { get; set; }
        public DateTime? DateResolved { get; set; }
    }
}
