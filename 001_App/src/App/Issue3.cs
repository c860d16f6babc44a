/*
 * Holds one issue record: its author, workflow state, cost, schedule and drawing-impact fields,
 * responsible company, and audit timestamps. It also holds nested lists of the comment, assignee
 * and attachment data classes. Newtonsoft.Json writes and reads the public properties that have no
 * attribute. It skips the last four, which carry only in-memory values: a fetch-failure flag, an
 * error message, and a folder and file name.
 */
using System;
using System.Collections.Generic;

namespace App
{
    public sealed class Issue3
    {
        public int Id { get; set; }
        public string Number { get; set; }
        public string Subject { get; set; }
        public string GUID { get; set; }
        public DateTime DateCreated { get; set; }
        /// <summary>
        /// Both dates are nullable, so either can hold no value.
        /// </summary>
        public DateTime? DateDue { get; set; }
        public DateTime? DateResolved { get; set; }
        public string Details { get; set; }
        public string Importance { get; set; }
        public string Discipline { get; set; }
        public int AuthorCompanyID { get; set; }
        public string AuthorCompanyName { get; set; }
        public int AuthorContactID { get; set; }
        public string AuthorContactName { get; set; }
        public int WorkflowState { get; set; }
        public string WorkflowStateName { get; set; }
        public bool IsLocked { get; set; }
        public bool IsDraft { get; set; }
        /// <summary>
        /// This and the other impact fields are strings, not bools like IsLocked and IsDraft, so
        /// they hold whatever text is assigned.
        /// </summary>
        public string IsCostImpact { get; set; }
        public decimal CostAmount { get; set; }
        public string CostNotes { get; set; }
        public string IsScheduleImpact { get; set; }
        public decimal ScheduleDays { get; set; }
        public string ScheduleNotes { get; set; }
        public string IsDrawingUpdateRequired { get; set; }
        public string DrawingNotes { get; set; }
        /// <summary>
        /// Nullable, unlike AuthorCompanyID, so an issue can have no responsible company ID.
        /// </summary>
        public int? ResponsibleCompanyID { get; set; }
        public string ResponsibleCompanyName { get; set; }
        public int ProjectID { get; set; }
        public DateTime WhenCreated { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedByDisplayName { get; set; }
        public DateTime LastModified { get; set; }
        public string LastModifiedBy { get; set; }
        /// <summary>
        /// None of the three lists has an initializer, so each stays null until assigned.
        /// </summary>
        public List<Comment> Comments { get; set; }
        public List<Assignee> Assignees { get; set; }
        public List<Attachment> Attachments { get; set; }

        // not serialized
        [Newtonsoft.Json.JsonIgnore]
        public bool FailedToFetch { get; set; }
        /// <summary>
        /// Because of JsonIgnore, this value and the two below are lost on a JSON round trip.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string ErrorMessage { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public string FolderName { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public string FileName { get; set; }
    }
}
