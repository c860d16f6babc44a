using System.Web;

namespace App
{
    /// <summary>
    /// Base of the Glue call objects: the key, secret and timestamp signature comes from
    /// SignedRequest2, and each call adds its own parameters to the signed query.
    /// </summary>
    internal abstract class GlueCall : IHttpRequest2
    {
        protected GlueCall(IApiCredentials credentials)
        {
            Signed = new SignedRequest2(credentials);
        }

        protected SignedRequest2 Signed { get; }

        public string HttpMethod { get => Signed.HttpMethod; set => Signed.HttpMethod = value; }

        public string FullUrl { get => Signed.FullUrl; set => Signed.FullUrl = value; }

        public string AuthorizationToken { get => Signed.AuthorizationToken; set => Signed.AuthorizationToken = value; }

        /// <summary>
        /// Appends one encoded parameter to the signed query; an empty value is left out.
        /// </summary>
        protected void AddParameter(string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                AuthorizationToken = string.Concat(AuthorizationToken, "&", name, "=", HttpUtility.UrlEncode(value));
            }
        }
    }
}
