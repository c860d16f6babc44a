using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// Response headers the storage service asks the download of a signed URL to use.
    /// </summary>
    internal sealed class FileHeaders
    {
        [JsonProperty("content-type")]
        public string ContentType { get; set; }

        [JsonProperty("content-disposition")]
        public string ContentDisposition { get; set; }
    }
}
