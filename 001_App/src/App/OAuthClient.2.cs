using System;
using System.Web;

namespace App
{
    public sealed partial class OAuthClient
    {
        /// <summary>
        /// Called by the sign-in dialog for every address it reaches: true once the service sends
        /// the browser back to the callback address, whose code is then kept for the token request.
        /// </summary>
        internal bool HandleRedirect(Uri uri)
        {
            if (uri == null || string.IsNullOrEmpty(CallbackUrl) || !uri.AbsoluteUri.StartsWith(CallbackUrl, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            AuthenticationCode = HttpUtility.ParseQueryString(uri.Query)["code"];
            return !string.IsNullOrEmpty(AuthenticationCode);
        }
    }
}
