/*
 * Checks a file path against integration requirements: if a cached path exists for it, it must
 * match the requirements' text ignoring case; otherwise the check passes.
 */
using System;

namespace App
{
    internal static class StringSyncExtensions
    {
        public static bool SatisfiesRequirements(this string filepath, Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements requirements)
        {
            if (Talnelia._360Sync.WindowsSync.FileSync.GetCachedPath(filepath) is string vault)
                return string.Equals(vault, requirements.ToString(), StringComparison.OrdinalIgnoreCase);

            return true;
        }
    }
}
