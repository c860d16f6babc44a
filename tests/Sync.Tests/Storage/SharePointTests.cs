using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App;
using Microsoft.SharePoint.Client;
using Newtonsoft.Json.Linq;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using Talnelia.Microsoft.SharePoint;
using Xunit;

namespace Sync.Tests.Storage
{
    /// <summary>The library browser and the bridge walk a site kept by the CSOM stand-in in a local folder.</summary>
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
        public void Bridge_ListsTheSiteVisibleLibrariesAsTitleAndId()
        {
            var settings = new SharePointConnectionSettings { ConnectionId = "sp", ServerUrl = SiteUrl, UserName = "user@contoso.example" };
            string docsId = new Connection(settings, true).Web.Lists.GetByTitle("Docs").RootFolder.UniqueId.ToString();

            JObject reply = JObject.FromObject(new SharePointBridge().GetFolders(new SharePointBridge.GetFoldersRequest { Settings = settings }));

            Assert.True((bool)reply["Success"]);
            Assert.Equal(new[] { "Docs", "Empty" }, reply["Data"].Select(row => (string)row[0]));
            Assert.Equal(docsId, (string)reply["Data"][0][1]);
        }

        [Fact]
        public void Bridge_ListsTheOtherLibrariesWhenOneIsSelected()
        {
            var settings = new SharePointConnectionSettings { ConnectionId = "sp", ServerUrl = SiteUrl, UserName = "user@contoso.example" };
            string docsId = new Connection(settings, true).Web.Lists.GetByTitle("Docs").RootFolder.UniqueId.ToString();

            JObject reply = JObject.FromObject(new SharePointBridge().GetFolders(new SharePointBridge.GetFoldersRequest { Settings = settings, SelectedFolderId = docsId }));

            Assert.Equal(new[] { "Empty" }, reply["Data"].Select(row => (string)row[0]));
        }

        [Fact]
        public void Bridge_WalksAFolderHidingSystemFoldersOnceAFolderIsSelected()
        {
            var connection = new Connection(SiteUrl, "tenant", "user@contoso.example", false, null);
            Folder docs = connection.Web.Lists.GetByTitle("Docs").RootFolder;
            var bridge = new SharePointBridge();

            JObject all = JObject.FromObject(bridge.GetFoldersWithStreaming(new SharePointBridge.GetFoldersRequest(), connection, docs));
            JObject picked = JObject.FromObject(bridge.GetFoldersWithStreaming(new SharePointBridge.GetFoldersRequest { SelectedFolderId = docs.UniqueId.ToString() }, connection, docs));

            Assert.Equal(new[] { "Drawings", "Forms" }, all["Data"].Select(row => (string)row["value"]));
            Assert.Equal(new[] { "Drawings" }, picked["Data"].Select(row => (string)row["value"]));
        }

        [Fact]
        public void Bridge_ReturnsAnEmptyResultWhenTheSiteCannotBeReached()
        {
            var settings = new SharePointConnectionSettings { ConnectionId = "sp", ServerUrl = "https://contoso.example/sites/gone", UserName = "user@contoso.example" };

            Assert.IsType<ConnectionResult<bool>>(new SharePointBridge().GetSites(settings));
        }

        /// <summary>
        /// The connector's job as written: its MetadataNames keys are hidden strings, which read as
        /// empty, so the two keys collide and the type cannot initialize before Initialize runs.
        /// </summary>
        [Fact]
        public void Connector_CannotInitializeItsTypeWithTheHiddenKeysEmpty()
        {
            var connection = new Connection(SiteUrl, "tenant", "user@contoso.example", false, null);
            var connections = new IIntegrationConnection[] { new IntegrationConnection(connection, "user", "sp") };
            string docsId = connection.Web.Lists.GetByTitle("Docs").RootFolder.UniqueId.ToString();

            var error = Assert.Throws<TypeInitializationException>(() => new SharePointConnector { Log = new WelvaVia.Logging.Logger() }.Initialize(connections, SiteUrl, docsId, "Docs", false, "sp", null));
            Assert.IsType<ArgumentException>(error.InnerException);
        }
    }
}
