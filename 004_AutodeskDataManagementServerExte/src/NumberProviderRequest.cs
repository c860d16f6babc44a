/*
 * Packs a numbering scheme name and its fields into a data contract that a number provider checks
 * and generates numbers from.
 */
namespace Autodesk.DataManagement.Server.Extensibility.Numbering
{
    using System.Runtime.Serialization;
    
    [DataContract]
    public class NumberProviderRequest
    {
        /// <summary>
        /// Leaves both properties null until they are set.
        /// </summary>
        public NumberProviderRequest()
        {
        }

        public NumberProviderRequest(string schemeName, NumberingSchemeField[] fields)
        {
            this.SchemeName = schemeName;
            this.Fields = fields;
        }

        [DataMember]
        public string SchemeName { get; set; }
        [DataMember]
        public NumberingSchemeField[] Fields { get; set; }
    }
}
