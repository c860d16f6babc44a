using System;

namespace App
{
    /// <summary>
    /// Checks the licence data an integration is given before it runs licensed features.
    /// </summary>
    internal static class LicenseVerificationHelper
    {
        /// <summary>
        /// Without licence data (no valid licence) the integration may not go on.
        /// </summary>
        internal static void VerifyData(string licenseData)
        {
            if (string.IsNullOrEmpty(licenseData))
            {
                throw new UnauthorizedAccessException("No licence data: the licence is not valid.");
            }
        }
    }

    /// <summary>
    /// Usage tracking of the program: each entry goes to the program's log under its kind.
    /// </summary>
    internal static class Log
    {
        internal static void Track(WelvaVia.Logging.LogType type, string message)
        {
            Talnelia._360Sync.Platform.Program.AppLogger.Info(type + ": " + message);
        }
    }
}
