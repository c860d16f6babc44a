/*
 * A mutable data holder for a change event that Newtonsoft.Json can read and write. Each value
 * sits in a private field behind a plain get/set property, with no validation or derived values.
 * Properties marked with JsonProperty map to the snake_case keys they name. Properties without it
 * use their own property name under default serializer settings. The two source-issue properties
 * are marked JsonIgnore, so they travel only in memory and never appear in or come from JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// Sealed, and every property is a pass-through, so any checking of values falls to the code
    /// that fills or reads an instance.
    /// </summary>
    public sealed class ChangeEvent
    {
        private string description;
        /// <summary>
        /// Due is non-nullable, so an unset value is DateTime.MinValue and is serialized as that
        /// date. DateInitiated below is nullable and is written as null instead.
        /// </summary>
        private DateTime due;
        private string name;
        private string scheduleRisk;
        /// <summary>
        /// Int fields such as position and the id fields default to 0, so a JSON value of 0 and a
        /// missing key look the same once deserialized.
        /// </summary>
        private int position;
        private string priority;
        private bool isPrivate;
        private string status;
        private DateTime? dateInitiated;
        private string scheduleImpact;
        private int scheduleImpactDays;
        private string reference;
        private int costCodeId;
        private string costImpact;
        private decimal costImpactAmount;
        private int tradeId;
        private int punchItemTypeId;
        /// <summary>
        /// The list fields are never initialized, so they stay null until assigned. Code that calls
        /// Add on one of them must first give it a list.
        /// </summary>
        private List<int> loginInformationIds;
        private List<string> distributionMemberIds;
        private int punchItemManagerId;
        private int finalApproverId;
        private int locationId;
        private List<string> mtLocation;
        private string workflowStatus;
        private List<int> drawingRevisionIds;
        private List<int> fileVersionIds;
        private List<int> formIds;
        private List<int> imageIds;
        private List<string> uploadIds;
        private string sourceIssueId;
        private object sourceIssueData;

        /// <summary>
        /// Parameterless constructor that leaves every field at its default. Newtonsoft.Json can
        /// use it to create the instance and then set properties one by one.
        /// </summary>
        public ChangeEvent() { }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public DateTime Due
        {
            get { return due; }
            set { due = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Maps the JSON key schedule_risk onto ScheduleRisk. The other JsonProperty attributes
        /// below work the same way for their own keys.
        /// </summary>
        [JsonProperty("schedule_risk")]
        public string ScheduleRisk
        {
            get { return scheduleRisk; }
            set { scheduleRisk = value; }
        }

        public int Position
        {
            get { return position; }
            set { position = value; }
        }

        public string Priority
        {
            get { return priority; }
            set { priority = value; }
        }

        /// <summary>
        /// The property is named Private while its field is isPrivate. Without an attribute, its
        /// JSON key under default settings is Private.
        /// </summary>
        public bool Private
        {
            get { return isPrivate; }
            set { isPrivate = value; }
        }

        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        [JsonProperty("date_initiated")]
        public DateTime? DateInitiated
        {
            get { return dateInitiated; }
            set { dateInitiated = value; }
        }

        [JsonProperty("schedule_impact")]
        public string ScheduleImpact
        {
            get { return scheduleImpact; }
            set { scheduleImpact = value; }
        }

        [JsonProperty("schedule_impact_days")]
        public int ScheduleImpactDays
        {
            get { return scheduleImpactDays; }
            set { scheduleImpactDays = value; }
        }

        public string Reference
        {
            get { return reference; }
            set { reference = value; }
        }

        [JsonProperty("cost_code_id")]
        public int CostCodeId
        {
            get { return costCodeId; }
            set { costCodeId = value; }
        }

        [JsonProperty("cost_impact")]
        public string CostImpact
        {
            get { return costImpact; }
            set { costImpact = value; }
        }

        /// <summary>
        /// Decimal keeps the cost amount as an exact base-ten number. For example, 1250.10
        /// deserializes without binary rounding.
        /// </summary>
        [JsonProperty("cost_impact_amount")]
        public decimal CostImpactAmount
        {
            get { return costImpactAmount; }
            set { costImpactAmount = value; }
        }

        [JsonProperty("trade_id")]
        public int TradeId
        {
            get { return tradeId; }
            set { tradeId = value; }
        }

        [JsonProperty("punch_item_type_id")]
        public int PunchItemTypeId
        {
            get { return punchItemTypeId; }
            set { punchItemTypeId = value; }
        }

        [JsonProperty("login_information_ids")]
        public List<int> LoginInformationIds
        {
            // Returns the stored list itself rather than a copy, so callers that change it change
            // this object's state.
            get { return loginInformationIds; }
            // Stores the caller's list reference as given. Later changes the caller makes to that
            // list show through this property.
            set { loginInformationIds = value; }
        }

        [JsonProperty("distribution_member_ids")]
        public List<string> DistributionMemberIds
        {
            get { return distributionMemberIds; }
            set { distributionMemberIds = value; }
        }

        [JsonProperty("punch_item_manager_id")]
        public int PunchItemManagerId
        {
            get { return punchItemManagerId; }
            set { punchItemManagerId = value; }
        }

        [JsonProperty("final_approver_id")]
        public int FinalApproverId
        {
            get { return finalApproverId; }
            set { finalApproverId = value; }
        }

        [JsonProperty("location_id")]
        public int LocationId
        {
            get { return locationId; }
            set { locationId = value; }
        }

        [JsonProperty("mt_location")]
        public List<string> MtLocation
        {
            get { return mtLocation; }
            set { mtLocation = value; }
        }

        [JsonProperty("workflow_status")]
        public string WorkflowStatus
        {
            get { return workflowStatus; }
            set { workflowStatus = value; }
        }

        [JsonProperty("drawing_revision_ids")]
        public List<int> DrawingRevisionIds
        {
            get { return drawingRevisionIds; }
            set { drawingRevisionIds = value; }
        }

        [JsonProperty("file_version_ids")]
        public List<int> FileVersionIds
        {
            get { return fileVersionIds; }
            set { fileVersionIds = value; }
        }

        [JsonProperty("form_ids")]
        public List<int> FormIds
        {
            get { return formIds; }
            set { formIds = value; }
        }

        [JsonProperty("image_ids")]
        public List<int> ImageIds
        {
            get { return imageIds; }
            set { imageIds = value; }
        }

        [JsonProperty("upload_ids")]
        public List<string> UploadIds
        {
            get { return uploadIds; }
            set { uploadIds = value; }
        }

        /// <summary>
        /// JsonIgnore keeps SourceIssueId out of both serialization and deserialization, so it
        /// survives only as long as this in-memory object.
        /// </summary>
        [JsonIgnore]
        public string SourceIssueId
        {
            get { return sourceIssueId; }
            set { sourceIssueId = value; }
        }

        /// <summary>
        /// Typed as object and ignored by JSON, so it can hold any value. Readers must cast it to
        /// whatever type the setter stored.
        /// </summary>
        [JsonIgnore]
        public object SourceIssueData
        {
            get { return sourceIssueData; }
            set { sourceIssueData = value; }
        }
    }
}
