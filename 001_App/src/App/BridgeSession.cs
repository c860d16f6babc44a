using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using Talnelia._360Sync.Platform.Extension;
using WelvaVia.Logging;

namespace App
{
    /// <summary>
    /// A session with the document-center service: signs in with the client id and secret and
    /// sends the project, folder and item requests with the token it got. A refused token ends a
    /// request with the "authentication_required:resource_request_unauthorized" message the
    /// bridge looks for.
    /// </summary>
    internal sealed class BridgeSession
    {
        internal const string UnauthorizedMessage = "authentication_required:resource_request_unauthorized";

        /// <summary>
        /// Address the requests go to; UseCustomServer picks the custom one.
        /// </summary>
        internal static Uri ServiceAddress { get; set; }

        internal static Uri CustomServiceAddress { get; set; }

        private readonly string clientId;
        private readonly string clientSecret;
        private readonly Logger log;
        private string accessToken;

        public BridgeSession(string clientId, string clientSecret, Logger log, bool useCustomServer)
        {
            this.clientId = clientId;
            this.clientSecret = clientSecret;
            this.log = log;
            UseCustomServer = useCustomServer;
        }

        public bool UseCustomServer { get; }

        /// <summary>
        /// The workspace the connection was made for.
        /// </summary>
        public string Workspace { get; set; }

        /// <summary>
        /// The signed-in account and the token of the session.
        /// </summary>
        internal sealed class UserInfo
        {
            [JsonProperty("email")]
            public string Email { get; set; }

            [JsonIgnore]
            public string AccessToken { get; set; }
        }

        /// <summary>
        /// Signs in and reads the account; null when either is refused.
        /// </summary>
        public UserInfo GetUserInfo()
        {
            try
            {
                var form = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "grant_type", "client_credentials" },
                    { "client_id", clientId },
                    { "client_secret", clientSecret }
                });
                accessToken = JsonConvert.DeserializeObject<OAuthToken>(Send(HttpMethod.Post, "oauth/token", form, false)).AccessToken;
                UserInfo user = Get<UserInfo>("users/me");
                user.AccessToken = accessToken;
                return user;
            }
            catch (Exception ex)
            {
                log.Error("Sign-in to the document center failed: " + ex.Message, ex);
                return null;
            }
        }

        public ProjectListResponse GetDocumentCenterProjects() => Get<ProjectListResponse>("projects");

        public FolderListing3 GetDocumentCenterDocuments(string folderNrn) => Get<FolderListing3>("folders/" + Uri.EscapeDataString(folderNrn ?? string.Empty));

        /// <summary>
        /// The listing of a folder entry, read under its own resource name.
        /// </summary>
        public FolderListing3 GetItemDetails(ItemEntry item, string folderNrn, string parentNrn) => GetDocumentCenterDocuments(item.Nrn);

        public FolderListing3 CreateDocumentCenterFolder(string parentNrn, string name)
        {
            string body = JsonConvert.SerializeObject(new Dictionary<string, string> { { "parent", parentNrn }, { "name", name } });
            return JsonConvert.DeserializeObject<FolderListing3>(Send(HttpMethod.Post, "folders", new StringContent(body, Encoding.UTF8, "application/json"), true));
        }

        private T Get<T>(string path) => JsonConvert.DeserializeObject<T>(Send(HttpMethod.Get, path, null, true));

        private string Send(HttpMethod method, string path, HttpContent content, bool withToken)
        {
            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(method, new Uri(UseCustomServer ? CustomServiceAddress : ServiceAddress, path)))
            {
                request.Content = content;
                if (withToken)
                {
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                }
                HttpResponseMessage response = client.SendAsync(request).GetAwaiter().GetResult();
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new Exception(UnauthorizedMessage);
                }
                response.EnsureSuccessStatusCode();
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }
    }

    /// <summary>
    /// Wraps a signed-in session as the connection of a workspace.
    /// </summary>
    internal static class NewFormaIntegrationApiClientFactory
    {
        internal static IIntegrationConnection CreateClient(BridgeSession session, string accessToken, string workspace, string vaultVersion)
        {
            session.Workspace = workspace;
            return new IntegrationConnection(session, accessToken, workspace, vaultVersion);
        }
    }
}
