/*
 * Reads the upload_info XML reply; with no element attributes, each property matches a child
 * element of the same name, underscores included.
 */
using System;
using System.Xml.Serialization;

namespace Talnelia.Seldedex.Dto.Document
{
    [Serializable()]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "upload_info", IsNullable = false)]
    public class DocumentUploadResponse
    {
        public string upload_status { get; set; }

        public string RevisionId { get; set; }

        public string DocumentId { get; set; }

        public string document_link { get; set; }

        public string error_message { get; set; }
    }
}
