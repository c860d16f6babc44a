/*
 * Pairs a status with a nullable decimal amount, read from JSON "status" and "value".
 */
using Newtonsoft.Json;

namespace App
{
    public sealed class CostAmount
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("value")]
        public decimal? Value { get; set; }
    }
}
