using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using EmailApi;
using Newtonsoft.Json;
using Talnelia._360Sync.Platform;
using Xunit;

namespace Sync.Tests.Core
{
    /// <summary>
    /// E-mail notices posted to the e-mail API at the user's setting, here the e-mail API stand-in
    /// on loopback.
    /// </summary>
    public class EmailTests
    {
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static List<EmailSettings.SendEmailByAPIRequest.Parameter> JobName() =>
            new List<EmailSettings.SendEmailByAPIRequest.Parameter> { new EmailSettings.SendEmailByAPIRequest.Parameter { ParameterCode = "jobName", ParameterValue = "Nightly" } };

        [Fact]
        public void NoticeIsReceivedByTheEmailApi()
        {
            using (var api = new EmailApiStandIn(FreePort()))
            {
                EmailUserSettings.Default.EmailAPIBaseUrl = api.BaseAddress;

                Assert.True(new EmailSettings().SendEmail("ops@example.test", "Error occurred in job: Nightly", "html", JobName(), "a@example.test; ;b@example.test "));

                KeyValuePair<string, string> mail = api.Received.Single();
                Assert.Equal("/email/send-email", mail.Key);
                var request = JsonConvert.DeserializeObject<EmailSettings.SendEmailByAPIRequest>(mail.Value);
                Assert.Equal("Error occurred in job: Nightly", request.Subject);
                Assert.Equal("html", request.TemplateCode);
                // Empty entries are dropped before trimming, so the blank one stays as an empty CC.
                Assert.Equal(new[] { "TO ops@example.test", "CC a@example.test", "CC ", "CC b@example.test" }, request.Recipients.Select(r => r.TypeCode + " " + r.RecipientIdentifier));
                Assert.Equal("Nightly", request.Parameters.Single(p => p.ParameterCode == "jobName").ParameterValue);
            }
        }

        [Fact]
        public void UnreachableEmailApiThrows()
        {
            EmailUserSettings.Default.EmailAPIBaseUrl = "http://127.0.0.1:" + FreePort() + "/";

            Assert.Throws<HttpRequestException>(() => new EmailSettings().SendEmail("ops@example.test", "s", "html", JobName()));
        }
    }
}
