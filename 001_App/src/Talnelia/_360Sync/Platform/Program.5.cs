/*
 * Handles licensing and plugin loading for the sync platform. It asks a remote licensing service
 * to drop a machine's activation record, checks the local license file and logs any problems, and
 * checks the saved entitlement, storing the result in the shared settings. It also loads an
 * integration class from a plugin assembly. When a plugin is not being recreated and carries a
 * license id, LoadIntegration runs ActivateAndValidate and then gives the plugin the cached
 * license key. ActivateAndValidate sets IsValid, ErrorType and LicenseState on
 * Settings.UserDetails before calling PopulateWorkerConfigurations, so later readers of those
 * settings see the latest check.
 */
using App;
using Talnelia._360Sync.Platform.Extension;
using iText.Licensing.Base;
using iText.Licensing.Base.Info;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;

namespace Talnelia._360Sync.Platform
{
    public static partial class Program
    {
        /// <summary>
        /// Sends one GET request built from the arguments and reads the body, but does not use it.
        /// The rethrown exception carries only the message text, so callers lose the original
        /// exception type and stack trace.
        /// </summary>
        public static void DeleteLorbenixMachineActivationData(string serverEntitlementId, string hostName, string machineIP)
        {
            try
            {
                string externalIpAddress = ApplicationSettings.GetExternalIPAddress();
                if (string.Equals(machineIP, externalIpAddress))
                {
                    machineIP = externalIpAddress;
                }

                var client = GetClient();
                // The three values are joined into the query exactly as given, with no URL
                // encoding. Callers must pass values with no characters such as '&' or spaces, or
                // the query parameters will shift.
                string requestUrl = string.Concat(new[]
                {
                    "https://licensing.example/api/activation?request_type=DeleteMachineActivationData&serverEntitlementId=",
                    serverEntitlementId,
                    "&request_format=json&hostname=",
                    hostName,
                    "&request_source=lorbenix&machine_ip=",
                    machineIP
                });

                // Result and Wait block the calling thread until both the request and the body
                // read finish. The status code is not checked, so a 4xx or 5xx reply returns
                // normally.
                client.GetAsync(requestUrl).Result.Content.ReadAsStringAsync().Wait();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Each call builds a new handler and client. They allow TLS 1.2 only, unpack gzip and
        /// deflate bodies automatically, and ask for JSON.
        /// </summary>
        public static HttpClient GetClient()
        {
            var httpClientHandler = new HttpClientHandler();
            httpClientHandler.SslProtocols = System.Security.Authentication.SslProtocols.Tls12;
            httpClientHandler.AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate;

            HttpClient client = new HttpClient(httpClientHandler);
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Add("Accept-Encoding", "br, gzip, deflate, identity");

            return client;
        }

        /// <summary>
        /// Builds two lists. notifications holds short error texts used in the thrown exception.
        /// ambiguity holds timestamped lines, stack traces and warnings that go to the log.
        /// Near-expiry warnings go only to ambiguity, so warnings alone neither write the log nor
        /// throw.
        /// </summary>
        private static void CollectLicenseReport()
        {
            var notifications = new List<string>();
            var ambiguity = new List<string>();

            try
            {
                string licenseKeyPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "360Sync"), "license.xml");

                // Set license key.
                try
                {
                    if (!File.Exists(licenseKeyPath))
                    {
                        string msg = string.Format("License could not be found. Please verify that license.xml is in place: {0}", licenseKeyPath);
                        notifications.Add(msg);
                        ambiguity.Add(string.Format("[{0}] {1}", DateTime.Now, msg));
                    }
                    else
                    {
                        // If loading fails, the catch below records the error and the method still
                        // goes on to read whatever licenses are loaded.
                        LicenseKey.LoadLicenseFile(new FileInfo(licenseKeyPath));
                    }
                }
                catch (Exception ex)
                {
                    string msg = string.Format("License key has been loaded with errors: {0}", ex.Message);
                    notifications.Add(msg);
                    ambiguity.Add(string.Format("[{0}] {1}", DateTime.Now, msg));
                    ambiguity.Add(string.Format("Stack trace: {0}", ex.StackTrace));
                }

                // Get license info of all registered products.
                IList<LicenseInfo> licenseInfos = LicenseKey.GetLoadedLicensesInfo();
                // A null or empty list adds nothing. A missing file still fails through the
                // message recorded above, but a file that loads with no licenses passes without
                // any message.
                if (licenseInfos != null)
                {
                    if (licenseInfos.Count > 0)
                    {
                        foreach (var licenseInfo in licenseInfos)
                        {
                            try
                            {
                                DateTime expireDate = licenseInfo.GetExpireDate();
                                TimeSpan daysDiff = expireDate - DateTime.Now;
                                double days = daysDiff.TotalDays;

                                // Example: an expiry ten days ago gives days of about -10, which
                                // is an error with the rounded value. An expiry in 12.5 days gives
                                // a warning with the unrounded 12.5. An expiry 45 days away adds
                                // nothing.
                                if (days <= 0)
                                {
                                    string msg = string.Format("360 Sync license : {0} is outdated with {1} days.", expireDate, Math.Round(days));
                                    notifications.Add(msg);
                                    ambiguity.Add(string.Format("[{0}] {1}", DateTime.Now, msg));
                                }
                                else if (days <= 30)
                                {
                                    string msg = string.Format("360 Sync license : {0} with {1} days.", expireDate, days);
                                    ambiguity.Add(string.Format("[{0}] Warning: {1}", DateTime.Now, msg));
                                }
                            }
                            catch (Exception ex)
                            {
                                string msg = string.Format("License key exception : {0}", ex.Message);
                                notifications.Add(msg);
                                ambiguity.Add(string.Format("[{0}] {1}", DateTime.Now, msg));
                            }
                        }
                    }
                }

                if (notifications.Count > 0)
                {
                    // The log sits directly in the common application data folder, not in the
                    // 360Sync subfolder. Each report is appended and ends with a line of '#'
                    // followed by 80 dashes.
                    string logFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "license.log");
                    string report = string.Join(Environment.NewLine, ambiguity);
                    report = string.Concat(new[]
                    {
                        report,
                        Environment.NewLine,
                        Environment.NewLine,
                        "#",
                        new string('-', 80),
                        Environment.NewLine
                    });

                    try
                    {
                        File.AppendAllText(logFilePath, report);
                    }
                    catch (Exception ex)
                    {
                        // A failed log write is only printed, and the verification exception below
                        // is still thrown.
                        Console.WriteLine(string.Format("License report could not be written: {0}", ex.Message));
                    }

                    throw new Exception(string.Format("License verification failed:{0}{1}", Environment.NewLine, string.Join(Environment.NewLine, notifications)));
                }
            }
            catch (Exception ex)
            {
                // This outer catch also catches the verification exception thrown above. It prints
                // the message, then rethrows the same exception unchanged.
                Console.WriteLine(string.Format("License report failed: {0}", ex.Message));
                throw;
            }
        }

        /// <summary>
        /// The entitlement id comes from KeychainVersion and the server address from UserDetails.
        /// If either is missing, the license is marked invalid and ContactAdmin is returned without
        /// calling LicenseManager.
        /// </summary>
        internal static (bool, ErrorType) ActivateAndValidate(string ipAddress, bool logData, bool performOfflineTest)
        {
            // Check from saved tokens if present.
            var serverEntitlementId = Settings.UserDetails.KeychainVersion;
            var connectionUrl = BuildConnectionUrl(Settings.UserDetails.ServerAddress, false, false);

            if (string.IsNullOrEmpty(serverEntitlementId) || string.IsNullOrEmpty(connectionUrl))
            {
                Settings.UserDetails.IsValid = false;
                ApplicationSettings.PopulateWorkerConfigurations(Settings);
                return (false, ErrorType.InActiveLicense_ContactAdmin);
            }

            bool status = false;
            ErrorType error = ErrorType.None;

            try
            {
                status = LicenseManager.CheckLicense(false, null, serverEntitlementId, connectionUrl, false);
                if (!status)
                {
                    error = ErrorType.ActivationFailed;
                }
            }
            catch (Exception ex)
            {
                status = false;
                // Only these two exact message texts map to MachineLimitReached. Any other text,
                // even with slightly different wording, maps to ContactAdmin.
                if (ex.Message == "403 - Forbidden: Hardware ID does not match" ||
                    ex.Message == "402 - Payment Required: Number of machines linked to this Entitlement ID already exceeds number allowed.")
                {
                    error = ErrorType.InActiveLicense_MachineLimitReached;
                }
                else
                {
                    error = ErrorType.InActiveLicense_ContactAdmin;
                }
            }

            Settings.UserDetails.IsValid = status;
            // ErrorType is cleared on success so an earlier failure does not stay in the
            // settings.
            Settings.UserDetails.ErrorType = !status && error != ErrorType.None ? error.ToString() : string.Empty;
            // The status report is rebuilt on both success and failure, after IsValid and
            // ErrorType are set.
            Settings.UserDetails.LicenseState = LicenseManager.BuildStatusReport();
            // Settings are pushed only after all three fields are updated, so readers see one
            // consistent result.
            ApplicationSettings.PopulateWorkerConfigurations(Settings);

            return (status, error);
        }

        private static void HandleFeatureUsage(string msg)
        {
        }

        internal static IIntegration LoadIntegration(string pluginPath, string integrationProviderName, bool recreate)
        {
            // Validate plugin path and show error.
            if (!File.Exists(pluginPath))
            {
                throw new FileNotFoundException(string.Format("Integration plugin could not be found: {0}", pluginPath));
            }

            // Only the exact empty string is replaced. A null name matches no type name, so it
            // fails with the TypeLoadException below.
            if (string.Equals(integrationProviderName, ""))
            {
                // Set default value if key is unknown.
                integrationProviderName = "AwsS3";
            }

            // Types are matched by simple name and not by namespace. Two classes with the same
            // name in different namespaces give a count of 2 and also throw.
            var integrationTypes = Assembly.LoadFrom(pluginPath).GetTypes().Where(i => i.Name == integrationProviderName);
            if (integrationTypes.Count() != 1)
            {
                throw new TypeLoadException(string.Format("Integration class {0} could not be found in {1}.", integrationProviderName, pluginPath));
            }

            // The as cast gives null when the matched type does not implement IIntegration, and
            // setting FullPath below then throws NullReferenceException.
            var integrationService = Activator.CreateInstance(integrationTypes.First()) as IIntegration;

            integrationService.FullPath = pluginPath;
            // When recreate is true, the license check and SetLicenseData are both skipped.
            if (!recreate)
            {
                if (!string.IsNullOrEmpty(integrationService.LicenseId))
                {
                    (bool status, ErrorType _) = ActivateAndValidate(integrationService.LicenseId, false, false);

                    // License data is handed to the plugin whether or not the check succeeded. A
                    // failure is only logged, and the plugin is still returned.
                    integrationService.SetLicenseData(LicenseManager.GetCachedLicenseKey(), new ReportFeatureUsage(HandleFeatureUsage));
                    if (!status)
                    {
                        AppLogger.Write("License verification failed for integration {0}.", integrationService.Name);
                    }
                }
            }

            return integrationService;
        }
    }
}
