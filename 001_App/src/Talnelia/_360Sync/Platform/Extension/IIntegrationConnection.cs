namespace Talnelia._360Sync.Platform.Extension {
    /// <summary>
    /// Connection is typed as object, so each integration casts it to its own client type.
    /// </summary>
    public interface IIntegrationConnection {
        object Connection { get; }
        string ConnectionId { get; }
        string UserId { get; }
        bool ConnectionVerified { get; set; }
        string VaultVersion { get; set; }
        /// <summary>
        /// Marks the connection as verified (loaded for this run) or not.
        /// </summary>
        void LoadConnectedSettings(bool verified);
    }
}
