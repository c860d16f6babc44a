using System.IO;
using System.Net;
using WelvaVia.Logging;

namespace App
{
    /// <summary>
    /// Base of the Glue service clients: sends a signed request and hands back its reply.
    /// </summary>
    internal class ServiceBase : RequestHelper
    {
        public ServiceBase(Logger logger) : base(logger)
        {
        }

        /// <summary>
        /// Sends the request to its signed address (the address followed by the signed query). A
        /// timeout of zero or less keeps the framework's default. An error reply is returned with
        /// its status and body rather than thrown; a failure with no reply gives a response holding
        /// only the message.
        /// </summary>
        internal static ApiResponse2 SendRequest(IHttpRequest2 request, int timeout, int readWriteTimeout)
        {
            var webRequest = (HttpWebRequest)WebRequest.Create(request.FullUrl + request.AuthorizationToken);
            if (!string.IsNullOrEmpty(request.HttpMethod))
            {
                webRequest.Method = request.HttpMethod;
            }
            if (timeout > 0)
            {
                webRequest.Timeout = timeout;
            }
            if (readWriteTimeout > 0)
            {
                webRequest.ReadWriteTimeout = readWriteTimeout;
            }
            try
            {
                return ReadReply((HttpWebResponse)webRequest.GetResponse());
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse errorResponse)
            {
                return ReadReply(errorResponse);
            }
            catch (WebException ex)
            {
                return new ApiResponse2 { Message = ReadErrorResponse(ex) };
            }
        }

        private static ApiResponse2 ReadReply(HttpWebResponse response)
        {
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return new ApiResponse2 { StatusCode = response.StatusCode, HttpResponse = response, Content = reader.ReadToEnd() };
            }
        }
    }
}
