

/*
 * Holds one connection object together with the user id and connection id it was opened for, plus
 * a vault version and a verified flag. The object and both ids are fixed at construction.
 * ConnectionVerified starts false and changes only through its setter or LoadConnectedSettings.
 */
namespace Talnelia._360Sync.Platform.Extension
{
    public class IntegrationConnection : IIntegrationConnection
    {
        public IntegrationConnection(object connection, string userId, string connectionId, string vaultVersion = "")
        {
            this.VaultVersion = string.Empty;
            this._connection = connection;
            this._userId = userId;
            this.ConnectionVerified = false;
            this._connectionId = connectionId;
            this.VaultVersion = vaultVersion;
        }

        private readonly object _connection;
        public object Connection { get { return _connection; } }
        private readonly string _connectionId;
        public string ConnectionId { get { return _connectionId; } }
        private readonly string _userId;
        public string UserId { get { return _userId; } }
        private bool _connectionVerified;
        public bool ConnectionVerified { get { return _connectionVerified; } set { _connectionVerified = value; } }

        /// <summary>
        /// This has the same effect as setting ConnectionVerified directly.
        /// </summary>
        public void LoadConnectedSettings(bool verified) { ConnectionVerified = verified; }

        #region Vault miscellany
        private string _vaultVersion;
        public string VaultVersion { get { return _vaultVersion; } set { _vaultVersion = value; } }
        #endregion Vault miscellany
    }
}
