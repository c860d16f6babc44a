using System;
using WelvaVia.Logging;
using Talnelia.Bim360.Forge;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// 360Sync ForgeSession
    /// </summary>
    internal sealed class ForgeSession
    {
        /// <summary>
        /// Logger
        /// </summary>
        public Logger Logger { get; internal set; }

        /// <summary>
        /// specifies the server location
        /// </summary>
        public ServerLocation ServerLocation { get; internal set; }

        /// <summary>
        /// specifies the credentials
        /// </summary>
        public ForgeCredentials2 Credentials { get; internal set; }

        /// <summary>
        /// specifies the RefreshAuthenticationToken
        /// </summary>
        public Func<bool> RefreshAuthenticationToken { get; internal set; }

        /// <summary>
        /// Execute as user Id
        /// </summary>
        public string ExecuteAsUserId { get; internal set; }

        /// <summary>
        /// throw exceptions if any call fails
        /// </summary>
        public bool ThrowExceptions { get; set; }

        /// <summary>
        /// use the version 2 endpoints
        /// </summary>
        public bool UseV2Api { get; set; }
    }
}
