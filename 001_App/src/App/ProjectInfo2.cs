/*
 * Maps a project record from JSON and exposes a single resolved identifier for it.
 */
using alleBex.Trimble.Connection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace App
{
    internal sealed class ProjectInfo2
    {
        /// <summary>
        /// When PortfolioID is set, the ConnectionManager lookup is tried first; a null PortfolioID
        /// or a null lookup result falls back to ConnectProjectID, read from the JSON key Id.
        /// </summary>
        [JsonIgnore]
        public string ResolvedId => (PortfolioID == null ? null : ConnectionManager.GetProjectIdFromConnectProjectId(PortfolioID)) ?? ConnectProjectID;
        [JsonProperty("PortfolioID")]
        public string PortfolioID { get; set; }

        [JsonProperty("Id")]
        public string ConnectProjectID { get; set; }

        [JsonProperty("Name")]
        public string Name { get; set; }

        [JsonProperty("Location")]
        public string Location { get; set; }
    }
}
