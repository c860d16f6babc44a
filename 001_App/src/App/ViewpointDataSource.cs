/*
 * Connects a Viewpoint account to the integration framework. ShouldAttemptConnection applies the
 * app, credential and server-location settings, then decides whether to connect.
 * InitializeIntegrationConnection builds a ViewpointClient from that state and a stored refresh
 * token. The constructor stores only the settings, so Password, AppId and ServerLocation start
 * unset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Timers;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync.DataSources;
using Requirements = Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements;

namespace App
{
    internal sealed partial class ViewpointDataSource : DataSourceBase, IIntegrationProvider
    {
        #region Fields

        private ViewpointConnectionSettings _viewpointConnectionSettings;
        private SecureString _Password;
        private string _AppId;

        #endregion
        public ViewpointDataSource(ViewpointConnectionSettings viewpointConnectionSettings)
        {
            _viewpointConnectionSettings = viewpointConnectionSettings;
        }

        #region Properties
        public Type EndPointType { get { return typeof(ViewpointClient); } }

        SecureString Password { get { return _Password; } set { _Password = value; } }

        string AppId { get { return _AppId; } set { _AppId = value; } }

        ViewpointClient.ServerLocation ServerLocation { get; set; }

        public Requirements DataSource { get { return Requirements.Viewpoint; } }
        public int Priority { get { return 0; } }
        public string UserName { get { return this._viewpointConnectionSettings.UserName; } }

        #endregion

        public IIntegrationConnection InitializeIntegrationConnection(bool skipBrowserLogin = false)
        {
            var connectionData = UserConnectionData.GetCurrent();

            // The token is keyed by data source name plus user name, the same key the save
            // callback and RemoveUserConnectionData use.
            string token = connectionData.GetRefreshToken(this.DataSource.ToString(), this.UserName);

            // The callback persists whatever credential the client reports, so a later run can
            // reuse the newer refresh token.
            var viewpointClient = new ViewpointClient(UserName, Password, AppId, ServerLocation, token, (credential) =>
            {
                connectionData.SaveRefreshToken(DataSource.ToString(), UserName, credential);
            });

            // The user ID comes from GetUserInfo, so an exception there propagates and no
            // connection is returned.
            return new IntegrationConnection(viewpointClient, viewpointClient.GetUserInfo().ID.ToString(), _viewpointConnectionSettings.ConnectionId, "");
        }

        /// <summary>
        /// Remove the stored refresh token for this user
        /// </summary>
        public void RemoveUserConnectionData()
        {
            UserConnectionData.GetCurrent().RemoveRefreshToken(DataSource.ToString(), _viewpointConnectionSettings.UserName);
        }

        /// <summary>
        /// This will determine if we should attempt online, or offline 
        /// </summary>
        public bool ShouldAttemptConnection(IIntegration integration, IEnumerable<IIntegrationConnection> integrationConnections, out string doNotAttemptReason)
        {
            // Reasons are appended with a "/ " prefix onto null, so both checks failing gives "/
            // Too Many Time Outs/ Password Is Empty".
            doNotAttemptReason = null;
            AppConfigurations(Program.BuildConnectionUrl(_viewpointConnectionSettings.AppId, false, false));
            SetCredentials(_viewpointConnectionSettings.UserName);
            SelectServerLocation(VaultConfigurationSettings.SelectServerLocation(_viewpointConnectionSettings.ServerLocation));

            // Blocks from the third recorded timeout for this data source onward.
            if(TimeoutMonitor.GetInstance().GetEndPointTimeoutCount(DataSource) > 2)
            {
                doNotAttemptReason += "/ Too Many Time Outs";
            }

            if (string.IsNullOrEmpty(this.UserName))
            {
                doNotAttemptReason += "/ Password Is Empty";
            }
            // True only when neither check appended a reason.
            return string.IsNullOrEmpty(doNotAttemptReason);
        }
    }
}
