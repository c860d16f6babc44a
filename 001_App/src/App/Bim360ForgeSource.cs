/*
 * Provides a Forge client connection for the Bim360HQ requirement. ShouldAttemptConnection refuses
 * when an open DocumentClient3 is found for the configured HQ client id.
 * InitializeIntegrationConnection builds a new DocumentClient3 from the credential struct and the
 * configured server. It returns that client wrapped in a connection only if the client's
 * connection check passes, and otherwise returns the holder's connection.
 */
using System;
using System.Collections.Generic;
using System.Security;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync.DataSources;
using Talnelia.Bim360.Forge;
using Talnelia.Bim360.Forge.Dto.Credentials;
using static Talnelia._360Sync.Platform.Extension.IntegrationExtensions;

namespace App
{
    internal sealed class Bim360ForgeSource : DataSourceBase, IIntegrationProvider
    {
        /// <summary>
        /// Credential values read at connect time: ClientId, ClientSecret and Permissions configure
        /// the client, and ConnectAsUser becomes the user id of the returned connection.
        /// </summary>
        private struct ForgeCredentials
        {
            public SecureString ClientSecret { get; set; }
            public PermissionScope Permissions { get; set; }
            public bool AllowImpersonation { get; set; }
            public string ConnectAsUser { get; set; }
            public string ClientId { get; set; }
        };

        /// <summary>
        /// Set once by the constructor. It supplies the server name, UserName, and the HQ client id
        /// that is used both for the duplicate check and as the connection id.
        /// </summary>
        private Bim360ConnectionSettings _connectionSettings;
        private ForgeCredentials _socurity;


        public Bim360ForgeSource(Bim360ConnectionSettings connectionSettings)
        {
            _connectionSettings = connectionSettings;
        }

        public Type EndPointType => typeof(SyncIntegration);

        public Requirements DataSource => Requirements.Bim360HQ;

        public int Priority => 2;

        public string UserName => _connectionSettings.UserName;

        public bool ShouldAttemptConnection(IIntegration integration, IEnumerable<IIntegrationConnection> integrationConnections, out string doNotAttemptReason)
        {
            return ShouldAttempt(integration,
                                 () => integrationConnections.GetConnection<DocumentClient3>(_connectionSettings.ForgeHQClientId, null),
                                 out doNotAttemptReason);
        }

        /// <summary>
        /// Refuses the attempt when a client for this connection is already open; the lookup runs
        /// only here, when the check is made.
        /// </summary>
        private static bool ShouldAttempt<T>(IIntegration integration, Func<T> findExisting, out string doNotAttemptReason) where T : class
        {
            doNotAttemptReason = null;
            if (findExisting() != null)
            {
                doNotAttemptReason = "Cannot initializing connection there is an existing connection with the same client id.";
                return false;
            }
            return true;
        }

        public IIntegrationConnection InitializeIntegrationConnection(bool skipBrowserLogin = false)
        {
            // Fallback result, returned unchanged when the new client's connection check fails.
            var retVal = ConnectionHolder.Connection;
            // This is a process-wide ServicePointManager setting, so it affects every later
            // connection in the process. It is assigned before the client is created.
            System.Net.ServicePointManager.SecurityProtocol = (System.Net.SecurityProtocolType)ConstantTable.Get(22640);
            DocumentClient3 newConnection = new DocumentClient3(_socurity.ClientId, _socurity.ClientSecret,
                                                                EnumParser.Parse<ServerLocation>(_connectionSettings.ForgeServer), _socurity.Permissions,
                                                                Program.AppLogger,
                                                                ConstantTable.Get(22644) != 0);
            if (newConnection.CheckConnection())
            {
                // The connection is keyed by the HQ client id, the same id ShouldAttemptConnection
                // passes to its lookup.
                retVal = new IntegrationConnection(newConnection, _socurity.ConnectAsUser, _connectionSettings.ForgeHQClientId, "");
            }
            return retVal;
        }
    }
}
