/*
 * Builds a signed authorization token from the company, API key, login name, an hour-based
 * timestamp and a TransformText signature, plus a request URL from the server base and a formatted
 * resource path. Unlike PasswordSignedRequest, it carries no password and its constructor copies
 * no HttpMethod. BuildSignedUrl must run before AuthorizationToken or FullUrl are read.
 */
using System.Linq;
using System.Web;
using Newtonsoft.Json;
using System.Security.Cryptography;

namespace App
{
    internal sealed class SignedRequest2 : ApiClientBase2, IHttpRequest2
    {
        public SignedRequest2()
        {
        }

        public SignedRequest2(IApiCredentials credentials)
        {
            this.CompanyId = credentials.CompanyId;
            this.ServerLocation = credentials.ServerLocation;
            this.ApiKey = credentials.ApiKey;
            this.ApiSecret = credentials.ApiSecret;
            this.LoginName = credentials.LoginName;
        }

        public string LoginName { get; set; }
        
        public string HttpMethod { get; set; }
        
        public string CompanyId { get; set; }
        
        public string ApiKey { get; set; }
        
        public string ApiSecret { get; set; }

        public string FullUrl { get; set; }
        public string PostBody { get; set; }
        public string AuthorizationToken { get; set; }

        /// <summary>
        /// Each read calls GetHoursSinceReference anew, so the timestamp field and the signature
        /// input come from two calls.
        /// </summary>
        public static string UnixTimestamp
        {
            get
            {
                int totalseconds = ApiClientBase2.GetHoursSinceReference();
                return totalseconds.ToString();
            }
        }
        public void BuildSignedUrl(string resourcePath, string urlstring, string postBody,
            bool IsAutodeskServiceAccountSecure = true, bool IsAutodeskAuthorizationV1 = true)
        {
            this.HttpMethod = postBody;
            urlstring = "";

            // The field order differs from PasswordSignedRequest: company comes first, and the
            // login name follows the API key under its own prefix.
            urlstring = string.Concat(urlstring, StringTable.Get(281990), HttpUtility.UrlEncode(this.CompanyId));
            urlstring = string.Concat(urlstring, StringTable.Get(281699), HttpUtility.UrlEncode(this.ApiKey));
            urlstring = string.Concat(urlstring, StringTable.Get(281718), HttpUtility.UrlEncode(this.LoginName));
            urlstring = string.Concat(urlstring, StringTable.Get(281743), HttpUtility.UrlEncode(UnixTimestamp));
            urlstring = string.Concat(urlstring, StringTable.Get(281766), HttpUtility.UrlEncode(ApiClientBase2.TransformText(this.ApiKey, this.ApiSecret, UnixTimestamp)));
            // Both flags default to true, so both fixed suffixes are added unless a caller passes
            // false.
            if (IsAutodeskServiceAccountSecure == true)
            {
                urlstring = string.Concat(urlstring, StringTable.Get(282015));
            }
            if (IsAutodeskAuthorizationV1 == true)
            {
                urlstring = string.Concat(urlstring, StringTable.Get(282034));
            }

            this.AuthorizationToken = urlstring;
            this.FullUrl = GetServerBaseUrl();
            // The resource path goes in through a format template rather than being appended
            // directly, and the token stays out of FullUrl.
            this.FullUrl = string.Concat(this.FullUrl, string.Format(StringTable.Get(282069), resourcePath));
        }
    }
}
