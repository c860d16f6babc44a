/*
 * Maps one documentVO element of a document list reply; it has no XmlRoot of its own and is read
 * as an item inside DocumentListsResponse.
 */
namespace Talnelia.Seldedex.Dto.Document
{
    using System.Xml.Serialization;
    using System;



    [Serializable()]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class SeldedexDocument
    {
        /// <summary>
        /// Read from a nested DmCheckOutVO element that holds the checkout user, organisation, date
        /// and result.
        /// </summary>
        public seldedexDataListDocumentVODmCheckOutVO DmCheckOutVO { get; set; }

        public string DocRef { get; set; }

        public string DocStatus { get; set; }

        public string DocTitle { get; set; }

        public string DocumentId { get; set; }

        public string DocumentTypeId { get; set; }

        public string FileName { get; set; }

        public string FileNameDisplay { get; set; }

        /// <summary>
        /// Each FileSize element becomes one array entry, and the sizes stay strings.
        /// </summary>
        [XmlElement("FileSize")]
        public string[] FileSize { get; set; }

        public string FileType { get; set; }

        public string FolderId { get; set; }

        public string FolderPath { get; set; }

        /// <summary>
        /// The serializer parses numeric and boolean elements such as this one, so non-numeric text
        /// makes the whole reply fail to deserialize.
        /// </summary>
        public int FolderPermissionValue { get; set; }

        public bool HasZipfile { get; set; }

        public bool IsFolderPublic { get; set; }

        public bool IsLink { get; set; }

        public bool IsLocked { get; set; }

        public int IssNo { get; set; }

        public string PublishedDate { get; set; }

        public string PublisherName { get; set; }

        public string PublisherOrg { get; set; }

        public string PurposeOfIssue { get; set; }

        public string RevNo { get; set; }

        public string RevisionId { get; set; }

        [XmlElement("URI")]
        public string[] URI { get; set; }

        public string UserId { get; set; }

        public bool isLatestRevCheckOut { get; set; }

        public bool isRevCheckOut { get; set; }

        public string publisherUserId { get; set; }

        /// <summary>
        /// Repeated ItemsElementName elements are collected into an array of ItemsChoiceType
        /// values.
        /// </summary>
        [XmlElement("ItemsElementName")]
        public ItemsChoiceType[] ItemsElementName { get; set; }

        /// <summary>
        /// These three come from XML attributes on the element and are kept as raw strings, not
        /// parsed to bool.
        /// </summary>
        [XmlAttribute]
        public string CheckoutStatus { get; set; }

        [XmlAttribute]
        public string isPrivate { get; set; }

        [XmlAttribute]
        public string DocActive { get; set; }
    }
}
