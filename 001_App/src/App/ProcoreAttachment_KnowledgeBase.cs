/*
 * Models app-install data as three nested classes. An AppGroup has an id, a name, an active flag
 * and a list of AppInstall entries, and each AppInstall points to one DeveloperApp. AppGroup has
 * no attributes and relies on its lowercase snake_case property names for mapping. AppInstall and
 * DeveloperApp use PascalCase names, with Json.NET attributes carrying the keys. A serializer
 * reading a group can therefore fill the whole tree in one pass. None of the classes do more than
 * store values.
 */
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Net.Http;
using System.Net.Http.Headers;
using Talnelia.Procore.Dto;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// With no JSON attributes, this class's keys are its property names exactly as written: id,
    /// name, is_active and apps.
    /// </summary>
    public sealed class AppGroup
    {
        private long _id;

        private string _name;

        private bool _isActive;

        /// <summary>
        /// _apps starts as null, not as an empty list, so code that iterates apps must handle a
        /// group whose list was never assigned or was missing from the input.
        /// </summary>
        private List<AppInstall> _apps;

        public AppGroup()
        {

        }

        public long id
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


        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }


        public bool is_active
        {
            get
            {
                return this._isActive;
            }
            set
            {
                this._isActive = value;
            }
        }


        public List<AppInstall> apps
        {
            get
            {
                return this._apps;
            }
            set
            {
                this._apps = value;
            }
        }
    }
    /// <summary>
    /// Id and CompanyId are strings here, while AppGroup.id is a long, so comparing them with
    /// numeric ids needs an explicit conversion.
    /// </summary>
    public sealed class AppInstall
    {
        private string _id;

        private string _appUid;

        private string _companyId;

        private DeveloperApp _developerApp;

        public AppInstall()
        {

        }

        [JsonPropertyAttribute("id")]
        public string Id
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


        [JsonPropertyAttribute("app_uid")]
        public string AppUid
        {
            get
            {
                return this._appUid;
            }
            set
            {
                this._appUid = value;
            }
        }


        /// <summary>
        /// This auto-property has no backing field and holds the default of AppInstallStatus until
        /// the status key is read or code assigns it.
        /// </summary>
        [JsonPropertyAttribute("status")]
        public AppInstallStatus Status { get; set; }


        [JsonPropertyAttribute("company_id")]
        public string CompanyId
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


        /// <summary>
        /// Holds the nested object under developer_app. It is null when that key is absent, so code
        /// reading values such as DeveloperApp.Name must handle a null here.
        /// </summary>
        [JsonPropertyAttribute("developer_app")]
        public DeveloperApp DeveloperApp
        {
            get
            {
                return this._developerApp;
            }
            set
            {
                this._developerApp = value;
            }
        }
    }
    /// <summary>
    /// Every value, the id included, is kept as a string exactly as read. The marketplace link is
    /// stored as given and is not parsed or checked.
    /// </summary>
    public sealed class DeveloperApp
    {
        private string _id;

        private string _appType;

        private string _internalName;

        private string _name;

        private string _marketplaceAppUrl;

        private string _uid;

        public DeveloperApp()
        {

        }

        [JsonPropertyAttribute("id")]
        public string Id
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


        [JsonPropertyAttribute("app_type")]
        public string AppType
        {
            get
            {
                return this._appType;
            }
            set
            {
                this._appType = value;
            }
        }


        [JsonPropertyAttribute("internal_name")]
        public string InternalName
        {
            get
            {
                return this._internalName;
            }
            set
            {
                this._internalName = value;
            }
        }


        [JsonPropertyAttribute("name")]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }


        [JsonPropertyAttribute("marketplace_app_url")]
        public string MarketplaceAppUrl
        {
            get
            {
                return this._marketplaceAppUrl;
            }
            set
            {
                this._marketplaceAppUrl = value;
            }
        }


        [JsonPropertyAttribute("uid")]
        public string Uid
        {
            get
            {
                return this._uid;
            }
            set
            {
                this._uid = value;
            }
        }
    }
}
