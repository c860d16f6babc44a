using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// One budget line of a project's cost management.
    /// </summary>
    public sealed class BudgetItem
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("category")]
        public string Category { get; set; }

        [JsonProperty("costType")]
        public string CostType { get; set; }

        [JsonProperty("originalAmount")]
        public decimal? Amount { get; set; }

        [JsonProperty("unitPrice")]
        public decimal? Value { get; set; }

        [JsonProperty("unit")]
        public string Unit { get; set; }

        [JsonProperty("quantity")]
        public decimal? Quantity { get; set; }

        [JsonProperty("description")]
        public string Notes { get; set; }
    }

    /// <summary>
    /// Fields of a new budget line.
    /// </summary>
    public sealed class ContractLineItem
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("category")]
        public string Category { get; set; }

        [JsonProperty("costType")]
        public string CostType { get; set; }

        [JsonProperty("unitPrice")]
        public decimal? Value { get; set; }

        [JsonProperty("unit")]
        public string Unit { get; set; }

        [JsonProperty("quantity")]
        public decimal? Quantity { get; set; }

        [JsonProperty("description")]
        public string Notes { get; set; }
    }

    /// <summary>
    /// Fields changed on an existing budget line; unset fields are not sent.
    /// </summary>
    public sealed class EstimateItem
    {
        [JsonProperty("originalAmount", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? Amount { get; set; }

        [JsonProperty("quantity", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? Quantity { get; set; }

        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }
    }

    /// <summary>
    /// One segment value of the project's budget code template.
    /// </summary>
    public sealed class CostCode
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }
    }
}
