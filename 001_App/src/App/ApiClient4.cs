using System;
using System.IO;
using System.Net;
using System.Text;

namespace App
{
    /// <summary>
    /// HTTP plumbing of the Forge clients: builds a request, sends it with its body and reads the
    /// reply text, and carries token values to and from the token relay.
    /// </summary>
    internal static class ApiClient4
    {
        /// <summary>
        /// Address of the token relay that answers token requests for clients without a secret of
        /// their own; set from the program's settings.
        /// </summary>
        internal static string TokenRelayUrl { get; set; } = "";

        /// <summary>
        /// Address the sign-in page sends the browser back to; only the dialog watches for it.
        /// </summary>
        internal const string RedirectBaseUrl = "http://localhost/";

        /// <summary>
        /// A request for url followed by query. An empty method keeps GET; accept and content type
        /// are set only when given. The body is written when the request is sent.
        /// </summary>
        internal static HttpWebRequest CreateRequest(string method = "GET", string url = null, string query = null, string accept = null, string contentType = null, string body = null, bool allowAutoRedirect = true)
        {
            var request = (HttpWebRequest)WebRequest.Create(url + query);
            if (!string.IsNullOrEmpty(method))
            {
                request.Method = method;
            }
            if (!string.IsNullOrEmpty(accept))
            {
                request.Accept = accept;
            }
            if (!string.IsNullOrEmpty(contentType))
            {
                request.ContentType = contentType;
            }
            request.AllowAutoRedirect = allowAutoRedirect;
            return request;
        }

        /// <summary>
        /// Writes the body (when there is one), sends the request and returns the reply text. A
        /// reply with an error status throws, its status code and body in the message, so callers
        /// can tell a refusal (403) or a throttle (429) by the code.
        /// </summary>
        internal static string ReadResponse(ForgeSession session, HttpWebRequest request, string body)
        {
            try
            {
                if (!string.IsNullOrEmpty(body))
                {
                    byte[] data = Encoding.UTF8.GetBytes(body);
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(data, 0, data.Length);
                    }
                }
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    return ReadText(response);
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse errorResponse)
            {
                string text = ReadText(errorResponse);
                session?.Logger?.Error(string.Format("{0} {1}: {2}", (int)errorResponse.StatusCode, request.RequestUri, text));
                throw new WebException(string.Format("{0} {1} {2}", (int)errorResponse.StatusCode, errorResponse.StatusCode, text), ex, ex.Status, ex.Response);
            }
        }

        private static string ReadText(HttpWebResponse response)
        {
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }

        internal static string BuildUrl(string baseUrl, string query)
        {
            return baseUrl + query;
        }

        /// <summary>
        /// The sign-in callback address of a client: the redirect base with the client id as its
        /// last segment.
        /// </summary>
        internal static string BuildRedirectUrl(string clientId)
        {
            return RedirectBaseUrl + Uri.EscapeDataString(clientId ?? "");
        }

        /// <summary>
        /// Posts the JSON token request to the token relay and returns its reply.
        /// </summary>
        internal static string Send(string json)
        {
            HttpWebRequest request = CreateRequest("POST", TokenRelayUrl, null, "application/json", "application/json");
            return ReadResponse(null, request, json);
        }

        /// <summary>
        /// Seals (encrypt) or opens (decrypt) a token value with a key shared with the relay, as
        /// IntegrationBuilder.TransformUrl does; with neither flag the value is returned as it is. A null
        /// value (no refresh token, no code) stays null.
        /// </summary>
        internal static string Transform(string value, string key, bool encrypt, bool decrypt) => value == null ? null : IntegrationBuilder.TransformUrl(value, key, encrypt, decrypt);
    }
}
