/*
 * Holds one attribute mapping read from JSON: identifiers, the mapped item's type and id, a
 * required flag, and the item's own JSON text. AttributeMappingResponse.Load creates and fills
 * instances, and the class itself only stores values.
 */
namespace App
{
    public sealed class CustomAttributeMapping
    {
        /// <summary>
        /// JSON text of this single mapping object, not of the whole response it came from.
        /// </summary>
        private string rawJsonResponse;
        private string id;
        private string attributeDefinitionId;
        private string mappedItemType;
        private string mappedItemId;
        /// <summary>
        /// AttributeMappingResponse.Load fills this through Convert.ToBoolean, so a null value
        /// there arrives here as false.
        /// </summary>
        private bool isRequired;

        /// <summary>
        /// Every field starts at its default, null for strings and false for the flag, until the
        /// setters run.
        /// </summary>
        public CustomAttributeMapping()
        {
        }


        public string RawJsonResponse
        {
            get
            {
                string result = this.rawJsonResponse;
                return result;
            }
            set
            {
                this.rawJsonResponse = value;
            }
        }

        public string Id
        {
            get
            {
                string result = this.id;
                return result;
            }
            set
            {
                this.id = value;
            }
        }

        public string AttributeDefinitionId
        {
            get
            {
                string result = this.attributeDefinitionId;
                return result;
            }
            set
            {
                this.attributeDefinitionId = value;
            }
        }

        public string MappedItemType
        {
            get
            {
                string result = this.mappedItemType;
                return result;
            }
            set
            {
                this.mappedItemType = value;
            }
        }

        public string MappedItemId
        {
            get
            {
                string result = this.mappedItemId;
                return result;
            }
            set
            {
                this.mappedItemId = value;
            }
        }

        public bool IsRequired
        {
            get
            {
                bool result = this.isRequired;
                return result;
            }
            set
            {
                this.isRequired = value;
            }
        }
    }
}
