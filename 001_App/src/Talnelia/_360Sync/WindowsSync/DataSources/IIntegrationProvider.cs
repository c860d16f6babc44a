using System;
using System.Collections.Generic;
using Talnelia._360Sync.Platform.Extension;

namespace Talnelia._360Sync.WindowsSync.DataSources
{
    /// <summary>
    /// A data source: one connection of the settings, able to open the connection its endpoint
    /// (EndPointType) works with. The members after InitializeIntegrationConnection are the
    /// connection row the start loads; DataSourceBase supplies them.
    /// </summary>
    public interface IIntegrationProvider
    {
        Type EndPointType { get; }
        IntegrationExtensions.Requirements DataSource { get; }
        int Priority { get; }
        bool ShouldAttemptConnection(IIntegration integration, IEnumerable<IIntegrationConnection> integrationConnections, out string doNotAttemptReason);
        IIntegrationConnection InitializeIntegrationConnection(bool skipBrowserLogin = false);

        string EmailRecipients { get; set; }
        string ConnectionName { get; }
        string AssemblyName { get; }
        IIntegrationConnection Connection { get; }
        IIntegrationConnection CreateConnection(bool skipBrowserLogin);
        void AddConnectedSettings(IIntegrationConnection connection);
    }
}
