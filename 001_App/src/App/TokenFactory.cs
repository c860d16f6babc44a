/*
 * Builds OAuthToken3 objects by calling a token endpoint and running each outgoing and incoming
 * token string through AppendQueryParameter. CreateToken makes a new GUID on each call and uses it
 * both as the key for AppendQueryParameter and as the password sent with the request, so the
 * transformed values of one call are tied to that call's GUID. RequestToken serializes the
 * settings, sends them through AuthClient.Send and deserializes the reply as a TokenResponse.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace App
{
    internal sealed class TokenFactory
    {
        public TokenFactory() {}

        /// <summary>
        /// Returns an empty string for null or empty input. Otherwise it derives a new key from the
        /// given key and table strings, then derives prefix and suffix from that key, and then
        /// calls Encrypt. PreProcess runs first only when base64Encode is set, and PostProcess runs
        /// afterwards only when asHex is set, so both steps can apply together.
        /// </summary>
        public static string AppendQueryParameter(string value, string key, bool asHex = false, bool base64Encode = false)
        {
            if (StringNullOrEmptyChecker.Call(value))
            {
                return "";
            }
            key = ThreeStringConcatenator.Call(key, StringTable2.Get(56295), IntegrationBuilder.Replace(ConfigReader.Invoke(LowerCaser.Invoke(IntegrationBuilder.Transform(SingletonHolder0849.Call(key, ConfigReader.Invoke(key, FeatureFlags.Get(75196))))), FeatureFlags.Get(75200)), "", ""));
            string prefix = InstanceHolder0688.Invoke(IntegrationBuilder.Replace(IntegrationBuilder.Transform(key), "", ""), FeatureFlags.Get(75204), FeatureFlags.Get(75208));
            string suffix = InstanceHolder0688.Invoke(IntegrationBuilder.Replace(prefix, key, key), FeatureFlags.Get(75212), FeatureFlags.Get(75216));
            if (base64Encode)
            {
                value = IntegrationBuilder.PreProcess(value, prefix, suffix);
            }
            value = IntegrationBuilder.Encrypt(value, key, asHex, base64Encode);
            if (asHex)
            {
                value = IntegrationBuilder.PostProcess(value, prefix, suffix);
            }
            return value;
        }

        private static TokenResponse RequestToken(string tokenEndpoint, string clientId, string refreshToken, string authorizationCode, string password)
        {
            return JsonConvert.DeserializeObject<TokenResponse>(AuthClient.Send(JsonSerializer3.Call(new AuthSettings<string, string, string, string, string>(clientId, refreshToken, authorizationCode, password, tokenEndpoint))));
        }

        internal static OAuthToken3 CreateToken(String tokenEndpoint, String clientId, string authorizationCode, String refreshToken)
        {
            // A new GUID on every call, so no two CreateToken calls share this key.
            Guid password = Guid.NewGuid();
            String passwordString = password.ToString();

            // Starts from the shared SyncSession value. When both the authorization code and the
            // refresh token end up empty, no request is sent and that value is used as it stands.
            TokenResponse idProvderResult = SyncSessionInfoHolder.SyncSession;

            String encodedClientId = AppendQueryParameter(clientId, passwordString, FeatureFlags.Get(75220) != 0, FeatureFlags.Get(75224) != 0);
            authorizationCode = AppendQueryParameter(authorizationCode, passwordString, FeatureFlags.Get(75228) != 0, FeatureFlags.Get(75232) != 0);
            refreshToken = AppendQueryParameter(refreshToken, passwordString, FeatureFlags.Get(75236) != 0, FeatureFlags.Get(75240) != 0);

            // An authorization code takes precedence over a refresh token, and only one of the two
            // is sent.
            if (!StringNullOrEmptyChecker.Call(authorizationCode))
            {
                idProvderResult = RequestToken(tokenEndpoint, encodedClientId, null, authorizationCode, passwordString);
            }
            else if (!StringNullOrEmptyChecker.Call(refreshToken))
            {
                idProvderResult = RequestToken(tokenEndpoint, encodedClientId, refreshToken, null, passwordString);
            }

            // Covers both a null shared session and an endpoint reply that deserializes to null.
            if (idProvderResult == null)
            {
                throw new Exception(StringTable2.Get(296704));
            }

            DateTimeOffset date = DateTimeOffset.UtcNow;
            // Holds the absolute expiry in Unix seconds, not a duration. For example, a current
            // time of 1,700,000,000 plus 3,600 from the response gives 1,700,003,600.
            long currentTimeStamp = UnixSecondsReader.Call(ref date) + ExpiryAccessor.Invoke(idProvderResult);

            OAuthToken3 token = new OAuthToken3();
            OAuthToken3AccessTokenSetter.Invoke(token, AppendQueryParameter(TokenResponseAccessTokenReader.Invoke(idProvderResult), passwordString, FeatureFlags.Get(75244) != 0, FeatureFlags.Get(75248) != 0));
            OAuthToken3RefreshTokenSetter.Invoke(token, AppendQueryParameter(TokenFieldAccessor.Invoke(idProvderResult), passwordString, FeatureFlags.Get(75252) != 0, FeatureFlags.Get(75256) != 0));
            OAuthToken3ExpiresInSetter.Invoke(token, (int)currentTimeStamp);
            OAuthToken3TokenTypeSetter.Invoke(token, TokenTypeReader.Invoke(idProvderResult));
            OAuthToken3ScopeSetter.Invoke(token, DefaultPath.Value);

            return token;
        }
    }
}
