/*
 * Extension helpers that read nested string-keyed dictionaries and typed values from loosely typed
 * objects, and prepare an HttpWebRequest from a ForgeSession's credentials. ApplyRequestOptions
 * requires a non-empty access token, refreshes it through the session when expired, then writes
 * entries through HttpWebRequestHeadersReader: one from the token and, under further conditions,
 * the execute-as user id.
 */
namespace App
{
    internal static class HttpRequestExtensions
    {
        public static System.Collections.Generic.Dictionary<string, object> ToDictionary(this object source)
        {
            return StringObjectDictionaryCast.CastToStringObjectDictionary(source);
        }

        /// <summary>
        /// The nested object under key, or null when the source is null or has no such key.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, object> GetDictionary(this object source, string key)
        {
            // The nested value is passed through ToDictionary again, so the result is whatever
            // that cast yields for it.
            return source?.ToDictionary() is System.Collections.Generic.Dictionary<string, object> dictionary && dictionary.TryGetValue(key, out object value)
                ? value.ToDictionary()
                : null;
        }

        public static T GetValueOrDefault<T>(this System.Collections.Generic.Dictionary<string, object> dictionary, string key)
        {
            // A null dictionary and a key that KeyLookup does not find both give default(T), so
            // callers cannot tell a missing key from a stored default.
            if (dictionary == null)
            {
                return default(T);
            }
            object value = null;
            if (!KeyLookup.Invoke(dictionary, key, ref value))
            {
                return default(T);
            }
            // The stored value is converted with ValueTypeChanger, using the type resolved from
            // T's handle, before the cast to T.
            return (T)ValueTypeChanger.Call(value, ReflectionHelper.Call(typeof(T).TypeHandle));
        }

        public static void ApplyRequestOptions(this System.Net.HttpWebRequest request, ForgeSession session, bool useRegion)
        {
            // Checked before expiry handling, so a null or empty token throws without any refresh
            // attempt.
            if (StringNullOrEmptyChecker.Call(AttemptDecisionFactory.Resolve(AccessTokenReader.Invoke(ForgeCredentials2TokenReader.Invoke(SessionCredentialsReader.Invoke(session))))))
            {
                throw ExceptionFactory.Call(global::StringTable.Get(250954));
            }
            if (ForgeCredentials2TokenReader.Invoke(SessionCredentialsReader.Invoke(session)).HasExpired())
            {
                InfoFormatLogger.Invoke(QueryBuilder2.Invoke(session), global::StringTable.Get(251019), new object[0]);
                // A false result from the refresh call aborts with an exception, and no header is
                // written.
                if (!Sentinel038.Invoke(ForgeSessionRefreshAuthenticationTokenReader.Invoke(session)))
                {
                    throw ExceptionFactory.Call(global::StringTable.Get(251084));
                }
            }
            string text = AttemptDecisionFactory.Resolve(AccessTokenReader.Invoke(ForgeCredentials2TokenReader.Invoke(SessionCredentialsReader.Invoke(session))));
            // The token is read through the session again here, after any refresh above, so the
            // header gets the current value.
            FormFieldWriter.Invoke(HttpWebRequestHeadersReader.Invoke(request), global::StringTable.Get(131542), OneValueFormatter.Call(global::StringTable.Get(131569), AttemptDecisionFactory.Resolve(AccessTokenReader.Invoke(ForgeCredentials2TokenReader.Invoke(SessionCredentialsReader.Invoke(session))))));
            // Both the auth-type test and useRegion are evaluated because of the non-short-circuit
            // &, then the user id must be non-empty.
            if ((int)ForgeCredentials2AuthTypeReader.Invoke(SessionCredentialsReader.Invoke(session)) == ConstantTable.Get(68536) & useRegion && !StringNullOrEmptyChecker.Call(ForgeSessionExecuteAsUserIdReader.Invoke(session)))
            {
                FormFieldWriter.Invoke(HttpWebRequestHeadersReader.Invoke(request), global::StringTable.Get(251157), ForgeSessionExecuteAsUserIdReader.Invoke(session));
            }
        }
    }
}
