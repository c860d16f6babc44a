using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace App
{
	/// <summary>
	/// Maps one payment application record to and from the platform's JSON; each JsonProperty name
	/// fixes the wire field, so C# property names can be renamed but the attribute strings cannot
	/// change without breaking reads and writes. Most fields, including amounts, percentages and
	/// dates, are kept as raw strings and are never parsed or checked here, so their format is
	/// whatever the platform sends. Received, Remaining, PaymentsCount, Locked, AllowOverbilling,
	/// IsDefault, CreatedAt and UpdatedAt are non-nullable value types: a field missing from the
	/// JSON leaves the default (0, false or DateTime.MinValue), while an explicit null makes
	/// Newtonsoft.Json throw during deserialization. ScheduleChange is int? so a null maps to null
	/// rather than 0. Recipients and AdditionalCollaborators hold untyped items, which
	/// Newtonsoft.Json fills with JObject or JValue instances; when the field is absent the list
	/// stays null rather than empty, so callers must check for null before iterating.
	/// </summary>
	public sealed class PaymentApplication
	{
		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("submitted")]
		public string Submitted { get; set; }

		/// <summary>
		/// Int64
		/// </summary>
		[JsonProperty("received")]
		public long Received { get; set; }

		/// <summary>
		/// Int64
		/// </summary>
		[JsonProperty("remaining")]
		public long Remaining { get; set; }

		/// <summary>
		/// Int32
		/// </summary>
		[JsonProperty("paymentsCount")]
		public int PaymentsCount { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("unReceived")]
		public string UnReceived { get; set; }

		/// <summary>
		/// List of Objects
		/// </summary>
		[JsonProperty("recipients")]
		public List<object> Recipients { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("id")]
		public string Id { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("name")]
		public string Name { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("description")]
		public string Description { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("code")]
		public string Code { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("type")]
		public string Type { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("ownerCompanyId")]
		public string OwnerCompanyId { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("ownerContactId")]
		public string OwnerContactId { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("contractorCompanyId")]
		public string ContractorCompanyId { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("contactId")]
		public string ContactId { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("status")]
		public string Status { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("paymentDue")]
		public string PaymentDue { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("paymentDueType")]
		public string PaymentDueType { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("architectCompanyId")]
		public string ArchitectCompanyId { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("architectContactId")]
		public string ArchitectContactId { get; set; }

		/// <summary>
		/// List of Objects
		/// </summary>
		[JsonProperty("additionalCollaborators")]
		public List<object> AdditionalCollaborators { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("notaryContactId")]
		public string NotaryContactId { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("notaryCompanyId")]
		public string NotaryCompanyId { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("contractorContactId")]
		public string ContractorContactId { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("ownerCompanyUid")]
		public string OwnerCompanyUid { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("contractorCompanyUid")]
		public string ContractorCompanyUid { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("architectCompanyUid")]
		public string ArchitectCompanyUid { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("notaryCompanyUid")]
		public string NotaryCompanyUid { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("amount")]
		public string Amount { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("note")]
		public string Note { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("completedWorkRetentionPercent")]
		public string CompletedWorkRetentionPercent { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("materialsRetentionPercent")]
		public string MaterialsRetentionPercent { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("retentionCap")]
		public string RetentionCap { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("scopeOfWork")]
		public string ScopeOfWork { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("creatorId")]
		public string CreatorId { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("changedBy")]
		public string ChangedBy { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("signedBy")]
		public string SignedBy { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("ownerId")]
		public string OwnerId { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("revised")]
		public string Revised { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("paid")]
		public string Paid { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("billToDate")]
		public string BillToDate { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("executedDate")]
		public string ExecutedDate { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("startDate")]
		public string StartDate { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("plannedCompletionDate")]
		public string PlannedCompletionDate { get; set; }

		/// <summary>
		/// Nullable Int32
		/// </summary>
		[JsonProperty("scheduleChange")]
		public int? ScheduleChange { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("revisedCompletionDate")]
		public string RevisedCompletionDate { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("actualCompletionDate")]
		public string ActualCompletionDate { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("closeDate")]
		public string CloseDate { get; set; }

		/// <summary>
		/// DateTime
		/// </summary>
		[JsonProperty("createdAt")]
		public DateTime CreatedAt { get; set; }

		/// <summary>
		/// DateTime
		/// </summary>
		[JsonProperty("updatedAt")]
		public DateTime UpdatedAt { get; set; }

		/// <summary>
		/// bool
		/// </summary>
		[JsonProperty("locked")]
		public bool Locked { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("lockedBy")]
		public string LockedBy { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("lockedAt")]
		public string LockedAt { get; set; }

		/// <summary>
		/// bool
		/// </summary>
		[JsonProperty("allowOverbilling")]
		public bool AllowOverbilling { get; set; }

		/// <summary>
		/// bool
		/// </summary>
		[JsonProperty("isDefault")]
		public bool IsDefault { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("integrationState")]
		public string IntegrationState { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("integrationStateChangedAt")]
		public string IntegrationStateChangedAt { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("integrationStateChangedBy")]
		public string IntegrationStateChangedBy { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("externalSystem")]
		public string ExternalSystem { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("externalId")]
		public string ExternalId { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("externalMessage")]
		public string ExternalMessage { get; set; }

		/// <summary>
		/// string
		/// </summary>
		[JsonProperty("lastSyncTime")]
		public string LastSyncTime { get; set; }
	}
}
