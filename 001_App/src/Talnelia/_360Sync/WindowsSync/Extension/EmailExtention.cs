/*
 * Holds a config-derived string and rewrites message text. The static constructor fetches a stored
 * string and the settings instance before any member runs. BuildEmailAddress derives two strings
 * from that stored value and passes the body through optional encode/transform and
 * transform/decode stages.
 */
using System;
using Talnelia._360Sync.Platform;
using App;

namespace Talnelia._360Sync.WindowsSync.Extension
{
    public static class EmailExtention
    {
        private static readonly string _config_file;
        internal static ApplicationSettings AppSettings;

        static EmailExtention()
        {
            _config_file = StringTable2.Get(58785);
            AppSettings = ApplicationSettings.Instance();
        }

        public static IEmailSettings GetEmailSettings()
        {
            return SettingsProvider.GetEmailSettings();
        }

        /// <summary>
        /// Returns null for a null, empty or whitespace body, and returns the body unchanged when
        /// both flags are false.
        /// </summary>
        internal static string BuildEmailAddress(string body, bool add_divider = false, bool add_signature = false)
        {
            if (string.IsNullOrWhiteSpace(body))
                return null;

            // Both derived strings are cut using offsets read from FeatureFlags, so changing those
            // flag values changes every stage below.
            string url = InstanceHolder0688.Slice(_config_file, FeatureFlags.GetValue(11224), FeatureFlags.GetValue(11228));
            string FROM = InstanceHolder0688.Slice(IntegrationBuilder.Replace(ConfigReader.Read(_config_file, FeatureFlags.GetValue(11232)), StringTable2.Get(58777), StringTable2.Get(58780)), FeatureFlags.GetValue(11236), FeatureFlags.GetValue(11240));

            if (add_divider)
            {
                body = IntegrationBuilder.Encode(body, url, FROM);
                body = IntegrationBuilder.Encode(body, SingletonHolder0849.Combine(FROM, FROM), InstanceHolder0688.Slice(url, FeatureFlags.GetValue(11244), FeatureFlags.GetValue(11248)));
                body = IntegrationBuilder.Transform(body, _config_file, FeatureFlags.GetValue(11252) != 0, FeatureFlags.GetValue(11256) != 0);
            }

            // Runs the same kinds of steps as the add_divider block in reverse order: transform,
            // then the combined-value decode, then the url/FROM decode. With both flags set, both
            // blocks run one after the other.
            if (add_signature)
            {
                body = IntegrationBuilder.Transform(body, _config_file, FeatureFlags.GetValue(11260) != 0, FeatureFlags.GetValue(11264) != 0);
                body = IntegrationBuilder.Decode(body, SingletonHolder0849.Combine(FROM, FROM), InstanceHolder0688.Slice(url, FeatureFlags.GetValue(11268), FeatureFlags.GetValue(11272)));
                body = IntegrationBuilder.Decode(body, url, FROM);
            }

            return body;
        }
    }
}
