/*
 * Checks configured connectors against the integration and records the outcome in the application
 * settings, and finds the file extensions a connector cannot handle. Verify loads data sources
 * into DataSourceManager's shared state, tries to create each connection, and collects the
 * verified ones. It then turns the requested names into source and url pairs and writes the flags
 * back to the settings file. GetUnsupportedFileExtensions finds an integration source type by
 * reflection and returns an empty list when anything fails.
 */
using App;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync;
using Talnelia._360Sync.WindowsSync.DataSources;
using Talnelia._360Sync.WindowsSync.Extension;
using WelvaVia.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Talnelia._360Sync.Platform
{
    public class Connector
    {
        public Connector()
        {
        }

        /// <summary>
        /// Returns one anonymous object per connector name, with url true only when a verified
        /// connection's ConnectionId matches that name; the settings are saved as a side effect.
        /// </summary>
        public static List<object> Verify(ConnectorsToVerify connectorsListToVerify, ApplicationSettings appSettings, Logger log)
        {

            var resultObject = new List<object>();
            var webAppUrl = $"{Program.DataRoot}/backstage/nextapp";
            var IsReviewSupport = true;
            IIntegration? integration = Program.LoadIntegration(webAppUrl, "360Sync", IsReviewSupport);
            var errorMessage = "";
            List<string> connectorsNameList = new List<string>();
            // With no ids given, every configured data source name is loaded and verified;
            // otherwise only the requested ids are loaded, and those ids become the result names.
            if (connectorsListToVerify == null || connectorsListToVerify.ConnectorIds == null || connectorsListToVerify.ConnectorIds.Count == 0)
            {
                Talnelia._360Sync.WindowsSync.DataSources.DataSourceManager.LoadDataSourceNames(appSettings, Program.AppHost, out connectorsNameList);
            }
            else
            {
                connectorsNameList.AddRange(connectorsListToVerify.ConnectorIds);
                Talnelia._360Sync.WindowsSync.DataSources.DataSourceManager.LoadFilteredDataSources(
                    appSettings,connectorsListToVerify != null ? connectorsListToVerify.ConnectorIds : null, Program.AppHost);

            }

            // DataSourceManager.DataSources is filled by the load calls above, so it must be read
            // after them.
            var connectionToVerifyOrSetupList = DataSourceManager.DataSources;
            var connectionListWithUrl = new List<IIntegrationConnection>();
            foreach (var connection in connectionToVerifyOrSetupList)
            {
                //Verify all connections listed based on the connectorListToVerify (if connectors to verify is not specified verify all configured connections)
                errorMessage = null;
                var dsType = connection.DataSource;
                var connectionName = dsType.ToString();
                if (appSettings.IsSharePointRestIntegration(connection.DataSource))
                {
                    errorMessage = $"{connectionName} Integrations is in beta and does not support verification.";
                }
                else if (string.IsNullOrEmpty(connection.ConnectionName))
                {
                    errorMessage = "Please configure the Connector Name in appsettings.json file";
                }
                else
                {
                    // Connections verified earlier in this loop are passed in, and a non-empty
                    // errorMessage from this call skips connection creation.
                    connection.ShouldAttemptConnection(integration,
                        connectionListWithUrl, out errorMessage);
                }

                if (string.IsNullOrEmpty(errorMessage)) {
                    log.Trace($"{connectionName} connection is required and verified.");
                    IIntegrationConnection? outconnectionObject = null;
                    try
                    {
                        // Any exception here becomes a logged message, and outconnectionObject
                        // stays null.
                        outconnectionObject = connection.CreateConnection(true);
                    }
                    catch (Exception ex)
                    {
                        var exMessage=ExtensionHelper.GetInnerMostException(ex);
                        if(ex.InnerException != null)
                        {
                            // When there is an inner exception, the outer type name and the inner
                            // chain's message are appended, separated by newlines.
                            var message = new string[] { exMessage, "\nException:", ex.GetType().FullName, "\n", ExtensionHelper.GetInnerMostException(ex.InnerException) };
                            exMessage = string.Concat(message);
                        }

                        // The same marker text is thrown below when the cloud token has expired,
                        // so a failure carrying it gets the account sign-in message.
                        if (exMessage.Contains("integration/verification/start"))
                        {
                            errorMessage = string.Format("{0}:Your Autodesk Account is "+
                                "not connected to the cloud, please go to Cloud->Hamburger Menu (Top Left) and login to your Autodesk Account{2}{1}", connectionName, exMessage, Environment.NewLine);
                        }
                        else {
                            errorMessage = $"{connectionName}:{exMessage}";
                        }
                        log.Error(errorMessage);
                    }

                    if (outconnectionObject != null)
                    {
                        outconnectionObject.ConnectionVerified = true;
                        connection.AddConnectedSettings(outconnectionObject);
                        connectionListWithUrl.Add(outconnectionObject);
                        log.Trace("Connection verification successful");
                        // A successful connection skips the error logging and the token check
                        // below.
                        continue;
                    }
                    // Reached only after a failed creation, so the message logged in the catch is
                    // replaced here before it is prefixed and logged again.
                    errorMessage = "Connection could not be created";

                }
                else if (connection.Connection != null)
                {
                    // A connection that fails its preconditions keeps its object but is marked
                    // unverified.
                    connection.Connection.ConnectionVerified = false;
                }
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    errorMessage = $"{connectionName}:{errorMessage ?? "Unknown error"}";
                    log.Error(errorMessage);

                }
                // Checked after each failed connection; throwing stops the loop before any
                // settings are written.
                if (integration.IsCloudTokenExpired)
                {

                    throw new Exception(string.Format("integration/verification/start{0}{1}", Environment.NewLine, errorMessage));
                }
            }
            var sources = connectionListWithUrl.Where(connection => connection.ConnectionId != null).Select(connection => $"{connection.ConnectionId}").ToList();
            // Example: names A and B with only A verified give {A, true} and {B, false}.
            resultObject = connectorsNameList.Select(item => new { source = item, url = sources.Contains(item) }).Cast<object>().ToList();

            foreach (dynamic item in resultObject)
            {
                string integrationName = item.source;
                bool isUrlCorrect = item.url;

                // The first settings group that has a connector with this name is updated; later
                // groups are not searched.
                foreach (var connectors in appSettings.Connectors)
                {
                    var settings = connectors.FirstOrDefault(a => a.ConnectorName == integrationName);
                    if (settings != null)
                    {
                        settings.IsUrlCorrect = isUrlCorrect;
                        break;
                    }
                }
            }
            ApplicationSettings.WriteAppSettings(appSettings);
            return resultObject;
        }

        /// <summary>
        /// Any failure, including no matching type, ends in the catch, so the caller gets an empty
        /// list instead of an exception.
        /// </summary>
        public static List<string> GetUnsupportedFileExtensions(string connectorName, Logger log)
        {
            List<string> unSupportedFileExtensions = new List<string>();
            try
            {
                // Each match is created with Activator.CreateInstance, so it needs a public
                // parameterless constructor.
                var integrationClasses = Assembly.GetExecutingAssembly().GetTypes().Where(type => !type.IsAbstract && typeof(IIntegrationSource).IsAssignableFrom(type));
                // Types are filtered by a namespace text from DataSourceManager.Instance, ordered
                // by IntegrationName, and the first match on name or on RequiredFiles is taken.
                var connectorInfo = integrationClasses
            .Where(type => type.Namespace.Contains(Talnelia._360Sync.WindowsSync.DataSources.DataSourceManager.Instance(Program.AppHost)))
            .Select(type => (IIntegrationSource)Activator.CreateInstance(type))
            .OrderBy((a) => a.IntegrationName)
           .FirstOrDefault((a) => a.IntegrationName == connectorName || a.RequiredFiles.Contains(connectorName));

                var pathNormalizer = connectorInfo as PathNormalizerBase;
                // A PathNormalizerBase source supplies path variants of the name; any other source
                // supplies its UnsupportedFileExtensions.
                unSupportedFileExtensions = pathNormalizer?.GetPathVariants(connectorName).ToList() ?? connectorInfo.UnsupportedFileExtensions.ToList();
            }
            catch (Exception ex)
            {
                string innerException=ExtensionHelper.GetInnerMostException(ex);
                if (ex.InnerException != null) {
                    var message = new string[] { innerException, "\nException:", ex.GetType().FullName, "\n", ExtensionHelper.GetInnerMostException(ex.InnerException) };
                    innerException = string.Concat(message);
                }
                string errorMessage = $"Error in GetUnsupportedFileExtensions for {connectorName}:{innerException}";
                log.Error(errorMessage);
            }
            return unSupportedFileExtensions;
        }
    }
}
