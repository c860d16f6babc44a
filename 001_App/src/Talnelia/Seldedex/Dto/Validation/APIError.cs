namespace Talnelia.Seldedex.Dto.Validation
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Error reply of the service; a reply that reads as this is a failure.
    /// </summary>
    [Serializable()]
    [XmlType(AnonymousType = true)]
    [XmlRoot("error")]
    public class APIError
    {
    }
}
