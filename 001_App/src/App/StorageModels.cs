/*
 * Defines the shapes Newtonsoft.Json fills from storage responses: an upload ticket carrying a key
 * and URLs, the stored object returned on completion, an entity-tag holder, and an object-details
 * record that nests FileHeaders. None of them holds logic.
 */
using System;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// Response with signed URLs for S3 upload
    /// </summary>
    internal sealed class UploadTicket
    {
        [JsonProperty("uploadKey")]
        public string UploadKey { get; set; }
        
        /// <summary>
        /// Both expiration values stay raw strings, and nothing here parses them.
        /// </summary>
        [JsonProperty("uploadExpiration")]
        public string UploadExpiration { get; set; }
        
        [JsonProperty("urlExpiration")]
        public string UrlExpiration { get; set; }
        
        /// <summary>
        /// Has no initializer, so it is null when the response omits urls.
        /// </summary>
        [JsonProperty("urls")]
        public string[] Urls { get; set; }
    }
    
    /// <summary>
    /// Response after completing upload
    /// </summary>
    internal sealed class StorageObject
    {
        [JsonProperty("bucketKey")]
        public string BucketKey { get; set; }
        
        [JsonProperty("objectId")]
        public string ObjectId { get; set; }
        
        [JsonProperty("objectKey")]
        public string ObjectKey { get; set; }
        
        /// <summary>
        /// A long allows sizes beyond the int range.
        /// </summary>
        [JsonProperty("size")]
        public long Size { get; set; }
        
        [JsonProperty("contentType")]
        public string ContentType { get; set; }
        
        [JsonProperty("location")]
        public string Location { get; set; }
    }
    
    /// <summary>
    /// S3 complete response structure
    /// </summary>
    internal sealed class EntityTagHolder
    {
        /// <summary>
        /// Starts as an empty string, so a missing eTag key leaves it empty rather than null.
        /// </summary>
        [JsonProperty("eTag")]
        public string eTag { get; set; } = "";
    }
    
    /// <summary>
    /// Object details from OSS
    /// </summary>
    internal sealed class UploadResult2
    {
        [JsonProperty("status")]
        public string Status { get; set; }
        
        [JsonProperty("url")]
        public string Url { get; set; }
        
        [JsonProperty("size")]
        public long Size { get; set; }
        
        [JsonProperty("sha1")]
        public string Sha1 { get; set; }
        
        [JsonProperty("params")]
        public FileHeaders Params { get; set; }
    }
}
