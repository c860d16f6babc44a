/*
 * Plain data holders with no logic of their own: Submittal2 gathers identifiers, people, status,
 * dates, attachments, responses and permitted actions into mutable auto-properties, and Watcher is
 * the element type of its Watchers list. Nothing here validates, initialises or links values, so
 * whatever fills or reads these objects owns their consistency.
 */
using System;
using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// None of the list or array properties is initialised, so each stays null until assigned;
    /// check before iterating or adding.
    /// </summary>
    public sealed class Submittal2
    {
        public string Id { get; set; }
        public string Identifier { get; set; }
        public string CustomIdentifier { get; set; }
        public string TypeId { get; set; }
        public string Type { get; set; }
        public string SpecId { get; set; }
        public string SpecIdentifier { get; set; }
        public string SpecTitle { get; set; }
        public string Subsection { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Priority { get; set; }
        /// <summary>
        /// A non-nullable long reads 0 when never set, so an unset Revision looks the same as
        /// revision 0, unlike the nullable LeadTime.
        /// </summary>
        public long Revision { get; set; }
        public string RevisionPrefix { get; set; }
        public string StateId { get; set; }
        public string StatusId { get; set; }
        public string Status { get; set; }
        public string[] BallInCourtUsers { get; set; }
        public string BallInCourtType { get; set; }
        public string Manager { get; set; }
        public string ManagerType { get; set; }
        /// <summary>
        /// Nullable dates let an absent date stay null instead of taking a default value.
        /// </summary>
        public DateTime? ManagerDueDate { get; set; }
        public string Subcontractor { get; set; }
        public string SubcontractorType { get; set; }
        public DateTime? SubcontractorDueDate { get; set; }
        public DateTime? ReceivedFromSubmitter { get; set; }
        public DateTime? SubmitterDueDate { get; set; }
        public List<Watcher> Watchers { get; set; }
        public DateTime? RequiredDate { get; set; }
        public DateTime? RequiredApprovalDate { get; set; }
        public DateTime? RequiredOnJobDate { get; set; }
        public long? LeadTime { get; set; }
        public DateTime? RespondedAt { get; set; }
        public string RespondedBy { get; set; }
        public string ResponseComment { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// CreatedAt is the only non-nullable date, so an unset value reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DueDate { get; set; }
        public string SubmittalFolderPath { get; set; }
        public string SubmittalFileName { get; set; }
        public List<SubmittalItem> Attachments { get; set; }
        /// <summary>
        /// Responses and CustomFields use the same AttributeOption element type.
        /// </summary>
        public List<AttributeOption> Responses { get; set; }
        public string ResponseId { get; set; }
        public string PackageId { get; set; }
        public string PackageIdentifier { get; set; }
        public string PackageTitle { get; set; }
        public string PackageSpecIdentifier { get; set; }
        public List<WorkflowAction> PermittedActions { get; set; }
        public string BallInCourtNote { get; set; }
        public List<AttributeOption> CustomFields { get; set; }
        public string Link { get; set; }
    }

    /// <summary>
    /// Both strings start null, so a Watcher built without values carries no Id or UserType.
    /// </summary>
    public sealed class Watcher
    {
        public string Id { get; set; }
        public string UserType { get; set; }
    }
}
