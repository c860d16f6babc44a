using System.Collections.Generic;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync;
using Talnelia._360Sync.WindowsSync.Extension;

namespace App
{
    internal sealed partial class SyncContext
    {
        /// <summary>
        /// The same settings under the names File Sync reads them by.
        /// </summary>
        public WelvaVia.Logging.Logger Logger { get => Log; set => Log = value; }
        public string[] Args { get => Arguments; set => Arguments = value; }
        public List<ConfigFileSyncMapping> FileManagement => Configuration?.Mappings;
        public List<ConfigIssueManagementMapping> IssueManagement => ConfigIssueManagement?.Mappings;
        public List<ConfigPublishModelMapping> PublishModelManagement => ConfigPublishModel?.Mappings;

        /// <summary>
        /// Reports that this configuration runs with the licensed (pro) features.
        /// </summary>
        public void SaveProSettings(System.Action<string> track)
        {
            track(ConfigurationId);
        }

        /// <summary>
        /// The integration the start loaded for this run.
        /// </summary>
        public IIntegration Integration { get; set; }

        /// <summary>
        /// The licence notice of this run, its stored mail status and the time (Unix seconds).
        /// </summary>
        public string Message { get; set; }
        public ScheduleSyncStatus Status { get; set; }
        public long Timestamp { get; set; }

        /// <summary>
        /// Mails Message to the settings' default recipient; a sent notice stores Timestamp as
        /// the time of the last expiry mail.
        /// </summary>
        public void SendStatusEmail()
        {
            var parameter = new EmailSettings.SendEmailByAPIRequest.Parameter { ParameterCode = "message", ParameterValue = Message };
            if (Program.CreateEmailSettings().SendEmail(Program.Settings.EmailOptions.DefaultEmailTo, Message, "html", new List<EmailSettings.SendEmailByAPIRequest.Parameter> { parameter }))
            {
                Status.LastExpiryMailSentAt = Timestamp;
                SyncService.SaveScheduleStatus(Status);
            }
        }
    }
}
