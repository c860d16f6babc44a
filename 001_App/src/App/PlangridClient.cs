using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security;
using System.Text;
using Newtonsoft.Json;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.Util;
using WelvaVia.Logging;

namespace App
{
    /// <summary>
    /// The signed-in account of the construction-plan service.
    /// </summary>
    internal sealed class UserProfile5
    {
        [JsonProperty("uid")]
        public string Id { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }
    }

    /// <summary>
    /// Client of the construction-plan service. It signs in with the stored refresh token (a new
    /// one is handed to saveRefreshToken) and sends the project, attachment and upload requests
    /// with the access token; there is no interactive sign-in, so without a usable refresh token
    /// GetCurrentUser returns null.
    /// </summary>
    internal sealed class PlangridClient
    {
        /// <summary>
        /// Address the requests go to.
        /// </summary>
        internal static Uri ServiceAddress { get; set; }

        private readonly string clientId;
        private readonly SecureString clientSecret;
        private readonly string callbackUrl;
        private readonly Func<string> loadRefreshToken;
        private readonly Action<string> saveRefreshToken;
        private readonly Logger log;
        private string accessToken;

        public PlangridClient(string clientId, SecureString clientSecret, string callbackUrl, Func<string> loadRefreshToken, Action<string> saveRefreshToken, Logger log)
        {
            this.clientId = clientId;
            this.clientSecret = clientSecret;
            this.callbackUrl = callbackUrl;
            this.loadRefreshToken = loadRefreshToken;
            this.saveRefreshToken = saveRefreshToken;
            this.log = log;
        }

        /// <summary>
        /// A client for the settings' application and user, with the refresh token kept per user
        /// name and client id.
        /// </summary>
        public PlangridClient(PlangridConnectionSettings settings)
            : this(settings.ClientId, settings.ClientSecret.ToSecureString(), settings.CallbackUrl,
                  () => UserConnectionData.GetCurrent().GetRefreshToken(settings.UserName, settings.ClientId),
                  token => UserConnectionData.GetCurrent().SaveRefreshToken(settings.UserName, settings.ClientId, token),
                  Program.AppLogger)
        {
        }

        /// <summary>
        /// Null when the account cannot be signed in or read.
        /// </summary>
        public UserProfile5 GetCurrentUser()
        {
            try
            {
                return Get<UserProfile5>("me");
            }
            catch (Exception ex)
            {
                log.Error("Reading the signed-in account failed: " + ex.Message, ex);
                return null;
            }
        }

        public IIntegrationConnection CreateConnection(string userId, string connectionName, string vaultVersion) => new IntegrationConnection(this, userId, connectionName, vaultVersion);

        public CollaborationPage GetProjects() => Get<CollaborationPage>("projects");

        public FolderPage GetFolderInfo(string projectId) => Get<FolderPage>("projects/" + projectId + "/attachments");

        public FolderPage GetDownloads(string projectId) => GetFolderInfo(projectId);

        public void DownloadFile(string downloadUrl, string filePath)
        {
            using (var client = new HttpClient())
            {
                File.WriteAllBytes(filePath, client.GetByteArrayAsync(downloadUrl).GetAwaiter().GetResult());
            }
        }

        /// <summary>
        /// Asks for an upload slot in the folder, posts the file with the storage form fields the
        /// service gave, and returns the new attachment's id.
        /// </summary>
        public string UploadFile(string projectId, string filePath, string folderName)
        {
            var options = new UploadOptions { name = Path.GetFileName(filePath), folder = folderName, content_type = "application/octet-stream", auto_version = true };
            UploadTarget2 target = JsonConvert.DeserializeObject<UploadTarget2>(Send(HttpMethod.Post, "projects/" + projectId + "/attachments/uploads", Json(options)));
            using (var client = new HttpClient())
            using (var form = new MultipartFormDataContent())
            {
                foreach (FormField field in target.aws_post_form_arguments.fields)
                {
                    form.Add(new StringContent(field.value ?? string.Empty), field.name);
                }
                form.Add(new ByteArrayContent(File.ReadAllBytes(filePath)), "file", options.name);
                client.PostAsync(target.aws_post_form_arguments.action, form).GetAwaiter().GetResult().EnsureSuccessStatusCode();
            }
            return target.uid;
        }

        public bool DeleteFolder(string projectId, string folderId) => TryDelete("projects/" + projectId + "/attachments/folders/" + folderId);

        public bool DeleteFile(string projectId, string fileId) => TryDelete("projects/" + projectId + "/attachments/" + fileId);

        /// <summary>
        /// The user may upload when the project lists them with a role other than viewer; the
        /// text says why not otherwise.
        /// </summary>
        public (bool, string) CheckUserHavingUploadPermissions(string projectId, string userId)
        {
            var user = Get<Dictionary<string, object>>("projects/" + projectId + "/users/" + userId);
            string role = user != null && user.TryGetValue("role", out object value) ? Convert.ToString(value) : null;
            if (string.IsNullOrEmpty(role))
            {
                return (false, "The user is not a member of the project.");
            }
            return string.Equals(role, "viewer", StringComparison.OrdinalIgnoreCase) ? (false, "The user can only view the project.") : (true, string.Empty);
        }

        private bool TryDelete(string path)
        {
            try
            {
                Send(HttpMethod.Delete, path, null);
                return true;
            }
            catch (Exception ex)
            {
                log.Error("Delete failed: " + ex.Message, ex);
                return false;
            }
        }

        private static StringContent Json(object value) => new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");

        private T Get<T>(string path) => JsonConvert.DeserializeObject<T>(Send(HttpMethod.Get, path, null));

        private string Send(HttpMethod method, string path, HttpContent content)
        {
            if (accessToken == null)
            {
                SignIn();
            }
            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(method, new Uri(ServiceAddress, path)))
            {
                request.Content = content;
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                HttpResponseMessage response = client.SendAsync(request).GetAwaiter().GetResult();
                response.EnsureSuccessStatusCode();
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// Trades the stored refresh token for an access token; the new refresh token is saved.
        /// </summary>
        private void SignIn()
        {
            string refreshToken = loadRefreshToken?.Invoke();
            if (string.IsNullOrEmpty(refreshToken))
            {
                throw new InvalidOperationException("No stored sign-in for this account; sign in again.");
            }
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "grant_type", "refresh_token" },
                { "refresh_token", refreshToken },
                { "client_id", clientId },
                { "client_secret", new System.Net.NetworkCredential(string.Empty, clientSecret).Password },
                { "redirect_uri", callbackUrl }
            });
            using (var client = new HttpClient())
            {
                HttpResponseMessage response = client.PostAsync(new Uri(ServiceAddress, "oauth/token"), form).GetAwaiter().GetResult();
                response.EnsureSuccessStatusCode();
                OAuthToken token = JsonConvert.DeserializeObject<OAuthToken>(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
                accessToken = token.AccessToken;
                saveRefreshToken?.Invoke(token.RefreshToken);
            }
        }
    }
}
