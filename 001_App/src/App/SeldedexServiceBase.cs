using System;
using System.Net.Http;
using WelvaVia.Logging;

namespace App
{
    /// <summary>
    /// Sends the document service's requests with the session cookie and hands back the reply
    /// text; every call made through LogFullExceptions writes its failure to ServiceLogger first.
    /// </summary>
    internal abstract class SeldedexServiceBase
    {
        /// <summary>
        /// Address relative request addresses are resolved against; null leaves them as given.
        /// </summary>
        internal static Uri BaseAddress { get; set; }

        private string cookie;

        protected SeldedexServiceBase() { }

        protected SeldedexServiceBase(string cookie)
        {
            SetCookie(cookie);
        }

        protected abstract Logger ServiceLogger { get; set; }

        protected void SetCookie(string sessionCookie)
        {
            cookie = sessionCookie;
        }

        protected string LogFullExceptions(Func<string> call)
        {
            try
            {
                return call();
            }
            catch (Exception ex)
            {
                ServiceLogger.Error(ex.ToString(), ex);
                throw;
            }
        }

        /// <summary>
        /// With ensureSuccess a failed status throws; otherwise the body of any reply is returned.
        /// </summary>
        protected string PerformPostWithJsonResponse(string method, string url, HttpContent content, bool ensureSuccess)
        {
            using (HttpResponseMessage response = Send(method, url, content))
            {
                if (ensureSuccess)
                {
                    response.EnsureSuccessStatusCode();
                }
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }

        protected HttpResponseMessage Send(string method, string url, HttpContent content)
        {
            using (HttpClient client = new HttpClient())
            {
                var request = new HttpRequestMessage(new HttpMethod(method), BaseAddress == null ? new Uri(url, UriKind.RelativeOrAbsolute) : new Uri(BaseAddress, url));
                request.Content = content;
                if (!string.IsNullOrEmpty(cookie))
                {
                    request.Headers.Add("Cookie", cookie);
                }
                HttpResponseMessage response = client.SendAsync(request).GetAwaiter().GetResult();
                response.Content.LoadIntoBufferAsync().GetAwaiter().GetResult();
                return response;
            }
        }
    }

    /// <summary>
    /// Reads the service's XML replies into their records.
    /// </summary>
    internal static class ResponseDeserializer
    {
        /// <summary>
        /// A reply that is not the record throws a SeldedexException with errorMessage, or the
        /// parser's message when none is given.
        /// </summary>
        internal static T Deserialize<T>(string response, string errorMessage = null)
        {
            try
            {
                using (var reader = new System.IO.StringReader(response ?? string.Empty))
                {
                    return (T)new System.Xml.Serialization.XmlSerializer(typeof(T)).Deserialize(reader);
                }
            }
            catch (InvalidOperationException ex)
            {
                throw new Talnelia.Seldedex.SeldedexAPIService.SeldedexException(string.IsNullOrEmpty(errorMessage) ? ex.Message : errorMessage);
            }
        }

        /// <summary>
        /// True when the reply's root element is T's and it reads as T.
        /// </summary>
        internal static bool TryDeserialize<T>(string response, out T result)
        {
            result = default(T);
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
            using (var reader = System.Xml.XmlReader.Create(new System.IO.StringReader(response ?? string.Empty)))
            {
                try
                {
                    if (!serializer.CanDeserialize(reader))
                    {
                        return false;
                    }
                    result = (T)serializer.Deserialize(reader);
                    return true;
                }
                catch (System.Xml.XmlException)
                {
                    return false;
                }
            }
        }
    }

    /// <summary>
    /// Base of the clients that read the replies into records; a list reply carrying an error
    /// description throws instead of being returned.
    /// </summary>
    internal abstract class ApiClientBase3
    {
        protected T GetResponse<T>(string response, string errorMessage = null)
        {
            T result = ResponseDeserializer.Deserialize<T>(response, errorMessage);
            if (result is Talnelia.Seldedex.Dto.APIResponse.DataListResponseBase list && list.HasError)
            {
                throw new Talnelia.Seldedex.SeldedexAPIService.SeldedexException(list.ErrorString);
            }
            return result;
        }
    }

    /// <summary>
    /// Base of the document client; replies are read the same way as in ApiClientBase3.
    /// </summary>
    internal abstract class SeldedexClientBase : ApiClientBase3
    {
        protected T DeserializeResponse<T>(string response) => GetResponse<T>(response);
    }
}
