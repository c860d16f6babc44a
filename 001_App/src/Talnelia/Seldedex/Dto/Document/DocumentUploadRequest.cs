/*
 * Describes the JSON body for uploading one file revision: UploadFileDetails names the document,
 * revision, status and purpose of issue and carries CustomAttribute entries.
 */
using Newtonsoft.Json;

namespace Talnelia.Seldedex.Dto.Document
{
    public class UploadFileDetails
    {
        [JsonProperty("documentRef")]
        public string DocumentRef { get; set; }

        [JsonProperty("revision")]
        public string Revision { get; set; }

        [JsonProperty("documentTitle")]
        public string DocumentTitle { get; set; }

        [JsonProperty("purposeOfIssueName")]
        public string PurposeOfIssueName { get; set; }

        [JsonProperty("statusName")]
        public string StatusName { get; set; }

        [JsonProperty("isPrivateRevision")]
        public bool IsPrivateRevision { get; set; }

        [JsonProperty("revisionNotes")]
        public string RevisionNotes { get; set; }

        /// <summary>
        /// Written as a JSON array; CustomAttribute has no JsonProperty names, so Newtonsoft writes
        /// AttributeId, AttributeName and AttributeValues as spelled.
        /// </summary>
        [JsonProperty("customAttributes")]
        public CustomAttribute[] CustomAttributes { get; set; }

        [JsonProperty("allowDocRefWithPreviousRevision")]
        public bool AllowDocRefWithPreviousRevision { get; set; }

        [JsonProperty("destinationStatus")]
        public string DestinationStatus { get; set; }

        [JsonProperty("destinationPurposeOfIssue")]
        public string DestinationPurposeOfIssue { get; set; }

        [JsonProperty("notifyUsers")]
        public bool NotifyUsers { get; set; }
    }

    public class CustomAttribute
    {
        /// <summary>
        /// Nullable, so an entry may leave the id unset; with default settings Newtonsoft still
        /// writes it as JSON null.
        /// </summary>
        public int? AttributeId { get; set; }

        public string AttributeName { get; set; }

        public string[] AttributeValues { get; set; }
    }
}
