using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;

namespace App {
    internal sealed partial class ApiResponseHandler {
        /// <summary>
        /// Sends one request to the service host with the cached token and reads the reply as T (a
        /// string T gets the raw body). An expired or missing token is renewed first without an
        /// interactive sign-in; a reply the check rejects goes to onFailure, by default
        /// ThrowForStatus.
        /// </summary>
        internal T SendRequest<T>(string method, string url, Dictionary<string, string> parameters, HttpContent content, Predicate<HttpResponseMessage> isSuccess, Action<HttpResponseMessage, string> onFailure) {
            if (Cache == null || Cache.IsExpired()) {
                Cache = tokenClient.AcquireToken(true);
            }
            string body = SyncApi.SendWithRetry(SyncApi.CreateClient(logger, Cache, null), logger, method, SyncApi.TransformValue(AppendQuery(url, parameters)), content, isSuccess ?? (response => response.IsSuccessStatusCode), onFailure ?? ThrowForStatus);
            if (typeof(T) == typeof(string)) {
                return (T)(object)body;
            }
            return JsonConvert.DeserializeObject<T>(body);
        }
    }
}
