namespace WelvaVia.Logging
{
    /// <summary>
    /// The level a formatted message is logged at.
    /// </summary>
    public enum Severity
    {
        Debug,
        Info,
        Warn,
        Error
    }

    public sealed partial class Logger
    {
        /// <summary>
        /// Logs a formatted message at the given level.
        /// </summary>
        public void LogFormat(Severity severity, string format, params object[] args)
        {
            switch (severity)
            {
                case Severity.Debug:
                    DebugFormat(format, args);
                    break;
                case Severity.Info:
                    InfoFormat(format, args);
                    break;
                case Severity.Warn:
                    WarnFormat(format, args);
                    break;
                default:
                    ErrorFormat(format, args);
                    break;
            }
        }
    }
}
