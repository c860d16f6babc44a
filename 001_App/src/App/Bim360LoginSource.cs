/*
 * Provides a Glue session for the Bim360Glue requirement, keyed by the configured user email.
 * ShouldAttemptConnection sets a reason when the email is blank or a Bim360Session is already open
 * for it. In those cases the returned answer comes from constant-table flags, so a reason can
 * accompany a true result. InitializeIntegrationConnection builds a session from the stored
 * settings and keeps it only if its token validates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync.DataSources;
using Talnelia.Bim360.Glue;
using Talnelia.Bim360.Glue.Enumerations;
using static Talnelia._360Sync.Platform.Extension.IntegrationExtensions;

namespace App
{
    internal sealed class Bim360LoginSource : DataSourceBase, IIntegrationProvider
    {
        private Bim360ConnectionSettings _connectionSettings;

        public Bim360LoginSource(Bim360ConnectionSettings connectionSettings)
        {
            _connectionSettings = connectionSettings;
        }

        public Type EndPointType => typeof(Bim360Integration);

        public Requirements DataSource => Requirements.Bim360Glue;

        public int Priority => 1;

        /// <summary>
        /// Also used as the user id of the returned connection, which is the value
        /// ShouldAttemptConnection compares against.
        /// </summary>
        public string UserName => _connectionSettings.UserName;

        public bool ShouldAttemptConnection(IIntegration integration, IEnumerable<IIntegrationConnection> integrationConnections, out string doNotAttemptReason)
        {
            doNotAttemptReason = null;
            var userEmail = _connectionSettings.UserName;
            if (string.IsNullOrWhiteSpace(userEmail))
            {
                doNotAttemptReason = "Cannot initializing connection user email is not defined.";
                return ConstantTable.Get(22524) != 0;
            }

            // Only a session already connected for this user email sets the reason; any other user
            // may connect.
            if (integrationConnections.Any(c => c?.Connection is Bim360Session && string.Equals(c.UserId, userEmail, StringComparison.OrdinalIgnoreCase)))
            {
                doNotAttemptReason = "Cannot initializing connection there is active connection with the same user email.";
                return ConstantTable.Get(22528) != 0;
            }
            return true;
        }

        public IIntegrationConnection InitializeIntegrationConnection(bool skipBrowserLogin = false)
        {
            // Fallback result, returned unchanged when token validation fails.
            var retVal = ConnectionHolder.Connection;

            var serverLocation = EnumParser.Parse<ApiServerLocation>(_connectionSettings.GlueServer);
            // The client gets the user name, a URL built from the stored password and two flags,
            // the company id and the parsed server location.
            var newConnection = new Bim360Session(Program.ClientFactories.CreateClient(UserName,
                                                                       Program.BuildConnectionUrl(_connectionSettings.Password, ConstantTable.Get(22532) != 0, ConstantTable.Get(22536) != 0),
                                                                       _connectionSettings.GlueCompanyId,
                                                                       serverLocation),
                                                  Program.AppLogger);
            if (newConnection.ValidateToken(ConstantTable.Get(22540) != 0))
            {
                newConnection.SetLoginCredentials(newConnection.LoginCredentials);
                retVal = new IntegrationConnection(newConnection, UserName, _connectionSettings.ConnectionId, "");
            }
            return retVal;
        }
    }
}
