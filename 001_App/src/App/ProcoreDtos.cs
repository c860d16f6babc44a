using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// One RFI with its questions and answers.
    /// </summary>
    public sealed class Rfi
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("number")]
        public string Name { get; set; }

        [JsonProperty("subject")]
        public string Title { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("due_date")]
        public string DueDate { get; set; }

        [JsonProperty("reference")]
        public string Reference { get; set; }

        [JsonProperty("rfi_type")]
        public string TypeName { get; set; }

        [JsonProperty("path")]
        public string Path { get; set; }

        [JsonProperty("disk_id")]
        public long DiskId { get; set; }

        /// <summary>
        /// Name the RFI is shown and stored under; built when the list is read.
        /// </summary>
        [JsonIgnore]
        public string DisplayName { get; set; }

        [JsonProperty("deleted")]
        public bool IsDeleted { get; set; }

        [JsonProperty("created_at")]
        public DateTime? CreatedAt { get; set; }

        [JsonProperty("updated_at")]
        public DateTime UpdatedAt { get; set; }

        [JsonProperty("questions")]
        public List<RfiQuestion> Questions { get; set; }

        [JsonProperty("cost_impact")]
        public RfiImpact CostImpact { get; set; }

        [JsonProperty("schedule_impact")]
        public RfiImpact ScheduleImpact { get; set; }

        [JsonProperty("ball_in_court")]
        public LoginCredential BallInCourt { get; set; }

        /// <summary>
        /// Set while the list is read: whether the details of the RFI could not be read, and why.
        /// </summary>
        [JsonIgnore]
        public bool HasError { get; set; }

        [JsonIgnore]
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Cost or schedule impact of an RFI.
    /// </summary>
    public sealed class RfiImpact
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }

    public sealed class RfiQuestion
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("body")]
        public string Body { get; set; }

        [JsonProperty("plain_text_body")]
        public string PlainBody { get; set; }

        [JsonProperty("answers")]
        public List<RfiAnswer> Answers { get; set; }

        [JsonProperty("attachments")]
        public List<Attachment2> Attachments { get; set; }

        [JsonProperty("created_at")]
        public DateTime CreatedAt { get; set; }

        [JsonProperty("created_by")]
        public LoginCredential CreatedBy { get; set; }
    }

    public sealed class RfiAnswer
    {
        [JsonProperty("body")]
        public string Body { get; set; }

        [JsonProperty("plain_text_body")]
        public string PlainBody { get; set; }

        [JsonProperty("official")]
        public bool IsOfficial { get; set; }

        [JsonProperty("attachments")]
        public List<Attachment2> Attachments { get; set; }

        [JsonProperty("created_at")]
        public DateTime CreatedAt { get; set; }

        [JsonProperty("created_by")]
        public LoginCredential CreatedBy { get; set; }
    }

    /// <summary>
    /// One line item of a pay application, with the codes it is booked on.
    /// </summary>
    public sealed class PayAppLineItem
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("wbs_code")]
        public WbsCodeDetail WbsCode { get; set; }

        [JsonProperty("cost_code")]
        public CostCodeDetail CostCode { get; set; }

        [JsonProperty("amount")]
        public string Amount { get; set; }

        [JsonProperty("quantity")]
        public string Quantity { get; set; }

        [JsonProperty("unit_cost")]
        public string UnitCost { get; set; }

        [JsonProperty("uom")]
        public string Uom { get; set; }

        [JsonProperty("position")]
        public int Position { get; set; }
    }

    public sealed class WbsCodeDetail
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("flat_code")]
        public string Code { get; set; }

        [JsonProperty("flat_name")]
        public string FullName { get; set; }
    }

    public sealed class CostCodeDetail
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }
    }

    /// <summary>
    /// The values of a new commitment; dates are sent as text.
    /// </summary>
    public sealed class Subcontract
    {
        public long? Vendor { get; set; }
        public string Number { get; set; }
        public string Title { get; set; }
        public string Status { get; set; }
        public string ContractDate { get; set; }
        public string StartDate { get; set; }
        public string EstimatedCompletionDate { get; set; }
        public string ActualCompletionDate { get; set; }
        public string SignedDate { get; set; }
        public bool IsPrivate { get; set; }
        public bool IsExecuted { get; set; }
        public string RetainagePercent { get; set; }
        public string PaymentTerms { get; set; }
        public string Inclusions { get; set; }
        public string Description { get; set; }
        public string Exclusions { get; set; }
        public string BillingNotes { get; set; }
        public string AccountingMethod { get; set; }
        public long? Contractor { get; set; }
        public bool ShowLineItemsToNonAdmins { get; set; }
        public bool AllowComments { get; set; }
        public bool AllowMarkups { get; set; }
        public bool AllowPayments { get; set; }
        public bool AllowPaymentApplications { get; set; }
        public bool DisplayMaterialsRetainage { get; set; }
    }

    /// <summary>
    /// The values of a new commitment line item.
    /// </summary>
    public sealed class SubcontractLineItem
    {
        public string CostCodeId { get; set; }
        public string LineItemTypeId { get; set; }
        public string Status { get; set; }
        public string Amount { get; set; }
        public string Quantity { get; set; }
        public string Unit { get; set; }
    }

    /// <summary>
    /// The changed values of a commitment; empty values are not sent.
    /// </summary>
    public sealed class SyncReport
    {
        public string Title { get; set; }
        public string Number { get; set; }
        public string Status { get; set; }
        public string ContractDate { get; set; }
        public string StartDate { get; set; }
        public string EstimatedCompletionDate { get; set; }
        public string ActualCompletionDate { get; set; }
        public string Description { get; set; }
        public string Exclusions { get; set; }
        public string Inclusions { get; set; }
        public string PaymentTerms { get; set; }
        public List<string> UploadIds { get; set; }
    }

    /// <summary>
    /// The changed values of a commitment line item; empty values are not sent.
    /// </summary>
    public sealed class PageFilter
    {
        public string CostCodeId { get; set; }
        public string Status { get; set; }
        public string LineItemTypeId { get; set; }
    }

    /// <summary>
    /// An item of a code segment.
    /// </summary>
    public sealed class CodeEntry
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }
    }

    /// <summary>
    /// A code segment.
    /// </summary>
    public sealed class AlbumInfo
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// A code made of one item of each segment.
    /// </summary>
    public sealed class IssueCustomField
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("flat_code")]
        public string Value { get; set; }

        [JsonProperty("flat_name")]
        public string DisplayValue { get; set; }

        [JsonProperty("segment_items")]
        public List<TrackInfo> SegmentItems { get; set; }

        /// <summary>
        /// The display value, or the name when there is none.
        /// </summary>
        public string GetDisplayValue()
        {
            return DisplayValue ?? Name;
        }
    }

    /// <summary>
    /// A new code: its name and the segment items it is made of.
    /// </summary>
    public sealed class SegmentGroup
    {
        [JsonProperty("description")]
        public string Name { get; set; }

        [JsonProperty("segment_items")]
        public List<SegmentItemRef> Items { get; set; }
    }

    public sealed class SegmentItemRef
    {
        [JsonProperty("segment_id")]
        public long SegmentId { get; set; }

        [JsonProperty("segment_item_id")]
        public long ItemId { get; set; }
    }

    /// <summary>
    /// Reply of a create call: the created record under "data".
    /// </summary>
    public sealed class ApiResponse
    {
        [JsonProperty("data")]
        public Contract Data { get; set; }
    }

    public sealed class LinkedFile
    {
    }

    public sealed class UserInfo3
    {
    }

    public sealed class Pagination2 : Pagination { public int Limit { get; set; } public int Offset { get; set; } public int TotalResults { get; set; } }
    public enum AttachmentType { Other, Design, RFI_SNAPSHOT }
    public enum RFIRole { }
    public enum RFIWorkflowType { }
}
