using System;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// A file entry of a Procore folder listing.
    /// </summary>
    public sealed class Company2
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("dir_metadata")]
        public string DirMetadata { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("category")]
        public string Category { get; set; }

        [JsonProperty("reference")]
        public string Reference { get; set; }
    }

    /// <summary>
    /// A folder entry of a Procore folder listing.
    /// </summary>
    public sealed class UserAccount3
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("link")]
        public string Link { get; set; }

        [JsonProperty("path")]
        public string Path { get; set; }

        [JsonProperty("updated_at")]
        public DateTime? Date { get; set; }

        [JsonProperty("size")]
        public long? Size { get; set; }

        [JsonProperty("created_by")]
        public string Author { get; set; }

        [JsonProperty("checksum")]
        public string Checksum { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }
    }

    /// <summary>
    /// The values of a new file entry.
    /// </summary>
    public sealed class VendorProfile2
    {
        public string Name { get; set; }

        public string Code { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string Notes { get; set; }

        public long ParentId { get; set; }

        public string Description { get; set; }

        public string Category { get; set; }

        public string Reference { get; set; }

        public string ExternalId { get; set; }
    }
}
