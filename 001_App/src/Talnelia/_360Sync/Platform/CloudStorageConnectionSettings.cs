/*
 * Generic storage connection settings: the credentials are held in a single string, and the
 * provider is named by a string rather than by type, so one class covers both providers, with
 * PathConfiguration picking the data source.
 */
namespace Talnelia._360Sync.Platform
{
    public class CloudStorageConnectionSettings : IConnectionSettings
    {
        private string _connectionId;
        private string _displayName;
        private string _cloudStorageProviderType;
        private string _credentials;
        private bool? _isConnectionValid;

        /// <summary>
        /// The id, credentials and provider type start empty; PathConfiguration, DisplayName and
        /// IsConnectionValid start null.
        /// </summary>
        public CloudStorageConnectionSettings()
        {
            _connectionId = "";
            _credentials = string.Empty;
            _cloudStorageProviderType = string.Empty;
        }

        public string ConnectionId { get => _connectionId; set => _connectionId = value; }
        /// <summary>
        /// A read-only alias of ConnectionId that Newtonsoft.Json skips, so serialized output
        /// carries the id only once, under ConnectionId.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string PackageName => _connectionId;
        /// <summary>
        /// "azure" selects the Azure Blob data source; anything else the S3 one.
        /// </summary>
        public string PathConfiguration { get; set; }
        public string DisplayName { get => _displayName; set => _displayName = value; }

        public string CloudStorageProviderType { get => _cloudStorageProviderType; set => _cloudStorageProviderType = value; }

        public string Credentials { get => _credentials; set => _credentials = value; }

        public bool? IsConnectionValid { get => _isConnectionValid; set => _isConnectionValid = value; }
    }
}
