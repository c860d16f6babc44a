using System.Collections.Generic;

namespace App
{
  /// <summary>
  /// Company record read from a platform JSON reply, keeping the raw text alongside the parsed
  /// fields.
  /// </summary>
  public sealed class CompanyInfo
  {
    /// <summary>
    /// Raw JSON response from the API for this company.
    /// </summary>
    private string rawJsonResponse;

        /// <summary>
        /// BIM360 Company ID.
        /// </summary>
        private string id;

        /// <summary>
        /// Name of the company.
        /// </summary>
        private string name;

        /// <summary>
        /// Description of the company.
        /// </summary>
        private string description;

        /// <summary>
        /// Address of the company.
        /// </summary>
        private string address;

        /// <summary>
        /// Phone number of the company.
        /// </summary>
        private string phone;

        /// <summary>
        /// Website URL of the company.
        /// </summary>
        private string website;

        /// <summary>
        /// Trade category of the company.
        /// </summary>
        private string trade;

        /// <summary>
        /// HUB ID associated with this company.
        /// </summary>
        private string hubId;

        /// <summary>
        /// City where the company is located.
        /// </summary>
        private string city;

    public string RawJsonResponse
    {
      get
      {
        return rawJsonResponse;
      }
      set
      {
        rawJsonResponse = value;
      }
    }

        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public string Address
        {
            get
            {
                return address;
            }
            set
            {
                address = value;
            }
        }

        public string Phone
        {
            get
            {
                return phone;
            }
            set
            {
                phone = value;
            }
        }

        public string Website
        {
            get
            {
                return website;
            }
            set
            {
                website = value;
            }
        }

        public string Trade
        {
            get
            {
                return trade;
            }
            set
            {
                trade = value;
            }
        }

        public string HubId
        {
            get
            {
                return hubId;
            }
            set
            {
                hubId = value;
            }
        }

        public string City
        {
            get
            {
                return city;
            }
            set
            {
                city = value;
            }
        }

        /// <summary>
        /// Fills the fields from one company JSON object. A null, empty or whitespace string
        /// returns at once and leaves every field, including RawJsonResponse, as it was, so a
        /// reused instance keeps its earlier values.
        /// </summary>
        internal void PopulateFromJson(string rawJson)
        {
            if (string.IsNullOrWhiteSpace(rawJson))
                return;

            // The raw text is stored before parsing, so it is kept even if the parse below throws.
            RawJsonResponse = rawJson;

            var json = JsonHelper.Deserialize<Dictionary<string, object>>(RawJsonResponse);

            // Each key is read on its own; a key absent from the reply gives the type default,
            // which for string is null, instead of throwing.
            Id = HttpRequestExtensions.GetValueOrDefault<string>(json, "id");
            Name = HttpRequestExtensions.GetValueOrDefault<string>(json, "name");
            Description = HttpRequestExtensions.GetValueOrDefault<string>(json, "description");
            Address = HttpRequestExtensions.GetValueOrDefault<string>(json, "address");
            Phone = HttpRequestExtensions.GetValueOrDefault<string>(json, "phone");
            Website = HttpRequestExtensions.GetValueOrDefault<string>(json, "website");
            Trade = HttpRequestExtensions.GetValueOrDefault<string>(json, "trade");
            // City is read from its own key, like the fields above.
            City = HttpRequestExtensions.GetValueOrDefault<string>(json, "city");
            HubId = HttpRequestExtensions.GetValueOrDefault<string>(json, "hubId");
        }
    }
}
