namespace Talnelia.Common.Config
{
    using System;
    using System.IO;

    /// <summary>
    /// Paths the service clients log to.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// The Logs folder beside the program.
        /// </summary>
        public string SYNC_LOGGER_FILE => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
    }
}
