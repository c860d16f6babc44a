using System.Collections.Generic;
using Talnelia._360Sync.WindowsSync.DataSources;

namespace Talnelia._360Sync.WindowsSync.DataServices
{
    /// <summary>
    /// The connections of a run: the data sources DataSourceManager built from the settings'
    /// connection lists, and the recipient marks a connection's e-mail setting is matched against.
    /// </summary>
    internal static class ConnectionsDataService
    {
        internal const int EMAIL_RECIPIENT_ERROR = 0;
        internal const int EMAIL_RECIPIENT_WARNING = 1;

        internal static readonly string[] EmailRecipients = { "Error", "Warning" };

        internal static IList<IIntegrationProvider> GetConnections()
        {
            return DataSourceManager.DataSources;
        }
    }
}
