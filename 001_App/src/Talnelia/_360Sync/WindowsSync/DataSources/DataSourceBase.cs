/*
 * Gives each data source one settable connection slot and the row members of the connection list.
 * Several of these forward to the IIntegrationProvider members that the subclass implements.
 */
using Talnelia._360Sync.Platform.Extension;

namespace Talnelia._360Sync.WindowsSync.DataSources
{
    public abstract class DataSourceBase
    {
        private IIntegrationConnection integrationConnection;

        protected DataSourceBase()
        {

        }

        public IIntegrationConnection IntegrationConnection
        {
            get => integrationConnection;
            set => integrationConnection = value;
        }

        #region Connection row (IIntegrationProvider)

        /// <summary>
        /// Which notices (error, warning) the connection's contacts receive.
        /// </summary>
        public string EmailRecipients { get; set; } = "";

        /// <summary>
        /// Casting this to IIntegrationProvider means a subclass that does not implement it throws
        /// InvalidCastException here and in the members below.
        /// </summary>
        public string ConnectionName => ((IIntegrationProvider)this).DataSource.RequirementDisplayString();

        /// <summary>
        /// Null when EndPointType is null.
        /// </summary>
        public string AssemblyName => ((IIntegrationProvider)this).EndPointType?.Assembly.GetName().Name;

        /// <summary>
        /// Reads the same field that AddConnectedSettings writes through IntegrationConnection.
        /// </summary>
        public IIntegrationConnection Connection => IntegrationConnection;

        public IIntegrationConnection CreateConnection(bool skipBrowserLogin) => ((IIntegrationProvider)this).InitializeIntegrationConnection(skipBrowserLogin);

        public void AddConnectedSettings(IIntegrationConnection connection) => IntegrationConnection = connection;

        #endregion
    }
}
