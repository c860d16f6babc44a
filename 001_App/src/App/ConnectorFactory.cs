/*
 * Maps the chosen connection type to the ICloudFileSystem implementation that serves it, passing
 * each connector the same API client, logger and config. Documents is the only type that also
 * checks the config's execute mode to pick between two implementations.
 */
using Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config;
using WelvaVia.Logging;
using System;

namespace App
{
    internal static class ConnectorFactory
    {
        internal static ICloudFileSystem CreateConnector(FolderBrowserForm.ConnectionType connectionType, ApiClient2 apiClient, Logger logger, ProcoreConfig procoreConfig)
        {
            switch (connectionType)
            {
                case FolderBrowserForm.ConnectionType.Documents:
                    // Only SNAPSHOT_V2 selects ProcoreFileProvider, and every other ExecuteVersion
                    // goes to ProcoreEndPoint. The config is read only on this branch, so a null
                    // procoreConfig throws here but not for the other types.
                    if (ProcoreConfig.ExecuteMode.SNAPSHOT_V2 == procoreConfig.ExecuteVersion)
                    {
                        return new ProcoreFileProvider(apiClient, logger, procoreConfig);
                    }
                    else
                    {
                        return new ProcoreEndPoint(apiClient, logger, procoreConfig);
                    }
                case FolderBrowserForm.ConnectionType.Drawings:
                    return new DrawingSyncService(apiClient, logger, procoreConfig);
                case FolderBrowserForm.ConnectionType.RFIs:
                    return new RfiSyncService(apiClient, logger, procoreConfig);
                case FolderBrowserForm.ConnectionType.Submittals:
                    return new ArtifactResolver(apiClient, logger, procoreConfig);
                case FolderBrowserForm.ConnectionType.Photos:
                    return new ProcoreCache(apiClient, logger, procoreConfig);
                case FolderBrowserForm.ConnectionType.Issues:
                    // Issues gives callers null rather than a connector or an exception.
                    return null;
                default:
                    // Reached for values with no case, including undefined casts; ToString then
                    // gives the number rather than a name.
                    throw new NotSupportedException($"Connector : { nameof(connectionType)} {connectionType.ToString()} is not supported by this integration");
            }
        }
    }
}
