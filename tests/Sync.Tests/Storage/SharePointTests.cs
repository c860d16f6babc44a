using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App;
using Microsoft.SharePoint.Client;
using Talnelia._360Sync.Platform.Extension;
using Talnelia.Microsoft.SharePoint;
using Xunit;

namespace Sync.Tests.Storage
{
    /// <summary>The library browser walks a site kept by the CSOM stand-in in a local folder.</summary>
    public class SharePointTests : IDisposable
    {
        private const string SiteUrl = "https://contoso.example/sites/proj";
        private readonly string root = Path.Combine(Path.GetTempPath(), "sp-" + Guid.NewGuid().ToString("N"));

        public SharePointTests()
        {
            string site = Path.Combine(root, "contoso.example", "sites", "proj");
            Directory.CreateDirectory(Path.Combine(site, "Docs", "Drawings", "Level 1"));
            Directory.CreateDirectory(Path.Combine(site, "Docs", "Forms"));
            System.IO.File.WriteAllText(Path.Combine(site, "Docs", "readme.txt"), "x");
            Directory.CreateDirectory(Path.Combine(site, "Empty"));
            Directory.CreateDirectory(Path.Combine(site, "_catalogs", "masterpage"));
            ClientContext.LocalRoot = root;
        }

        public void Dispose() => Directory.Delete(root, true);

        [Fact]
        public void BuildTreeStructure_ShowsOnlyVisibleLibrariesWithContent()
        {
            var connection = new Connection(SiteUrl, "tenant", "user@contoso.example", false, null);
            using (var browser = new LibraryBrowser(connection))
            {
                var tree = new TreeView();
                browser.BuildTreeStructure(tree, connection.Web);

                TreeNode site = tree.Nodes.Cast<TreeNode>().Single();
                Assert.Equal(new[] { "Docs" }, site.Nodes.Cast<TreeNode>().Select(n => n.Text));
                TreeNode docs = site.Nodes[0];
                Assert.Equal(((Folder)docs.Tag).UniqueId.ToString(), docs.Name);
                Assert.Single(docs.Nodes);
            }
        }

        [Fact]
        public void SelectingAFolder_LoadsItsSubfoldersButNotSystemFolders()
        {
            var connection = new Connection(SiteUrl, "tenant", "user@contoso.example", false, null);
            var sites = new System.Collections.Generic.Dictionary<string, string> { { "", "" }, { SiteUrl, "proj" } };
            using (var browser = new LibraryBrowser(connection, sites))
            {
                browser.Show();
                browser.SelectedWebSiteUrl = SiteUrl;
                string docsId = connection.Web.Lists.GetByTitle("Docs").RootFolder.UniqueId.ToString();
                browser.SelectedFolderId = docsId;
                Application.DoEvents();

                Assert.Equal(SiteUrl, browser.SelectedWebSiteUrl);
                Assert.Equal(docsId, browser.SelectedFolderId);
                Assert.Equal("Docs", browser.SelectedFolderFullPath);
                TreeView tree = browser.Controls.Find("tvSharePointDocLibrary", true).OfType<TreeView>().Single();
                Assert.Equal(new[] { "Drawings" }, tree.SelectedNode.Nodes.Cast<TreeNode>().Select(n => n.Text));
                browser.Close();
            }
        }
   
        [Fact]
        public void Connector_WalksALibraryAndDownloadsItsFiles()
        {
            var connection = new Connection(SiteUrl, "tenant", "user@contoso.example", false, null);
            var connector = new SharePointConnector { Log = new WelvaVia.Logging.Logger() };
            string docsId = connection.Web.Lists.GetByTitle("Docs").RootFolder.UniqueId.ToString();
            Assert.True(connector.Initialize(new IIntegrationConnection[] { new IntegrationConnection(connection, "user", "sp") }, SiteUrl, docsId, "Docs", false, "sp", null));

            connector.PrepareFolder(docsId, false);
            FileEntry4 readme = connector.ListFiles(docsId, null).Single();
            string local = connector.UploadFile(readme, root);

            Assert.Equal(new[] { "Drawings", "Forms" }, connector.ListFolderNames(docsId));
            Assert.Equal(("readme.txt", 1L), (readme.FileName, readme.FileSize.Value));
            Assert.Equal("x", System.IO.File.ReadAllText(local));
        }

        [Fact]
        public void Connector_FailsToInitializeForAMissingFolderOrConnection()
        {
            var connection = new Connection(SiteUrl, "tenant", "user@contoso.example", false, null);
            var connector = new SharePointConnector { Log = new WelvaVia.Logging.Logger() };
            var connections = new IIntegrationConnection[] { new IntegrationConnection(connection, "user", "sp") };

            Assert.False(connector.Initialize(connections, SiteUrl, Guid.NewGuid().ToString(), "Docs", false, "sp", null));
            Assert.False(connector.Initialize(connections, SiteUrl, null, "Docs", false, "other", null));
        }
    }
}
