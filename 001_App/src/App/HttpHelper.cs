using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace App
{
    /// <summary>
    /// Sends the requests of BluebeamConnection. Relative paths go to BaseUrl; token exchanges
    /// without a client secret go through the token proxy at ProxyUrl.
    /// </summary>
    internal static class HttpHelper
    {
        internal static string BaseUrl { get; set; } = BluebeamConnection.baseURL;

        internal static string ProxyUrl { get; set; }

        internal static TimeSpan UploadTimeout { get; set; } = TimeSpan.FromHours(1);

        /// <summary>The proxy's sign-in redirect for an application.</summary>
        internal static string GetRedirectUrl(string clientId) => ProxyUrl + "?client_id=" + Uri.EscapeDataString(clientId ?? "");

        internal static string SendRequest(HttpClient client, string httpMethod, string relativePath, Dictionary<string, string> formUrlDictionary, HttpContent content, Predicate<HttpResponseMessage> validateResult)
        {
            var request = new HttpRequestMessage(new HttpMethod(httpMethod), new Uri(new Uri(BaseUrl), relativePath))
            {
                Content = content ?? (formUrlDictionary != null ? new FormUrlEncodedContent(formUrlDictionary) : null)
            };
            return SendRequest(client, request, validateResult);
        }

        /// <summary>Sends the request and returns the body; without a check a failed status throws.</summary>
        internal static string SendRequest(HttpClient client, HttpRequestMessage request, Predicate<HttpResponseMessage> validateResult)
        {
            using (client)
            using (HttpResponseMessage response = client.SendAsync(request).GetAwaiter().GetResult())
            {
                if (validateResult != null)
                    validateResult(response);
                else
                    response.EnsureSuccessStatusCode();
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }

        /// <summary>Posts a JSON request to the token proxy and returns its reply.</summary>
        internal static string PostToProxy(string json)
        {
            using (var client = new HttpClient())
            {
                HttpResponseMessage response = client.PostAsync(ProxyUrl, new StringContent(json, Encoding.UTF8, "application/json")).GetAwaiter().GetResult();
                response.EnsureSuccessStatusCode();
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }
    }

    /// <summary>Handler that logs each request and its status.</summary>
    internal sealed class CustomHttpClientHandler : DelegatingHandler
    {
        private readonly WelvaVia.Logging.Logger logger;

        public CustomHttpClientHandler(WelvaVia.Logging.Logger logger, HttpMessageHandler innerHandler) : base(innerHandler)
        {
            this.logger = logger;
        }

        protected override async System.Threading.Tasks.Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, System.Threading.CancellationToken cancellationToken)
        {
            HttpResponseMessage response = await base.SendAsync(request, cancellationToken);
            logger?.Debug(request.Method + " " + request.RequestUri + ": " + (int)response.StatusCode);
            return response;
        }
    }

    /// <summary>Where the logging of the platform connections goes.</summary>
    internal static class UnityAppLogging
    {
        internal static Type GetLoggerConfig() => typeof(BluebeamConnection);
    }
}
