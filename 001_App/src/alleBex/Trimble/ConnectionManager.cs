namespace alleBex.Trimble.Connection
{
    /// <summary>
    /// Maps the ids a portfolio selection carries to the project ids the requests use.
    /// </summary>
    internal static class ConnectionManager
    {
        /// <summary>
        /// A blank id has no mapping (null, so the caller falls back to its own id); any other id
        /// is used as given, trimmed.
        /// </summary>
        internal static string GetProjectIdFromConnectProjectId(string connectProjectId)
            => string.IsNullOrWhiteSpace(connectProjectId) ? null : connectProjectId.Trim();
    }
}
