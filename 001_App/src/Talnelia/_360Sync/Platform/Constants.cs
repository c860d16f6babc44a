namespace Talnelia._360Sync.Platform
{
    /// <summary>
    /// Names and texts of the program's start: the folders it logs and reports to, and the
    /// messages it writes about them.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Folder under the application folder that must exist for the start.
        /// </summary>
        internal const string ReportsDirName = "Reports";

        /// <summary>
        /// Key of the application setting (Sync.exe.config) that names the logs folder.
        /// </summary>
        internal const string LogsDirName = "LogsDirectory";

        /// <summary>
        /// Recipient of the mapping-check e-mail.
        /// </summary>
        internal const string SubscriptionSyncEmail = "";

        internal static class LogMessages
        {
            internal const string ReportsDirDoesNotExist = "The reports folder does not exist: ";
            internal const string LogsDirDoesNotExist = "The logs folder does not exist: ";
            internal const string CustomFieldStalenessTime = "Custom field mail waiting period: {0} minutes";
            internal const string CustomFieldApiError = "Custom field mail failed: {0} {1} {2}";
        }
    }
}
