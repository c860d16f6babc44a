/*
 * Maps the JSON reply to an upload that carries custom attributes; Success and ErrorMessage report
 * the outcome, and AttributeId is a 64-bit number.
 */
using Newtonsoft.Json;

namespace Talnelia.Seldedex.Dto.Document
{
    public class DocUploadResponseWithCustomAttributes
    {
        [JsonProperty("documentRef")]
        public string DocumentRef { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("revisionId")]
        public string RevisionId { get; set; }

        [JsonProperty("attributeId")]
        public long AttributeId { get; set; }

        [JsonProperty("errorMessage")]
        public string ErrorMessage { get; set; }
    }
}
