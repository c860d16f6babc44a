using System;
using System.Collections.Generic;
using System.Linq;

namespace Talnelia._360Sync.WindowsSync.Utils
{
    /// <summary>
    /// Data structure for TrimbleConnect RFI data extracted from .rfi files
    /// </summary>
    public class TrimbleRFIData
    {
        /// <summary>
        /// Sections is not initialized here, so it is null until something assigns it.
        /// </summary>
        public TrimbleSections Sections { get; set; }
    }

    /// <summary>
    /// Container for all sections in a Trimble RFI file
    /// </summary>
    public class TrimbleSections
    {
        public TrimbleRfiDetails RfiDetails { get; set; }
        public TrimbleQuestionSection Question { get; set; }
        /// <summary>
        /// None of the list properties are initialized, so each may be null as well as empty.
        /// </summary>
        public List<TrimbleCommentEntry> CommentsAndResponses { get; set; }
        public List<TrimbleAttachmentInfo> Attachments { get; set; }
        public TrimbleImpact Impact { get; set; }
        public List<TrimbleAssigneeInfo> Assignees { get; set; }
    }

    /// <summary>
    /// Main RFI details information
    /// </summary>
    public class TrimbleRfiDetails
    {
        /// <summary>
        /// Every field is a plain string, so dates, numbers and status values are kept as text
        /// exactly as extracted, with no parsing or range checks.
        /// </summary>
        public string Status { get; set; }                  // Open/Closed
        public string Number { get; set; }                  // Numeric RFI identifier
        public string CreatedOn { get; set; }
        public string DueDate { get; set; }
        public string ClosedOn { get; set; }
        public string Importance { get; set; }              // High/Medium/Low
        public string Discipline { get; set; }             
        public string ResponsibleCompany { get; set; }
        public string ProjectName { get; set; }
        public string ContractNumber { get; set; }
        public string State { get; set; }
        public string SpecificationSection { get; set; }
        public string TrimbleRFIProjectID { get; set; }
        public string Station { get; set; }
    }

    /// <summary>
    /// Question section of the RFI containing the main question
    /// </summary>
    public class TrimbleQuestionSection
    {
        public string Details { get; set; }
        public string QuestionBy { get; set; }
        public string QuestionDate { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Individual comment or response entry in the RFI
    /// </summary>
    public class TrimbleCommentEntry
    {
        /// <summary>
        /// Entries keep whatever order the list was filled in.
        /// </summary>
        public string Type { get; set; }                    // "Comment" or "Response"
        public string Text { get; set; }
        public string Author { get; set; }
        public string Date { get; set; }
        /// <summary>
        /// This may be null when an entry has no files.
        /// </summary>
        public List<string> AttachedFiles { get; set; }     // If comments have attachments
    }

    /// <summary>
    /// Attachment information for files related to the RFI
    /// </summary>
    public class TrimbleAttachmentInfo
    {
        public string FileName { get; set; }
        public string FileType { get; set; }                // PDF, JPG, DWG, etc.
        public string CreatedBy { get; set; }
        public string CreatedOn { get; set; }
        public string Url { get; set; }
    }

    /// <summary>
    /// Impact assessment section covering cost, schedule, and drawing implications
    /// </summary>
    public class TrimbleImpact
    {
        // Cost Impact
        public string CostImpact { get; set; }              // Yes/No/Unknown
        /// <summary>
        /// The amount is text, so any currency or formatting in it is kept as is.
        /// </summary>
        public string CostAmount { get; set; }
        public string CostNotes { get; set; }
        public string CostImpactReason { get; set; }

        // Schedule Impact
        public string ScheduleImpact { get; set; }          // Yes/No/Unknown
        /// <summary>
        /// The day count is text and may be empty or non-numeric.
        /// </summary>
        public string ScheduleDays { get; set; }
        public string ScheduleNotes { get; set; }
        public string ScheduleImpactReason { get; set; }

        // Drawing Impact
        public string DrawingUpdate { get; set; }           // Yes/No/Unknown
        public string DrawingNotes { get; set; }

        // Other Impact
        public string OtherImpact { get; set; }
        public string OtherImpactNotes { get; set; }
    }

    /// <summary>
    /// Assignee information for RFI responsibilities
    /// </summary>
    public class TrimbleAssigneeInfo
    {
        /// <summary>
        /// Assignees have their own Status and DueDate, separate from those in RfiDetails.
        /// </summary>
        public string Name { get; set; }
        public string Company { get; set; }
        public string Status { get; set; }
        public string DueDate { get; set; }
    }
}
