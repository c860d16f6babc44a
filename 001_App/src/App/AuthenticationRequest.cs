/*
 * Holds login, password, company, API credential, token, HTTP method and server-location values
 * for an authentication request. They are filled through fluent With and Apply methods, each of
 * which hands its argument to a delegate and returns the same instance typed as BasicCredentials.
 * The constructor seeds the API key and API secret delegates from StringTable2, so those two
 * values are set before any caller touches the object.
 */
using System;
using Talnelia.Bim360.Glue.Enumerations;

namespace App
{
    internal sealed class AuthenticationRequest : BasicCredentials, IServerConfig<BasicCredentials>
    {
        public AuthenticationRequest()
        {
            // This runs before any With call, and WithApiKey and WithApiSecret invoke these same
            // delegates, so a later call to either passes its own value after the seeded one.
            AuthApiKeyBinder.Invoke(this, StringTable2.Get(281860));
            AuthenticationRequestApiSecretSetter.Invoke(this, StringTable2.Get(281925));
        }

        public string LoginName { get; set; }

        public string Password { get; set; }

        public string CompanyId { get; set; }

        public string ApiKey { get; set; }

        public string ApiSecret { get; set; }

        public string AuthorizationToken { get; set; }

        public string HttpMethod { get; set; }

        public ApiServerLocation ServerLocation { get; set; }

        /// <summary>
        /// Returning this lets calls chain, for example new
        /// AuthenticationRequest().WithLoginName(n).WithPassword(p).ApplyServerLocation(loc).
        /// </summary>
        public BasicCredentials WithLoginName(string loginName)
        {
            LoginNameBinder.Invoke(this, loginName);
            return this;
        }

        public BasicCredentials WithPassword(string password)
        {
            AuthenticationRequestPasswordSetter.Invoke(this, password);
            return this;
        }

        public BasicCredentials WithCompanyId(string companyId)
        {
            AuthenticationRequestCompanyIdSetter.Invoke(this, companyId);
            return this;
        }

        [Obsolete("To set API key is not necessary.")]
        public BasicCredentials WithApiKey(string apiKey)
        {
            AuthApiKeyBinder.Invoke(this, apiKey);
            return this;
        }

        [Obsolete("To set API secret is not necessary.")]
        public BasicCredentials WithApiSecret(string apiSecret)
        {
            AuthenticationRequestApiSecretSetter.Invoke(this, apiSecret);
            return this;
        }

        public BasicCredentials ApplyServerLocation(ApiServerLocation serverLocation)
        {
            AuthServerLocationBinder.Invoke(this, serverLocation);
            return this;
        }
    }
}
