using WelvaVia.Logging;

namespace App
{
    /// <summary>
    /// Base of the Glue session: holds the logger handed to its service clients.
    /// </summary>
    internal class ServiceClientBase
    {
        public ServiceClientBase(Logger logger)
        {
            Logger = logger;
        }

        public Logger Logger { get; set; }
    }
}
