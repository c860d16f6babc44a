/*
 * Holds the settings for one SharePoint connection: connection id, site URL, client id, tenant id,
 * user name, Azure environment and a multi-tenant flag. The constructor used picks the mode. The
 * full constructor takes the ids from the caller and turns multi-tenant authentication off. The
 * three-argument constructor fills in the ids itself and turns it on. Every value is set once in a
 * constructor and is read-only afterwards.
 */
namespace App
{
    sealed class ConnectionOptions
    {
        /// <summary>
        /// Authority for accounts from any work or school directory rather than one fixed tenant.
        /// </summary>
        public const string OrganizationsAuthorityUrl = "https://login.microsoftonline.com/organizations";
        public const string DefaultClientId = "<client-id>";
        private readonly string _connectionId;
        private readonly string _siteUrl;
        private readonly string _clientId;
        private readonly string _tenantId;
        private readonly string _username;
        private readonly bool _useMultiTenantAuth;
        /// <summary>
        /// The caller chooses the app and tenant; the environment is Production unless another is
        /// passed.
        /// </summary>
        public ConnectionOptions(string connectionId, string siteUrl, string clientId, string tenantId, string username, PnP.Framework.AzureEnvironment azureEnvironment = PnP.Framework.AzureEnvironment.Production)
        {
            _connectionId = connectionId;
            _siteUrl = siteUrl;
            _clientId = clientId;
            _tenantId = tenantId;
            _username = username;
            AzureEnvironment = azureEnvironment;
            _useMultiTenantAuth = false;
        }
        /// <summary>
        /// The client id comes from StringTable2 and the tenant id from DefaultPath.Value; the
        /// environment is always Production.
        /// </summary>
        public ConnectionOptions(string connectionId, string siteUrl, string username)
        {
            _connectionId = connectionId;
            _siteUrl = siteUrl;
            _clientId = StringTable2.Get(212721);
            _tenantId = DefaultPath.Value;
            _username = username;
            AzureEnvironment = PnP.Framework.AzureEnvironment.Production;
            _useMultiTenantAuth = true;
        }
        public PnP.Framework.AzureEnvironment AzureEnvironment { get; }
        public string ConnectionId { get { return _connectionId; } }
        public string SiteURL { get { return _siteUrl; } }
        public string ClientId { get { return _clientId; } }
        public string TenantId { get { return _tenantId; } }
        public string Username { get { return _username; } }
        /// <summary>
        /// True only for instances built with the three-argument constructor.
        /// </summary>
        public bool UseMultiTenantAuth { get { return _useMultiTenantAuth; } }
    }
}
