using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Text;

namespace App
{
    /// <summary>
    /// Token requests of the Field sign-in: an address that hands back a token reply, and the
    /// code exchange posted to the token address of TokenService.
    /// </summary>
    internal static class TokenClient
    {
        internal static string FetchResponse(ConnectionInfo connection, string address) => SyncApi.GetResponseText(address);

        internal static string PostForm(ConnectionInfo connection, string code, string callbackUrl)
        {
            var fields = new Dictionary<string, string>
            {
                { "grant_type", "authorization_code" },
                { "code", code },
                { "redirect_uri", callbackUrl },
                { "client_id", connection.Credentials.ClientId },
                { "client_secret", IntegrationBuilder.ToUnsecureString(connection.Credentials.ClientSecret) },
            };
            using (var client = new HttpClient())
            {
                HttpResponseMessage response = client.PostAsync(TokenService.TokenUrl, new FormUrlEncodedContent(fields)).GetAwaiter().GetResult();
                response.EnsureSuccessStatusCode();
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }
    }

    /// <summary>
    /// Request of a signed token exchange.
    /// </summary>
    internal sealed class OAuthCredentials2<T1, T2, T3, T4, T5>
    {
        public OAuthCredentials2(T1 clientId, T2 vaultServer, T3 code, T4 scope, T5 salt) { ClientId = clientId; VaultServer = vaultServer; Code = code; Scope = scope; Salt = salt; }
        public T1 ClientId { get; }
        public T2 VaultServer { get; }
        public T3 Code { get; }
        public T4 Scope { get; }
        public T5 Salt { get; }
    }

    /// <summary>
    /// Sign-in in the user's browser: opens the address and listens on the first free loopback
    /// port of the list for the redirects, until the callback accepts one or the time (in
    /// seconds) runs out.
    /// </summary>
    internal sealed class CallbackServer : IDisposable
    {
        private readonly string url;
        private readonly Func<Uri, bool> callback;
        private readonly int[] ports;
        private readonly int timeoutSeconds;
        private HttpListener listener;

        internal CallbackServer(string url, Func<Uri, bool> callback, int[] ports, int timeoutSeconds)
        {
            this.url = url;
            this.callback = callback;
            this.ports = ports;
            this.timeoutSeconds = timeoutSeconds;
        }

        internal void ShowDialog()
        {
            foreach (int port in ports)
            {
                try
                {
                    listener = new HttpListener();
                    listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                    listener.Start();
                    break;
                }
                catch (HttpListenerException)
                {
                    listener = null;
                }
            }
            if (listener == null)
                throw new InvalidOperationException("No loopback port is free for the sign-in callback.");

            Process.Start(url);
            DateTime end = DateTime.UtcNow.AddSeconds(timeoutSeconds);
            bool accepted = false;
            while (!accepted && DateTime.UtcNow < end)
            {
                var pending = listener.GetContextAsync();
                if (!pending.Wait(end - DateTime.UtcNow))
                    break;
                HttpListenerContext context = pending.Result;
                accepted = callback(context.Request.Url);
                byte[] page = Encoding.UTF8.GetBytes(accepted ? "The sign-in is complete; this window can be closed." : "Waiting for the sign-in.");
                context.Response.OutputStream.Write(page, 0, page.Length);
                context.Response.Close();
            }
        }

        public void Dispose() => listener?.Close();
    }
}
