using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using App;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync;
using WelvaVia.Logging;
using Xunit;

namespace Sync.Tests.Autodesk
{
    /// <summary>
    /// The sign-in dialog, opened on the display Xvfb provides, with the WebView2 stand-in
    /// loading pages from a local listener, and the checks made before a Glue or Field user signs in.
    /// </summary>
    public class SignInTests
    {
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Answers /start with a redirect to /done and /done with a page.
        /// </summary>
        private static Task Serve(HttpListener listener, int requests)
        {
            return Task.Run(() =>
            {
                for (int i = 0; i < requests; i++)
                {
                    HttpListenerContext context = listener.GetContext();
                    if (context.Request.Url.AbsolutePath == "/start")
                    {
                        context.Response.Redirect("/done?code=abc");
                        context.Response.Close();
                        continue;
                    }
                    byte[] page = Encoding.UTF8.GetBytes("<html><body>signed in</body></html>");
                    context.Response.ContentType = "text/html";
                    context.Response.OutputStream.Write(page, 0, page.Length);
                    context.Response.Close();
                }
            });
        }

        [Fact]
        public void DialogClosesOnceTheLandingPageIsReached()
        {
            string prefix = "http://127.0.0.1:" + FreePort() + "/";
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
                Task server = Serve(listener, 2);
                Uri landed = null;
                using (var dialog = new AuthDialog(prefix + "start", uri => { landed = uri; return uri != null && uri.AbsolutePath == "/done"; }, null, "BIM 360 sign in"))
                {
                    dialog.Show();
                    Assert.Equal("BIM 360 sign in", dialog.Text);
                    DateTime until = DateTime.Now.AddSeconds(20);
                    while (dialog.Visible && DateTime.Now < until)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    Assert.False(dialog.Visible);
                    Assert.Equal("/done", landed.AbsolutePath);
                    Assert.Equal("?code=abc", landed.Query);
                }
                server.Wait(5000);
            }
        }

        [Fact]
        public void GlueSignInIsRefusedOnlyWhileTheSameEmailIsConnected()
        {
            var source = new Bim360LoginSource(new Bim360ConnectionSettings { UserName = "ana@example.com", ConnectionId = "g1" });
            var connections = new List<IIntegrationConnection> { new IntegrationConnection(new Bim360Session(Logger.INSTANCE), "bo@example.com", "g2") };

            Assert.True(source.ShouldAttemptConnection(null, connections, out string reason));
            Assert.Null(reason);

            connections.Add(new IntegrationConnection(new Bim360Session(Logger.INSTANCE), "ana@example.com", "g3"));
            source.ShouldAttemptConnection(null, connections, out reason);
            Assert.Equal("Cannot initializing connection there is active connection with the same user email.", reason);
        }

        [Fact]
        public void FieldSignInWithoutStoredSettingsGivesAReason()
        {
            new BimDataSource(new Bim360ConnectionSettings { UserName = "ana@example.com" }).ShouldAttemptConnection(new FileSync(), new List<IIntegrationConnection>(), out string reason);
            Assert.Equal("The connection has no client id.", reason);
        }

        [Fact]
        public void TeamDocsSignInGivesNoReasonWithoutAThreeLeggedConnection()
        {
            var connections = new List<IIntegrationConnection> { new IntegrationConnection(new Bim360Session(Logger.INSTANCE), "ana@example.com", null) };

            new Bim360UserSource(new Bim360ConnectionSettings { UserName = "ana@example.com" }).ShouldAttemptConnection(null, connections, out string reason);
            Assert.Null(reason);
        }
    }
}
