// Stand-in for the licence server that LicenseManager and LorbenixClient ask (sign-in, user and
// entitlement requests under the address the settings name): on loopback it refuses every request
// with 403 Forbidden and an error body, and keeps each request it got ("METHOD path").
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;

namespace LicenseServer
{
    public sealed class LicenseServerStandIn : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public LicenseServerStandIn(int port)
        {
            BaseAddress = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseAddress);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string BaseAddress { get; }

        public List<string> Requests { get; } = new List<string>();

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                lock (Requests)
                {
                    Requests.Add(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath);
                }
                byte[] body = Encoding.UTF8.GetBytes("{\"message\":\"403 - Forbidden: the licence is refused\"}");
                context.Response.StatusCode = 403;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>
        /// LicenseServer.exe [port]: refuses on http://127.0.0.1:port/ (default 8091) until Enter.
        /// </summary>
        public static void Main(string[] args)
        {
            using (LicenseServerStandIn server = new LicenseServerStandIn(args.Length > 0 ? int.Parse(args[0]) : 8091))
            {
                Console.WriteLine("Licence server stand-in refusing on " + server.BaseAddress + " (Enter stops)");
                Console.ReadLine();
                server.Requests.ForEach(Console.WriteLine);
            }
        }
    }
}
