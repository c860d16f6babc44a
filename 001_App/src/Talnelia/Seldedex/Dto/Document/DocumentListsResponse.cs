/*
 * Reads a seldedexDataList reply that lists documents, with the error fields and HasError
 * inherited from DataListResponseBase.
 */
namespace Talnelia.Seldedex.Dto.Document
{
    using System.Xml.Serialization;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Talnelia.Seldedex.Dto.APIResponse;


    /// <summary>
    /// List reply under seldedexDataList; error fields come from the base class.
    /// </summary>
    [Serializable()]
    [XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [XmlRoot(ElementName = "seldedexDataList", IsNullable = false)]
    public class DocumentListsResponse : DataListResponseBase
    {
        /// <summary>
        /// XmlElement with no wrapper makes each repeated URI or documentVO element directly under
        /// the root into one entry.
        /// </summary>
        [XmlElement("URI")]
        public string[] URI { get; set; }

        [XmlElement("documentVO")]
        public List<SeldedexDocument> documentVO { get; set; }
    }
}
