/*
 * Carries one environment's settings as deserialized from JSON: a master flag, origin, location
 * and region strings, a MapBbox array, and one string per API, each bound to a hyphenated JSON
 * key.
 */
using Newtonsoft.Json;

namespace App
{
    internal sealed class EnvironmentConfig
    {
        [JsonProperty("isMaster")]
        public bool IsMaster { get; set; }

        [JsonProperty("origin")]
        public string Origin { get; set; }

        [JsonProperty("location")]
        public string Location { get; set; }

        [JsonProperty("serviceRegion")]
        public string ServiceRegion { get; set; }

        [JsonProperty("awsRegion")]
        public string AwsRegion { get; set; }

        /// <summary>
        /// Read from a JSON array of numbers; the code fixes no length, so how many MapBbox values
        /// there are, and their order, come from the JSON alone.
        /// </summary>
        [JsonProperty("map-bbox")]
        public float[] MapBbox { get; set; }

        /// <summary>
        /// Hyphenated keys like this one cannot be C# identifiers, so the JsonProperty name carries
        /// the mapping for this and every API string below.
        /// </summary>
        [JsonProperty("tc-api")]
        public string TcApi { get; set; }

        [JsonProperty("objects-sync-api")]
        public string ObjectsSyncApi { get; set; }

        [JsonProperty("org-api")]
        public string OrgApi { get; set; }

        [JsonProperty("pset-api")]
        public string PsetApi { get; set; }

        [JsonProperty("projects-api")]
        public string ProjectsApi { get; set; }

        [JsonProperty("wopi-api")]
        public string WopiApi { get; set; }

        [JsonProperty("batch-api")]
        public string BatchApi { get; set; }

        [JsonProperty("user-api")]
        public string UserApi { get; set; }

        [JsonProperty("model-api")]
        public string ModelApi { get; set; }

        [JsonProperty("topic-api")]
        public string TopicApi { get; set; }
    }
}
