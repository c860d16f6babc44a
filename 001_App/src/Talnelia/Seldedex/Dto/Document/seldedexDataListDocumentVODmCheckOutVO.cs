/*
 * Holds the checkout details nested in a document list entry: who checked the document out, their
 * organisation, when, and whether checkout succeeded; the date stays a string.
 */
namespace Talnelia.Seldedex.Dto.Document
{
    using System.Xml.Serialization;
    using System;



    [Serializable()]
    [XmlType(AnonymousType = true)]
    [System.ComponentModel.DesignerCategory("code")]
    public class seldedexDataListDocumentVODmCheckOutVO
    {
        public string checkoutUserId { get; set; }

        public string checkoutUserName { get; set; }

        public string checkoutOrgname { get; set; }

        public string dateCheckedOut { get; set; }

        public bool checkoutSuccess { get; set; }
    }
}
