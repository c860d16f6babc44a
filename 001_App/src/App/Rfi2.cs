/*
 * Holds one RFI record, the type named Rfi2, for JSON read and write through Newtonsoft.Json. Each
 * serialized property is a plain getter and setter over a private backing field, with no
 * validation, conversion or cross-field logic. Each JsonProperty attribute gives the JSON key
 * explicitly, so renaming a C# property leaves the wire name unchanged. Fields not present in the
 * JSON keep their type defaults. The two fetch-status properties are excluded from JSON and exist
 * only for code that loads these records.
 */
using System;
using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// There is no constructor and there are no field initializers, so a new instance has zeroes,
    /// false, DateTime.MinValue and nulls everywhere, including every list. Nothing here ties
    /// related fields together: for example, WorkflowState and DateResolved, or ImportanceID and
    /// Importance, can disagree freely.
    /// </summary>
    internal sealed class Rfi2
    {
        // ---- identity ----
        private int tableType;
        private int rfiId;
        private string guid;
        private bool deleted;

        // ---- core fields ----
        private string number;
        private string subject;
        /// <summary>
        /// Non-nullable, so a JSON document without this key leaves DateTime.MinValue, and an
        /// explicit JSON null fails conversion during Newtonsoft deserialization instead of
        /// yielding an empty value.
        /// </summary>
        private DateTime dateCreated;
        /// <summary>
        /// Nullable, unlike dateCreated: a missing key or a JSON null both leave null here, so
        /// readers must check HasValue before using the date.
        /// </summary>
        private DateTime? dateDue;
        private DateTime? dateResolved;
        private int? locationId;
        private int? importanceId;
        /// <summary>
        /// Stored independently of importanceId; setting one never updates the other, so a caller
        /// that changes the id must also set this text if both are shown or sent.
        /// </summary>
        private string importance;
        private int? disciplineId;
        private string discipline;
        /// <summary>
        /// Plain int, while locationId, importanceId and resolutionContactId are nullable; a
        /// missing author company id therefore reads as 0 and cannot be told apart from an explicit
        /// 0.
        /// </summary>
        private int authorCompanyId;
        private string authorCompanyName;
        private int authorContactId;
        private string authorContactName;
        private int resolutionCompanyId;
        private int? resolutionContactId;
        private string details;

        // ---- cost / schedule / drawing details ----
        private string isCostImpact;
        /// <summary>
        /// Decimal defaults to 0, so a record with no cost amount in the JSON reads the same as one
        /// whose amount is 0.
        /// </summary>
        private decimal amount;
        private string costNotes;
        /// <summary>
        /// Impact and update-required flags are kept as strings, not bools, so callers compare the
        /// text as received; a null here means the key was absent or null.
        /// </summary>
        private string isSchedImpact;
        private decimal days;
        private string scheduleNotes;
        private string isDwgUpdateRequired;
        private string drawingNotes;
        /// <summary>
        /// Unlike the string flags above, this one is a real bool, so it serializes as a JSON true
        /// or false and defaults to false when missing.
        /// </summary>
        private bool isDwgUpdated;

        // ---- responsibility / workflow ----
        private int? responsibleCompanyId;
        private string responsibleCompanyName;
        /// <summary>
        /// Permission levels and state ids are raw ints with no range checks; any integer from the
        /// JSON is accepted as is.
        /// </summary>
        private int workflowStatePermissionLevel;
        private int workflowState;
        private string workflowStateName;
        private int? workflowTemplateId;
        private int workflowStepPermissionLevel;
        private int workflowStepId;
        /// <summary>
        /// Kept separate from dateDue; one never derives from the other, and both may be null at
        /// once.
        /// </summary>
        private DateTime? stepDueDate;
        /// <summary>
        /// Lock and draft flags are only carried data; the setters in this class never refuse
        /// changes to other fields when isLocked is true.
        /// </summary>
        private bool isLocked;
        private bool isDraft;

        // ---- share / audit ----
        private string sharedWith;
        private int projectId;
        /// <summary>
        /// whenCreated and dateCreated are separate fields, each read from its own key; neither
        /// falls back to the other when missing.
        /// </summary>
        private DateTime whenCreated;
        private string createdBy;
        private int createdByContactId;
        private string createdByDisplayName;
        private DateTime lastModified;
        private string lastModifiedBy;

        // ---- embedded collections ----
        private List<object> recordToRecordLinks;
        /// <summary>
        /// Collection fields start null and stay null unless the JSON supplies the key with an
        /// array or a caller assigns a list, so any loop over them needs a null check first.
        /// </summary>
        private List<TicketComment> recordComments;
        private List<Ticket> assignees;
        /// <summary>
        /// Typed as object, so Newtonsoft fills the elements with its generic token objects rather
        /// than a specific class; reading them needs casting or token inspection.
        /// </summary>
        private List<object> courtesyCopies;
        private List<FileListItem> fileLinks;

        // ---- fetch status ----
        private bool failedToFetch;
        private string errorMessage;

        // -----------------------------------------------------------------

        [Newtonsoft.Json.JsonProperty("TableType")]
        public int TableType
        {
            get { return tableType; }
            set { tableType = value; }
        }

        [Newtonsoft.Json.JsonProperty("RFI_ID")]
        public int RFI_ID
        {
            // The JSON key keeps its underscore and capitals exactly as given here; renaming the
            // C# property would not change it.
            get { return rfiId; }
            set { rfiId = value; }
        }

        [Newtonsoft.Json.JsonProperty("GUID")]
        public string GUID
        {
            get { return guid; }
            set { guid = value; }
        }

        [Newtonsoft.Json.JsonProperty("Deleted")]
        public bool Deleted
        {
            get { return deleted; }
            set { deleted = value; }
        }

        [Newtonsoft.Json.JsonProperty("Number")]
        public string Number
        {
            get { return number; }
            set { number = value; }
        }

        [Newtonsoft.Json.JsonProperty("Subject")]
        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }

        [Newtonsoft.Json.JsonProperty("DateCreated")]
        public DateTime DateCreated
        {
            // Setting this does not touch whenCreated or lastModified; each timestamp is assigned
            // separately.
            get { return dateCreated; }
            set { dateCreated = value; }
        }

        [Newtonsoft.Json.JsonProperty("DateDue")]
        public DateTime? DateDue
        {
            get { return dateDue; }
            set { dateDue = value; }
        }

        [Newtonsoft.Json.JsonProperty("DateResolved")]
        public DateTime? DateResolved
        {
            get { return dateResolved; }
            set { dateResolved = value; }
        }

        [Newtonsoft.Json.JsonProperty("LocationID")]
        public int? LocationID
        {
            get { return locationId; }
            set { locationId = value; }
        }

        [Newtonsoft.Json.JsonProperty("ImportanceID")]
        public int? ImportanceID
        {
            get { return importanceId; }
            set { importanceId = value; }
        }

        [Newtonsoft.Json.JsonProperty("Importance")]
        public string Importance
        {
            get { return importance; }
            set { importance = value; }
        }

        [Newtonsoft.Json.JsonProperty("DisciplineID")]
        public int? DisciplineID
        {
            get { return disciplineId; }
            set { disciplineId = value; }
        }

        [Newtonsoft.Json.JsonProperty("Discipline")]
        public string Discipline
        {
            get { return discipline; }
            set { discipline = value; }
        }

        [Newtonsoft.Json.JsonProperty("AuthorCompanyID")]
        public int AuthorCompanyID
        {
            get { return authorCompanyId; }
            set { authorCompanyId = value; }
        }

        [Newtonsoft.Json.JsonProperty("AuthorCompanyName")]
        public string AuthorCompanyName
        {
            get { return authorCompanyName; }
            set { authorCompanyName = value; }
        }

        [Newtonsoft.Json.JsonProperty("AuthorContactID")]
        public int AuthorContactID
        {
            get { return authorContactId; }
            set { authorContactId = value; }
        }

        [Newtonsoft.Json.JsonProperty("AuthorContactName")]
        public string AuthorContactName
        {
            get { return authorContactName; }
            set { authorContactName = value; }
        }

        [Newtonsoft.Json.JsonProperty("ResolutionCompanyID")]
        public int ResolutionCompanyID
        {
            get { return resolutionCompanyId; }
            set { resolutionCompanyId = value; }
        }

        [Newtonsoft.Json.JsonProperty("ResolutionContactID")]
        public int? ResolutionContactID
        {
            // Nullable while ResolutionCompanyID is not: with no resolution company, that id reads
            // 0, while this id reads null.
            get { return resolutionContactId; }
            set { resolutionContactId = value; }
        }

        [Newtonsoft.Json.JsonProperty("Details")]
        public string Details
        {
            get { return details; }
            set { details = value; }
        }

        [Newtonsoft.Json.JsonProperty("IsCostImpact")]
        public string IsCostImpact
        {
            get { return isCostImpact; }
            set { isCostImpact = value; }
        }

        [Newtonsoft.Json.JsonProperty("Amount")]
        public decimal Amount
        {
            get { return amount; }
            // Amount and Days accept any decimal, including negatives, since the setters store the
            // value unchanged.
            set { amount = value; }
        }

        [Newtonsoft.Json.JsonProperty("CostNotes")]
        public string CostNotes
        {
            get { return costNotes; }
            set { costNotes = value; }
        }

        [Newtonsoft.Json.JsonProperty("IsSchedImpact")]
        public string IsSchedImpact
        {
            get { return isSchedImpact; }
            set { isSchedImpact = value; }
        }

        [Newtonsoft.Json.JsonProperty("Days")]
        public decimal Days
        {
            get { return days; }
            set { days = value; }
        }

        [Newtonsoft.Json.JsonProperty("ScheduleNotes")]
        public string ScheduleNotes
        {
            get { return scheduleNotes; }
            set { scheduleNotes = value; }
        }

        [Newtonsoft.Json.JsonProperty("IsDwgUpdateRequired")]
        public string IsDwgUpdateRequired
        {
            get { return isDwgUpdateRequired; }
            set { isDwgUpdateRequired = value; }
        }

        [Newtonsoft.Json.JsonProperty("DrawingNotes")]
        public string DrawingNotes
        {
            get { return drawingNotes; }
            set { drawingNotes = value; }
        }

        [Newtonsoft.Json.JsonProperty("IsDwgUpdated")]
        public bool IsDwgUpdated
        {
            get { return isDwgUpdated; }
            set { isDwgUpdated = value; }
        }

        [Newtonsoft.Json.JsonProperty("ResponsibleCompanyID")]
        public int? ResponsibleCompanyID
        {
            get { return responsibleCompanyId; }
            set { responsibleCompanyId = value; }
        }

        [Newtonsoft.Json.JsonProperty("ResponsibleCompanyName")]
        public string ResponsibleCompanyName
        {
            get { return responsibleCompanyName; }
            set { responsibleCompanyName = value; }
        }

        [Newtonsoft.Json.JsonProperty("WorkflowStatePermissionLevel")]
        public int WorkflowStatePermissionLevel
        {
            get { return workflowStatePermissionLevel; }
            set { workflowStatePermissionLevel = value; }
        }

        [Newtonsoft.Json.JsonProperty("WorkflowState")]
        public int WorkflowState
        {
            // Only the numeric state is stored here; WorkflowStateName is not looked up from it,
            // so a caller that changes one must keep the other in step.
            get { return workflowState; }
            set { workflowState = value; }
        }

        [Newtonsoft.Json.JsonProperty("WorkflowStateName")]
        public string WorkflowStateName
        {
            get { return workflowStateName; }
            set { workflowStateName = value; }
        }

        [Newtonsoft.Json.JsonProperty("WorkflowTemplateId")]
        public int? WorkflowTemplateId
        {
            get { return workflowTemplateId; }
            set { workflowTemplateId = value; }
        }

        [Newtonsoft.Json.JsonProperty("WorkflowStepPermissionLevel")]
        public int WorkflowStepPermissionLevel
        {
            get { return workflowStepPermissionLevel; }
            set { workflowStepPermissionLevel = value; }
        }

        [Newtonsoft.Json.JsonProperty("WorkflowStepId")]
        public int WorkflowStepId
        {
            get { return workflowStepId; }
            set { workflowStepId = value; }
        }

        [Newtonsoft.Json.JsonProperty("StepDueDate")]
        public DateTime? StepDueDate
        {
            get { return stepDueDate; }
            set { stepDueDate = value; }
        }

        [Newtonsoft.Json.JsonProperty("IsLocked")]
        public bool IsLocked
        {
            // Only stores the value; nothing in this class reads it, so editing a locked record is
            // not blocked here.
            get { return isLocked; }
            set { isLocked = value; }
        }

        [Newtonsoft.Json.JsonProperty("IsDraft")]
        public bool IsDraft
        {
            get { return isDraft; }
            set { isDraft = value; }
        }

        /// <summary>
        /// Stored as one string in whatever form the JSON holds; this class does not split or parse
        /// it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("SharedWith")]
        public string SharedWith
        {
            get { return sharedWith; }
            set { sharedWith = value; }
        }

        [Newtonsoft.Json.JsonProperty("ProjectID")]
        public int ProjectID
        {
            get { return projectId; }
            set { projectId = value; }
        }

        [Newtonsoft.Json.JsonProperty("WhenCreated")]
        public DateTime WhenCreated
        {
            get { return whenCreated; }
            set { whenCreated = value; }
        }

        [Newtonsoft.Json.JsonProperty("CreatedBy")]
        public string CreatedBy
        {
            get { return createdBy; }
            set { createdBy = value; }
        }

        [Newtonsoft.Json.JsonProperty("CreatedByContactID")]
        public int CreatedByContactID
        {
            get { return createdByContactId; }
            set { createdByContactId = value; }
        }

        [Newtonsoft.Json.JsonProperty("CreatedByDisplayName")]
        public string CreatedByDisplayName
        {
            get { return createdByDisplayName; }
            set { createdByDisplayName = value; }
        }

        /// <summary>
        /// A non-nullable DateTime like DateCreated, so a missing key gives DateTime.MinValue
        /// rather than null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("LastModified")]
        public DateTime LastModified
        {
            get { return lastModified; }
            set { lastModified = value; }
        }

        [Newtonsoft.Json.JsonProperty("LastModifiedBy")]
        public string LastModifiedBy
        {
            get { return lastModifiedBy; }
            set { lastModifiedBy = value; }
        }

        [Newtonsoft.Json.JsonProperty("RecordToRecordLinks")]
        public List<object> RecordToRecordLinks
        {
            // The setter stores the list reference it is given, not a copy, so later changes made
            // through either reference show up in both places.
            get { return recordToRecordLinks; }
            set { recordToRecordLinks = value; }
        }

        [Newtonsoft.Json.JsonProperty("RecordComments")]
        public List<TicketComment> RecordComments
        {
            get { return recordComments; }
            set { recordComments = value; }
        }

        [Newtonsoft.Json.JsonProperty("Assignees")]
        public List<Ticket> Assignees
        {
            // Elements are Ticket objects; when the JSON array is empty the list is empty, and
            // when the key is missing the list stays null.
            get { return assignees; }
            set { assignees = value; }
        }

        [Newtonsoft.Json.JsonProperty("CourtesyCopies")]
        public List<object> CourtesyCopies
        {
            get { return courtesyCopies; }
            set { courtesyCopies = value; }
        }

        [Newtonsoft.Json.JsonProperty("FileLinks")]
        public List<FileListItem> FileLinks
        {
            // Like the other collection properties, this returns the live list, so adding to it
            // changes the record and what is written on the next serialization.
            get { return fileLinks; }
            set { fileLinks = value; }
        }

        /// <summary>
        /// Ignored by Newtonsoft in both directions: serializing never writes it, and deserializing
        /// never sets it, so it stays false unless code assigns it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool FailedToFetch
        {
            get { return failedToFetch; }
            set { failedToFetch = value; }
        }

        /// <summary>
        /// Also ignored for JSON; it is null on a freshly deserialized record and carries text only
        /// when code sets it, usually together with FailedToFetch.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }
    }
}
