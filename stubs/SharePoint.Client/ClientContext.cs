// Stand-in for SharePoint CSOM (Microsoft.SharePoint.Client / .Runtime): the client context and the
// base of its objects. A site URL https://host/sites/x is kept as the folder <LocalRoot>/host/sites/x;
// every object works on that folder at once, so Load and ExecuteQuery only check that the site exists.
using System;
using System.IO;
using System.Linq.Expressions;
using System.Net;

namespace Microsoft.SharePoint.Client
{
    public enum BaseType { DocumentLibrary = 1 }

    public enum AddFieldOptions { AddFieldInternalNameHint = 8 }

    public enum CheckOutType { None = 2 }

    public class ClientObject
    {
        internal ClientObject(ClientRuntimeContext context, bool serverObjectIsNull = false)
        {
            Context = context;
            ServerObjectIsNull = serverObjectIsNull;
        }

        public ClientRuntimeContext Context { get; }

        public bool? ServerObjectIsNull { get; }
    }

    public class ClientRequest
    {
    }

    public class ClientRequestWrapper
    {
        public ClientRequest Value { get; set; }
    }

    public class ClientResult<T>
    {
        internal ClientResult(T value) { Value = value; }

        public T Value { get; }
    }

    public class ClientRuntimeContext : IDisposable
    {
        internal ClientRuntimeContext(string url)
        {
            Uri uri = new Uri(url);
            Url = url.TrimEnd('/');
            Host = uri.Host;
            SiteRelativeUrl = Uri.UnescapeDataString(uri.AbsolutePath).TrimEnd('/');
        }

        public string Url { get; }

        internal string Host { get; }

        internal string SiteRelativeUrl { get; }

        /// <summary>Local folder of a server-relative URL of this context's host.</summary>
        internal string LocalPath(string serverRelativeUrl)
            => Path.Combine(ClientContext.LocalRoot, Host, serverRelativeUrl.Trim('/').Replace('/', Path.DirectorySeparatorChar));

        public void Load<T>(T clientObject, params Expression<Func<T, object>>[] retrievals) where T : ClientObject
        {
        }

        /// <summary>Fails as the server does when the site is not there.</summary>
        public void ExecuteQuery()
        {
            if (!Directory.Exists(LocalPath(SiteRelativeUrl)))
            {
                throw new WebException("The remote server returned an error: (404) Not Found.", WebExceptionStatus.ProtocolError);
            }
        }

        public void RetryQuery(ClientRequest request) => ExecuteQuery();

        public void Dispose()
        {
        }
    }

    public class ClientContext : ClientRuntimeContext
    {
        /// <summary>Folder holding the hosts; from SHAREPOINT_LOCAL_ROOT, else a folder in the temp folder.</summary>
        public static string LocalRoot { get; set; } = Environment.GetEnvironmentVariable("SHAREPOINT_LOCAL_ROOT")
            ?? Path.Combine(Path.GetTempPath(), "sharepoint");

        public ClientContext(string webFullUrl) : base(webFullUrl)
        {
            Web = new Web(this);
        }

        public Web Web { get; }
    }

    public sealed class ResourcePath
    {
        private ResourcePath(string decodedUrl) { DecodedUrl = decodedUrl; }

        public string DecodedUrl { get; }

        public static ResourcePath FromDecodedUrl(string decodedUrl) => new ResourcePath(decodedUrl);
    }
}
