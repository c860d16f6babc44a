/*
 * Maps one short RFI listing row from JSON keys id, current_revision_id, number, description and
 * label.
 */
using Newtonsoft.Json;

namespace App
{
    public sealed class RfiSummary
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        /// <summary>
        /// Nullable, so a row without a current revision deserializes as null rather than zero.
        /// </summary>
        [JsonProperty("current_revision_id")]
        public long? CurrentRevisionId { get; set; }

        [JsonProperty("number")]
        public string Number { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("label")]
        public string Label { get; set; }
    }
}
