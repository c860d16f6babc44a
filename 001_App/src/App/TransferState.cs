using System.IO;
using System.Net;

namespace App
{
    /// <summary>
    /// State of one asynchronous request: the request, and the response and its stream once read.
    /// </summary>
    internal sealed class TransferState
    {
        public HttpWebRequest Request { get; set; }

        public HttpWebResponse HttpResponse { get; set; }

        public Stream Stream { get; set; }
    }
}
