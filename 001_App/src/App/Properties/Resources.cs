namespace App.Properties
{
    /// <summary>
    /// Texts of the licensing code.
    /// </summary>
    internal static class Resources
    {
        internal const string LicenseCheckTimedOut = "The licence check timed out.";
        internal const string LicenseCheckFailed = "The licence check failed.";
        internal const string ProductNotLicensed = "{0} is not licensed.";
        internal const string OfflineLicenseTooFarAhead = "The offline licence runs more than {0} days ahead.";
        internal const string OfflineLicenseInvalid = "The offline licence is not valid.";
        internal const string OfflineLicenseSummary = "Offline licence";
        internal const string LicenseSummaryFormat = "Licensed until {0}";
        internal const string LicenseExpirationFallback = "an unknown date";
        internal const string EntitlementVerificationFailed = "The entitlement could not be verified.";
        internal const string OAuthTokenCancelled = "The sign-in was cancelled before a token was received.";
        internal const string OAuthTimeout = "The sign-in did not finish within {0}.";
        internal const string OAuthCancelled = "The sign-in was cancelled.";

        /// <summary>
        /// Window icon of the program's dialogs (the embedded icon file is not in the sources).
        /// </summary>
        internal static System.Drawing.Icon mainico => System.Drawing.SystemIcons.Application;
    }
}
