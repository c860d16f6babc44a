/*
 * Provides a three-legged Forge connection for the Bim360TeamDocs requirement, tied to the
 * configured user name. InitializeIntegrationConnection creates a DocumentClient3 and calls its
 * Download method with two callbacks. These callbacks read and store a refresh token in the
 * current UserConnectionData under the user name and client id. The connection is kept only when
 * the signed-in account matches the configured user; otherwise the stored token is removed and the
 * holder's connection is returned.
 */
using System;
using System.Collections.Generic;
using System.Security;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync.DataSources;
using Talnelia.Bim360.Forge;
using Talnelia.Bim360.Forge.Dto.Credentials;
using Talnelia.Bim360.Glue;
using static Talnelia._360Sync.Platform.Extension.IntegrationExtensions;

namespace App
{
    internal sealed class Bim360UserSource : DataSourceBase, IIntegrationProvider
    {
        private struct UserCredentials
        {
            public SecureString ClientSecret { get; set; }
            public PermissionScope Permissions { get; set; }
            public string ClientId { get; set; }
        };

        private Bim360ConnectionSettings _connectionSettings;
        UserCredentials _socurity;

        /// <summary>
        /// Set only in the branch where the signed-in account does not match the configured user,
        /// and its value comes from a constant-table flag.
        /// </summary>
        public bool connectionNeedsSaving;


        public Type EndPointType => typeof(SyncIntegration);

        public Requirements DataSource => Requirements.Bim360TeamDocs;

        public int Priority => 3;

        public string UserName => _connectionSettings.UserName;

        public Bim360UserSource(Bim360ConnectionSettings connectionSettings)
        {
            _connectionSettings = connectionSettings;
        }

        public bool ShouldAttemptConnection(IIntegration integration, IEnumerable<IIntegrationConnection> integrationConnections, out string doNotAttemptReason)
        {
            doNotAttemptReason = null;
            // The reason is set only while a three-legged connection exists; the answer comes only
            // from the app setting.
            var tlConnection = integrationConnections.GetConnection<DocumentClient3>(null);
            if (tlConnection != null)
            {
                doNotAttemptReason = "Cannot initializing connection there is an existing three leg connection.";
                return AttemptThreeLeggedConnection();
            }
            return AttemptThreeLeggedConnection();
        }

        /// <summary>
        /// The app setting; without a settings file the attempt is allowed.
        /// </summary>
        private static bool AttemptThreeLeggedConnection()
        {
            return !System.IO.File.Exists(ApplicationSettings.SettingsFilePath) || ApplicationSettings.Load().AttemptThreeLeggedConnection;
        }

        public IIntegrationConnection InitializeIntegrationConnection(bool skipBrowserLogin = false)
        {
            var retVal = ConnectionHolder.Connection;

            DocumentClient3 newConnection = new DocumentClient3(_socurity.ClientId, _socurity.ClientSecret,
                                                                EnumParser.Parse<ServerLocation>(_connectionSettings.ForgeServer), _socurity.Permissions,
                                                                Program.AppLogger,
                                                                ConstantTable.Get(22704) != 0);
            // Fetched once, so both callbacks below read and write the same instance.
            var userConnectionData = UserConnectionData.GetCurrent();
            Program.AppLogger.Info(StringTable.Get(119646));

            if (newConnection.Download(() =>
                {
                    // Looks up the token stored for this user name and client id. The debug
                    // message differs only by whether the result is blank.
                    string refreshToken = userConnectionData.GetRefreshToken(UserName, _socurity.ClientId);
                    Program.AppLogger.Debug(StringTable.Get(319516),
                                            !string.IsNullOrWhiteSpace(refreshToken) ? StringTable.Get(319531) : StringTable.Get(319544));
                    return refreshToken;
                },
                accessToken =>
                {
                    Program.AppLogger.Debug(StringTable.Get(319461), DataSource.ToString());
                    // Stores the value handed back by the client under the same key the lookup
                    // above reads, so a later call can find it.
                    userConnectionData.SaveRefreshToken(UserName, _socurity.ClientId, accessToken);
                },
                skipBrowserLogin, UserName))
            {
                var authToken = newConnection.GetConnection();
                if (authToken != null && string.Equals(authToken.UserName.ToLower(), _connectionSettings.UserName.ToLower()))
                {
                    // Registered under ForgeHQClientId, the same id Bim360ForgeSource passes to
                    // its duplicate lookup.
                    retVal = new IntegrationConnection(newConnection, UserName, _connectionSettings.ForgeHQClientId, "");
                }
                else
                {
                    connectionNeedsSaving = ConstantTable.Get(22708) != 0;
                    // Drops the stored refresh token, so the lookup callback finds none for this
                    // user on the next attempt.
                    SaveUserConnectionData();
                    retVal = ConnectionHolder.Connection;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Despite its name, this removes rather than saves: it deletes the refresh token stored
        /// for UserName and the client id.
        /// </summary>
        public void SaveUserConnectionData()
        {
            UserConnectionData.GetCurrent().RemoveRefreshToken(UserName, _socurity.ClientId);
        }
    }
}
