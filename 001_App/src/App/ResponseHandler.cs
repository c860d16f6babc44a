/*
 * Sends HTTP requests and returns successful JSON replies as typed objects, turning failed replies
 * into exceptions. Execute builds the URL with BuildQueryUrl, adds headers and blocks until the
 * reply and its body arrive. It then either deserializes the body or passes the response and body
 * to a failure handler. ThrowForStatus is the default handler, and it uses ExtractErrorMessage for
 * one of its status checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;

namespace App
{
    internal sealed class ResponseHandler
    {
        private readonly WelvaVia.Logging.Logger logger;
        public readonly OAuthToken3 options;
        private readonly string apiKey;
        public ResponseHandler(WelvaVia.Logging.Logger logger, OAuthToken3 options, string apiKey)
        {
            this.logger = logger;
            this.options = options;
            this.apiKey = apiKey;
            if (ApiKeyCache.CurrentKey.EndsWith(apiKey))
                ApiKeyCache.Update(apiKey);
        }

        /// <summary>
        /// The status is checked against three values from ConstantTable in turn, and each match
        /// throws its own exception type. Any other status throws HttpRequestException with the raw
        /// body formatted in, so this method never returns normally.
        /// </summary>
        internal static void ThrowForStatus(HttpResponseMessage response, string body)
        {
            if ((int)response.StatusCode == ConstantTable.Get(74812))
                throw new ApiException("Unauthorized: Invalid or missing API key");
            if ((int)response.StatusCode == ConstantTable.Get(74816))
            {
                string message = ExtractErrorMessage(body);
                throw new ApiErrorException(string.Format(StringTable.Get(293080), message));
            }
            if ((int)response.StatusCode == ConstantTable.Get(74820))
                throw new HttpRequestException(StringTable.Get(293119));
            throw new HttpRequestException(string.Format(StringTable.Get(293226), body));
        }

        /// <summary>
        /// Sends one request to the service and reads the JSON reply as T. A failed status goes to
        /// onFailure when given, else to ThrowForStatus; path is relative to the base address.
        /// </summary>
        internal T Execute<T>(string method, string path, Dictionary<string, string> parameters, HttpContent content, Dictionary<string, string> headers, Action<HttpResponseMessage, string> onFailure)
        {
            // A fresh client is created and disposed on every call, so no connection is reused
            // between calls.
            using (HttpClient client = ClientSettings.CreateHttpClient(logger, options))
            using (var request = new HttpRequestMessage(new HttpMethod(method), BuildQueryUrl(path, parameters)) { Content = content })
            {
                // A null headers dictionary counts as empty. Content headers belong on content,
                // since request headers reject them.
                foreach (KeyValuePair<string, string> header in headers ?? new Dictionary<string, string>())
                    request.Headers.Add(header.Key, header.Value);
                // The call blocks the calling thread here and again while the body is read.
                HttpResponseMessage response = client.SendAsync(request).GetAwaiter().GetResult();
                string body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode)
                {
                    (onFailure ?? ThrowForStatus)(response, body);
                    // This is reached only when a supplied onFailure returns without throwing, so
                    // the caller gets the default of T.
                    return default(T);
                }
                return JsonConvert.DeserializeObject<T>(body);
            }
        }

        private static string BuildQueryUrl(string path, Dictionary<string, string> parameters)
        {
            if (parameters == null)
                return path;
            // Only values are escaped; keys go in as given. For example, path "items" with q = "a
            // b" gives "items?q=a%20b", and an empty dictionary gives "items?".
            IEnumerable<string> pairs = parameters.Select((KeyValuePair<string, string> pair) => $"{pair.Key}={Uri.EscapeDataString(pair.Value)}");
            return $"{path}?{string.Join("&", pairs)}";
        }

        private static string ExtractErrorMessage(string body)
        {
            try
            {
                // Returns the parsed Message member when present, else the whole body. Any parse
                // or member-access error also falls back to the body.
                dynamic a = JsonConvert.DeserializeObject<object>(body);
                return a?.Message ?? body;
            }
            catch
            {
                return body;
            }
        }
    }
}
