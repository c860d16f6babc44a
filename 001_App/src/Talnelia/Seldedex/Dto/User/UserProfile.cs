namespace Talnelia.Seldedex.Dto.User
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The signed-in user as the login reply gives it; SessionId is the cookie of later calls.
    /// </summary>
    [Serializable()]
    [XmlType(AnonymousType = true)]
    [XmlRoot("userVO")]
    public class UserProfile
    {
        public string SessionId { get; set; }
    }
}
