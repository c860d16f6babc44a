using System;
using System.Net.Http;
using System.Net.Http.Headers;

namespace App
{
    /// <summary>
    /// Where the file-sharing service of a FolderClient is and how its HTTP clients are made. The
    /// domain is the account's subdomain, or the full base URL of the service (e.g. a local one).
    /// </summary>
    internal static class ClientSettings
    {
        internal static string BaseUrl { get; private set; }

        /// <summary>Timeout of the service's HTTP clients.</summary>
        internal static TimeSpan Header { get; set; } = TimeSpan.FromMinutes(10);

        internal static void Initialize(string domain)
            => BaseUrl = Uri.IsWellFormedUriString(domain, UriKind.Absolute) ? domain.TrimEnd('/') : "https://" + domain + ".egnyte.com";

        /// <summary>A client for BaseUrl that sends the token's access token.</summary>
        internal static HttpClient CreateHttpClient(WelvaVia.Logging.Logger logger, OAuthToken3 token)
        {
            var client = new HttpClient { BaseAddress = new Uri(BaseUrl + "/") };
            if (token != null)
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.AccessToken);
            }
            return client;
        }
    }
}
