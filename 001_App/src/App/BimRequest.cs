namespace App
{
    /// <summary>
    /// Signed call to an address the caller already has: the signature is built as usual and the
    /// given address replaces the resource address.
    /// </summary>
    internal sealed class BimRequest : GlueCall
    {
        private readonly string url;

        public BimRequest(IApiCredentials credentials, string url) : base(credentials)
        {
            this.url = url;
        }

        public void BuildSignedUrl(string resourcePath, string urlstring, string httpMethod,
            bool IsAutodeskServiceAccountSecure = true, bool IsAutodeskAuthorizationV1 = true)
        {
            Signed.BuildSignedUrl(resourcePath, urlstring, httpMethod, IsAutodeskServiceAccountSecure, IsAutodeskAuthorizationV1);
            FullUrl = url;
        }
    }
}
