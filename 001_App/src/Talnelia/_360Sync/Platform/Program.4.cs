/*
 * Sends job notification emails, resolves connection URLs against the configuration file path, and
 * builds the connection objects a job needs. SendNotificationEmail collects recipients from the
 * job configuration and may archive error logs. It then sends a templated email through the
 * settings object from CreateEmailSettings, unless notifications of that kind are switched off.
 * GetIntegrationConnections loads the filtered data sources, optionally narrows the connection
 * list by recipient flags, and creates one connection per usable row. Failures are logged, and a
 * failure stops the run when the integration demands that all required connections connect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using HtmlAgilityPack;
using System.Net;
using System.Diagnostics.CodeAnalysis;
using WelvaVia.Logging;
using System.Data;
using Talnelia._360Sync.ServiceManager;
using System.Collections;
using System.Net.Http;
using System.Security.Cryptography;
using Talnelia._360Sync.WindowsSync.DataSources;
using System.Security.AccessControl;
using PnP.Framework;
using Microsoft.Identity.Client;
using System.Reflection;
using Talnelia._360Sync.WindowsSync.DataServices;
using System.Web;
using App;
using Talnelia._360Sync.Platform.Extension;

namespace Talnelia._360Sync.Platform
{
    public static partial class Program
    {
        /// <summary>
        /// Recipient addresses and archiving are handled before the notification switches are
        /// checked, so archiving still happens when warning emails are turned off.
        /// </summary>
        private static void SendNotificationEmail(string jobName, bool isError, string jobMessages)
        {
            LogAppenderContext context = new LogAppenderContext();
            NameValueCollection jobConfiguration = JobConfigurationUtil.GetJobConfiguration();
            string emails = jobConfiguration[isError ? "JobErrorNotificationsToEmail" : "JobWarningNotificationsToEmail"];
            // A null setting becomes an empty array; blanks are dropped, so "a, ,b" yields
            // ["a","b"].
            context.Values = (emails ?? "").Split(new[] { ',' }).Select(s => s.Trim()).Where(s => !string.IsNullOrEmpty(s)).ToArray();
            context.Names = new List<string>();
            // context.Names starts empty here; anything added to it while InvokeStub runs decides
            // whether logs are archived below.
            bool appended = FileAppenderVisitor.InvokeStub(context.WriteLog, context.ShouldAppend);
            // Archiving happens only for warnings, and only when at least one name was collected;
            // the names are joined with commas.
            if (isError == false && context.Names.Any())
            {
                SyncService.ArchiveErrorLogs(jobName, string.Join(",", context.Names));
            }

            // && binds tighter than ||, so this reads (error and NotifyOnError off) or (warning
            // and NotifyOnWarning off); for example, a warning with NotifyOnWarning false returns
            // here.
            if (isError && !Settings.JobNotifications.NotifyOnError || !isError && !Settings.JobNotifications.NotifyOnWarning)
            {
                return;
            }

            IEmailSettings emailSettings = CreateEmailSettings();
            string defaultEmailTo = Settings.EmailOptions.DefaultEmailTo;
            // When no default recipient is configured, LicenseManager.LicenseKey is passed as the
            // recipient instead.
            if (defaultEmailTo == null)
            {
                defaultEmailTo = LicenseManager.LicenseKey;
            }

            // Placeholder {1} comes first in the output, so jobName "Nightly" with isError true
            // gives "Error occurred in job: Nightly".
            string subject = string.Format("{1} in job: {0}", jobName, isError ? "Error occurred" : "Warning");
            string messageType = "html";
            // The three parameter codes, jobName, message and details, are passed by name to
            // SendEmail alongside the html message type.
            List<EmailSettings.SendEmailByAPIRequest.Parameter> parameters = new List<EmailSettings.SendEmailByAPIRequest.Parameter>();
            EmailSettings.SendEmailByAPIRequest.Parameter parameter = new EmailSettings.SendEmailByAPIRequest.Parameter();
            parameter.ParameterCode = "jobName";
            parameter.ParameterValue = jobName;
            parameters.Add(parameter);
            parameter = new EmailSettings.SendEmailByAPIRequest.Parameter();
            parameter.ParameterCode = "message";
            parameter.ParameterValue = isError ? "The job has stopped because of errors. Please review the details." : "The job has completed with warnings. Please review the details.";
            parameters.Add(parameter);
            parameter = new EmailSettings.SendEmailByAPIRequest.Parameter();
            parameter.ParameterCode = "details";
            parameter.ParameterValue = jobMessages;
            parameters.Add(parameter);
            bool ok = emailSettings.SendEmail(defaultEmailTo,
                subject,
                messageType,
                parameters, "");
        }

        /// <summary>
        /// Returns null for null or empty input; otherwise encoding, decoding, or both in that
        /// order, are applied to url relative to ConfigFilePath.
        /// </summary>
        internal static string BuildConnectionUrl(string url, bool encode = false, bool decode = false)
        {
            if (String.IsNullOrEmpty(url))
            {
                return null;
            }
            // configPath is ConfigFilePath with forward slashes, while configDirectory also has
            // trailing backslashes trimmed and ":" passed to ReplaceToken with "" before the slash
            // conversion.
            string configPath = ConfigFilePath.Replace('\\', '/');
            string configDirectory = IntegrationBuilder.ReplaceToken(ConfigFilePath.TrimEnd('\\'), ":", "").Replace('\\', '/');
            if (encode)
            {
                // The three encode steps run in this order; the decode branch applies the matching
                // inverse steps in reverse order.
                url = IntegrationBuilder.EncodeSegment(url, configPath, configDirectory);
                url = IntegrationBuilder.EncodeSegment(url, configDirectory + configDirectory, configPath.Replace('/', '\\'));
                url = IntegrationBuilder.TransformUrl(url, ConfigFilePath, true, false);
            }
            // If both flags are true, decoding runs on the freshly encoded value.
            if (decode)
            {
                url = IntegrationBuilder.TransformUrl(url, ConfigFilePath, false, true);
                url = IntegrationBuilder.DecodeSegment(url, configDirectory + configDirectory, configPath.Replace('/', '\\'));
                url = IntegrationBuilder.DecodeSegment(url, configPath, configDirectory);
            }
            return url;
        }

        internal static IIntegrationConnection[] GetIntegrationConnections(IIntegration integration, bool emailSentToError = false, bool emailSentToWarning = false)
        {
            // This assignment changes the protocol setting for the whole process, not just this
            // call.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // Updated for each row so that the outer catch can name the connection being processed
            // when it failed.
            string integrationName = "";
            try
            {
                List<IIntegrationConnection> connectionSet = new List<IIntegrationConnection>();
                DataSourceManager.LoadFilteredDataSources(Settings, integration.RequiredConnectionIds, AppHost);
                IList<IIntegrationProvider> connections = ConnectionsDataService.GetConnections();
                if (emailSentToError)
                {
                    // This overwrites EmailRecipients on each connection object to "Error" or ""
                    // depending on whether the lowercased value contains "ec". It then keeps only
                    // the rows whose new value contains the error recipient entry.
                    connections = connections.Select(c => { if (c.EmailRecipients.ToLower().IndexOf("ec") >= 0) c.EmailRecipients = "Error"; else c.EmailRecipients = ""; return c; }).Where(c => (c.EmailRecipients.Contains(ConnectionsDataService.EmailRecipients[ConnectionsDataService.EMAIL_RECIPIENT_ERROR]))).ToList();

                }
                if (emailSentToWarning)
                {
                    // When both flags are set, this pass works on the output of the error pass,
                    // whose EmailRecipients values were already overwritten.
                    connections = connections.Select(c => { if (c.EmailRecipients.ToLower().IndexOf("wc") >= 0) c.EmailRecipients = "Warning"; else c.EmailRecipients = ""; return c; }).Where(c => (c.EmailRecipients.Contains(ConnectionsDataService.EmailRecipients[ConnectionsDataService.EMAIL_RECIPIENT_WARNING]))).ToList();
                }

                foreach (IIntegrationProvider connectionRow in connections)
                {
                    integrationName = connectionRow.ConnectionName;
                    string errMessage = null;
                    // The two skip cases set errMessage directly; otherwise LoadConnection may set
                    // it through its out parameter.
                    if (Settings.HasBasicSettings(connectionRow.ConnectionName))
                    {
                        errMessage = integrationName + ": settings are read from the configuration file, connection skipped.";
                    }
                    else if (string.IsNullOrEmpty(connectionRow.AssemblyName))
                    {
                        errMessage = "The connection has no assembly name configured.";
                    }
                    else
                    {
                        bool Ok = LoadConnection(connectionRow, integration, connectionSet, out errMessage);

                    }
                    if (string.IsNullOrEmpty(errMessage))
                    {
                        AppLogger.LogVerbose(string.Format("Loading connection: {0}", integrationName));
                        IIntegrationConnection connection = null;
                        try
                        {
                            // Creation is attempted only when no earlier step produced a message.
                            connection = connectionRow.CreateConnection(true);
                        }
                        catch (Exception connectionException)
                        {
                            string exceptionMessage = connectionException.Message;
                            if (connectionException.InnerException != null)
                            {
                                // The inner exception's message and the outer exception's type
                                // name are appended so the log shows the underlying cause.
                                exceptionMessage = exceptionMessage + " The connection could not be created, error type " + connectionException.GetType().Name + ": " + connectionException.InnerException.Message;
                            }
                            if (exceptionMessage.Contains("Could not load file or assembly"))
                            {
                                errMessage = string.Format("The connection {0} could not be loaded: {1} (job run {2}). Your action may be required.", integrationName, exceptionMessage, DataSourceManager.LatestJobRunId);
                            }
                            else
                            {
                                errMessage = string.Format("Error creating connection {0}: {1}", integrationName, exceptionMessage);
                            }
                            AppLogger.LogError(errMessage);
                        }
                        if (connection != null)
                        {
                            connection.LoadConnectedSettings(true);
                            connectionRow.AddConnectedSettings(connection);
                            connectionSet.Add(connection);
                            AppLogger.LogVerbose("Connection loaded.");
                            // continue moves to the next row, so a created connection skips the
                            // logging and the RequiredConnectionsMustBeConnected check below.
                            continue;
                        }
                        // Reached only after creation threw; the detailed message has already been
                        // logged above and is replaced by this generic one.
                        errMessage = "The connection object could not be created.";
                    }
                    else if (connectionRow.Connection != null)
                    {
                        // For a row that failed but already holds a Connection, settings are
                        // loaded with false instead of true.
                        connectionRow.Connection.LoadConnectedSettings(false);
                    }
                    if (!string.IsNullOrWhiteSpace(errMessage))
                    {
                        errMessage = string.Format("Error loading connection {0}: {1}", integrationName, errMessage ?? "Unknown error");
                        AppLogger.LogError(errMessage);
                    }
                    // This check runs for every connection, including ones that loaded without
                    // error; an empty message still stops the run when
                    // RequiredConnectionsMustBeConnected is set.
                    if (integration.RequiredConnectionsMustBeConnected)
                    {
                        // Throwing here ends the loop at the first row that reaches this check.
                        // The outer catch then logs it and wraps it in another ServiceException.
                        throw new ServiceException(string.Format("Job run {0}: {1}", DataSourceManager.LatestJobRunId, errMessage));
                    }
                }
                // Returns a new array of the collected connections with any nulls filtered out.
                return connectionSet.Where(c => c != null).ToArray();
            }
            catch (Exception ex)
            {
                // Any exception, including the ServiceException thrown above, is logged with the
                // job run id and the last connection name, then rethrown wrapped.
                string errMessage = string.Format("Error processing connection (job run {0}) {1}: {2}. Your action may be required.", DataSourceManager.LatestJobRunId, integrationName, ex.Message);
                AppLogger.LogError(errMessage);
                throw new ServiceException(errMessage, ex);
            }

        }

        internal static IEmailSettings CreateEmailSettings() => EmailSettingsFactory.Create();
    }
}
