/*
 * Sends named usage events to a remote service as JSON over HTTP on a background task, tagged with
 * a protected visitor id. Track is the entry point. It stops early when no license user id is set,
 * may consult the enabled check, and stops again when no visitor id has been assigned. Otherwise
 * it runs ReportSender.SendStatsAsync on the thread pool. The visitor id, hashed id and property
 * factory live in static fields shared by every caller, and VisitorId must be set before any event
 * can be sent.
 */
using System;
using static alleBex.Licensing.StatsRequestMessages;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace App {
    internal static class StatsReporter {
        private const string IntegrationKey = "YOUR-INTEGRATION-KEY";
        internal const string ServiceUrl = "https://app.pendo.io";
        private static string visitorId;
        private const string SharedKey = "YOUR-SHARED-KEY";
        private static string hashedId;
        private static System.Func<alleBex.Licensing.StatsRequestMessages.Properties> customStatsProperties;
        /// <summary>
        /// The getter reads a delegate stored under a table key in ValueHolder099.Current(). If
        /// none is there, or it cannot be cast, it falls back to DelegateCache.CheckEnabled. The
        /// setter writes to the same slot, so an assigned check replaces the fallback for later
        /// reads.
        /// </summary>
        internal static System.Func<bool> EnabledCheck {
            private get {
                System.Func<bool> check = BoolFuncCaster.TryCastBoolFunc(DataGetter.GetData(ValueHolder099.Current(), StringTable.Get(215367)));
                if (check == null) {
                    // Creates the fallback delegate on first use and keeps it in DelegateCache, so
                    // later reads reuse the same instance.
                    check = DelegateCache.cachedPredicate ?? (DelegateCache.cachedPredicate = new System.Func<bool>(DelegateCache.Instance.CheckEnabled));
                }
                return check;
            }
            set {
                DataSetter.SetData(ValueHolder099.Current(), StringTable.Get(215367), value);
            }
        }

        /// <summary>
        /// The setter stores the value protected with SecretKey, not the raw input, and the getter
        /// returns that protected form, which is what the request header carries. Any failure in
        /// Protect is replaced by a new exception from ExceptionFactory, and the original exception
        /// is not passed on.
        /// </summary>
        internal static string VisitorId {
            private get {
                return visitorId;
            }
            set {
                try {
                    visitorId = Text2.Protect(value, SecretKey, ApiConstants.EncryptionSettings);
                } catch {
                    throw ExceptionFactory.Create(StringTable.Get(215440));
                }
            }
        }
        /// <summary>
        /// Uses the same derived key and settings that protect the visitor id.
        /// </summary>
        public static string Encrypt(string text) {
            return Text2.Encrypt(text, SecretKey, ApiConstants.EncryptionSettings);
        }
        /// <summary>
        /// Rebuilt on every read from three table strings: one is reversed and joined with a
        /// separator, one is cut with Substring, and the pieces are concatenated.
        /// </summary>
        private static string SecretKey {
            get {
                return Text2.Concat(Text2.Join<char>(System.Linq.Enumerable.Reverse<char>(StringConverter.ToChars(StringTable.Get(215537))), StringTable.Get(56295)), InstanceHolder0688.Substring(StringTable.Get(215610), ConstantTable.Get(59824), ConstantTable.Get(59828)), StringTable.Get(58777));
            }
        }


        /// <summary>
        /// Gets a new id once per holder slot and stores it there, so later reads return the same
        /// value instead of generating another.
        /// </summary>
        internal static string MachineId {
            get {
                string text = StringCaster.TryCastToString(DataGetter.GetData(ValueHolder099.Current(), StringTable.Get(215683)));
                if (text == null) {
                    text = InstanceHolder1053.NewId().ToString();
                    DataSetter.SetData(ValueHolder099.Current(), StringTable.Get(215683), text);
                }
                return text;
            }
        }
        /// <summary>
        /// The final filter keeps only letters and digits, so a joined text such as "a-b 1" becomes
        /// "ab1".
        /// </summary>
        private static string HashKey {
            get {
                string text = Text2.Concat(Text2.Normalize(StringTable.Get(215756)), Text2.Join<char>(StringTable.Get(215829).Where(CharPredicates.letterPredicate ?? (CharPredicates.letterPredicate = new System.Func<char, bool>(char.IsLetter))), StringTable.Get(58777)), "");
                // Caches the delegate the same way the letter predicate is cached above, only
                // written out without ??.
                System.Func<char, bool> predicate = CharPredicates.letterOrDigitPredicate;
                if (predicate == null)
                {
                    predicate = new System.Func<char, bool>(char.IsLetterOrDigit);
                    CharPredicates.letterOrDigitPredicate = predicate;
                }
                return Text2.Join<char>(text.Where(predicate), "");
            }
        }
        /// <summary>
        /// Computed on first read by joining the system info strings with a separator and
        /// encrypting them with HashKey, then cached. Because the test is IsNullOrEmpty, an empty
        /// result would be computed again on each read.
        /// </summary>
        internal static string HashedId {
            get
            {
                if (Text2.IsNullOrEmpty(hashedId))
                {
                    hashedId = Text2.Encrypt(Text2.Join<string>(LicenseManager.GetSystemInfo(ConstantTable.Get(59832) != 0), StringTable.Get(48177)), HashKey, ApiConstants.EncryptionSettings);
                }
                return hashedId;
            }
        }
        /// <summary>
        /// Stores whatever factory the caller supplies, null included, with no checks.
        /// </summary>
        internal static Func<alleBex.Licensing.StatsRequestMessages.Properties> GetCustomStatsProperties
        {
            get
            {
                return customStatsProperties;
            }
            set
            {
                customStatsProperties = value;
            }
        }

        /// <summary>
        /// Early exits return a flag taken from the constant table. If the send is not awaited, the
        /// caller gets whatever ResetNullableBool left in result, without the send's outcome.
        /// </summary>
        public static bool? Track(string eventName, bool waitForResult = false, bool checkEnabled = true)
        {
            ReportSender sender = new ReportSender();
            sender.eventName = eventName;
            if (Text2.IsNullOrEmpty(LicenseManager.UserId))
            {
                return ConstantTable.Get(59836) != 0;
            }
            // Compares waitForResult, as 0 or 1, with a table constant and ANDs that with
            // checkEnabled. With checkEnabled false, the enabled check is skipped whatever
            // waitForResult is.
            if ((waitForResult ? 1 : 0) == ConstantTable.Get(59840) & checkEnabled)
            {
                // When the check reports true, the event is only logged and is not sent.
                if (Sentinel038.Invoke(EnabledCheck))
                {
                    LogWriter.Write(AppLoggerReader.GetLogger(), ConstantTable.Get(59844), SingletonHolder0849.Format(StringTable.Get(215902), bool.TrueString));
                    return ConstantTable.Get(59848) != 0;
                }
            }
            LogWriter.Write(AppLoggerReader.GetLogger(), ConstantTable.Get(59852), SingletonHolder0849.Format(StringTable.Get(215929), sender.eventName));
            if (Text2.IsNullOrEmpty(VisitorId))
            {
                LogWriter.Write(AppLoggerReader.GetLogger(), ConstantTable.Get(59856), StringTable.Get(215956));
                return ConstantTable.Get(59860) != 0;
            }
            bool? result = default(bool?);
            NullableBoolResetter.ResetNullableBool(ref result);
            // The task starts before the wait decision, so the send happens in both branches.
            Task<bool> task = Task.Run<bool>(new Func<bool>(sender.SendStatsAsync));
            if (waitForResult)
            {
                LogWriter.Write(AppLoggerReader.GetLogger(), ConstantTable.Get(59864), StringTable.Get(216003));
                // Blocks the caller until the send finishes. SendStatsAsync catches its own
                // exceptions, so the assigned value is its returned flag.
                InstanceHolder182.Assign(ref result, TaskResultReader.GetResult(task));
            }
            return result;
        }

        /// <summary>
        /// Supplies the default enabled check used when no delegate is stored. Its answer is a
        /// table constant compared with zero.
        /// </summary>
        [Serializable]
        internal sealed class DelegateCache
        {
            public static Func<bool> cachedPredicate;
            public static readonly DelegateCache Instance = DelegateCacheFactory.Create();

            internal bool CheckEnabled()
            {
                return ConstantTable.Get(86488) != 0;
            }
        }

        /// <summary>
        /// Carries the event name into the delegate that runs on the thread pool.
        /// </summary>
        private sealed class ReportSender
        {
            public string eventName;

            /// <summary>
            /// Runs synchronously on the thread that calls it and waits for the response. Any
            /// exception is logged twice, as a message and a description, and turned into a table
            /// flag. The request is disposed in the finally block on both paths.
            /// </summary>
            internal bool SendStatsAsync()
            {
                try
                {
                    HttpRequestMessage request = InstanceHolder1355.CreateRequest(SingletonHolder11411.GetMethod(), StringTable.Get(325812));
                    try
                    {
                        LogWriter.Write(AppLoggerReader.GetLogger(), ConstantTable.Get(86492), InstanceHolder1332.Format(StringTable.Get(111631), HttpRequestMessageMethodReader.GetMethod(request), RequestUriReader.GetRequestUri(request)));
                        // The header carries the visitor id in its protected form, as stored by
                        // the VisitorId setter.
                        RequestHeaderAdder.AddHeader(HeadersReader.GetHeaders(request), StringTable.Get(325875), StatsReporter.VisitorId);
                        HttpRequestMessage message = request;
                        alleBex.Licensing.StatsRequestMessages.Track track = InstanceHolder0376.CreateTrack();
                        TrackEventSetter.SetEvent(track, eventName);
                        alleBex.Licensing.StatsRequestMessages.Track timedTrack = track;
                        DateTimeOffset now = ClockReader.Now();
                        // The timestamp is taken just before serialization and converted to Unix
                        // milliseconds.
                        TrackTimestampSetter.SetTimestamp(timedTrack, UnixTimeConverter.ToUnixMilliseconds(ref now));
                        ExportFormat.SetProperties(track, SingletonHolder862.BuildProperties(PropertiesSource.Get()));
                        ContentSetter.SetContent(message, InstanceHolder0162.CreateContent(JsonSerializer3.Serialize(track), InstanceHolder04311.GetEncoding(), StringTable.Get(113697)));
                        // Waits for the response and disposes it. The method's result then depends
                        // only on whether an exception was thrown.
                        ResponseDisposer.Dispose(ResponseTaskReader.GetResult(InstanceHolder10011.Send(LorbenixClient.SharedHttpClient, request)));
                        return ConstantTable.Get(86496) != 0;
                    }
                    finally
                    {
                        if (request != null)
                        {
                            Disposer.Dispose(request);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Write(AppLoggerReader.GetLogger(), ConstantTable.Get(86500), StringTable.Get(325922));
                    LogWriter.Write(AppLoggerReader.GetLogger(), ConstantTable.Get(86504), ServiceHolder077.Describe(ex));
                    return ConstantTable.Get(86508) != 0;
                }
            }
        }

        /// <summary>
        /// Lazily filled delegate caches for HashKey, so the char.IsLetter and char.IsLetterOrDigit
        /// delegates are allocated once.
        /// </summary>
        private static class CharPredicates
        {
            public static Func<char, bool> letterPredicate;
            public static Func<char, bool> letterOrDigitPredicate;
        }
    }
}
