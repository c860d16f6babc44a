using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using App;
using Newtonsoft.Json.Linq;
using RalnoTo;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using Xunit;

namespace Sync.Tests.Platforms
{
    /// <summary>
    /// The Viewpoint jobs the settings page and a sync run through the SDK (005) against the
    /// collaboration-service stand-in on loopback: the bridge's sign-in, folder creation, folder
    /// path and project listing, and the integration reading a folder. The SDK takes its address
    /// from the BaseURI app setting, so each job runs in an AppDomain whose config file names the
    /// stand-in.
    /// </summary>
    public class ViewpointTests : IClassFixture<ViewpointTests.StandIn>
    {
        private static readonly Guid EnterpriseID = new Guid("6c1f0a52-3d2e-4b7a-9f10-5a0c7e1b0001"), SiteID = new Guid("6c1f0a52-3d2e-4b7a-9f10-5a0c7e1b0002"),
            ProjectID = new Guid("6c1f0a52-3d2e-4b7a-9f10-5a0c7e1b0003"), FolderID = new Guid("6c1f0a52-3d2e-4b7a-9f10-5a0c7e1b0004");

        /// <summary>The stand-in on a free port, an AppDomain pointed at it, and the file of stored sign-ins the data source reads.</summary>
        public sealed class StandIn : IDisposable
        {
            private readonly RalnoTo.Service.CollaborationService service = new RalnoTo.Service.CollaborationService();
            private readonly string configFile = Path.GetTempFileName();
            private readonly string signIns = Program.FallbackIdentifier + @"\Connections.dat";
            private readonly bool madeSignIns;
            private readonly AppDomain domain;

            public StandIn()
            {
                service.Load(XElement.Parse($@"<Seed><User Name='carol' Password='pa55' />
                    <Enterprise ID='{EnterpriseID}' Name='Quay Holdings'><Site ID='{SiteID}' Name='East Dock'>
                    <Project ID='{ProjectID}' Name='Berth 4'><Folder ID='{FolderID}' Name='Drawings' /></Project>
                    <Project Name='Berth 5' /></Site></Enterprise></Seed>"));
                service.Start(0);
                string ownConfig = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                XDocument config = File.Exists(ownConfig) ? XDocument.Load(ownConfig) : new XDocument(new XElement("configuration"));
                if (config.Root.Element("appSettings") == null)
                    config.Root.AddFirst(new XElement("appSettings"));
                config.Root.Element("appSettings").Add(new XElement("add", new XAttribute("key", "BaseURI"), new XAttribute("value", service.BaseAddress)));
                config.Save(configFile);
                domain = AppDomain.CreateDomain("Viewpoint", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = configFile });
                Directory.CreateDirectory(Program.FallbackIdentifier);
                if (!File.Exists(signIns))
                {
                    File.WriteAllText(signIns, "{}");
                    madeSignIns = true;
                }
            }

            /// <summary>Runs a static test body in the domain; an exception there fails the test with its text.</summary>
            public void Run(Action body)
            {
                domain.SetData("body", body.Method);
                domain.DoCallBack(Invoke);
                string failure = (string)domain.GetData("failure");
                if (failure != null)
                    throw new Xunit.Sdk.XunitException(failure);
            }

            private static void Invoke()
            {
                AppDomain.CurrentDomain.SetData("failure", null);
                try
                {
                    ((MethodInfo)AppDomain.CurrentDomain.GetData("body")).Invoke(null, null);
                }
                catch (TargetInvocationException e)
                {
                    AppDomain.CurrentDomain.SetData("failure", e.InnerException.ToString());
                }
            }

            public void Dispose()
            {
                AppDomain.Unload(domain);
                service.Stop();
                File.Delete(configFile);
                if (madeSignIns)
                    File.Delete(signIns);
            }
        }

        private readonly StandIn standIn;

        public ViewpointTests(StandIn standIn)
        {
            this.standIn = standIn;
        }

        private static ViewpointConnectionSettings Settings(string password)
        {
            SdkUtilities.UseHTTPSForServices = false;
            return new ViewpointConnectionSettings { ConnectionId = "vp-" + password, UserName = "carol", Password = password, AppId = Guid.NewGuid().ToString(), EnterpriseId = EnterpriseID };
        }

        private static JObject Json(object reply)
        {
            return JObject.FromObject(reply);
        }

        [Fact]
        public void BridgeCreatesAFolderAndNamesItsPath()
        {
            standIn.Run(CreateFolderAndReadItsPath);
        }

        private static void CreateFolderAndReadItsPath()
        {
            ViewpointBridge bridge = new ViewpointBridge();
            ViewpointConnectionSettings settings = Settings("pa55");
            UpsertConnectionResult connected = bridge.UpsertConnection(settings);
            Assert.True(connected.Success, connected.DoNotAttemptReason);

            Assert.True((bool)Json(bridge.CreateFolder(new ViewpointBridge.CreateFolderInput { Settings = settings, ParentFolderId = FolderID.ToString(), Name = "Sheets" }))["Success"]);
            // A folder of the same name, whatever its case, is the one already there.
            bridge.CreateFolder(new ViewpointBridge.CreateFolderInput { Settings = settings, ParentFolderId = FolderID.ToString(), Name = "SHEETS" });

            SdkResult found = SdkQueryList.Search("(Name,Equals,Sheets)", FolderID, false, false, SdkAuthentication.GetToken("carol", "pa55", "", Guid.NewGuid()));
            string sheets = SdkQueryList.ResponseToDictionary((RalnoTo.QueryListService.QueryListResponseInfo)found.ResultObject).Single()["ID"];
            JObject path = Json(bridge.GetFolderName(new ViewpointBridge.GetFolderInput { Settings = settings, FolderId = sheets }));
            Assert.Equal(string.Join(Path.DirectorySeparatorChar.ToString(), "Berth 4", "Drawings", "Sheets"), (string)path["Name"]);
            Assert.Equal(SiteID, (Guid)Json(bridge.GetSiteId(new ViewpointBridge.GetSiteIdInput { Settings = settings, ProjectId = sheets }))["Id"]);
            Assert.Equal("Berth 4", (string)Json(bridge.GetFolderName(new ViewpointBridge.GetFolderInput { Settings = settings, FolderId = ProjectID.ToString(), IsProject = true }))["Name"]);
        }

        [Fact]
        public void BridgeListsTheProjectsOfASite()
        {
            standIn.Run(ListProjects);
        }

        private static void ListProjects()
        {
            ViewpointBridge bridge = new ViewpointBridge();
            JObject listing = Json(bridge.GetSubFolders(new ViewpointBridge.GetSubFoldersInput { Settings = Settings("pa55"), SiteId = SiteID.ToString() }));

            Assert.Equal(new[] { "Berth 4", "Berth 5" }, ((JArray)listing["SubFolders"]).Select(project => (string)project["Name"]).OrderBy(name => name));
            Assert.Empty((JArray)listing["Parents"]);
        }

        [Fact]
        public void WrongPasswordIsARefusedLogin()
        {
            standIn.Run(SignInWithWrongPassword);
        }

        private static void SignInWithWrongPassword()
        {
            UpsertConnectionResult result = new ViewpointBridge().UpsertConnection(Settings("guess"));

            Assert.False(result.Success);
            Assert.Equal(true, result.ExtraInformation["isUserInvalid"]);
            Assert.Contains("Unknown user name or wrong password", result.DoNotAttemptReason);
        }

        [Fact]
        public void NoAttemptWithoutAUserName()
        {
            ViewpointConnectionSettings settings = new ViewpointConnectionSettings { UserName = "", Password = "pa55" };
            string reason;

            Assert.False(new ViewpointDataSource(settings).ShouldAttemptConnection(null, new IIntegrationConnection[0], out reason));
            Assert.Equal("/ Password Is Empty", reason);
        }

        [Fact]
        public void IntegrationReadsAFolderThroughTheDataSourcesConnection()
        {
            standIn.Run(ReadFolder);
        }

        /// <summary>The data source's connection, handed to a new integration as the program does.</summary>
        private static ViewpointIntegration ConnectedIntegration(out IIntegrationConnection connection)
        {
            ViewpointConnectionSettings settings = Settings("pa55");
            ViewpointDataSource dataSource = new ViewpointDataSource(settings);
            string reason;
            Assert.True(dataSource.ShouldAttemptConnection(null, new IIntegrationConnection[0], out reason), reason);
            connection = dataSource.InitializeIntegrationConnection();
            ViewpointIntegration integration = new ViewpointIntegration();
            integration.TryConnect(new[] { connection }, null, null, null, false, settings.ConnectionId, null);
            return integration;
        }

        private static void ReadFolder()
        {
            ViewpointIntegration integration = ConnectedIntegration(out _);

            Assert.Equal("Drawings", integration.DownloadFile2(FolderID.ToString()));
            Assert.Equal("Berth 4", integration.DownloadFile2(ProjectID.ToString(), null, true));
            Assert.True(integration.FileExists(FolderID.ToString()));
            Assert.False(integration.FileExists(ProjectID.ToString()));
        }

        [Fact]
        public void NewDocumentTakesTheTransmittalNumber()
        {
            standIn.Run(UploadNewDocument);
        }

        private static void UploadNewDocument()
        {
            ConnectedIntegration(out IIntegrationConnection connection);
            ViewpointClient client = (ViewpointClient)connection.Connection;

            Assert.Equal("T-0042", client.UploadDocument(FolderID, Path.Combine(Path.GetTempPath(), "A-101.pdf"), "For review", "T-0042").Number);
        }

        [Fact]
        public void ProjectListsItsFolders()
        {
            standIn.Run(ListProjectFolders);
        }

        private static void ListProjectFolders()
        {
            ConnectedIntegration(out IIntegrationConnection connection);

            Assert.Equal(new[] { "Drawings" }, ((ViewpointClient)connection.Connection).GetDocumentContainers(ProjectID, true).Select(container => container.Name));
        }

        [Fact]
        public void IntegrationDeletesAFolder()
        {
            standIn.Run(DeleteFolder);
        }

        private static void DeleteFolder()
        {
            ViewpointIntegration integration = ConnectedIntegration(out IIntegrationConnection connection);
            string outdated = ((ViewpointClient)connection.Connection).CreateDocumentContainer(FolderID, "Outdated", false).ID.ToString();

            integration.DeleteFile2(outdated);

            Assert.False(integration.FileExists(outdated));
            Assert.True(integration.FileExists(FolderID.ToString()));
        }
    }
}
