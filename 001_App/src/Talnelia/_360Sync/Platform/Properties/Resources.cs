namespace Talnelia._360Sync.Platform.Properties
{
    /// <summary>
    /// Texts of the program's start.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// An error.log line: {0} the time, {1} the message, {2} the line end.
        /// </summary>
        internal const string WinSync_ExceptionMsg = "[{0}] {1}{2}";
    }
}
