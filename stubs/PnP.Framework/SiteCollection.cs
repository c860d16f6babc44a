// Stand-in for PnP.Framework.Sites (PnP.Framework package, not served here): creating a site
// collection makes its folder in the SharePoint CSOM stand-in's local root and opens a context on it.
using System;
using System.IO;
using Microsoft.SharePoint.Client;

namespace PnP.Framework.Sites
{
    public class CommunicationSiteCollectionCreationInformation
    {
        public string Url { get; set; }
        public string Title { get; set; }
        public uint Lcid { get; set; }
    }

    public static class SiteCollection
    {
        public static ClientContext Create(ClientContext clientContext, CommunicationSiteCollectionCreationInformation siteCollectionCreationInformation)
        {
            Uri uri = new Uri(siteCollectionCreationInformation.Url);
            string folder = Path.Combine(ClientContext.LocalRoot, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).Trim('/'));
            if (Directory.Exists(folder))
            {
                throw new InvalidOperationException("A site already exists at " + siteCollectionCreationInformation.Url);
            }
            Directory.CreateDirectory(folder);
            return new ClientContext(siteCollectionCreationInformation.Url);
        }
    }
}
