using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Sync.Tests.Procore
{
    /// <summary>
    /// Answers every request of an HttpClient with one fixed reply and keeps the requests, so a
    /// test sees what the program sent without any server.
    /// </summary>
    internal sealed class ReplyHandler : HttpMessageHandler
    {
        private readonly HttpStatusCode status;
        private readonly string body;

        internal ReplyHandler(HttpStatusCode status, string body)
        {
            this.status = status;
            this.body = body;
        }

        internal List<HttpRequestMessage> Requests { get; } = new List<HttpRequestMessage>();

        internal List<string> Bodies { get; } = new List<string>();

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Requests.Add(request);
            Bodies.Add(request.Content == null ? null : await request.Content.ReadAsStringAsync());
            return new HttpResponseMessage(status) { Content = new StringContent(body), RequestMessage = request };
        }

        internal HttpClient Client()
        {
            return new HttpClient(this) { BaseAddress = new Uri("http://127.0.0.1/") };
        }
    }
}

namespace Sync.Tests.Procore
{
    /// <summary>
    /// The Procore sub-clients take an ApiClient2, whose type initializer sets its shared
    /// HttpClient's timeout from a hidden value that reads 0, which HttpClient refuses; so no
    /// ApiClient2 can be made in this build. Rules of a sub-client that use nothing of the
    /// connection are tested on an instance made without running its constructor.
    /// </summary>
    internal static class Unconnected
    {
        internal static T Client<T>() where T : class
        {
            return (T)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(T));
        }
    }
}
