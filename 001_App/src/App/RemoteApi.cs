/*
 * Sends HTTP requests and returns response bodies as strings, blocking on each asynchronous call.
 * SendRequest and SendRequestMessage both pass into SendAPIRequest, which runs the request on a
 * caller-supplied client, disposes that client, reads the body and throws when the response fails
 * a status check. SendRequest first adds an https scheme where needed and appends escaped query
 * parameters. FetchText and PostText instead build their own short-lived client against a fixed
 * base address under the v1 path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace App
{
    internal static class RemoteApi
    {
        private const string BaseVaultUrl = "https://api.bluebeam.com/publicapi/v1";
        private const string SyncApiUrl = "https://api-sync.sync-production.evolvemep.com";
        /// <summary>
        /// Fifteen minutes: the constructor takes hours, minutes and seconds.
        /// </summary>
        public static TimeSpan DefaultTimeout = new TimeSpan(0, 15, 0);

        /// <summary>
        /// Wrapper for API calls with specific exceptions
        /// </summary>
        /// <returns></returns>
        public static string SendRequest(HttpClient httpRequestInitializer, string apiRequestType,
            string apiRequestUrl, Dictionary<string, string> queryParameters = null, HttpContent content = null,
            Predicate<HttpResponseMessage> ignorePredicate = null)
        {
            apiRequestUrl = apiRequestUrl.StartsWith("http") ? apiRequestUrl : $"https://{apiRequestUrl}";
            var requestUrl = AppendQueryParameters(apiRequestUrl, queryParameters);

            return SendAPIRequest(httpRequestInitializer, request =>
            {
                // Matching is case-sensitive, so only these exact spellings work; "GET" falls
                // through to the exception below.
                switch (apiRequestType)
                {
                    case "Get":
                        return request.GetAsync(requestUrl).GetAwaiter().GetResult();
                    case "Post":
                        return request.PostAsync(requestUrl, content).GetAwaiter().GetResult();
                    case "Delete":
                        return request.DeleteAsync(requestUrl).GetAwaiter().GetResult();
                }

                throw new NotSupportedException($"{apiRequestType} request type is not supported.");
            }, ignorePredicate);
        }

        /// <summary>
        /// Wrapper for API calls with specific exceptions
        /// </summary>
        /// <returns></returns>
        public static string SendRequestMessage(HttpClient httpRequestInitializer, HttpRequestMessage requestMessage,
            Predicate<HttpResponseMessage> ignorePredicate = null)
        {
            // The message is sent as given; no scheme is added and no query parameters are
            // appended here.
            return SendAPIRequest(httpRequestInitializer,
                request => request.SendAsync(requestMessage).GetAwaiter().GetResult(), ignorePredicate);
        }

        /// <summary>
        /// Runs the request on the client, disposes the client and checks the response
        /// </summary>
        /// <returns></returns>
        private static string SendAPIRequest(HttpClient httpClient, Func<HttpClient, HttpResponseMessage> request,
            Predicate<HttpResponseMessage> ignorePredicate)
        {
            if (ignorePredicate == null)
            {
                // Without a predicate, only 2xx responses are accepted; a caller's predicate
                // replaces this check entirely, so it can accept error codes too.
                ignorePredicate = r => r.IsSuccessStatusCode;
            }

            string stringResponseContent = string.Empty;
            HttpResponseMessage response;

            // The using disposes the caller's client, so a client passed in cannot be used for a
            // second call; the body is read before disposal.
            using (httpClient)
            {
                response = request(httpClient);
                stringResponseContent = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }

            // A rejected response throws with both its status code and its body text.
            if (!ignorePredicate(response))
            {
                throw new Exception(
                    $"API Call request failed ( Request error:  Error HTTP Status Code: {response.StatusCode}, Result: {stringResponseContent}");
            }

            return stringResponseContent;
        }

        private static string AppendQueryParameters(string requestUrl, Dictionary<string, string> queryParameters)
        {
            if (queryParameters == null)
            {
                return requestUrl;
            }

            // Only values are escaped and keys go in as they are; {"q": "a b"} yields "?q=a%20b",
            // and an empty dictionary still adds a bare "?".
            var queryParams = queryParameters.Select(q => $"{q.Key}={Uri.EscapeDataString(q.Value)}");
            return requestUrl +=
                $"?{String.Join("&", queryParams)}"; // "&" is the delimiter that should be put between URL params.
        }

        internal static string FetchText(string path)
        {
            using (var httpClient = new HttpClient { BaseAddress = new Uri(SyncApiUrl) })
            {
                var response = httpClient.GetAsync($"v1/{path}").GetAwaiter().GetResult();
                if (response.IsSuccessStatusCode)
                {
                    return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                }

                // On failure the body text becomes the exception message, unlike PostText.
                var error = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                throw new Exception($"Request failed: {error}");
            }
        }

        internal static string PostText(string json)
        {
            var content = new StringContent(json, Encoding.UTF8, "application/json");

            using (var httpClient = new HttpClient { BaseAddress = new Uri(SyncApiUrl) })
            {
                var response = httpClient.PostAsync("v1/sessions", content).GetAwaiter().GetResult();
                // Throws HttpRequestException on a non-2xx status, without the response body.
                response.EnsureSuccessStatusCode();
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }
    }
}
