/*
 * Builds an authorization token from the login name, password, company, API key, an hour-based
 * timestamp and a signature from TransformText. It also builds a request URL from the server base
 * and a resource path. Fields come from BasicCredentials or from the setters, and BuildSignedUrl
 * must run before AuthorizationToken or FullUrl are read.
 */
using System.Linq;
using System.Web;

namespace App
{
    internal sealed class PasswordSignedRequest : ApiClientBase2, IHttpRequest2
    {
        public PasswordSignedRequest()
        {
        }

        public PasswordSignedRequest(BasicCredentials credentials)
        {
            this.LoginName = credentials.LoginName;
            this.Password = credentials.Password;
            this.CompanyId = credentials.CompanyId;
            this.ServerLocation = credentials.ServerLocation;
            this.ApiKey = credentials.ApiKey;
            this.ApiSecret = credentials.ApiSecret;
            this.HttpMethod = credentials.HttpMethod;
        }

        public string LoginName { get; set; }
        public string HttpMethod { get; set; }
        public string Password { get; set; }
        public string CompanyId { get; set; }

        public string ApiKey { get; set; }
        
        public string ApiSecret { get; set; }
        
        public string FullUrl { get; set; }
        
        public string PostBody { get; set; }
        
        public string AuthorizationToken { get; set; }

        /// <summary>
        /// Each read calls GetHoursSinceReference again, so in BuildSignedUrl the timestamp field
        /// and the signature input come from two separate calls.
        /// </summary>
        public static string UnixTimestamp
        {
            get
            {
                int totalseconds = ApiClientBase2.GetHoursSinceReference();
                return totalseconds.ToString();
            }
        }
        public void BuildSignedUrl(string p_ResourcePath, string urlstring, string postBody,
            bool IsAutodeskServiceAccountSecure = true, bool IsAutodeskAuthorizationV1 = true)
        {
            // Replaces any HttpMethod copied from the credentials with the postBody argument.
            this.HttpMethod = postBody;

            urlstring = "";
            // Each field is URL-encoded and appended after its own table prefix, in a fixed order:
            // login, password, company, API key, timestamp and then signature.
            urlstring = string.Concat(urlstring, StringTable.Get(282245), HttpUtility.UrlEncode(this.LoginName));
            urlstring = string.Concat(urlstring, StringTable.Get(282268), HttpUtility.UrlEncode(this.Password));
            urlstring = string.Concat(urlstring, StringTable.Get(281990), HttpUtility.UrlEncode(this.CompanyId));
            urlstring = string.Concat(urlstring, StringTable.Get(281699), HttpUtility.UrlEncode(this.ApiKey));
            urlstring = string.Concat(urlstring, StringTable.Get(281743), HttpUtility.UrlEncode(UnixTimestamp));
            urlstring = string.Concat(urlstring, StringTable.Get(281766), HttpUtility.UrlEncode(ApiClientBase2.TransformText(this.ApiKey, this.ApiSecret, UnixTimestamp)));
            // Both flags default to true, so callers that pass neither get both fixed suffixes
            // appended.
            if (IsAutodeskServiceAccountSecure == true)
            {
                urlstring = string.Concat(urlstring, StringTable.Get(282015));
            }
            if (IsAutodeskAuthorizationV1 == true)
            {
                urlstring = string.Concat(urlstring, StringTable.Get(282034));
            }

            this.AuthorizationToken = urlstring;
            // The token is not placed in FullUrl; it is kept only in AuthorizationToken.
            this.FullUrl = string.Concat(GetServerBaseUrl(), p_ResourcePath, StringTable.Get(18714));
        }
    }
}
