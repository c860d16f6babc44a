/*
 * Holds license key/value pairs parsed from one raw string and answers lookups on them.
 * SetLicenseDataFromRaw replaces CustomLicenseData, and GetLicenseDataValue searches it.
 * GetLicensedFeatureSets reads the FeatureSet entry through that lookup and splits it into
 * lower-case labels. Lookups made before SetLicenseDataFromRaw see an empty array and return their
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Talnelia._360Sync.WindowsSync
{
    /// <summary>
    /// Supports license data read/write in 360Sync Windows.
    /// </summary>
    static class LicenseHandler
    {
        internal static KeyValuePair<string, string>[] CustomLicenseData { get; private set; } = new List<KeyValuePair<string, string>>().ToArray();

        internal static WelvaVia.Logging.Logger Log { get; set; }

        internal struct LicenseConfigurations
        {
            /// <summary>
            /// nameof makes each key equal to its field name, so FeatureSet is the string
            /// "FeatureSet".
            /// </summary>
            public static readonly string FeatureSet = nameof(FeatureSet);
            public static readonly string FeaturePrefix = nameof(FeaturePrefix);
            public static readonly string FeatureSuffix = nameof(FeatureSuffix);

            public static readonly string ForgeClientId = nameof(ForgeClientId);
            public static readonly string ForgeClientSecret = nameof(ForgeClientSecret);

            public static readonly string FullAccessMachineNames = nameof(FullAccessMachineNames);
            public static readonly string LimitFilesPerFolder = nameof(LimitFilesPerFolder);
            public static readonly string LimitFolderLevel = nameof(LimitFolderLevel);
            public static readonly string LimitMessage = nameof(LimitMessage);
            public static readonly string ReportUsage = nameof(ReportUsage);
        }

        internal static void SetLicenseDataFromRaw(string licenseData)
        {
            // The string from IntegrationBuilder is split on backticks, trimmed, and stripped of
            // empty pieces, and each piece is cut at its first '='. For the pieces
            // "LimitFolderLevel = 3" and "ReportUsage" this gives ("LimitFolderLevel", "3") and
            // ("ReportUsage", null).
            CustomLicenseData = App.IntegrationBuilder.Invoke(licenseData ?? "", "`").Split('`').Select(x => x.Trim()).Where(x => !string.IsNullOrEmpty(x))
                                        .Select(x => { var parts = x.Split(new[] { '=' }, 2); return new KeyValuePair<string, string>(parts[0].Trim(), parts.Length == 2 ? parts[1].Trim() : null); }).ToArray();
        }

        internal static string GetLicenseDataValue(string key, string defaultValue, bool outputToLog)
        {
            // The first matching entry wins, and a null value becomes an empty string;
            // defaultValue is returned only when no key matches.
            var result = CustomLicenseData.Where(x => Utilities.CompareIds(x.Key, key, false)).Select(x => x.Value ?? "").DefaultIfEmpty(defaultValue).FirstOrDefault();
            if (outputToLog && Log != null)
                Log.DebugFormat("{0}: {1}", key, result);
            return result;
        }

        /// <summary>
        /// Access point to read in the collection of Licensed Feature Sets as self-described in version string
        /// </summary>
        /// <returns>array collection of feature set labels licenced for 360sync</returns>
        internal static string[] GetLicensedFeatureSets()
        {
            // An empty or missing FeatureSet yields a one-element array holding an empty string,
            // while "Lite-v1, PublishModelv1" yields "lite-v1" and "publishmodelv1".
            return LicenseHandler
                .GetLicenseDataValue(LicenseHandler.LicenseConfigurations.FeatureSet, string.Empty, true)
                .ToLower()
                .Split(',')
                .Select(x => x.Trim())
                .ToArray();
        }

        internal static KeyValuePair<string, string>[] GetCustomData()
        {
            return CustomLicenseData;
        }

        internal static IEnumerable<string> ParseFeatureSets(string customData)
        {
            // This query is deferred. Entries that start with FeatureSet, in any case, give the
            // text after their first '=', so "FeatureSet=lite-v1, Foo=x" yields "lite-v1". Such an
            // entry with no '=' throws IndexOutOfRangeException when the result is enumerated.
            return customData
                    .Split(',')
                    .Select(fs => fs.Trim())
                    .Where(fs => fs.StartsWith(LicenseHandler.LicenseConfigurations.FeatureSet, StringComparison.OrdinalIgnoreCase))
                    .Select(fs => fs.Split(new char[] { '=' }, 2)[1]);
        }
    }
}
