using System.Configuration;

namespace Talnelia._360Sync.Platform
{
    /// <summary>
    /// The user's saved e-mail choices and the base address of the e-mail API.
    /// </summary>
    internal sealed class EmailUserSettings : ApplicationSettingsBase
    {
        internal static EmailUserSettings Default { get; } = (EmailUserSettings)Synchronized(new EmailUserSettings());

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SendEmailOnSuccess { get => (bool)this[nameof(SendEmailOnSuccess)]; set => this[nameof(SendEmailOnSuccess)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool SendEmailOnError { get => (bool)this[nameof(SendEmailOnError)]; set => this[nameof(SendEmailOnError)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SendDailySummaryEmail { get => (bool)this[nameof(SendDailySummaryEmail)]; set => this[nameof(SendDailySummaryEmail)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool IncludeLogsInEmail { get => (bool)this[nameof(IncludeLogsInEmail)]; set => this[nameof(IncludeLogsInEmail)] = value; }

        /// <summary>
        /// Read from the .config's applicationSettings: Mono replaces a user-scoped value given there
        /// with its default.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("")]
        public string EmailAPIBaseUrl { get => (string)this[nameof(EmailAPIBaseUrl)]; set => this[nameof(EmailAPIBaseUrl)] = value; }
    }

    /// <summary>
    /// The user's saved choices for deleting old log files.
    /// </summary>
    internal sealed class LogFileDeletionUserSettings : ApplicationSettingsBase
    {
        internal static LogFileDeletionUserSettings Default { get; } = (LogFileDeletionUserSettings)Synchronized(new LogFileDeletionUserSettings());

        [UserScopedSetting, DefaultSettingValue("30")]
        public int DaysToKeep { get => (int)this[nameof(DaysToKeep)]; set => this[nameof(DaysToKeep)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool Enabled { get => (bool)this[nameof(Enabled)]; set => this[nameof(Enabled)] = value; }
    }
}
