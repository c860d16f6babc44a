/*
 * Holds one generated number and its error code as a data contract; a provider returns a list of
 * these for each request.
 */
namespace Autodesk.DataManagement.Server.Extensibility.Numbering
{
    using System.Runtime.Serialization;

    [DataContract]
    public class NumberProviderResponse
    {
        /// <summary>
        /// Leaves Number null until it is set.
        /// </summary>
        public NumberProviderResponse()
        {
        }

        public NumberProviderResponse(ErrorCodes errorCode, string number)
        {
            this.ErrorCode = errorCode;
            this.Number = number;
        }

        [DataMember]
        public ErrorCodes ErrorCode { get; set; }
        [DataMember]
        public string Number { get; set; }
    }
}
