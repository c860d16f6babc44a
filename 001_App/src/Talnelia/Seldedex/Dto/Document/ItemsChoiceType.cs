namespace Talnelia.Seldedex.Dto.Document
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Names of the optional elements a documentVO lists in ItemsElementName.
    /// </summary>
    [Serializable()]
    [XmlType(IncludeInSchema = false)]
    public enum ItemsChoiceType
    {
        DocRef,
        DocTitle,
        RevNo
    }
}
