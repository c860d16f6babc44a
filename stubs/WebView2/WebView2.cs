// Stand-in for Microsoft.Web.WebView2 (Microsoft.Web.WebView2.Core and .WinForms): the browser
// control of the sign-in dialogs. It fetches each page itself over HTTP, follows redirects one by
// one (so a redirect to a callback address is seen even when nothing answers there), shows the page
// text, and raises the initialization and navigation events with the final address and status.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2InitializationCompletedEventArgs : EventArgs
    {
        public CoreWebView2InitializationCompletedEventArgs(bool isSuccess)
        {
            IsSuccess = isSuccess;
        }

        public bool IsSuccess { get; }
    }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        public CoreWebView2NavigationCompletedEventArgs(int httpStatusCode)
        {
            HttpStatusCode = httpStatusCode;
        }

        /// <summary>
        /// Status of the last response; 0 when the last address could not be reached.
        /// </summary>
        public int HttpStatusCode { get; }
    }

    public class CoreWebView2WebMessageReceivedEventArgs : EventArgs
    {
        public CoreWebView2WebMessageReceivedEventArgs(string source, string webMessageAsJson)
        {
            Source = source;
            WebMessageAsJson = webMessageAsJson;
        }

        /// <summary>
        /// Address of the page that posted the message.
        /// </summary>
        public string Source { get; }

        public string WebMessageAsJson { get; }
    }

    /// <summary>
    /// Options of a browser part; the stand-in has none to set.
    /// </summary>
    public class CoreWebView2ControllerOptions
    {
    }

    public class CoreWebView2Environment
    {
        /// <summary>
        /// The version of this stand-in; never empty, so the dialogs go on to start it.
        /// </summary>
        public static string GetAvailableBrowserVersionString(string browserExecutableFolder = null)
        {
            return typeof(CoreWebView2Environment).Assembly.GetName().Version.ToString();
        }
    }

    public class CoreWebView2
    {
        private const int MaxRedirects = 20;
        private readonly SynchronizationContext context;

        internal CoreWebView2(SynchronizationContext context)
        {
            this.context = context;
        }

        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        /// <summary>
        /// Address of the page shown, the last one reached while following redirects.
        /// </summary>
        public string Source { get; private set; }

        internal string Content { get; private set; }

        /// <summary>
        /// Scripts to run in each new page, by id. The stand-in shows page text and runs no
        /// script, so no page of it posts a web message.
        /// </summary>
        internal System.Collections.Generic.Dictionary<string, string> DocumentCreatedScripts { get; } = new System.Collections.Generic.Dictionary<string, string>();

#pragma warning disable 67
        public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived;
#pragma warning restore 67

        /// <summary>
        /// Keeps the script for every page loaded from now on and returns its id.
        /// </summary>
        public Task<string> AddScriptToExecuteOnDocumentCreatedAsync(string javaScript)
        {
            string id = (DocumentCreatedScripts.Count + 1).ToString();
            DocumentCreatedScripts.Add(id, javaScript);
            return Task.FromResult(id);
        }

        internal event EventHandler<CoreWebView2NavigationCompletedEventArgs> Completed;

        /// <summary>
        /// Loads the address in the background; the completion is raised on the caller's
        /// synchronization context, after the caller has returned.
        /// </summary>
        public void Navigate(string uri)
        {
            Task.Run(() => Load(uri)).ContinueWith(t =>
            {
                Action raise = () =>
                {
                    var args = new CoreWebView2NavigationCompletedEventArgs(t.Result);
                    Completed?.Invoke(this, args);
                    NavigationCompleted?.Invoke(this, args);
                };
                if (context != null)
                {
                    context.Post(_ => raise(), null);
                }
                else
                {
                    raise();
                }
            });
        }

        private int Load(string uri)
        {
            string address = uri;
            for (int hop = 0; hop <= MaxRedirects; hop++)
            {
                Source = address;
                HttpWebResponse response;
                try
                {
                    var request = (HttpWebRequest)WebRequest.Create(address);
                    request.AllowAutoRedirect = false;
                    try
                    {
                        response = (HttpWebResponse)request.GetResponse();
                    }
                    catch (WebException ex) when (ex.Response is HttpWebResponse error)
                    {
                        response = error;
                    }
                }
                catch (Exception ex)
                {
                    Content = ex.Message;
                    return 0;
                }
                using (response)
                {
                    int status = (int)response.StatusCode;
                    string location = response.Headers[HttpResponseHeader.Location];
                    if (status >= 300 && status < 400 && !string.IsNullOrEmpty(location))
                    {
                        address = new Uri(new Uri(address), location).ToString();
                        continue;
                    }
                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        Content = reader.ReadToEnd();
                    }
                    return status;
                }
            }
            return 0;
        }
    }
}

namespace Microsoft.Web.WebView2.WinForms
{
    using Microsoft.Web.WebView2.Core;

    /// <summary>
    /// Browser control: shows the text of the page loaded by its CoreWebView2.
    /// </summary>
    public class WebView2 : Control
    {
        private readonly TextBox page = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };

        public WebView2()
        {
            Controls.Add(page);
        }

        /// <summary>
        /// Mono's text box takes back a one-line height once its window is made;
        /// laying it out again lets the page fill the control.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            PerformLayout();
        }

        public CoreWebView2 CoreWebView2 { get; private set; }

        public event EventHandler<CoreWebView2InitializationCompletedEventArgs> CoreWebView2InitializationCompleted;

        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        public Uri Source
        {
            get { return CoreWebView2?.Source == null ? null : new Uri(CoreWebView2.Source); }
        }

        /// <summary>
        /// Creates the browser part once and reports it ready.
        /// </summary>
        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null, CoreWebView2ControllerOptions controllerOptions = null)
        {
            if (CoreWebView2 == null)
            {
                CoreWebView2 = new CoreWebView2(SynchronizationContext.Current);
                CoreWebView2.Completed += (sender, e) =>
                {
                    page.Text = CoreWebView2.Content;
                    NavigationCompleted?.Invoke(this, e);
                };
                CoreWebView2InitializationCompleted?.Invoke(this, new CoreWebView2InitializationCompletedEventArgs(true));
            }
            return Task.FromResult(0);
        }
    }
}
