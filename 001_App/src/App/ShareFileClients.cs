using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// Signs in to the file-sharing service with OAuth: interactively (a sign-in window returns a
    /// code), by exchanging a code, or by a refresh token. The account is the config's SubDomain,
    /// or, when that is a full URL, the service at that URL.
    /// </summary>
    internal sealed class AuthSession2
    {
        private readonly ClientConfig config;

        public AuthSession2(ClientConfig config)
        {
            this.config = config;
        }

        private static string AccountUrl(string subdomain)
            => Uri.IsWellFormedUriString(subdomain, UriKind.Absolute) ? subdomain.TrimEnd('/') : "https://" + subdomain + ".sharefile.com";

        /// <summary>Signs in in a window and exchanges the code it returns.</summary>
        public AccessToken Connect()
        {
            string code = null;
            string url = AccountUrl(config.SubDomain) + "/oauth/authorize?response_type=code&client_id=" + Uri.EscapeDataString(config.ClientId ?? "")
                + "&redirect_uri=" + Uri.EscapeDataString(config.CallBackUrl ?? "");
            using (var dialog = new AuthDialog(url, uri =>
            {
                code = HttpUtility.ParseQueryString(uri.Query)["code"];
                return code != null;
            }))
            {
                dialog.ShowDialog();
            }
            if (code == null)
            {
                throw new InvalidOperationException("The sign-in returned no authorization code.");
            }
            return RequestCode(config.SubDomain, code);
        }

        /// <summary>A new token from a refresh token.</summary>
        public AccessToken Authenticate(string subdomain, string refreshToken)
            => RequestToken(subdomain, new Dictionary<string, string> { { "grant_type", "refresh_token" }, { "refresh_token", refreshToken } });

        /// <summary>A token for an authorization code.</summary>
        public AccessToken RequestCode(string subdomain, string code)
            => RequestToken(subdomain, new Dictionary<string, string> { { "grant_type", "authorization_code" }, { "code", code }, { "redirect_uri", config.CallBackUrl ?? "" } });

        private AccessToken RequestToken(string subdomain, Dictionary<string, string> form)
        {
            form["client_id"] = config.ClientId;
            form["client_secret"] = IntegrationBuilder.ToPlainString(config.ClientSecret) ?? "";
            using (var client = new HttpClient())
            {
                HttpResponseMessage response = client.PostAsync(AccountUrl(subdomain) + "/oauth/token", new FormUrlEncodedContent(form)).GetAwaiter().GetResult();
                string body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode)
                {
                    throw new HttpRequestException("Sign-in refused (" + (int)response.StatusCode + "): " + body);
                }
                return JsonConvert.DeserializeObject<AccessToken>(body);
            }
        }
    }

    /// <summary>
    /// The item requests of the file-sharing API (v3, OData), sent to the token's account host;
    /// each returns the reply body.
    /// </summary>
    internal sealed class ItemGateway
    {
        private readonly WelvaVia.Logging.Logger logger;
        private readonly ClientConfig config;

        public ItemGateway(WelvaVia.Logging.Logger logger, ClientConfig config)
        {
            this.logger = logger;
            this.config = config;
        }

        private string Send(AccessToken token, HttpMethod method, string path, object body = null)
        {
            string host = Uri.IsWellFormedUriString(config.SubDomain, UriKind.Absolute) ? config.SubDomain.TrimEnd('/') : "https://" + token.ApiHost;
            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(method, host + "/sf/v3/" + path))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token.Token);
                if (body != null)
                {
                    request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                }
                HttpResponseMessage response = client.SendAsync(request).GetAwaiter().GetResult();
                logger?.Debug(method + " " + path + ": " + (int)response.StatusCode);
                response.EnsureSuccessStatusCode();
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }

        public string ListItems(AccessToken token, bool includeAll) => Send(token, HttpMethod.Get, "Items(top)/Children" + (includeAll ? "?includeDeleted=true" : ""));

        public string FetchItem(AccessToken token, string key, bool includeAll) => Send(token, HttpMethod.Get, "Items(" + key + ")?$expand=Children" + (includeAll ? "&includeDeleted=true" : ""));

        public string LoadItem(AccessToken token, string key) => Send(token, HttpMethod.Get, "Items(" + key + ")");

        public string GetProfile(AccessToken token, string userId, bool withDetails) => Send(token, HttpMethod.Get, "Users(" + userId + ")" + (withDetails ? "?$expand=Preferences" : ""));

        public string CheckPermission(AccessToken token, string resource, string userName, string scope)
            => Send(token, HttpMethod.Get, "Items(" + resource + ")/AccessControls?$filter=Principal/Email eq '" + userName + "' and " + scope + " eq true");

        public string GetDownloadInfo(AccessToken token, string key) => Send(token, HttpMethod.Get, "Items(" + key + ")/Download?redirect=false");

        /// <summary>Creates the folder name under resource; with overwrite an existing one is replaced.</summary>
        public string SubmitItem(AccessToken token, string resource, string name, string description, bool overwrite)
            => Send(token, HttpMethod.Post, "Items(" + resource + ")/Folder?overwrite=" + overwrite.ToString().ToLowerInvariant(), new { Name = name, Description = description });

        public string IsAvailable(AccessToken token, string key) => Send(token, HttpMethod.Get, "Items(" + key + ")");
    }

    /// <summary>Runs an operation and logs how long it took.</summary>
    internal static class TimedOperations
    {
        internal static T TimeFunc<T>(string name, Func<T> func, WelvaVia.Logging.Logger logger)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                return func();
            }
            finally
            {
                logger?.Debug(name + " took " + stopwatch.ElapsedMilliseconds + " ms");
            }
        }

        internal static void TimeAction(string name, Action action, WelvaVia.Logging.Logger logger)
            => TimeFunc<object>(name, () => { action(); return null; }, logger);
    }

    internal static partial class SyncApiClient2
    {
        /// <summary>What the sync service answers for an application (the account to sign in to).</summary>
        internal static string GetResponseText(string clientId) => GetAccessToken(clientId);

        /// <summary>A new token of the file-sharing account, refreshed through the sync service.</summary>
        internal static AccessToken RunSync(string subdomain, string clientId, string code, string refreshToken)
            => JsonConvert.DeserializeObject<AccessToken>(PostJson(JsonConvert.SerializeObject(new { subdomain, clientId, code, refreshToken })));
    }
}
