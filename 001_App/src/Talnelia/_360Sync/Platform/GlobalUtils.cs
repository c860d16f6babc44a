using System;
using System.Linq;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync.DataSources;

namespace Talnelia._360Sync.Platform
{
    /// <summary>
    /// Checks shared by the bridges.
    /// </summary>
    public static class GlobalUtils
    {
        /// <summary>
        /// Whether a data source's settings are complete enough to connect; error holds the
        /// reasons (or the failure) when not.
        /// </summary>
        internal static bool ValidateConnectionString(IIntegrationProvider dataSource, IntegrationExtensions.Requirements platform, IIntegration integration, out string error)
        {
            try
            {
                return dataSource.ShouldAttemptConnection(integration, Enumerable.Empty<IIntegrationConnection>(), out error);
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }
    }
}
