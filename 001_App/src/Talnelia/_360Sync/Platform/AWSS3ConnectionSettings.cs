/*
 * Holds the settings for one S3-style storage connection as plain get/set properties over private
 * fields, and implements IConnectionSettings; nothing here validates or connects, so callers fill
 * it in and read it.
 */
namespace Talnelia._360Sync.Platform
{
    public class AWSS3ConnectionSettings : IConnectionSettings
    {
        private string _connectionId;
        private string _username;
        private string _accessKey;
        private string _secretKey;
        private string _region;
        private bool _isWasabi;
        private string _cloudStorageProviderType;
        private bool? _isConnectionValid;
        private string _displayName;

        /// <summary>
        /// The id, key, secret and region start empty rather than null, and IsWasabi starts false;
        /// Username, DisplayName and CloudStorageProviderType stay null until assigned.
        /// </summary>
        public AWSS3ConnectionSettings()
        {
            _connectionId = string.Empty;
            _accessKey = string.Empty;
            _secretKey = string.Empty;
            _region = string.Empty;
            _isWasabi = false;
        }

        public string ConnectionId { get => _connectionId; set => _connectionId = value; }
        public string Username { get => _username; set => _username = value; }
        public string AccessKey { get => _accessKey; set => _accessKey = value; }
        public string SecretKey { get => _secretKey; set => _secretKey = value; }
        public string Region { get => _region; set => _region = value; }
        public bool IsWasabi { get => _isWasabi; set => _isWasabi = value; }
        public string CloudStorageProviderType { get => _cloudStorageProviderType; set => _cloudStorageProviderType = value; }
        /// <summary>
        /// Nullable, so a connection that has not been checked yet (null) stays distinct from one
        /// found valid or invalid.
        /// </summary>
        public bool? IsConnectionValid { get => _isConnectionValid; set => _isConnectionValid = value; }
        public string DisplayName { get => _displayName; set => _displayName = value; }
    }
}
