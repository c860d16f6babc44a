/*
 * Plain upload settings with no serialization attributes; status keeps its lowercase name, unlike
 * the other properties.
 */
namespace Talnelia.Seldedex.Dto.Document
{
    public class DocumentUploadPropertiesDto
    {
        public string DocumentReference { get; set; }

        public string RevisionNumber { get; set; }

        public string DocTitle { get; set; }

        public string RevisionNotes { get; set; }

        public bool IsPrivate { get; set; }

        public string status { get; set; }

        public string PurposeOfIssue { get; set; }
    }
}
