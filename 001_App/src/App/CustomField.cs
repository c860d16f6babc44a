/*
 * Describes one custom field definition: its id, active flag, owning company id, description, data
 * type, label and default value. Each public property carries a Json.NET attribute naming its
 * snake_case JSON key, so the PascalCase C# names can be renamed without changing the wire format.
 * Editing an attribute string changes which key binds to the property.
 */
using Newtonsoft.Json;

namespace App
{
    public sealed class CustomField
    {
        private long _id;

        private bool _active;

        private long _companyId;

        private string _description;

        private string _dataType;

        private string _label;

        private string _defaultValue;

        public CustomField()
        {

        }

        [JsonPropertyAttribute("id")]
        public long Id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }


        /// <summary>
        /// When the active key is missing from the input, the value stays false, so an absent flag
        /// reads the same as an inactive field.
        /// </summary>
        [JsonPropertyAttribute("active")]
        public bool Active
        {
            get
            {
                return this._active;
            }
            set
            {
                this._active = value;
            }
        }


        [JsonPropertyAttribute("company_id")]
        public long CompanyId
        {
            get
            {
                return this._companyId;
            }
            set
            {
                this._companyId = value;
            }
        }


        [JsonPropertyAttribute("description")]
        public string Description
        {
            get
            {
                return this._description;
            }
            set
            {
                this._description = value;
            }
        }


        /// <summary>
        /// DataType is free text, and nothing checks it against a set of types. DefaultValue is
        /// always stored as a string whatever DataType says, so any typed use of the default needs
        /// conversion by the caller.
        /// </summary>
        [JsonPropertyAttribute("data_type")]
        public string DataType
        {
            get
            {
                return this._dataType;
            }
            set
            {
                this._dataType = value;
            }
        }


        [JsonPropertyAttribute("label")]
        public string Label
        {
            get
            {
                return this._label;
            }
            set
            {
                this._label = value;
            }
        }


        [JsonPropertyAttribute("default_value")]
        public string DefaultValue
        {
            get
            {
                return this._defaultValue;
            }
            set
            {
                this._defaultValue = value;
            }
        }
    }
}
