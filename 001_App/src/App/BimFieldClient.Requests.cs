using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace App
{
    internal sealed partial class BimFieldClient
    {
        /// <summary>
        /// The HTTP status of the last reply; 0 before any reply.
        /// </summary>
        internal int LastStatusCode { get; private set; }

        /// <summary>
        /// Posts the parameters as a form to the path on the account's host and keeps the whole
        /// reply: the response, a copy of its body and the body as text. Without the ticket the
        /// ticket field is dropped from the parameters. A reply with an error status is returned
        /// like any other; a failure with no reply is logged and rethrown.
        /// </summary>
        private HttpResult SendRawRequest(string path, string method, Dictionary<string, string> parameters, string body, bool includeTicket)
        {
            if (!includeTicket)
            {
                parameters.Remove(StringTable2.Get(248203));
            }
            var request = (HttpWebRequest)WebRequest.Create(GetBaseUrl() + path);
            request.Method = method;
            request.Timeout = ConnectionTimeout;
            request.ContentType = "application/x-www-form-urlencoded";
            string form = body ?? GetFormParameters(parameters);
            string requestId = LogRequest(request, form);
            byte[] data = Encoding.UTF8.GetBytes(form);
            try
            {
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                HttpWebResponse response;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException ex) when (ex.Response is HttpWebResponse errorResponse)
                {
                    response = errorResponse;
                }
                LastStatusCode = (int)response.StatusCode;
                var result = new HttpResult { Response = response, ResponseStream = new MemoryStream() };
                using (Stream responseStream = response.GetResponseStream())
                {
                    responseStream.CopyTo(result.ResponseStream);
                }
                result.ResponseText = Encoding.UTF8.GetString(result.ResponseStream.ToArray());
                result.ResponseStream.Position = 0;
                LogResponse(result, requestId);
                return result;
            }
            catch (Exception ex)
            {
                LogException(ex, requestId);
                throw;
            }
        }

        /// <summary>
        /// Picks the data centre from the account's web address: an address carrying the regional
        /// host part is EU, any other US.
        /// </summary>
        public void SetEnvironmentFromWebURL(string webUrl)
        {
            string regional = StringTable2.Get(248216);
            ServerLocation = !string.IsNullOrEmpty(regional) && (webUrl ?? "").IndexOf(regional, StringComparison.OrdinalIgnoreCase) >= 0
                ? ApiServerLocation.EU
                : ApiServerLocation.US;
        }

        /// <summary>
        /// Adds a library folder named name under the parent folder of the project; the service's
        /// reply is the new folder, null when it sent none.
        /// </summary>
        public Talnelia.Bim360.Field.Folder InsertFolder(string parentFolderId, string name, string projectId)
        {
            ProjectId = projectId;
            var parameters = BuildParameters(additionalParameters: new[]
            {
                Tuple.Create(StringTable2.Get(34752), parentFolderId.ParseGuid()),
                Tuple.Create(StringTable2.Get(249328), name),
            });
            return CreateSerializer().Deserialize<Talnelia.Bim360.Field.Folder>(
                SendRequest(ApiPaths.LibraryPublishPaths.LibraryFolderAddPath, StringTable2.Get(133338), parameters));
        }

        private sealed partial class LoginContext
        {
            /// <summary>
            /// Signs in again with the same token source when the session has run out; true when a
            /// new session came back.
            /// </summary>
            internal bool IsLoginComplete()
            {
                Client.FieldConnectionData.Credentials.Token = new OAuthAuthenticator(Client.FieldConnectionData).Authenticate(InputProvider, PersistSession);
                return Client.FieldConnectionData.Credentials.Token != null;
            }
        }
    }
}
