using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync.DataSources;
using Talnelia.Bim360.Forge.Dto.Credentials;
using System;
using System.Collections.Generic;
using System.Security;

namespace App
{
    internal sealed class BimDataSource : DataSourceBase, IIntegrationProvider
    {
        private readonly Bim360ConnectionSettings _bim360ConnectionSettings;
        private ForgeCredentials _2lCredentials;
        public bool LoginRequired;

        /// <summary>
        /// The access token of the session this source signed in with; null until it signs in.
        /// </summary>
        public string AccessToken { get; private set; }

        /// <summary>
        /// The HTTP status with which the Field service refused the token TestToken last tested;
        /// 0 when it was not refused with a status.
        /// </summary>
        public int ErrorCode { get; private set; }

        public BimDataSource(Bim360ConnectionSettings bim360ConnectionSettings)
        {
            this._bim360ConnectionSettings = bim360ConnectionSettings;
        }

        public Type EndPointType => typeof(BimFieldClient);

        public IntegrationExtensions.Requirements DataSource => IntegrationExtensions.Requirements.Bim360Field;
        public int Priority => 1;

        public string UserName => _bim360ConnectionSettings.UserName;

        public bool ShouldAttemptConnection(IIntegration integration, IEnumerable<IIntegrationConnection> integrationConnections, out string doNotAttemptReason)
        {
            doNotAttemptReason = null;

            // Get connection settings; with none stored, an empty three-slot array leaves them unset
            var connectionSettings = integration.GetLoginAuthorizationComponents(DataSource, false) ?? new object[3];
            // The settings are read by index and cast: 0 is the client id, 1 is the secret, 2 is
            // the scope (none when unset). A different type at any index throws
            // InvalidCastException. These credentials are reused by InitializeIntegrationConnection
            // and ForgetConnection, so this method has to run first.
            _2lCredentials = new ForgeCredentials
            {
                ClientId = (string)connectionSettings[0],
                ClientSecret = (SecureString)connectionSettings[1],
                Permissions = (PermissionScope)(connectionSettings[2] ?? PermissionScope.None)
            };

            // With no client id the method still returns true, and the reason text is passed along
            // with it.
            if (string.IsNullOrEmpty(_2lCredentials.ClientId))
            {
                doNotAttemptReason = "The connection has no client id.";
                return true;
            }

            // A null IsConnectionValid counts as invalid.
            var validIntegrationScope = _bim360ConnectionSettings.IsConnectionValid ?? false;
            doNotAttemptReason = validIntegrationScope ? null : "The connection settings are not valid.";
            return validIntegrationScope;
        }

        public IIntegrationConnection InitializeIntegrationConnection(bool skipBrowserLogin = false)
        {
            // Without a prior ShouldAttemptConnection (the settings bridge has no integration) the
            // client id and secret come from the connection settings.
            if (string.IsNullOrEmpty(_2lCredentials.ClientId))
            {
                _2lCredentials = new ForgeCredentials
                {
                    ClientId = _bim360ConnectionSettings.ForgeHQClientId,
                    ClientSecret = IntegrationBuilder.ToSecureString(Program.BuildConnectionUrl(_bim360ConnectionSettings.ForgeHQClientSecret ?? "", true, true))
                };
            }
            var serverLocation = EnumParser.Parse<BimFieldClient.ApiServerLocation>(_bim360ConnectionSettings.FieldServer);
            var client = new BimFieldClient(_2lCredentials.ClientId, _2lCredentials.ClientSecret, _2lCredentials.Permissions,
                Program.AppLogger, false, serverLocation);

            // Instantiate a new connection
            var programUser = UserConnectionData.GetCurrent();

            Program.AppLogger.Trace("Starting the BIM 360 Field session.");
            // The first callback supplies the stored refresh token. The second saves any renewed
            // token. Both are keyed by user name plus client id, so changing either one loses the
            // stored login.
            var loginResult = client.StartSession(
                () =>
                {
                    var storedToken = programUser.GetRefreshToken(UserName, _2lCredentials.ClientId);
                    Program.AppLogger.Trace(StringTable2.Get(319516), !string.IsNullOrEmpty(storedToken) ? StringTable2.Get(319531) : StringTable2.Get(319544));
                    return storedToken;
                }
                , newToken =>
                {
                    Program.AppLogger.Trace(StringTable2.Get(319461), DataSource.RequirementDisplayString());
                    programUser.SaveRefreshToken(UserName, _2lCredentials.ClientId, newToken);
                }
                , skipBrowserLogin
            );
            AccessToken = IntegrationBuilder.GetTicket(loginResult.AccessToken);
            Talnelia.Bim360.Field.Login loginData = client.AuthenticateWithTicket(AccessToken);
            // The login is accepted only when a ticket and user id came back and the user id
            // matches the configured user name ignoring case. A null configured name never
            // matches.
            if (!string.IsNullOrEmpty(loginData.apiTicket) && !string.IsNullOrEmpty(loginData.UserId)
                && string.Equals(loginData.UserId.ToLower(), _bim360ConnectionSettings.UserName?.ToLower()))
            {
                // Create the connection
                BimFieldClient.ConnectionTimeout = _bim360ConnectionSettings.Timeout;
                return new IntegrationConnection(client, UserName, _bim360ConnectionSettings.ConnectionId);
            }

            // On a failed or mismatched login, callers see LoginRequired set and receive the
            // shared ConnectionHolder value instead of a new connection.
            LoginRequired = true;
            return ConnectionHolder.Connection;
        }

        /// <summary>
        /// True when there is no token (the source has not signed in, so connecting signs in anew)
        /// or the Field service gives an API ticket for it; otherwise false, with the reason in
        /// error and the service's status in ErrorCode. The server is the settings' Field server
        /// unless one is named.
        /// </summary>
        public bool TestToken(string token, string server, out string error)
        {
            error = null;
            ErrorCode = 0;
            if (string.IsNullOrEmpty(token))
            {
                return true;
            }
            var client = new BimFieldClient(_bim360ConnectionSettings.ForgeHQClientId, null, default(PermissionScope),
                Program.AppLogger, false, EnumParser.Parse<BimFieldClient.ApiServerLocation>(server ?? _bim360ConnectionSettings.FieldServer));
            try
            {
                if (!string.IsNullOrEmpty(client.AuthenticateWithTicket(token)?.apiTicket))
                {
                    return true;
                }
                error = "The BIM 360 Field service did not accept the token.";
            }
            catch (Exception exception)
            {
                error = exception.Message;
            }
            ErrorCode = client.LastStatusCode;
            return false;
        }

        public void ForgetConnection()
        {
            // Uses the same user name and client id key that was used when the token was saved.
            UserConnectionData.GetCurrent().RemoveRefreshToken(UserName, _2lCredentials.ClientId);
        }

        private struct ForgeCredentials
        {
            public string ClientId { get; set; }
            public SecureString ClientSecret { get; set; }
            public PermissionScope Permissions { get; set; }
        }
    }
}
