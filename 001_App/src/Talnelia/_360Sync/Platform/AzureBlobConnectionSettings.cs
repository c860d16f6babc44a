/*
 * Holds one Azure Blob connection's settings as plain properties over private fields; unlike the
 * S3 settings, its only secret is a single connection string.
 */
namespace Talnelia._360Sync.Platform
{
    public class AzureBlobConnectionSettings : IConnectionSettings
    {
        private string _connectionId;
        private string _username;
        private string _connectionString;
        private string _cloudStorageProviderType;
        private bool? _isConnectionValid;
        private string _displayName;

        /// <summary>
        /// The id and connection string start empty; Username, DisplayName and
        /// CloudStorageProviderType stay null until set.
        /// </summary>
        public AzureBlobConnectionSettings()
        {
            _connectionId = "";
            _connectionString = string.Empty;
        }

        public string ConnectionId { get => _connectionId; set => _connectionId = value; }
        public string Username { get => _username; set => _username = value; }
        public string ConnectionString { get => _connectionString; set => _connectionString = value; }
        public string CloudStorageProviderType { get => _cloudStorageProviderType; set => _cloudStorageProviderType = value; }
        /// <summary>
        /// Null until a check has stored a result.
        /// </summary>
        public bool? IsConnectionValid { get => _isConnectionValid; set => _isConnectionValid = value; }
        public string DisplayName { get => _displayName; set => _displayName = value; }
    }
}
