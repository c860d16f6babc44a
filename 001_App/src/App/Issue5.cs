/*
 * Holds one record as Newtonsoft.Json reads or writes it, with each property bound to a fixed JSON
 * key by its JsonProperty attribute. The class has no logic and no validation, so every field is
 * whatever the incoming JSON supplied. Nested values are carried by Summary and CachedItem, and
 * two fields are left untyped.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// Represents an RFI (Request for Information)
    /// </summary>
    public sealed class Issue5
    {
        /// <summary>
        /// The attribute fixes each key, so renaming a C# property leaves the JSON shape unchanged,
        /// while editing the attribute string changes what is read and written.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }
        
        [JsonProperty("customIdentifier")]
        public string CustomIdentifier { get; set; }
        
        [JsonProperty("title")]
        public string Title { get; set; }
        
        [JsonProperty("question")]
        public string Question { get; set; }
        
        [JsonProperty("virtualFolderUrn")]
        public string VirtualFolderUrn { get; set; }
        
        [JsonProperty("status")]
        public string Status { get; set; }
        
        [JsonProperty("assignedTo")]
        public string AssignedTo { get; set; }
        
        [JsonProperty("managerId")]
        public string ManagerId { get; set; }
        
        [JsonProperty("constructionManagerId")]
        public string ConstructionManagerId { get; set; }
        
        [JsonProperty("architectId")]
        public string ArchitectId { get; set; }
        
        [JsonProperty("reviewerId")]
        public string ReviewerId { get; set; }
        
        [JsonProperty("assignedToType")]
        public string AssignedToType { get; set; }
        
        /// <summary>
        /// Nullable, so a missing or null dueDate deserializes to null instead of failing, and the
        /// other DateTime? fields follow the same rule.
        /// </summary>
        [JsonProperty("dueDate")]
        public DateTime? DueDate { get; set; }
        
        /// <summary>
        /// This key and RFIFileName use a capitalized prefix, unlike the camelCase keys around
        /// them, and serialization writes them exactly as spelled.
        /// </summary>
        [JsonProperty("RFIFolderPath")]
        public string RFIFolderPath { get; set; }
        
        [JsonProperty("RFIFileName")]
        public string RFIFileName { get; set; }
        
        /// <summary>
        /// The singular location key maps to a nested Summary object, while Locations below is a
        /// separate string list under its own key.
        /// </summary>
        [JsonProperty("location")]
        public Summary Location { get; set; }
        
        [JsonProperty("linkedDocument")]
        public string LinkedDocument { get; set; }
        
        [JsonProperty("linkedDocumentVersion")]
        public string LinkedDocumentVersion { get; set; }
        
        [JsonProperty("linkedDocumentCloseVersion")]
        public int? LinkedDocumentCloseVersion { get; set; }
        
        /// <summary>
        /// Counts are nullable, so an absent count reads as null rather than 0.
        /// </summary>
        [JsonProperty("attachmentsCount")]
        public int? AttachmentsCount { get; set; }
        
        [JsonProperty("commentsCount")]
        public int? CommentsCount { get; set; }
        
        [JsonProperty("officialResponse")]
        public string OfficialResponse { get; set; }
        
        [JsonProperty("respondedAt")]
        public DateTime? RespondedAt { get; set; }
        
        [JsonProperty("respondedBy")]
        public string RespondedBy { get; set; }
        
        [JsonProperty("createdBy")]
        public string CreatedBy { get; set; }
        
        [JsonProperty("createdByName")]
        public string CreatedByName { get; set; }
        
        /// <summary>
        /// Unlike the other timestamps this one is non-nullable: a missing createdAt leaves
        /// DateTime's default value, and an explicit JSON null makes Newtonsoft throw.
        /// </summary>
        [JsonProperty("createdAt")]
        public DateTime CreatedAt { get; set; }
        
        [JsonProperty("updatedBy")]
        public string UpdatedBy { get; set; }
        
        [JsonProperty("updatedAt")]
        public DateTime? UpdatedAt { get; set; }
        
        [JsonProperty("closedAt")]
        public DateTime? ClosedAt { get; set; }
        
        [JsonProperty("closedBy")]
        public string ClosedBy { get; set; }
        
        [JsonProperty("containerId")]
        public string ContainerId { get; set; }
        
        [JsonProperty("projectId")]
        public string ProjectId { get; set; }
        
        [JsonProperty("suggestedAnswer")]
        public string SuggestedAnswer { get; set; }
        
        /// <summary>
        /// Lists have no initializer, so an absent key leaves them null, not empty, and the same
        /// holds for every List property below.
        /// </summary>
        [JsonProperty("coReviewers")]
        public List<string> CoReviewers { get; set; }
        
        [JsonProperty("distributionList")]
        public List<string> DistributionList { get; set; }
        
        [JsonProperty("answeredAt")]
        public DateTime? AnsweredAt { get; set; }
        
        [JsonProperty("answeredBy")]
        public string AnsweredBy { get; set; }
        
        [JsonProperty("costImpact")]
        public string CostImpact { get; set; }
        
        [JsonProperty("scheduleImpact")]
        public string ScheduleImpact { get; set; }
        
        [JsonProperty("priority")]
        public string Priority { get; set; }
        
        [JsonProperty("discipline")]
        public List<string> Discipline { get; set; }
        
        [JsonProperty("category")]
        public List<string> Category { get; set; }
        
        [JsonProperty("reference")]
        public string Reference { get; set; }
        
        /// <summary>
        /// Typed as object, so Newtonsoft fills it with a JToken such as a JObject and writes back
        /// whatever structure arrived, unchecked.
        /// </summary>
        [JsonProperty("sheetMetadata")]
        public object SheetMetadata { get; set; }
        
        [JsonProperty("pushpinAttributes")]
        public object PushpinAttributes { get; set; }
        
        [JsonProperty("attachments")]
        public List<CachedItem> Attachments { get; set; }
        
        [JsonProperty("lbsIds")]
        public List<string> LbsIds { get; set; }
        
        [JsonProperty("locations")]
        public List<string> Locations { get; set; }
    }
}
