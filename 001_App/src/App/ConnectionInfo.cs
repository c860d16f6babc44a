using System;
using WelvaVia.Logging;

namespace App
{
    /// <summary>
    /// Connection data of a Field client: the logger, the data centre, the credentials with their
    /// session, and the check run when a session has to be renewed.
    /// </summary>
    internal sealed class ConnectionInfo
    {
        public Logger Logger { get; set; }

        public bool UseTwoLeggedToken { get; set; }

        public BimFieldClient.ApiServerLocation ServerLocation { get; set; }

        public ForgeCredentials Credentials { get; set; }

        /// <summary>
        /// Renews the credentials when the session has expired; false when that failed.
        /// </summary>
        public Func<bool> FallbackCredentialsFunction { get; set; }

        /// <summary>
        /// When set, a failing call throws instead of being logged and returning nothing.
        /// </summary>
        public bool RethrowExceptions { get; set; }
    }
}
