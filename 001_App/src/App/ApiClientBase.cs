using System;
using System.IO;
using System.Net;
using System.Text;
using WelvaVia.Logging;

namespace App
{
    /// <summary>
    /// Common part of the OAuth service clients: the logger, a logged run of one call and the
    /// exchange of one form request for its reply text. The client settings a client is made with
    /// are not kept here; nothing reads them from the base.
    /// </summary>
    internal abstract class ApiClientBase
    {
        private Logger logger;

        protected ApiClientBase(Logger logger, ClientConfig config)
        {
            this.logger = logger;
        }

        internal Logger Logger
        {
            get { return logger; }
            set { logger = value; }
        }

        /// <summary>
        /// Runs the call between a start and an end entry in the log; a failure is logged with the
        /// call's name and rethrown unchanged.
        /// </summary>
        protected T RunLogged<T>(string name, Func<T> call)
        {
            logger?.DebugFormat("{0} started", name);
            try
            {
                T result = call();
                logger?.DebugFormat("{0} finished", name);
                return result;
            }
            catch (Exception ex)
            {
                logger?.Error(name + " failed: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Writes the body (when not empty) as UTF-8, sends the request and returns the reply
        /// text. contentType, when given, replaces the request's content type; onResponse sees the
        /// reply before it is read. An error reply is thrown as a WebException whose message holds
        /// the status code and the reply text.
        /// </summary>
        protected string ReadResponse(HttpWebRequest request, string body, string contentType, Action<HttpWebResponse> onResponse)
        {
            if (contentType != null)
            {
                request.ContentType = contentType;
            }
            try
            {
                if (!string.IsNullOrEmpty(body))
                {
                    byte[] data = Encoding.UTF8.GetBytes(body);
                    request.ContentLength = data.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(data, 0, data.Length);
                    }
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    onResponse?.Invoke(response);
                    return ReadText(response);
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse errorResponse)
            {
                string text = ReadText(errorResponse);
                logger?.Error(string.Format("{0} {1}: {2}", (int)errorResponse.StatusCode, request.RequestUri, text));
                throw new WebException(string.Format("{0} {1} {2}", (int)errorResponse.StatusCode, errorResponse.StatusCode, text), ex, ex.Status, ex.Response);
            }
        }

        private static string ReadText(HttpWebResponse response)
        {
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
