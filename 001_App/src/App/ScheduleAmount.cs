/*
 * Pairs a status with a nullable whole-number value from JSON "status" and "value".
 */
using Newtonsoft.Json;

namespace App
{
    public sealed class ScheduleAmount
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("value")]
        public long? Value { get; set; }
    }
}
