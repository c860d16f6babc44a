using System.IO;
using System.Net;

namespace App
{
    internal static partial class SyncApiClient2
    {
        /// <summary>
        /// The address of a path under the base, with the query appended as given.
        /// </summary>
        private static string FormatUrl(string baseUrl, string path, string query = null, bool checkForUserConnections = false)
        {
            return string.Concat(baseUrl, path, query);
        }

        /// <summary>
        /// The body of the request's reply; a failing status throws WebException.
        /// </summary>
        private static string ReadResponse(ConnectionInfo payload, HttpWebRequest request, string endpoint)
        {
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
