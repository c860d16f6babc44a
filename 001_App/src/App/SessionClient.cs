/*
 * Builds login and token requests for a remote service and turns the replies into OAuthToken
 * objects. CreateSession runs the user name, password and access key through ResolveUrl, keyed by
 * a Guid string from InstanceHolder1053. It posts them as JSON through PostLogin, then runs the
 * returned access and refresh values back through ResolveUrl with the same key. RequestAccessToken
 * instead posts form-encoded fields with a Base64 authorization value built from the account and
 * resource. No fields exist, so calls share no state.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;

namespace App
{
    internal sealed class SessionClient
    {
        public SessionClient() { }

        /// <summary>
        /// Null or empty input returns "" before any key work. Otherwise prepare wraps the input
        /// with the two derived parts before Process, and finalize unwraps it afterwards. With both
        /// flags false, only Process runs.
        /// </summary>
        public static string ResolveUrl(string input, string key, bool finalize = false, bool prepare = false)
        {
            if (StringNullOrEmptyChecker.Invoke(input))
            {
                return "";
            }

            // The key is reassigned here, so Process and both derived parts see this rebuilt key
            // rather than the caller's value.
            key = ThreeStringConcatenator.Invoke(key, StringTable2.Get(56295), IntegrationBuilder.Substitute(ConfigReader.Apply(LowerCaser.Apply(IntegrationBuilder.Normalize(SingletonHolder0849.Invoke(key, ConfigReader.Apply(key, FeatureFlags.Get(75692))))), FeatureFlags.Get(75696)), "", ""));
            string primaryPart = InstanceHolder0688.Apply(IntegrationBuilder.Substitute(IntegrationBuilder.Normalize(key), "", ""), FeatureFlags.Get(75700), FeatureFlags.Get(75704));
            // This part is derived from primaryPart, so the two lines must keep this order.
            string secondaryPart = InstanceHolder0688.Apply(IntegrationBuilder.Substitute(primaryPart, key, key), FeatureFlags.Get(75708), FeatureFlags.Get(75712));
            if (prepare)
            {
                input = IntegrationBuilder.Wrap(input, primaryPart, secondaryPart);
            }

            input = IntegrationBuilder.Process(input, key, finalize, prepare);
            if (finalize)
            {
                input = IntegrationBuilder.Unwrap(input, primaryPart, secondaryPart);
            }

            return input;
        }

        /// <summary>
        /// Serializes the four values into AuthCredentials, posts them through SyncApi.PostJson and
        /// deserializes the reply as TokenResponse4. Callers pass null for whichever of password or
        /// access key is unused.
        /// </summary>
        private static TokenResponse4 PostLogin(string userName, string accessKey, string password, string sessionId)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<TokenResponse4>(SyncApi.PostJson(JsonSerializer3.Invoke(new AuthCredentials<string, string, string, string>(userName, accessKey, password, sessionId))));
        }

        internal static OAuthToken CreateSession(string userName, string password, string accessKey, WelvaVia.Logging.Logger logger = null)
        {
            try
            {
                System.Guid sessionGuid = InstanceHolder1053.Invoke();
                string sessionKey = sessionGuid.ToString();
                TokenResponse4 response = LoginResponseDefaults.Default;
                // The one sessionKey feeds every ResolveUrl call and is also sent with the login,
                // so the reply values at the end are resolved with the key the request used.
                string resolvedUser = ResolveUrl(userName, sessionKey, FeatureFlags.Get(75716) != 0, FeatureFlags.Get(75720) != 0);
                password = ResolveUrl(password, sessionKey, FeatureFlags.Get(75724) != 0, FeatureFlags.Get(75728) != 0);
                accessKey = ResolveUrl(accessKey, sessionKey, FeatureFlags.Get(75732) != 0, FeatureFlags.Get(75736) != 0);
                // The test runs on the resolved password, which is "" when the caller passed null
                // or empty. In that case the access-key branch is taken.
                if (!StringNullOrEmptyChecker.Invoke(password))
                {
                    response = PostLogin(resolvedUser, null, password, sessionKey);
                }
                else
                {
                    response = PostLogin(resolvedUser, accessKey, null, sessionKey);
                }

                OAuthToken token = new OAuthToken();
                PropertySetter.Apply(token, ResolveUrl(TokenReplyAccessTokenReader.Apply(response), sessionKey, FeatureFlags.Get(75740) != 0, FeatureFlags.Get(75744) != 0));
                RefreshTokenSetter.Apply(token, ResolveUrl(ClaimExtractor.Apply(response), sessionKey, FeatureFlags.Get(75748) != 0, FeatureFlags.Get(75752) != 0));
                // ExpiresIn is copied as read, without going through ResolveUrl like the two token
                // strings above.
                token.ExpiresIn = TokenResponse4ExpiresInReader.Apply(response);
                OrchidHaven.Apply(token, DateConverter.Apply(response));
                return token;
            }
            catch (System.Exception ex)
            {
                // The logger is optional. The exception is rethrown either way, with its stack
                // trace kept.
                if (logger != null)
                {
                    ErrorWithExceptionLogger.Invoke(logger, SingletonHolder0849.Invoke(StringTable2.Get(299632), ExceptionMessageGetter.Apply(ex)), ex);
                }

                throw;
            }
        }

        internal static OAuthToken RequestAccessToken(string account, string resource, string credential)
        {
            try
            {
                string address = StringTable2.Get(299703);
                string authorization = Base64Encoder.Invoke(TextBytesEncoder.Apply(InstanceHolder04311.Invoke(), ThreeStringConcatenator.Invoke(account, StringTable2.Get(111299), resource)));
                // The array length and the three indexes below all come from FeatureFlags. Any
                // index outside the created length throws IndexOutOfRangeException.
                System.Collections.Generic.KeyValuePair<string, string>[] fields = KeyValueArrayFactory.CreateArray(FeatureFlags.Get(75756));
                fields[FeatureFlags.Get(75760)] = new System.Collections.Generic.KeyValuePair<string, string>(StringTable2.Get(220445), StringTable2.Get(299772));
                fields[FeatureFlags.Get(75764)] = new System.Collections.Generic.KeyValuePair<string, string>(StringTable2.Get(220098), account);
                fields[FeatureFlags.Get(75768)] = new System.Collections.Generic.KeyValuePair<string, string>(StringTable2.Get(278791), credential);
                System.Net.Http.FormUrlEncodedContent content = FormContentFactory.Invoke(fields);
                // The reply is deserialized straight into OAuthToken, with none of the ResolveUrl
                // processing that CreateSession applies.
                return JsonConvert.DeserializeObject<OAuthToken>(SyncApi.PostForm(address, authorization, content));
            }
            catch (System.Exception)
            {
                throw;
            }
        }
    }
}
