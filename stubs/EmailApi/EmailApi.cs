// Stand-in for the e-mail API behind EmailUserSettings.EmailAPIBaseUrl (EmailSettings.SendEmail posts
// its JSON request to <base>email/send-email): on loopback it accepts every POST with 200 OK and
// records its path and body, in order, so a test or a person can read what was sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace EmailApi
{
    public sealed class EmailApiStandIn : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public EmailApiStandIn(int port)
        {
            BaseAddress = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseAddress);
            listener.Start();
            new Thread(Receive) { IsBackground = true }.Start();
        }

        public string BaseAddress { get; }

        /// <summary>
        /// Each mail received: the request path and the JSON body.
        /// </summary>
        public List<KeyValuePair<string, string>> Received { get; } = new List<KeyValuePair<string, string>>();

        private void Receive()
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
                using (StreamReader reader = new StreamReader(context.Request.InputStream))
                {
                    var mail = new KeyValuePair<string, string>(context.Request.Url.AbsolutePath, reader.ReadToEnd());
                    lock (Received)
                    {
                        Received.Add(mail);
                    }
                    Console.WriteLine(mail.Key + " " + mail.Value);
                }
                context.Response.StatusCode = 200;
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>
        /// EmailApi.exe [port]: records mails on http://127.0.0.1:port/ (default 8092) until Enter.
        /// </summary>
        public static void Main(string[] args)
        {
            using (EmailApiStandIn server = new EmailApiStandIn(args.Length > 0 ? int.Parse(args[0]) : 8092))
            {
                Console.WriteLine("E-mail API stand-in recording on " + server.BaseAddress + " (Enter stops)");
                Console.ReadLine();
            }
        }
    }
}
