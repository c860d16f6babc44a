using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Talnelia._360Sync.Platform;
using Xunit;

namespace Sync.Tests.Core
{
    /// <summary>
    /// E-mail notices sent to an e-mail API stand-in on loopback, its address set in the user's
    /// e-mail settings.
    /// </summary>
    public class EmailTests
    {
        /// <summary>
        /// Answers one request with the status and hands back its path and body.
        /// </summary>
        private static async Task<string[]> SendThroughStandIn(HttpStatusCode status, System.Func<bool> send)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                EmailUserSettings.Default.EmailAPIBaseUrl = "http://127.0.0.1:" + port + "/";
                Task<string[]> received = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    context.Response.StatusCode = (int)status;
                    context.Response.Close();
                    return new[] { context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath, body };
                });
                await Task.Run(send);
                return await received;
            }
        }

        private static List<EmailSettings.SendEmailByAPIRequest.Parameter> JobName() =>
            new List<EmailSettings.SendEmailByAPIRequest.Parameter> { new EmailSettings.SendEmailByAPIRequest.Parameter { ParameterCode = "jobName", ParameterValue = "Nightly" } };

        [Fact]
        public async Task NoticeIsReceivedByTheEmailApi()
        {
            bool sent = false;
            string[] request = await SendThroughStandIn(HttpStatusCode.OK,
                () => sent = new EmailSettings().SendEmail("ops@example.test", "Error occurred in job: Nightly", "html", JobName(), "a@example.test; ;b@example.test "));

            Assert.True(sent);
            Assert.Equal("POST /email/send-email", request[0]);
            var mail = JsonConvert.DeserializeObject<EmailSettings.SendEmailByAPIRequest>(request[1]);
            Assert.Equal("Error occurred in job: Nightly", mail.Subject);
            Assert.Equal("html", mail.TemplateCode);
            Assert.Equal(new[] { "TO ops@example.test", "CC a@example.test", "CC b@example.test" }, mail.Recipients.Select(r => r.TypeCode + " " + r.RecipientIdentifier));
            Assert.Equal("Nightly", mail.Parameters.Single(p => p.ParameterCode == "jobName").ParameterValue);
        }

        [Fact]
        public async Task RefusedNoticeThrows()
        {
            await Assert.ThrowsAsync<HttpRequestException>(() =>
                SendThroughStandIn(HttpStatusCode.InternalServerError, () => new EmailSettings().SendEmail("ops@example.test", "s", "html", JobName())));
        }
    }
}
