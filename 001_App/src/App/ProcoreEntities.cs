/*
 * Plain data classes for budget, project and cost records exchanged as JSON through
 * Newtonsoft.Json, plus two exception types that carry only a message. Classes with JsonProperty
 * attributes map snake_case JSON names to properties. The two input classes have no attributes, so
 * their property names are used as written unless serializer settings rename them. Amounts and
 * quantities are kept as strings, so no numeric parsing or rounding happens here.
 */
using Newtonsoft.Json;
using System;

namespace App
{
    /// <summary>
    /// Input for a new budget line; WbsCodeId is nullable so it can be left unset, and
    /// CalculationStrategy starts with a preset table value rather than null.
    /// </summary>
    public sealed class BudgetLineInput
    {
        public BudgetLineInput() { }
        public Nullable<long> WbsCodeId
        {
            get { return wbsCodeId; }
            set { wbsCodeId = value; }
        }

        public string OriginalBudgetAmount
        {
            get { return originalBudgetAmount; }
            set { originalBudgetAmount = value; }
        }

        public string CalculationStrategy
        {
            get { return calculationStrategy; }
            set { calculationStrategy = value; }
        }

        private Nullable<long> wbsCodeId;

        private string originalBudgetAmount;

        /// <summary>
        /// Preset so an instance whose strategy is never assigned still carries a value instead of
        /// null.
        /// </summary>
        private string calculationStrategy = StringTable.Get(11370);
    }

    /// <summary>
    /// Carries only OriginalBudgetAmount, so serializing it produces an object with that single
    /// field.
    /// </summary>
    public sealed class BudgetAmountUpdate
    {
        public BudgetAmountUpdate() { }
        public string OriginalBudgetAmount
        {
            get { return originalBudgetAmount; }
            set { originalBudgetAmount = value; }
        }

        private string originalBudgetAmount;
    }

    /// <summary>
    /// Budget line as read from JSON; non-nullable Id and ProjectId become 0 when the JSON omits
    /// them, while the nullable ids and string fields stay null.
    /// </summary>
    public sealed class BudgetLineItem
    {
        public BudgetLineItem() { }
        [JsonProperty("id")]
        public long Id { get { return id; } set { id = value; } }

        [JsonProperty("project_id")]
        public long ProjectId { get { return projectId; } set { projectId = value; } }

        [JsonProperty("wbs_code_id")]
        public Nullable<long> WbsCodeId { get { return wbsCodeId; } set { wbsCodeId = value; } }

        [JsonProperty("budget_row_id")]
        public Nullable<long> BudgetRowId { get { return budgetRowId; } set { budgetRowId = value; } }

        [JsonProperty("original_budget_amount")]
        public string OriginalBudgetAmount { get { return originalBudgetAmount; } set { originalBudgetAmount = value; } }

        [JsonProperty("budget_modifications")]
        public string BudgetModifications { get { return budgetModifications; } set { budgetModifications = value; } }

        [JsonProperty("revised_budget")]
        public string RevisedBudget { get { return revisedBudget; } set { revisedBudget = value; } }

        [JsonProperty("projected_budget")]
        public string ProjectedBudget { get { return projectedBudget; } set { projectedBudget = value; } }

        [JsonProperty("quantity")]
        public string Quantity { get { return quantity; } set { quantity = value; } }

        [JsonProperty("uom")]
        public string Uom { get { return uom; } set { uom = value; } }

        [JsonProperty("unit_cost")]
        public string UnitCost { get { return unitCost; } set { unitCost = value; } }

        /// <summary>
        /// The nested wbs_code object is deserialized into an IssueCustomField, alongside the flat
        /// wbs_code_id value.
        /// </summary>
        [JsonProperty("wbs_code")]
        public IssueCustomField WbsCode { get { return wbsCode; } set { wbsCode = value; } }


        private long id;

        private long projectId;

        private Nullable<long> wbsCodeId;

        private Nullable<long> budgetRowId;

        private string originalBudgetAmount;

        private string budgetModifications;

        private string revisedBudget;

        private string projectedBudget;

        private string quantity;

        private string uom;

        private string unitCost;

        private IssueCustomField wbsCode;
    }

    /// <summary>
    /// Detail view of one budget line; CreatedAt and UpdatedAt are nullable so an absent or null
    /// timestamp deserializes without error.
    /// </summary>
    public sealed class BudgetDetail
    {
        public BudgetDetail() { }
        [JsonProperty("id")]
        public long Id { get { return id; } set { id = value; } }

        [JsonProperty("original_budget_amount")]
        public string OriginalBudgetAmount { get { return originalBudgetAmount; } set { originalBudgetAmount = value; } }

        [JsonProperty("calculation_strategy")]
        public string CalculationStrategy { get { return calculationStrategy; } set { calculationStrategy = value; } }

        [JsonProperty("wbs_code_id")]
        public Nullable<long> WbsCodeId { get { return wbsCodeId; } set { wbsCodeId = value; } }

        [JsonProperty("wbs_code")]
        public IssueCustomField WbsCode { get { return wbsCode; } set { wbsCode = value; } }

        /// <summary>
        /// Newtonsoft.Json parses ISO 8601 date strings into DateTime by default; the resulting
        /// Kind depends on the serializer's DateTimeZoneHandling setting.
        /// </summary>
        [JsonProperty("created_at")]
        public Nullable<DateTime> CreatedAt { get { return createdAt; } set { createdAt = value; } }

        [JsonProperty("updated_at")]
        public Nullable<DateTime> UpdatedAt { get { return updatedAt; } set { updatedAt = value; } }


        private long id;

        private string originalBudgetAmount;

        private string calculationStrategy;

        private Nullable<long> wbsCodeId;

        private IssueCustomField wbsCode;

        private Nullable<DateTime> createdAt;

        private Nullable<DateTime> updatedAt;
    }

    /// <summary>
    /// Minimal project record keeping only id, name and status; any other JSON fields are ignored
    /// during deserialization by default.
    /// </summary>
    public sealed class ProjectSummary
    {
        public ProjectSummary() { }
        [JsonProperty("id")]
        public long Id { get { return id; } set { id = value; } }

        [JsonProperty("name")]
        public string Name { get { return name; } set { name = value; } }

        [JsonProperty("status")]
        public string Status { get { return status; } set { status = value; } }


        private long id;

        private string name;

        private string status;
    }

    /// <summary>
    /// Two distinct exception types let a catch block tell them apart; each accepts only a message,
    /// so no inner exception is attached.
    /// </summary>
    internal sealed class ProcoreRequestException : Exception
    {
        public ProcoreRequestException(string message) : base(message) { }
    }

    internal sealed class ProcoreResponseException : Exception
    {
        public ProcoreResponseException(string message) : base(message) { }
    }
}
