/*
 * Contract for a pluggable integration: it takes connections, parses a config file into an
 * IIntegrationConfig plus three out results, receives license data with a ReportFeatureUsage
 * callback, is initialized with a logger, email settings and arguments, and runs through
 * DoIntegration.
 */
using WelvaVia.Logging;
using System.Collections.Generic;
using System.Drawing;

namespace Talnelia._360Sync.Platform.Extension {
    public interface IIntegration {
        string FullPath { get; set; }
        string Name { get; }
        List<string> RequiredConnectionIds { get; }
        bool RequiredConnectionsMustBeConnected { get; }
        bool IsCloudTokenExpired { get; }
        object[] GetLoginAuthorizationComponents(IntegrationExtensions.Requirements connectionType, bool useProcoreSandbox = false);
        void SetConnections(IIntegrationConnection[] connections);
        IIntegrationConfig SetConfiguration( string configFile, out bool isPublishModel, out bool isIssueManagement, out string projectName );
        void SetLicenseData(string licenseData, ReportFeatureUsage reportFeatureUsage);
        void Initialize(Logger logger, IEmailSettings emailSettings, string[] args );
        /// <summary>
        /// Success comes back as the bool and the email body through the out parameter; both mode
        /// flags default to false.
        /// </summary>
        bool DoIntegration(out string emailText, bool isModelPublish = false, bool isIssueManagement = false);

        Icon Icon { get; }
        string LicenseId { get; }
    }

    public delegate void ReportFeatureUsage(string feature);
}
