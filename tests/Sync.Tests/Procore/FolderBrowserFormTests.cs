using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using App;
using Xunit;

namespace Sync.Tests.Procore
{
    /// <summary>
    /// The Procore folder picker, opened on the display Xvfb provides against a folder service
    /// stand-in on loopback (the address comes in through the PROCORE_BASE_URL setting).
    /// </summary>
    public class FolderBrowserFormTests
    {
        private const string FolderReply = "{\"id\":10,\"name\":\"Company Documents\",\"name_with_path\":\"Company Documents\"," +
            "\"folders\":[{\"id\":11,\"name\":\"Specs\"},{\"id\":12,\"name\":\"Photos\"}],\"files\":[]}";

        private const string NoClientReason = "ApiClient2 and FileStoreClient set their shared HttpClient timeouts from hidden values " +
            "(FeatureFlags 63712 and 64516) that read 0, which HttpClient refuses, so the picker cannot be given its service in this build.";

        /// <summary>
        /// As written, with the hidden values empty: the picker's service cannot be made, because
        /// ApiClient2's type initializer fails on the 0 timeout; without a service the picker
        /// builds its controls and then fails asking for the company folder.
        /// </summary>
        [Fact]
        public void FolderBrowserCannotGetItsServiceWhileTheTimeoutReadsZero()
        {
            var credentials = new ApiCredentials { AccessToken = "token", CreatedAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ExpiresIn = 3600 };

            TypeInitializationException ex = Assert.Throws<TypeInitializationException>(() => new ApiClient2(credentials));

            Assert.IsType<ArgumentOutOfRangeException>(ex.InnerException);
            Assert.Throws<NullReferenceException>(() => new FolderBrowserForm(null));
        }

        [Fact(Skip = NoClientReason)]
        public void FolderBrowserOpensOnTheCompanyFolderAndLoadsSubfoldersOnExpand()
        {
            using (var standIn = new FolderServiceStandIn(FolderReply))
            {
                string saved = ApiGateway.BaseAddressSetting;
                ApiGateway.BaseAddressSetting = standIn.Address;
                try
                {
                    var service = new ApiClient2(new ApiCredentials { AccessToken = "token", CreatedAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ExpiresIn = 3600 });
                    service.ApiClient = new ApiClient3(service.AuthService, ApiClient2.logger, false, null);
                    service.CurrentCompany = new AppGroup { id = 5 };

                    using (var form = new FolderBrowserForm(service))
                    {
                        form.Show();
                        TreeView tree = AllControls(form).OfType<TreeView>().Single();
                        TreeNode root = tree.Nodes.Cast<TreeNode>().Single();
                        Assert.Equal("Company Documents", root.Text);
                        Assert.Equal(10L, root.Tag);
                        // Until it is opened, the root holds only the loading placeholder.
                        Assert.Equal(1, root.Nodes.Count);

                        root.Expand();

                        Assert.Equal(new[] { "Specs", "Photos" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                        tree.SelectedNode = root.Nodes[0];
                        Assert.Equal(11L, form.SelectedFolderId);
                        form.Close();
                    }
                    Assert.True(standIn.Requests >= 2);
                }
                finally
                {
                    ApiGateway.BaseAddressSetting = saved;
                }
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in AllControls(child))
                {
                    yield return inner;
                }
            }
        }

        /// <summary>
        /// Answers every request on a free loopback port with the same folder.
        /// </summary>
        private sealed class FolderServiceStandIn : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            private readonly Thread thread;
            private readonly byte[] reply;
            private int requests;

            internal FolderServiceStandIn(string json)
            {
                reply = Encoding.UTF8.GetBytes(json);
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Address = "http://127.0.0.1:" + port + "/";
                listener.Prefixes.Add(Address);
                listener.Start();
                thread = new Thread(Serve) { IsBackground = true };
                thread.Start();
            }

            internal string Address { get; }

            internal int Requests => requests;

            private void Serve()
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    Interlocked.Increment(ref requests);
                    context.Response.ContentType = "application/json";
                    context.Response.ContentLength64 = reply.Length;
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.OutputStream.Close();
                }
            }

            public void Dispose()
            {
                listener.Stop();
                listener.Close();
            }
        }
    }
}
