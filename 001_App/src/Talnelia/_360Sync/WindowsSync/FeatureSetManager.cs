using System.Collections.Generic;
using System.Linq;
using App;

namespace Talnelia._360Sync.WindowsSync
{
    /// <summary>
    /// Controls licensing feature announcements in Sync.exe
    /// </summary>
    static class FeatureSetManager
    {
        //For LightSync the FeatureSet value is lite-v1
        private const string LITE_VERSION_MARKER = @"lite-v";
        //For PublishModel the FeatureSet value is PublishModelv1
        private const string PUBLISH_MODEL_VERSION_MARKER = @"publishmodel";

        /// <summary>
        /// Complete list of available Sync.exe feature set values
        /// </summary>
        internal enum Feature
        {
            /// <summary>
            /// Default tier: holding All means no endpoint direction is restricted.
            /// </summary>
            All,
            /// <summary>
            /// Lite tier: only uploads from local Windows folders to the cloud document service.
            /// </summary>
            WindowsToBim360Docs,
            PublishModel
        }

        /// <summary>
        /// Null until the first AllowedFeatures call; after that it is built once and never rebuilt
        /// for the rest of the process.
        /// </summary>
        private static IList<Feature> _allowedFeatures;

        /// <summary>
        /// Lazily parses licence data on first call, so licence data must be loaded before this is
        /// first called or the result stays stale.
        /// </summary>
        internal static IList<Feature> AllowedFeatures()
        {
            if (_allowedFeatures == null)
                ParseAllowedFeatures();

            return _allowedFeatures;
        }

        internal static IList<IIntegrationSource> RestrictEndpointDirections(IList<IIntegrationSource> endpoints)
        {
            // Reads the field directly, so AllowedFeatures must have run first or this throws on
            // null. Restricts only when Lite is the sole entry; Lite plus PublishModel also adds
            // All and skips this.
            if (!_allowedFeatures.Contains(Feature.All)
                && _allowedFeatures.Count == 1
                && _allowedFeatures.Contains(Feature.WindowsToBim360Docs))
            {
                // Either lookup may be null when that integration is absent; the null-conditional
                // calls below then do nothing.
                var bim360 = endpoints.FirstOrDefault(x => x.IntegrationName == "BIM 360 Team/Docs");
                var windows = endpoints.FirstOrDefault(x => x.IntegrationName == "Windows");
                bim360?.Initialize();
                windows?.Shutdown();
            }
            return endpoints;
        }

        /// <summary>
        /// Set the allowable Sync.exe features we will announce
        /// </summary>
        private static void ParseAllowedFeatures()
        {
            // Rebuilt from scratch, so a repeat call never keeps entries from an earlier parse.
            _allowedFeatures = new List<Feature>();

            //Handle possible multiple License indicators and Versioning
            if (AllowLiteFeaturesOnly() && LiteFeatureSetVersion() == 1)
            {
                // Only version 1 is recognised; "lite-v2" finds the marker but is ignored here.
                _allowedFeatures.Add(Feature.WindowsToBim360Docs);
            }
            if (AllowPublishModelFeatures() && PublishModelFeatureSetVersion() == 1)
            {
                //We'll just say they're allowed everything when publish is enabled with licensing
                _allowedFeatures.Add(Feature.All);
                // Publish is checked after Lite, so a licence with both ends as
                // [WindowsToBim360Docs, All, PublishModel] and is not restricted.
                _allowedFeatures.Add(Feature.PublishModel);
            }

            // No recognised feature set, including an empty FeatureSet value, falls back to
            // unrestricted.
            if (_allowedFeatures.Count == 0)
                _allowedFeatures.Add(Feature.All);
        }

        /// <summary>
        /// Check if 360Sync is licensed for "Lite" features only
        /// </summary>
        /// <returns>true if licensed feature set indicates 'Lite'</returns>
        internal static bool AllowLiteFeaturesOnly()
        {
            var liteIndicator = FindLiteIndicatorInCustomLicenseData();
            // True for any entry containing the marker, regardless of its version number.
            return !string.IsNullOrEmpty(liteIndicator);
        }

        /// <summary>
        /// Check if 360Sync is licensed for "Publish Model" features
        /// </summary>
        /// <returns>true if licensed feature set indicates 'Publish Model'</returns>
        internal static bool AllowPublishModelFeatures()
        {
            var publishIndicator = FindPublishModelIndicatorInCustomLicenseData();
            return !string.IsNullOrEmpty(publishIndicator);
        }

        internal static KeyValuePair<string, string>[] GetCustomData()
        {
            return LicenseHandler.GetCustomData();
        }

        /// <summary>
        /// Find version marker 'lite'
        /// </summary>
        /// <returns>licenced feature set indicator for version 'lite'; or null</returns>
        private static string FindLiteIndicatorInCustomLicenseData()
        {
            // Entries are already lower-cased by GetLicensedFeatureSets, so the marker must stay
            // lower-case to match.
            return LicenseHandler.GetLicensedFeatureSets().FirstOrDefault(f => f.ToLower().Contains(LITE_VERSION_MARKER));
        }

        /// <summary>
        /// Find version marker 'PublishModel'
        /// </summary>
        /// <returns>licenced feature set indicator for version 'PublishModel'; or null</returns>
        private static string FindPublishModelIndicatorInCustomLicenseData()
        {
            return LicenseHandler.GetLicensedFeatureSets().FirstOrDefault(f => f.ToLower().Contains(PUBLISH_MODEL_VERSION_MARKER));
        }

        /// <summary>
        /// Discern Version Number of Lite
        /// </summary>
        /// <returns>enumerated from the key value 'lite-v1'; or -1</returns>
        private static int LiteFeatureSetVersion()
        {
            int licenseVersion = -1;
            string liteStringValue = FindLiteIndicatorInCustomLicenseData();
            if (!string.IsNullOrWhiteSpace(liteStringValue))
            {
                // Takes the text after the last marker: "lite-v1" gives index 6 and the suffix
                // "1".
                var index = liteStringValue.ToLower().LastIndexOf(LITE_VERSION_MARKER) + LITE_VERSION_MARKER.Length;
                // A non-numeric suffix makes TryParse write 0 over the -1 default, so "lite-vx"
                // yields 0, not -1.
                System.Int32.TryParse(liteStringValue.Substring(index), out licenseVersion);
            }
            return licenseVersion;
        }

        /// <summary>
        /// Discern Version Number of PublishModel
        /// </summary>
        /// <returns>enumerated from the key value 'PublishModelv1'; or -1</returns>
        private static int PublishModelFeatureSetVersion()
        {
            int licenseVersion = -1;
            string pmFeatureSetVersion = FindPublishModelIndicatorInCustomLicenseData();
            if (!string.IsNullOrWhiteSpace(pmFeatureSetVersion))
            {
                // "publishmodelv1" gives index 12 and suffix "v1", which does not parse, so the
                // result is 0 and the version-1 check fails for that form.
                var index = pmFeatureSetVersion.ToLower().LastIndexOf(PUBLISH_MODEL_VERSION_MARKER) + PUBLISH_MODEL_VERSION_MARKER.Length;
                System.Int32.TryParse(pmFeatureSetVersion.Substring(index), out licenseVersion);
            }
            return licenseVersion;
        }
    }
}
