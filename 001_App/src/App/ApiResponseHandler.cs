/*
 * Turns HTTP API responses into typed exceptions, recovers an error message from a JSON response
 * body, and builds query strings. The constructor stores a token client, logger, token and host,
 * and prepares SyncApi when the host matches its service host. ThrowForStatus uses
 * ExtractErrorMessage to build the text of one exception type. AppendQuery and ExtractErrorMessage
 * create their formatting delegate and dynamic call sites on first use and keep them in static
 * fields, so every instance shares them.
 */
namespace App {
    internal sealed partial class ApiResponseHandler {
        private readonly WelvaVia.Logging.Logger logger;

        private readonly string host;

        private readonly OAuthTokenClient tokenClient;

        /// <summary>
        /// Starts as the token passed to the constructor; other members of the class may read or
        /// replace it.
        /// </summary>
        internal OAuthToken Cache;

        public ApiResponseHandler(OAuthTokenClient tokenClient, WelvaVia.Logging.Logger logger, OAuthToken token, string host) {
            this.tokenClient = tokenClient;
            this.logger = logger;
            Cache = token;
            this.host = host;
            // SyncApi.Initialize runs only when SuffixMatcher accepts this host against
            // SyncApi.ServiceHost, so other hosts leave SyncApi as it is.
            if (SuffixMatcher.Invoke(SyncApi.ServiceHost, host)) {
                SyncApi.Initialize(host);
            }
        }

        /// <summary>
        /// Every path ends in a throw, so callers never get control back; each call reads the
        /// status code again and compares it with a constant from the table.
        /// </summary>
        internal static void ThrowForStatus(System.Net.Http.HttpResponseMessage response, string content) {
            if ((int)HttpResponseStatusCodeReader.Invoke(response) == ConstantTable.Get(75512)) {
                throw new DocumentAccessException(StringTable.Get(298299));
            }
            if ((int)HttpResponseStatusCodeReader.Invoke(response) == ConstantTable.Get(75516)) {
                string message = ExtractErrorMessage(content);
                throw new DocumentStorageException(SingletonHolder0849.Invoke(StringTable.Get(293080), message));
            }
            if ((int)HttpResponseStatusCodeReader.Invoke(response) == ConstantTable.Get(75520)) {
                throw ExceptionFactory.Invoke(StringTable.Get(298424));
            }
            // Any status not matched above falls through to a generic exception whose message
            // includes the raw response body.
            throw ExceptionFactory.Invoke(SingletonHolder0849.Invoke(StringTable.Get(298533), content));
        }

        /// <summary>
        /// A null dictionary returns the URL unchanged; an empty one still goes through the join
        /// and the format with an empty parameter list.
        /// </summary>
        private static string AppendQuery(string url, System.Collections.Generic.Dictionary<string, string> parameters) {
            if (parameters == null) {
                return url;
            }
            System.Collections.Generic.Dictionary<string, string> pairs = parameters;
            // The delegate is built on the first call and stored in FormatterDelegate, so later
            // calls reuse the same instance.
            System.Func<System.Collections.Generic.KeyValuePair<string, string>, string> formatter = ApiResponseHandler.FormatCache.FormatterDelegate;
            if (formatter == null) {
                formatter = new System.Func<System.Collections.Generic.KeyValuePair<string, string>, string>(ApiResponseHandler.FormatCache.Instance.FormatPair);
                ApiResponseHandler.FormatCache.FormatterDelegate = formatter;
            }
            System.Collections.Generic.IEnumerable<string> parts = System.Linq.Enumerable.Select<System.Collections.Generic.KeyValuePair<string, string>, string>((System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, string>>)pairs, formatter);
            // Each pair becomes one formatted part; the parts are joined with a separator from the
            // string table and then combined with the URL.
            return InstanceHolder1332.Format(StringTable.Get(222741), url, StringSequenceJoiner.Invoke(StringTable.Get(79750), parts));
        }

        /// <summary>
        /// The JSON content is parsed, one member is read through a dynamic call site, and the
        /// result is converted to string through a second site.
        /// </summary>
        private static string ExtractErrorMessage(string content) {
            try {
                object parsed = Newtonsoft.Json.JsonConvert.DeserializeObject<object>(content);
                if (ApiResponseHandler.DynamicSites.StringSite == null) {
                    ApiResponseHandler.DynamicSites.StringSite = CallSiteFactory.Call(ConvertBinderFactory.Invoke((Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags)ConstantTable.Get(75524), ReflectionHelper.Invoke(StringTypeHandle.GetTypeHandle()), ReflectionHelper.Invoke(TypeHandleProviderOne.GetTypeHandle())));
                }
                System.Func<System.Runtime.CompilerServices.CallSite, object, string> convertTarget = ApiResponseHandler.DynamicSites.StringSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string>> convertSite = ApiResponseHandler.DynamicSites.StringSite;
                object json = parsed;
                object message;
                // A body that parses to null skips the member lookup and leaves the message null.
                if (json == null) {
                    message = null;
                } else {
                    if (ApiResponseHandler.DynamicSites.ObjectSite == null) {
                        int flags = ConstantTable.Get(75528);
                        string memberName = StringTable.Get(293271);
                        System.Type context = ReflectionHelper.Invoke(TypeHandleProviderOne.GetTypeHandle());
                        Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] arguments = ArgumentInfoArrayFactory.CreateArray(ConstantTable.Get(75532));
                        arguments[ConstantTable.Get(75536)] = CSharpArgumentInfoFactory.Invoke((Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags)ConstantTable.Get(75540), DefaultPath.Value);
                        ApiResponseHandler.DynamicSites.ObjectSite = ObjectCallSiteFactory.Invoke(MemberBinderFactory.Invoke((Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags)flags, memberName, context, arguments));
                    }
                    message = CallSiteTargetInvoker.Invoke(ApiResponseHandler.DynamicSites.ObjectSite.Target, ApiResponseHandler.DynamicSites.ObjectSite, json);
                }
                // When no member value is found, the raw content becomes the message.
                if (message == null) {
                    message = content;
                }
                return YardLedger.Invoke(convertTarget, convertSite, message);
            } catch  {
                return content;
            }
        }

        [System.Serializable]
        internal sealed class FormatCache {
            public static System.Func<System.Collections.Generic.KeyValuePair<string, string>, string> FormatterDelegate;

            public static readonly ApiResponseHandler.FormatCache Instance = FormatCacheFactory.Invoke();

            public FormatCache() {
            }

            /// <summary>
            /// Only the value goes through ValueEncoder; the key is inserted as it is.
            /// </summary>
            internal string FormatPair(System.Collections.Generic.KeyValuePair<string, string> pair) {
                return InstanceHolder1332.Format(StringTable.Get(319874), PairKeyReader.Invoke(ref pair), ValueEncoder.Invoke(KeyValuePairValueReader.Invoke(ref pair)));
            }
        }

        /// <summary>
        /// Holds the lazily created call sites, so the runtime binders are set up once and then
        /// reused by every call.
        /// </summary>
        private static class DynamicSites {
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ObjectSite;

            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string>> StringSite;
        }
    }
}
