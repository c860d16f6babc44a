using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using App;
using WelvaVia.Logging;
using Xunit;

namespace Sync.Tests.Procore
{
    /// <summary>
    /// How the Procore clients build and send a request and read its reply: the HttpClient
    /// ApiGateway sets up, the send with its error paths, and ApiClient3's typed call.
    /// </summary>
    public class RequestTests
    {
        private static Logger Log => Logger.INSTANCE;

        [Fact]
        public void CreateClientTargetsProductionOrSandboxWithTheClientIdHeader()
        {
            string saved = ApiGateway.BaseAddressSetting;
            ApiGateway.BaseAddressSetting = null;
            try
            {
                using (HttpClient production = ApiGateway.CreateClient(Log, null, 42))
                using (HttpClient sandbox = ApiGateway.CreateClient(Log, sandbox: true))
                {
                    Assert.Equal(new Uri("https://api.procore.com/"), production.BaseAddress);
                    Assert.Equal("42", production.DefaultRequestHeaders.GetValues("TALNELIA-CLIENT-ID").Single());
                    Assert.Equal(TimeSpan.FromMinutes(30), production.Timeout);
                    Assert.Equal(new Uri("https://sandbox.procore.com/"), sandbox.BaseAddress);
                    Assert.False(sandbox.DefaultRequestHeaders.Contains("TALNELIA-CLIENT-ID"));
                }
            }
            finally
            {
                ApiGateway.BaseAddressSetting = saved;
            }
        }

        [Fact]
        public void CreateClientUsesTheAddressFromTheSettingsAndTheCallerAsUserAgent()
        {
            string saved = ApiGateway.BaseAddressSetting;
            ApiGateway.BaseAddressSetting = "http://127.0.0.1:8123/";
            try
            {
                var credentials = new ApiCredentials { ApplicationName = "Sync", ApplicationVersion = "4.2.1.77" };
                using (HttpClient client = ApiGateway.CreateClient(Log, credentials, sandbox: true, timeout: TimeSpan.FromSeconds(5)))
                {
                    Assert.Equal(new Uri("http://127.0.0.1:8123/"), client.BaseAddress);
                    // The last part of the version is dropped.
                    Assert.Equal("Sync-4.2.1", client.DefaultRequestHeaders.UserAgent.ToString());
                    Assert.Equal("jaldavex-sync", client.DefaultRequestHeaders.GetValues("X-U").Single());
                    Assert.Equal(TimeSpan.FromSeconds(5), client.Timeout);
                }
            }
            finally
            {
                ApiGateway.BaseAddressSetting = saved;
            }
        }

        [Fact]
        public void SendWithRetryPostsTheContentAndReturnsTheReply()
        {
            var handler = new ReplyHandler(HttpStatusCode.OK, "{\"id\":7}");
            bool errorSeen = false;

            string reply = ApiGateway.SendWithRetry(handler.Client(), Log, "post", "rest/v1.0/folders", new StringContent("name=A"),
                r => r.IsSuccessStatusCode, (r, body) => errorSeen = true);

            Assert.Equal("{\"id\":7}", reply);
            Assert.False(errorSeen);
            HttpRequestMessage request = handler.Requests.Single();
            Assert.Equal(HttpMethod.Post, request.Method);
            Assert.Equal("http://127.0.0.1/rest/v1.0/folders", request.RequestUri.ToString());
            Assert.Equal("name=A", handler.Bodies.Single());
        }

        [Fact]
        public void SendWithRetryHandsAReplyTheCallerRejectsToOnError()
        {
            var handler = new ReplyHandler(HttpStatusCode.OK, "{\"errors\":\"locked\"}");
            string seenBody = null;

            string reply = ApiGateway.SendWithRetry(handler.Client(), Log, "DELETE", "rest/v1.0/folders/3", null,
                r => false, (r, body) => seenBody = body);

            Assert.Equal("{\"errors\":\"locked\"}", seenBody);
            Assert.Equal("{\"errors\":\"locked\"}", reply);
            Assert.Equal(HttpMethod.Delete, handler.Requests.Single().Method);
        }

        [Fact]
        public void SendWithRetryThrowsOnAFailedMarkupReply()
        {
            var handler = new ReplyHandler(HttpStatusCode.BadGateway, "<html>gateway</html>");
            bool errorSeen = false;

            var ex = Assert.Throws<ProcoreResponseException>(() => ApiGateway.SendWithRetry(handler.Client(), Log, "POST", "x", new StringContent(""),
                r => r.IsSuccessStatusCode, (r, body) => errorSeen = true));

            Assert.Equal("<html>gateway</html>", ex.Message);
            Assert.False(errorSeen);
        }

        /// <summary>
        /// The second prefix a failed reply is checked for is a hidden value and reads as empty;
        /// every text starts with the empty string, so as written any failed reply throws, JSON
        /// included, and onError sees none of them.
        /// </summary>
        [Fact]
        public void SendWithRetryThrowsOnAFailedJsonReplyToo()
        {
            var handler = new ReplyHandler(HttpStatusCode.BadRequest, "{\"errors\":\"bad\"}");
            bool errorSeen = false;

            var ex = Assert.Throws<ProcoreResponseException>(() => ApiGateway.SendWithRetry(handler.Client(), Log, "POST", "x", new StringContent(""),
                r => r.IsSuccessStatusCode, (r, body) => errorSeen = true));

            Assert.Equal("{\"errors\":\"bad\"}", ex.Message);
            Assert.False(errorSeen);
        }

        [Fact]
        public void SendWithRetryRefusesAnUnknownMethodBeforeSending()
        {
            var handler = new ReplyHandler(HttpStatusCode.OK, "{}");

            Assert.Throws<InvalidOperationException>(() => ApiGateway.SendWithRetry(handler.Client(), Log, "PUT", "x", null,
                r => true, (r, body) => { }));
            Assert.Empty(handler.Requests);
        }

        [Fact]
        public void SendRequestReadsTheReplyIntoTheRequestedType()
        {
            var auth = new OAuthClient("id", null, "", null, null, Log, false);
            var api = new ApiClient3(auth, Log, false, null);
            var handler = new ReplyHandler(HttpStatusCode.OK, "[{\"id\":5,\"name\":\"Issued\",\"project_id\":9},{\"id\":6,\"name\":\"Bid\",\"project_id\":9}]");

            // The method is a hidden value, so the call is made with the text the table gives.
            List<DrawingSet> sets = api.SendRequest<List<DrawingSet>>(handler.Client(), StringTable2.Get(218757), "rest/v1.0/projects/9/drawing_sets");

            Assert.Equal(new long[] { 5, 6 }, sets.Select(s => s.id).ToArray());
            Assert.Equal("Bid", sets[1].name);
            Assert.Equal(9, sets[0].project_id);
            Assert.Equal("http://127.0.0.1/rest/v1.0/projects/9/drawing_sets", handler.Requests.Single().RequestUri.ToString());
        }
    }
}
