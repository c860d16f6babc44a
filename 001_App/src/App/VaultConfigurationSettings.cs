using System;

namespace App
{
    /// <summary>
    /// Server choices kept in a connection's settings.
    /// </summary>
    internal static class VaultConfigurationSettings
    {
        /// <summary>
        /// The region a connection's settings name by its member name (case is ignored); a name
        /// that is no region throws.
        /// </summary>
        internal static ViewpointClient.ServerLocation SelectServerLocation(string serverLocation)
        {
            return (ViewpointClient.ServerLocation)Enum.Parse(typeof(ViewpointClient.ServerLocation), serverLocation, true);
        }
    }
}
