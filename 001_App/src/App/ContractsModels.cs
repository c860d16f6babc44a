/*
 * Holds a contract record in the shape Newtonsoft.Json reads and writes it. Each property is bound
 * to a snake_case JSON key through JsonProperty, so the C# names can change without changing the
 * wire format. Contract is the record itself. ContractorRef, VendorRef and CurrencyConfiguration
 * are small nested objects that carry only an id or a currency code. None of the classes has logic
 * or shared state, so no call order applies; they are plain containers that the serializer fills.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// Amounts, totals and percentages are typed string, not decimal, so callers must parse them
    /// before doing arithmetic and must accept whatever format the JSON carries.
    /// </summary>
    public sealed class Contract
    {
        /// <summary>
        /// Id is a non-nullable long, so a payload without the "id" key leaves it at 0, while a
        /// JSON null here makes the serializer throw.
        /// </summary>
        [JsonProperty("id")] public long Id { get; set; }
        [JsonProperty("accounting_method")] public string AccountingMethod { get; set; }
        /// <summary>
        /// The optional dates are DateTime?, so a null or absent key stays null rather than
        /// becoming DateTime.MinValue.
        /// </summary>
        [JsonProperty("actual_completion_date")] public DateTime? ActualCompletionDate { get; set; }
        [JsonProperty("approval_letter_date")] public DateTime? ApprovalLetterDate { get; set; }
        [JsonProperty("approved_change_orders")] public string ApprovedChangeOrders { get; set; }
        /// <summary>
        /// Architect is typed object, so Newtonsoft.Json stores a JObject for a JSON object and a
        /// primitive for a plain value, and callers must check the runtime type before use.
        /// </summary>
        [JsonProperty("architect")] public object Architect { get; set; }
        [JsonProperty("attachments")] public List<LinkedFile> Attachments { get; set; }
        [JsonProperty("contract_date")] public DateTime? ContractDate { get; set; }
        [JsonProperty("contract_estimated_completion_date")] public DateTime? ContractEstimatedCompletionDate { get; set; }
        [JsonProperty("contract_start_date")] public DateTime? ContractStartDate { get; set; }
        [JsonProperty("contract_termination_date")] public DateTime? ContractTerminationDate { get; set; }
        [JsonProperty("contractor")] public ContractorRef Contractor { get; set; }
        /// <summary>
        /// CreatedAt and UpdatedAt are non-nullable: an absent key leaves default(DateTime), and a
        /// JSON null throws during deserialization.
        /// </summary>
        [JsonProperty("created_at")] public DateTime CreatedAt { get; set; }
        [JsonProperty("created_by")] public UserInfo3 CreatedBy { get; set; }
        [JsonProperty("currency_configuration")] public CurrencyConfiguration CurrencyConfiguration { get; set; }
        /// <summary>
        /// Keys are the custom field names as sent, and values follow the same object typing as
        /// Architect.
        /// </summary>
        [JsonProperty("custom_fields")] public Dictionary<string, object> CustomFields { get; set; }
        [JsonProperty("deleted_at")] public DateTime? DeletedAt { get; set; }
        [JsonProperty("description")] public string Description { get; set; }
        [JsonProperty("draft_change_orders_amount")] public string DraftChangeOrdersAmount { get; set; }
        [JsonProperty("exclusions")] public string Exclusions { get; set; }
        /// <summary>
        /// An absent "executed" key leaves this false, which cannot be told apart from an explicit
        /// false.
        /// </summary>
        [JsonProperty("executed")] public bool Executed { get; set; }
        [JsonProperty("execution_date")] public DateTime? ExecutionDate { get; set; }
        [JsonProperty("grand_total")] public string GrandTotal { get; set; }
        [JsonProperty("has_change_order_packages")] public bool HasChangeOrderPackages { get; set; }
        [JsonProperty("has_potential_change_orders")] public bool HasPotentialChangeOrders { get; set; }
        [JsonProperty("inclusions")] public string Inclusions { get; set; }
        [JsonProperty("issued_on_date")] public DateTime? IssuedOnDate { get; set; }
        [JsonProperty("letter_of_intent_date")] public DateTime? LetterOfIntentDate { get; set; }
        [JsonProperty("number")] public string Number { get; set; }
        [JsonProperty("origin_code")] public string OriginCode { get; set; }
        [JsonProperty("origin_data")] public object OriginData { get; set; }
        [JsonProperty("origin_id")] public long? OriginId { get; set; }
        [JsonProperty("original_substantial_completion_date")] public DateTime? OriginalSubstantialCompletionDate { get; set; }
        [JsonProperty("outstanding_balance")] public string OutstandingBalance { get; set; }
        [JsonProperty("owner_invoices_amount")] public string OwnerInvoicesAmount { get; set; }
        [JsonProperty("pending_change_orders_amount")] public string PendingChangeOrdersAmount { get; set; }
        [JsonProperty("pending_revised_contract_amount")] public string PendingRevisedContractAmount { get; set; }
        [JsonProperty("percentage_paid")] public string PercentagePaid { get; set; }
        [JsonProperty("private")] public bool Private { get; set; }
        [JsonProperty("retainage_percent")] public string RetainagePercent { get; set; }
        [JsonProperty("returned_date")] public DateTime? ReturnedDate { get; set; }
        [JsonProperty("revised_contract_amount")] public string RevisedContractAmount { get; set; }
        [JsonProperty("show_line_items_to_non_admins")] public bool ShowLineItemsToNonAdmins { get; set; }
        [JsonProperty("signed_contract_received_date")] public DateTime? SignedContractReceivedDate { get; set; }
        [JsonProperty("status")] public string Status { get; set; }
        [JsonProperty("substantial_completion_date")] public DateTime? SubstantialCompletionDate { get; set; }
        [JsonProperty("title")] public string Title { get; set; }
        [JsonProperty("total_payments")] public string TotalPayments { get; set; }
        [JsonProperty("updated_at")] public DateTime UpdatedAt { get; set; }
        [JsonProperty("vendor")] public VendorRef Vendor { get; set; }
    }

    /// <summary>
    /// Only the id is mapped, and Newtonsoft.Json skips other keys in the nested object by default,
    /// so those keys are lost.
    /// </summary>
    public sealed class ContractorRef
    {
        /// <summary>
        /// The id is nullable, so a reference object with a null id still deserializes.
        /// </summary>
        [JsonProperty("id")] public long? Id { get; set; }
    }

    public sealed class CurrencyConfiguration
    {
        /// <summary>
        /// Holds an ISO 4217 code such as "USD" as a string, with no check that the code is valid.
        /// </summary>
        [JsonProperty("currency_iso_code")] public string CurrencyIsoCode { get; set; }
    }

    public sealed class VendorRef
    {
        [JsonProperty("id")] public long? Id { get; set; }
    }
}
