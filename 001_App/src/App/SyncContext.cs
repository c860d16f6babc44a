/*
 * Carries the settings, connections, arguments, logger and usage callback of one run as settable
 * properties; nothing here sets defaults, so each stays null until it is assigned.
 */
using Talnelia._360Sync.WindowsSync;

namespace App
{
    #region SyncContext
    internal sealed partial class SyncContext
    {
        public ConfigFileSync          Configuration           { get; set; }
        public ConfigPublishModel      ConfigPublishModel      { get; set; }
        public ConfigIssueManagement   ConfigIssueManagement   { get; set; }
        public string                  ConfigurationId         { get; set; }
        public Talnelia._360Sync.Platform.Extension.IIntegrationConnection[] Connections { get; set; }
        public Talnelia._360Sync.Platform.IEmailSettings EmailSettings   { get; set; }
        public string[]                Arguments               { get; set; }
        public WelvaVia.Logging.Logger Log                     { get; set; }

        /// <summary>
        /// Invoking this while it is unset throws a NullReferenceException.
        /// </summary>
        public System.Action<string>   ReportFeatureUsage      { get; set; }
    }


    #endregion

}
