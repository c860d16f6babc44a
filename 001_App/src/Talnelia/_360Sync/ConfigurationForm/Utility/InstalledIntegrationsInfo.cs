using System;
using Talnelia._360Sync.Platform.Extension;

namespace Talnelia._360Sync.ConfigurationForm.Utility
{
    /// <summary>
    /// Names of the integrations as a mapping's source or target gives them.
    /// </summary>
    internal static class InstalledIntegrationsInfo
    {
        internal static string GetIntegrationName(IntegrationExtensions.Requirements requirement)
        {
            return requirement.GetSourceNameForMapping();
        }

        /// <summary>
        /// True when a mapping's source or target value names the same thing, ignoring case.
        /// </summary>
        internal static bool sourceOrTargetMatches(string value, string name)
        {
            return string.Equals(value, name, StringComparison.OrdinalIgnoreCase);
        }
    }
}
