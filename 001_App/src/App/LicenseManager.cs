/*
 * Keeps the license state for one product in static members and stores credentials, user identity,
 * the offline-mode flag and a per-product entitlement cache in application settings. Activate
 * records the product name and RSA public key, sets up logging and stats, and can load an offline
 * entitlement file named after the machine key. CheckLicense can start PhoneHome on a background
 * task, which authenticates and then loads the user and the entitlement. Each entitlement is
 * checked against the public key and the machine key before its expiration date is cached, and
 * HasValidLicense compares that date with now. BuildStatusReport and ApplyLicenseData write out
 * and restore that state, encrypted with MachineKey. ApplyServerConfig does the same for endpoint
 * settings, using the machine-independent ConfigKey. LicenseEntry is set only in Activate, so
 * members that read its ProductName throw until Activate has run.
 */
using alleBex.Licensing.Responses;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace App
{
    internal static class LicenseManager
    {
        #region Variables / Properties

        /// <summary>
        /// Backing field for IsOnline; PhoneHome and ApplyLicenseData set it from configured
        /// constants.
        /// </summary>
        private static Boolean connectedToInternet = false;

        public static Boolean IsOnline
        {
            get { return connectedToInternet; }
            private set { connectedToInternet = value; }
        }

        /// <summary>
        /// We need someway to communicate to the client that we're using the offline license
        /// </summary>
        private static Boolean offlineLicenseInUse = false;

        /// <summary>
        /// Set only by Activate, from whether the offline license file exists. HasValidLicense uses
        /// it to drop the user id and email requirement.
        /// </summary>
        public static Boolean OfflineLicenseInUse
        {
            get { return offlineLicenseInUse; }
            private set { offlineLicenseInUse = value; }
        }

        /// <summary>
        /// Filled lazily by the MachineKey getter on first use and never reset, so the key stays
        /// fixed for the process lifetime.
        /// </summary>
        private static String machineKey;

        /// <summary>
        /// ProductName keys the entitlement cache. PublicKey is the RSA key XML that
        /// TryVerifyEntitlement loads to check signatures.
        /// </summary>
        private static ProductKey LicenseEntry { get; set; }

        public static ProductInfo ClientProduct { get; private set; }

        /// <summary>
        /// Called by ReleaseOperationLock with the current HasValidLicense result.
        /// </summary>
        private static Action<Boolean> OnLicenseCheckProcessingComplete { get; set; }

        public static DateTime? LicenseEndDate { get; private set; }

        /// <summary>
        /// Computed once when the class initializes. CheckLicense only contacts the server when now
        /// is past this time or the caller waits for the result.
        /// </summary>
        private static DateTime NextPhoneHomeTime { get; set; } = DateTime.Now.AddDays(ConstantTable.GetDouble(59816));

        public static String AccessToken
        {
            // Reading returns an empty string when the setting is missing or not a string. The
            // other string-backed properties below follow the same pattern.
            get { return Properties.Settings.Default[StringTable.Get(213327)] as String ?? ""; }
            private set { Properties.Settings.Default[StringTable.Get(213327)] = value; }
        }

        public static String LicenseKey
        {
            get { return Properties.Settings.Default[StringTable.Get(213400)] as String ?? ""; }
            private set { Properties.Settings.Default[StringTable.Get(213400)] = value; }
        }

        public static String LicenseSecret
        {
            get { return Properties.Settings.Default[StringTable.Get(213473)] as String ?? ""; }
            private set { Properties.Settings.Default[StringTable.Get(213473)] = value; }
        }

        public static Boolean IsOfflineMode
        {
            // A missing or non-Boolean setting reads as false.
            get { return (Properties.Settings.Default[StringTable.Get(213546)] as Boolean?).GetValueOrDefault(); }
            set { Properties.Settings.Default[StringTable.Get(213546)] = value; }
        }

        public static String UserId
        {
            get { return Properties.Settings.Default[StringTable.Get(213718)] as String ?? ""; }
            private set { Properties.Settings.Default[StringTable.Get(213718)] = value; }
        }

        public static String UserEmail
        {
            get { return Properties.Settings.Default[StringTable.Get(213791)] as String ?? ""; }
            private set { Properties.Settings.Default[StringTable.Get(213791)] = value; }
        }

        /// <summary>
        /// Each tuple holds the expiration date, the raw entitlement data and its signature. A new
        /// dictionary is stored back into settings, so later writes to the returned instance stay
        /// visible through the same settings entry.
        /// </summary>
        private static Dictionary<String, (DateTime, String, String)> EntitlementCache
        {
            get
            {
                Dictionary<String, (DateTime, String, String)> cache = Properties.Settings.Default[StringTable.Get(213864)] as Dictionary<String, (DateTime, String, String)>;
                if (cache == null)
                {
                    cache = new Dictionary<String, (DateTime, String, String)>();
                    Properties.Settings.Default[StringTable.Get(213864)] = cache;
                }
                return cache;
            }
        }

        public static Int32 OfflineGraceDays
        {
            // Falls back to a configured constant when the setting is missing or not an Int32.
            // ReleaseOperationLock adds this many days to schedule the next online check.
            get { return (Properties.Settings.Default[StringTable.Get(213937)] as Int32?).GetValueOrDefault(ConstantTable.Get(59492)); }
            set { Properties.Settings.Default[StringTable.Get(213937)] = value; }
        }

        internal static DateTime ExpirationDate
        {
            // A missing or cleared cache entry yields default(DateTime), which is
            // DateTime.MinValue, so HasValidLicense then returns false.
            get
            {
                (DateTime, String, String) entry = default;
                if (!EntitlementCache.TryGetValue(LicenseEntry.ProductName, out entry))
                    entry = default;
                return entry.Item1;
            }
        }

        private static String AccountId
        {
            get { return Properties.Settings.Default[StringTable.Get(214010)] as String ?? ""; }
            set { Properties.Settings.Default[StringTable.Get(214010)] = value; }
        }

        #endregion

        /// <summary>
        /// Each token is trimmed and has one configured substring removed. A token ending in a
        /// configured suffix is then cut with Substring using configured offsets. The results are
        /// sorted with the default string comparer.
        /// </summary>
        public static String[] GetOrderedTokens()
        {
            String[] tokens = new String[] { LorbenixClient.ApiKey, StringTable.Get(213286) };

            return tokens
                .Select(x => x.Trim())
                .Select(x => x.Replace(StringTable.Get(134368), ""))
                .Select(x => x.EndsWith(StringTable.Get(33653)) ? x.Substring(ConstantTable.Get(86420), x.Length - ConstantTable.Get(86424)) : x)
                .OrderBy(x => x)
                .ToArray();
        }

        /// <summary>
        /// LicenseEntry is set first because the offline branch goes through ApplyEntitlement,
        /// which keys the cache by its ProductName. Configure runs before the offline branch so
        /// that LorbenixClient.Logger is set before the branch logs.
        /// </summary>
        public static void Activate(String productName, String publicKey, String clientName, String clientVersion, String visitorId = null, LogCallback logger = null, Action<Boolean> onLicenseCheckProcessingComplete = null, Func<alleBex.Licensing.StatsRequestMessages.Properties> statsPropertiesCallback = null, Func<Boolean> statsEnabledCallback = null, String licenseDirectory = null)
        {
            LicenseEntry = new ProductKey(productName, publicKey);
            Configure(clientName, clientVersion, visitorId, logger, statsPropertiesCallback, statsEnabledCallback);
            OnLicenseCheckProcessingComplete = onLicenseCheckProcessingComplete;

            if (!Text2.IsNullOrEmpty(licenseDirectory))
            {
                // Reading MachineKey here computes and caches it if needed, then writes it to a
                // file in licenseDirectory.
                TextFileWriter.Invoke(Path.Combine(licenseDirectory, StringTable.Get(213619)), MachineKey);

                // The file name contains the machine key, so only a file made for this machine key
                // is picked up.
                String offlineLicenseFilePath = Path.Combine(licenseDirectory, String.Concat(StringTable.Get(9379), MachineKey, StringTable.Get(67922)));
                OfflineLicenseInUse = File.Exists(offlineLicenseFilePath);

                if (OfflineLicenseInUse)
                {
                    LorbenixClient.Logger(ConstantTable.Get(59456), String.Concat(StringTable.Get(213650), offlineLicenseFilePath));
                    try
                    {
                        // ApplyEntitlement verifies the first item and caches its expiration. It
                        // throws on a failed check, and that exception is caught below.
                        ApplyEntitlement(JsonConvert.DeserializeObject<Entitlement>(File.ReadAllText(offlineLicenseFilePath)));

                        // Rejects a license that expires more than a configured number of days
                        // ahead. The cache is cleared first, so the rejected entitlement never
                        // counts as valid.
                        TimeSpan remaining = ExpirationDate - DateTime.Now;
                        if (remaining.TotalDays > ConstantTable.Get(59460))
                        {
                            ClearEntitlement();
                            throw new Exception(String.Format(Properties.Resources.OfflineLicenseTooFarAhead, (object)ConstantTable.Get(59464)));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Every failure, including the too-far-ahead case, is rethrown as one
                        // exception with the file path and the inner message. The inner exception
                        // object is not attached.
                        throw new Exception(String.Concat(new String[]
                        {
                            Properties.Resources.OfflineLicenseInvalid,
                            StringTable.Get(56295),
                            offlineLicenseFilePath,
                            StringTable.Get(213713),
                            ex.Message
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// Can be called on its own to set up logging and stats without activating a product.
        /// </summary>
        public static void Configure(String clientName, String clientVersion, String visitorId, LogCallback logger = null, Func<alleBex.Licensing.StatsRequestMessages.Properties> statsPropertiesCallback = null, Func<Boolean> statsEnabledCallback = null)
        {
            ClientProduct = new ProductInfo(clientName, clientVersion);

            // A no-op logger stands in for a missing one, so LorbenixClient.Logger can always be
            // called without a null check.
            LogCallback log = logger;
            if (logger == null)
                log = (level, message) => { };
            LorbenixClient.Logger = log;

            // An empty visitorId leaves the existing StatsReporter.VisitorId in place.
            if (!Text2.IsNullOrEmpty(visitorId))
            {
                StatsReporter.VisitorId = visitorId;
            }

            // Missing callbacks are replaced with defaults: an empty properties object, and an
            // enabled check driven by a configured constant.
            StatsReporter.GetCustomStatsProperties = statsPropertiesCallback ?? (() => new alleBex.Licensing.StatsRequestMessages.Properties());
            StatsReporter.EnabledCheck = statsEnabledCallback ?? (() => ConstantTable.Get(86428) != 0);
        }

        /// <summary>
        /// Returns whether a valid license is cached after the optional server check. The check is
        /// skipped unless both key and secret are stored and either waitForResult is set or
        /// NextPhoneHomeTime has passed.
        /// </summary>
        public static Boolean CheckLicense(Boolean promptIfUnlicensed, Action onUnlicensed, String licenseKey = null, String licenseSecret = null, Boolean waitForResult = false)
        {
            // A key passed in overwrites the stored credentials, and a null secret is stored as an
            // empty string.
            if (!Text2.IsNullOrEmpty(licenseKey))
            {
                LicenseKey = licenseKey;
                LicenseSecret = licenseSecret ?? "";
            }

            if (!Text2.IsNullOrEmpty(LicenseKey) && !Text2.IsNullOrEmpty(LicenseSecret) && (waitForResult || DateTime.Now > NextPhoneHomeTime))
            {
                // When no key or secret came with this call and offline mode is off, no request is
                // made. ReleaseOperationLock only reschedules the next check and notifies the
                // callback.
                if (Text2.IsNullOrEmpty(licenseKey) && Text2.IsNullOrEmpty(licenseSecret) && !IsOfflineMode)
                {
                    ReleaseOperationLock();
                }
                else
                {
                    try
                    {
                        // Set before the task starts so that calls arriving during the check do
                        // not start another one. ReleaseOperationLock later replaces this value
                        // with a date OfflineGraceDays ahead.
                        NextPhoneHomeTime = DateTime.Now.AddMinutes(ConstantTable.GetDouble(59496));

                        Task phoneHomeTask = Task.Run(PhoneHome);

                        if (waitForResult)
                        {
                            LorbenixClient.Logger(ConstantTable.Get(59504), String.Concat(LicenseEntry.ProductName, StringTable.Get(214083)));

                            TimeSpan timeout = TimeSpan.FromSeconds(ConstantTable.GetDouble(59508));
                            // Wait rethrows a PhoneHome failure as an AggregateException. The
                            // catch below handles it together with the timeout. On timeout the
                            // task keeps running in the background.
                            if (!phoneHomeTask.Wait((Int32)timeout.TotalMilliseconds))
                            {
                                throw new TimeoutException(Properties.Resources.LicenseCheckTimedOut);
                            }
                        }
                        else
                        {
                            // The continuation runs whether PhoneHome succeeded or faulted, so the
                            // callback always fires. The task's exception is not observed here.
                            phoneHomeTask.ContinueWith(task => ReleaseOperationLock());
                        }
                    }
                    catch (Exception ex)
                    {
                        // Without waitForResult, errors are only logged and the result comes from
                        // cached state.
                        LorbenixClient.Logger(ConstantTable.Get(59516), String.Concat(LicenseEntry.ProductName, StringTable.Get(214126)));

                        String errorText = LorbenixClient.ToErrorText(ex);
                        if (waitForResult)
                        {
                            throw new Exception(String.Concat(Properties.Resources.LicenseCheckFailed, StringTable.Get(213713), errorText));
                        }
                    }
                    finally
                    {
                        // For waiting calls the lock is released here even after a failure or
                        // timeout; non-waiting calls rely on the continuation instead.
                        if (waitForResult)
                        {
                            ReleaseOperationLock();
                        }
                    }
                }
            }

            // In the non-waiting path the background check may still be running, so this reflects
            // the state from before the check.
            Boolean hasLicense = HasValidLicense();
            if (!hasLicense && promptIfUnlicensed)
            {
                if (onUnlicensed != null)
                {
                    onUnlicensed();
                }
                // Checked again so that credentials or state changed by the onUnlicensed callback
                // are taken into account.
                hasLicense = HasValidLicense();
            }
            return hasLicense;
        }

        public static Boolean HasValidLicense()
        {
            // An online license needs both a user id and an email. An offline license needs only
            // an unexpired cached entitlement.
            if (OfflineLicenseInUse || !Text2.IsNullOrEmpty(UserId))
            {
                if (OfflineLicenseInUse || !Text2.IsNullOrEmpty(UserEmail))
                {
                    return ExpirationDate > DateTime.Now;
                }
            }
            return false;
        }

        public static String LicenseSummary
        {
            get
            {
                // Returns an empty string when there is no valid license and no offline file. It
                // returns fixed offline text when the offline file exists but its entitlement is
                // not valid.
                if (!HasValidLicense())
                {
                    if (!OfflineLicenseInUse)
                    {
                        return "";
                    }
                    return Properties.Resources.OfflineLicenseSummary;
                }

                String format = Properties.Resources.LicenseSummaryFormat;
                String expiration;
                // The formatted date is used only when Probe114 returns false for the expiration
                // date and now; otherwise the fallback text is shown.
                if (!Probe114.Invoke(ExpirationDate, DateTime.Now))
                {
                    DateTime expirationDate = ExpirationDate;
                    expiration = expirationDate.ToString(StringTable.Get(181057));
                }
                else
                {
                    expiration = Properties.Resources.LicenseExpirationFallback;
                }
                return String.Format(format, expiration);
            }
        }

        /// <summary>
        /// The steps must stay in this order: authentication sets AccountId, LoadUser needs it in
        /// its URL, and LoadEntitlements needs the UserId that LoadUser stores.
        /// </summary>
        private static void PhoneHome()
        {
            LorbenixClient.Logger(ConstantTable.Get(59528), String.Concat(StringTable.Get(214175), LicenseEntry.ProductName));

            using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, String.Concat(LorbenixClient.ApiKey, StringTable.Get(214198))))
            {
                LorbenixClient.AddTrackingHeaders(request, ConstantTable.Get(59532) != 0);

                AuthenticationCredentials credentials = new AuthenticationCredentials();
                credentials.Key = LicenseKey;
                credentials.Secret = LicenseSecret;
                // The stored key and secret are posted as a JSON body.
                request.Content = new StringContent(JsonConvert.SerializeObject(credentials), Encoding.UTF8, StringTable.Get(113697));

                // The callback given to ReadResponse sets IsOnline and returns null.
                Authentication authentication = JsonConvert.DeserializeObject<Authentication>(LorbenixClient.ReadResponse(request, ConstantTable.Get(59536) != 0, response =>
                {
                    IsOnline = ConstantTable.Get(86432) != 0;
                    return null;
                }));

                // A null deserialized body throws here, which faults the task; CheckLicense then
                // handles it.
                AccessToken = authentication.AccessToken;
                AccountId = authentication.AccountId;

                // Only a masked marker is logged, never the token itself.
                LorbenixClient.Logger(ConstantTable.Get(59540), String.Concat(StringTable.Get(214247), String.IsNullOrEmpty(AccessToken) ? String.Empty : "***"));
                LorbenixClient.Logger(ConstantTable.Get(59544), String.Concat(StringTable.Get(214264), AccountId));

                LoadUser();
                StatsReporter.Track(StringTable.Get(214297), ConstantTable.Get(59548) != 0, ConstantTable.Get(59552) != 0);

                LoadEntitlements();
                // The success event is tracked only when the freshly loaded entitlement gives a
                // valid license.
                if (HasValidLicense())
                {
                    StatsReporter.Track(StringTable.Get(214308), ConstantTable.Get(59556) != 0, ConstantTable.Get(59560) != 0);
                }

                IsOnline = ConstantTable.Get(59564) != 0;
            }
        }

        private static void LoadUser()
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, String.Concat(LorbenixClient.ApiKey, StringTable.Get(214343), AccountId));

            LorbenixClient.Tap<User>(LorbenixClient.ReadJson<User>(request, null, ConstantTable.Get(59568) != 0, null, StringTable.Get(214392)), user =>
            {
                // A null user clears both id and email, so HasValidLicense fails unless an offline
                // license is in use.
                UserId = user != null ? user.Id : String.Empty;
                UserEmail = user != null ? user.Email : String.Empty;

                LorbenixClient.Logger(ConstantTable.Get(86436), String.Concat(StringTable.Get(325727), UserId));
                LorbenixClient.Logger(ConstantTable.Get(86440), String.Concat(StringTable.Get(325762), UserEmail));
            });
        }

        private static void LoadEntitlements()
        {
            // The URL holds the user id, product name and machine key, so the entitlement is
            // requested for this user, product and machine.
            String[] urlParts = new String[]
            {
                LorbenixClient.ApiKey,
                StringTable.Get(214431),
                UserId,
                StringTable.Get(214490),
                LicenseEntry.ProductName,
                StringTable.Get(214517),
                MachineKey
            };

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, String.Concat(urlParts));

            LorbenixClient.Tap<Entitlement>(LorbenixClient.ReadJson<Entitlement>(request, null, ConstantTable.Get(59604) != 0, response =>
            {
                // One configured status code clears the cached entitlement and returns a
                // not-licensed message naming the client product; any other status yields no error
                // text.
                if ((Int32)response.StatusCode == ConstantTable.Get(86444))
                {
                    ClearEntitlement();
                    return String.Format(Properties.Resources.ProductNotLicensed, ClientProduct.Name);
                }
                return null;
            }, StringTable.Get(214538)), ApplyEntitlement);
        }

        private static void ClearEntitlement()
        {
            // Stores a default tuple instead of removing the key, so ExpirationDate reads
            // DateTime.MinValue and the key stays in the cache.
            EntitlementCache[LicenseEntry.ProductName] = default;
            LicenseEndDate = null;
        }

        private static void ApplyEntitlement(Entitlement entitlement)
        {
            // Only the first item counts. A null entitlement leaves the cache unchanged but still
            // logs the current expiration, as does an entitlement whose Items collection is empty.
            EntitlementInfo entitlementInfo = entitlement != null ? entitlement.Items.FirstOrDefault() : null;

            if (entitlementInfo != null)
            {
                try
                {
                    (DateTime, String, String) cacheEntry;
                    if (TryVerifyEntitlement(entitlementInfo, ConstantTable.Get(59608) != 0, out cacheEntry))
                    {
                        EntitlementCache[LicenseEntry.ProductName] = cacheEntry;
                    }
                    else
                    {
                        throw new Exception(Properties.Resources.EntitlementVerificationFailed);
                    }
                }
                catch (Exception ex)
                {
                    // Any verification problem, including a malformed signature, clears the entry
                    // before rethrowing with the cause attached.
                    ClearEntitlement();
                    throw new Exception(StringTable.Get(214567), ex);
                }
            }

            LorbenixClient.Logger(ConstantTable.Get(59612), String.Format(StringTable.Get(214624), StringTable.Get(214643), (object)ExpirationDate));
        }

        private static EntitlementData ParseEntitlementData(String data)
        {
            // Entitlement data is Text2-encoded JSON.
            return JsonConvert.DeserializeObject<EntitlementData>(Text2.Decode(data, ConstantTable.Get(59616) != 0));
        }

        private static Boolean TryVerifyEntitlement(EntitlementInfo entitlementInfo, Boolean verifySignature, out (DateTime, String, String) cacheEntry)
        {
            // Without signature checking the signature step is skipped; the data must still parse,
            // match this machine key and carry a parsable expiration.
            DateTime expiration = default, poolExpiration = default;

            using (RSACryptoServiceProvider cryptLicenseVerification = new RSACryptoServiceProvider())
            {
                cryptLicenseVerification.FromXmlString(LicenseEntry.PublicKey);

                // The signature covers the ASCII bytes of Data with SHA-256. A signature that is
                // not valid Base64 throws FormatException instead of returning false.
                if (!verifySignature || cryptLicenseVerification.VerifyData(Encoding.ASCII.GetBytes(entitlementInfo.Data), SHA256.Create(), Convert.FromBase64String(entitlementInfo.Signature)))
                {
                    EntitlementData entitlementData = ParseEntitlementData(entitlementInfo.Data);

                    // MachineKey is compared with ordinal String.Equals, so an entitlement issued
                    // for another machine fails. The expiration is parsed with the current
                    // culture.
                    if (entitlementData != null && String.Equals(entitlementData.MachineKey, MachineKey) && DateTime.TryParse(entitlementData.ExpirationDate, out expiration))
                    {
                        cacheEntry = (expiration, entitlementInfo.Data, entitlementInfo.Signature);

                        String poolExpirationText = entitlementInfo.ProductPool?.ExpirationDate;
                        // The pool expiration is optional. When it is missing or unparsable,
                        // LicenseEndDate keeps its previous value.
                        if (DateTime.TryParse(poolExpirationText, out poolExpiration))
                        {
                            LicenseEndDate = poolExpiration;
                        }
                        return true;
                    }
                }

                cacheEntry = default;
                return false;
            }
        }

        public static String GetCachedLicenseKey()
        {
            (DateTime, String, String) entry = default;
            // Returns null when the product has no cache entry or its stored data does not parse
            // to an object.
            if (!EntitlementCache.TryGetValue(LicenseEntry.ProductName, out entry))
            {
                return null;
            }

            EntitlementData entitlementData = ParseEntitlementData(entry.Item2);
            if (entitlementData == null)
            {
                return null;
            }
            return entitlementData.LicenseKey;
        }

        public static String GetSupportUrl()
        {
            return String.Concat(LorbenixClient.ApiBaseUrl, StringTable.Get(214668));
        }

        public static void OpenSupportPage()
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = String.Concat(LorbenixClient.ApiBaseUrl, StringTable.Get(214904));
            // Whether the shell opens the URL depends on a configured constant.
            startInfo.UseShellExecute = ConstantTable.Get(59632) != 0;
            Process.Start(startInfo);
        }

        internal static IEnumerable<String> GetSystemInfo(Boolean includeDeviceId = true)
        {
            String machineName;
            // Text2.TryGet keeps a failing environment lookup from throwing; empty or whitespace
            // values are dropped below.
            Text2.TryGet(() => Environment.MachineName, out machineName);

            String userName;
            Text2.TryGet(() => Environment.UserName, out userName);

            // Order is device id, user name, machine name; MachineKey depends on this order.
            String[] values = new String[]
            {
                includeDeviceId ? InstanceHolder13313.Invoke() : null,
                userName,
                machineName
            };

            return values.Where(x => !String.IsNullOrWhiteSpace(x)).Select(x => x.Trim());
        }

        private static String MachineKey
        {
            get
            {
                if (Text2.IsNullOrEmpty(machineKey))
                {
                    // Each value is trimmed, cut to a configured range and encoded, so the key
                    // depends on the device id, user name and machine name. A change to any of
                    // them produces a different key, and then cached entitlements and the
                    // encrypted status report no longer match.
                    IEnumerable<String> segments = GetSystemInfo(ConstantTable.Get(59652) != 0)
                        .Select(x => Text2.Replace(Text2.Encode(Text2.Replace(x.Trim(), "", "").Substring(ConstantTable.Get(86452), ConstantTable.Get(86456))), "", ""));

                    // Only a configured number of segments are kept before joining.
                    String systemInfo = Text2.Join(Text2.Limit(segments, ConstantTable.Get(59656)), StringTable.Get(56295));
                    // The filler is the characters of a configured string in reverse order; it is
                    // removed from the encoded result before the final replacements and cut.
                    String filler = Text2.Join(StringTable.Get(214921).Reverse(), StringTable.Get(56295));

                    machineKey = Text2.Replace(Text2.Encode(systemInfo), filler, "")
                        .Replace(StringTable.Get(139383), StringTable.Get(158037))
                        .Replace(StringTable.Get(33653), StringTable.Get(157937))
                        .Substring(ConstantTable.Get(59660), ConstantTable.Get(59664));
                }
                return machineKey;
            }
        }

        public static String BuildStatusReport()
        {
            // Each cache entry becomes product name, data and signature joined by the field
            // separator. The joined list is encoded so its separators do not clash with the outer
            // split in ApplyLicenseData. Cached expiration dates are not written; they are
            // recomputed on restore.
            String entries = Text2.Encode(Text2.Join(EntitlementCache.Select(entry => Text2.Join(new String[] { entry.Key, entry.Value.Item2, entry.Value.Item3 }, StringTable.Get(214994))), StringTable.Get(56295)));

            // ApplyLicenseData reads these fields back by index 0 to 5, so this order must stay
            // the same on both sides.
            String[] fields = new String[]
            {
                LicenseKey,
                LicenseSecret,
                UserId,
                UserEmail,
                entries,
                IsOfflineMode.ToString()
            };

            // Encrypted with MachineKey, so the report can only be restored where the same machine
            // key is derived.
            return Text2.Encrypt(Text2.Join(fields.Select(x => x ?? ""), StringTable.Get(214994)), MachineKey, String.Empty);
        }

        public static void ApplyLicenseData(String productName, Boolean force)
        {
            try
            {
                String[] padding = new String[ConstantTable.Get(59696)];
                padding[ConstantTable.Get(59700)] = "";
                // A run of separators is appended before splitting, so indexes 0 to 5 exist even
                // when the stored data is empty or short.
                String separators = Text2.Join(Text2.Limit(padding, ConstantTable.Get(59704)), StringTable.Get(214994));

                String storedData;
                // With force set, a failed decryption falls back to empty data and sets IsOnline
                // from a configured constant.
                if (!Text2.TryGet(() => Text2.Decrypt(InstanceHolder10610.Invoke(productName), MachineKey, String.Empty), out storedData) && force)
                {
                    IsOnline = ConstantTable.Get(59712) != 0;
                    storedData = "";
                }

                String[] values = String.Concat(storedData, separators).Split(StringTable.Get(214994).ToCharArray());

                // Without force, a license that is already valid is left untouched.
                if (force || !HasValidLicense())
                {
                    LicenseKey = values[0];
                    LicenseSecret = values[1];
                    UserId = values[2];
                    UserEmail = values[3];
                    String entries = values[4];

                    Boolean offlineMode;
                    if (!Boolean.TryParse(values[5], out offlineMode))
                    {
                        offlineMode = ConstantTable.Get(59740) != 0;
                    }
                    IsOfflineMode = offlineMode;

                    if (!Text2.IsNullOrEmpty(entries))
                    {
                        IEnumerable<String[]> lines = Text2.SplitLines(Text2.Decode(entries, ConstantTable.Get(59744) != 0), StringSplitOptions.RemoveEmptyEntries)
                            .Select(line => line.Split(StringTable.Get(214994).ToCharArray()));

                        foreach (String[] line in lines)
                        {
                            String entryProductName = line[0];

                            EntitlementInfo entitlementInfo = new EntitlementInfo();
                            entitlementInfo.Data = line[1];
                            entitlementInfo.Signature = line[2];

                            (DateTime, String, String) cacheEntry;
                            // Only the active product's entry is verified, with the signature
                            // check always on. Other products keep their data and signature with a
                            // default date so BuildStatusReport can write them back.
                            if (String.Equals(entryProductName, LicenseEntry.ProductName))
                            {
                                // When verification fails, the entry becomes a default tuple and
                                // the product counts as unlicensed.
                                TryVerifyEntitlement(entitlementInfo, true, out cacheEntry);
                            }
                            else
                            {
                                cacheEntry = (default(DateTime), entitlementInfo.Data, entitlementInfo.Signature);
                            }
                            // Dictionary.Add throws if the product already has a cache entry. The
                            // outer catch then stops the loop, while the credentials assigned
                            // above are kept.
                            EntitlementCache.Add(entryProductName, cacheEntry);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Restore failures are only logged, never rethrown.
                LorbenixClient.Logger(ConstantTable.Get(59764), StringTable.Get(214997));
                LorbenixClient.Logger(ConstantTable.Get(59768), ex.ToString());
            }
        }

        private static String ConfigKey
        {
            get
            {
                // ConfigKey does not depend on the machine, so strings from BuildLicenseUrl can be
                // read by ApplyServerConfig on any machine. It is rebuilt on each access.
                String separator = StringTable.Get(215131).Substring(ConstantTable.Get(59776), ConstantTable.Get(59780)).Trim();
                // Each character of a configured string is shifted by a constant before the key is
                // limited and joined.
                String key = Text2.Join(Text2.Limit(StringTable.Get(215058).Select(c => (Char)(c + ConstantTable.Get(86476))), ConstantTable.Get(59772)), separator);

                return Text2.Replace(Text2.Replace(key, StringTable.Get(215204), ""), StringTable.Get(215277), "");
            }
        }

        public static (String, String) GetLicenseCredentials()
        {
            return (LorbenixClient.ApiKey, LorbenixClient.ApiBaseUrl);
        }

        /// <summary>
        /// Returns an encrypted string, not a URL. ApplyServerConfig is its inverse and reads the
        /// first value as the API key and the second as the base URL.
        /// </summary>
        public static String BuildLicenseUrl(String first, String second)
        {
            String[] values = new String[] { first, second };
            return Text2.Encrypt(Text2.Join(values, StringTable.Get(214994)), ConfigKey, String.Empty);
        }

        public static void ApplyServerConfig(String serverConfig)
        {
            // Fewer than two fields after decryption raises an IndexOutOfRangeException to the
            // caller.
            String[] values = Text2.Decrypt(serverConfig, ConfigKey, String.Empty).Split(StringTable.Get(214994).ToCharArray());

            LorbenixClient.ApiKey = TrimTrailingChars(values[0]);
            LorbenixClient.ApiBaseUrl = TrimTrailingChars(values[1]);
        }

        internal static void ReleaseOperationLock()
        {
            LorbenixClient.Logger(ConstantTable.Get(59804), String.Format(StringTable.Get(214624), StringTable.Get(215350), LocalNowReader.Invoke()));

            // After any check, or after a skipped one, the next online check moves
            // OfflineGraceDays ahead.
            NextPhoneHomeTime = DateTime.Now.AddDays(OfflineGraceDays);

            // The callback is copied to a local first, so a concurrent change cannot null it
            // between the check and the call.
            Action<Boolean> onComplete = OnLicenseCheckProcessingComplete;
            if (onComplete == null)
            {
                return;
            }
            onComplete(HasValidLicense());
        }

        internal static String TrimTrailingChars(String value)
        {
            // Loops until the value no longer ends with the configured suffix, so repeated
            // trailing copies are all removed. A null value throws.
            while (value.EndsWith(StringTable.Get(33653)))
            {
                value = value.Substring(ConstantTable.Get(59808), value.Length - ConstantTable.Get(59812));
            }
            return value;
        }

        /// <summary>
        /// PublicKey is RSA key XML that TryVerifyEntitlement passes to FromXmlString.
        /// </summary>
        private sealed record ProductKey(String ProductName, String PublicKey);

        public sealed record ProductInfo(String Name, String Version);

        public sealed record NotificationMessage(String Id, String From, String Subject, Boolean IsHighPriority, DateTime CreatedOn);

        public delegate void LogCallback(Int32 level, String message);
    }
}
