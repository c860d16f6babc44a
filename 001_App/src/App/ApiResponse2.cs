using System.Net;

namespace App
{
    /// <summary>
    /// Reply of one signed Glue call: the status, the body text and the raw response.
    /// </summary>
    internal sealed class ApiResponse2
    {
        public HttpStatusCode StatusCode { get; set; }

        public string Content { get; set; }

        /// <summary>
        /// Text for the caller when no call was made or the call failed.
        /// </summary>
        public string Message { get; set; }

        public HttpWebResponse HttpResponse { get; set; }
    }
}
