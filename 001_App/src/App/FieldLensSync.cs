/*
 * Plain data shapes that Newtonsoft.Json fills from, or writes to, JSON: a punch item with its
 * people, dates, impacts, location and attachments, plus small holders for a location, an
 * attachment list and a list of status strings. Properties with a JsonProperty attribute bind to
 * the snake_case key named there. The rest bind by their own name, which Newtonsoft matches
 * without regard to case by default. There is no logic, so nothing checks that the values agree
 * with each other.
 */
namespace App {
    public sealed class PunchItem {
        [Newtonsoft.Json.JsonProperty("ball_in_court")]
        public System.Collections.Generic.List<UserAccount> BallInCourt { get; set; }

        [Newtonsoft.Json.JsonProperty("closed_at")]
        public System.DateTime? ClosedAt { get; set; }

        /// <summary>
        /// Typed as object, so Newtonsoft keeps whatever JSON arrives: an object becomes a JObject,
        /// an integer a long, and null stays null. The same holds for CostCode, CostImpactAmount,
        /// Priority and ScheduleImpactDays, so readers must test the runtime type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("closed_by")]
        public object ClosedBy { get; set; }

        [Newtonsoft.Json.JsonProperty("cost_code")]
        public object CostCode { get; set; }

        [Newtonsoft.Json.JsonProperty("cost_impact")]
        public string CostImpact { get; set; }

        [Newtonsoft.Json.JsonProperty("cost_impact_amount")]
        public object CostImpactAmount { get; set; }

        /// <summary>
        /// Non-nullable, unlike ClosedAt: a missing key leaves DateTime.MinValue, while an explicit
        /// JSON null makes deserialization throw.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("created_at")]
        public System.DateTime CreatedAt { get; set; }

        [Newtonsoft.Json.JsonProperty("created_by")]
        public LoginCredential CreatedBy { get; set; }

        /// <summary>
        /// Nested JSON values land here as JObject or JArray tokens, not typed objects.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("custom_fields")]
        public System.Collections.Generic.Dictionary<string, object> CustomFields { get; set; }

        [Newtonsoft.Json.JsonProperty("deleted_at")]
        public System.DateTime? DeletedAt { get; set; }

        /// <summary>
        /// No attribute: filled from a key such as "description" through the case-insensitive name
        /// match.
        /// </summary>
        public string Description { get; set; }

        [Newtonsoft.Json.JsonProperty("due_date")]
        public System.DateTime? DueDate { get; set; }

        [Newtonsoft.Json.JsonProperty("final_approver")]
        public LoginCredential FinalApprover { get; set; }

        [Newtonsoft.Json.JsonProperty("has_resolved_responses")]
        public bool HasResolvedResponses { get; set; }

        [Newtonsoft.Json.JsonProperty("has_unresolved_responses")]
        public bool HasUnresolvedResponses { get; set; }

        public ProjectLocation Location { get; set; }

        [Newtonsoft.Json.JsonProperty("manager_notified_at")]
        public System.DateTime? ManagerNotifiedAt { get; set; }

        public string Name { get; set; }

        public bool Overdue { get; set; }

        public int Position { get; set; }

        public object Priority { get; set; }

        public bool Private { get; set; }

        [Newtonsoft.Json.JsonProperty("punch_item_manager")]
        public LoginCredential PunchItemManager { get; set; }

        [Newtonsoft.Json.JsonProperty("punch_item_type")]
        public LoginCredential PunchItemType { get; set; }

        public string Reference { get; set; }

        [Newtonsoft.Json.JsonProperty("schedule_impact")]
        public string ScheduleImpact { get; set; }

        [Newtonsoft.Json.JsonProperty("schedule_impact_days")]
        public object ScheduleImpactDays { get; set; }

        public string Status { get; set; }

        public Organization Trade { get; set; }

        [Newtonsoft.Json.JsonProperty("updated_at")]
        public System.DateTime UpdatedAt { get; set; }

        [Newtonsoft.Json.JsonProperty("workflow_status")]
        public string WorkflowStatus { get; set; }

        [Newtonsoft.Json.JsonProperty("attachments")]
        public System.Collections.Generic.List<FileAttachment> Attachments { get; set; }

        /// <summary>
        /// These three bind by name; an absent list stays null rather than empty.
        /// </summary>
        public int Id { get; set; }
        public System.Collections.Generic.List<LoginCredential> Assignees { get; set; }
        public System.Collections.Generic.List<Approval> Assignments { get; set; }
    }

    public sealed class ProjectLocation {
        [Newtonsoft.Json.JsonProperty("id")]
        public int Id { get; set; }

        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("code")]
        public string Code { get; set; }
    }

    /// <summary>
    /// Matches a body whose top-level "attachments" key holds the list.
    /// </summary>
    public sealed class AttachmentsResponse {
        [Newtonsoft.Json.JsonProperty("attachments")]
        public System.Collections.Generic.List<FileAttachment> Attachments { get; set; }
    }

    /// <summary>
    /// Filled from a "statuses" key by name match.
    /// </summary>
    public sealed class StatusList {
        public System.Collections.Generic.List<string> Statuses { get; set; }
    }
}
