/*
 * Holds the error fields any seldedexDataList reply can carry, exposing them as a flag and as one
 * readable line; list and folder reply types derive from it.
 */
namespace Talnelia.Seldedex.Dto.APIResponse
{
    using System;
    using System.Xml.Serialization;


    /// <summary>
    /// Common error fields for every seldedexDataList reply.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "seldedexDataList", IsNullable = false)]
    public abstract class DataListResponseBase
    {
        public string errorCode { get; set; }

        public string errorMessage { get; set; }

        public string errorDescription { get; set; }

        public virtual bool HasError
        {
            get
            {
                // Only errorDescription decides the flag, so a reply with errorCode set but an
                // empty description counts as no error.
                return !string.IsNullOrEmpty(this.errorDescription);
            }
        }

        public virtual string ErrorString
        {
            get
            {
                // Null fields join as empty text; errorCode E1, errorMessage m and
                // errorDescription d give "Error Code : E1   | Error Message : m   | Error
                // Description : d".
                string[] strArrays = new string[6];
                strArrays[0] = "Error Code : ";
                strArrays[1] = this.errorCode;
                strArrays[2] = "   | Error Message : ";
                strArrays[3] = this.errorMessage;
                strArrays[4] = "   | Error Description : ";
                strArrays[5] = this.errorDescription;
                return string.Concat(strArrays);
            }
        }
    }
}
