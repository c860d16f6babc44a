using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web;

namespace App
{
    /// <summary>
    /// OAuth token calls of a client that holds its own secret: client credentials, refresh and
    /// code exchange, each posted as a form to the token address; the reply JSON is returned as it
    /// came.
    /// </summary>
    internal static class TokenService
    {
        /// <summary>
        /// Token address of the sign-in service; set from the program's settings.
        /// </summary>
        internal static string TokenUrl { get; set; } = "";

        internal static string Fetch(ForgeSession session)
        {
            return Post(session, new Dictionary<string, string>
            {
                { "grant_type", "client_credentials" },
                { "scope", session.Credentials.BuildScopeString() },
            });
        }

        internal static string Refresh(ForgeSession session, string refreshToken)
        {
            return Post(session, new Dictionary<string, string>
            {
                { "grant_type", "refresh_token" },
                { "refresh_token", refreshToken },
                { "scope", session.Credentials.BuildScopeString() },
            });
        }

        internal static string Exchange(ForgeSession session, string code, string redirectUrl)
        {
            return Post(session, new Dictionary<string, string>
            {
                { "grant_type", "authorization_code" },
                { "code", code },
                { "redirect_uri", redirectUrl },
            });
        }

        /// <summary>
        /// The form body of a token request: the client's id and secret followed by the fields,
        /// each value URL-encoded.
        /// </summary>
        internal static string BuildForm(ForgeSession session, Dictionary<string, string> fields)
        {
            var all = new Dictionary<string, string>
            {
                { "client_id", session.Credentials.ClientId },
                { "client_secret", new NetworkCredential(string.Empty, session.Credentials.ClientSecret).Password },
            };
            foreach (var field in fields)
            {
                all[field.Key] = field.Value;
            }
            return string.Join("&", all.Select(f => f.Key + "=" + HttpUtility.UrlEncode(f.Value ?? "")));
        }

        private static string Post(ForgeSession session, Dictionary<string, string> fields)
        {
            HttpWebRequest request = ApiClient4.CreateRequest("POST", TokenUrl, null, "application/json", "application/x-www-form-urlencoded");
            return ApiClient4.ReadResponse(session, request, BuildForm(session, fields));
        }
    }
}
