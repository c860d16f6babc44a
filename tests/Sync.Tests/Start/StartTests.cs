using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using App;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Repository;
using LicenseServer;
using Newtonsoft.Json.Linq;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync;
using WelvaVia.Logging;
using Xunit;

namespace Sync.Tests.Start
{
    /// <summary>
    /// The start behind the licence check: File Sync run as ExecuteSync runs it after the check
    /// (Initialize, SetConfiguration, SetConnections, DoIntegration) on a mapping between two local
    /// folders, the Windows-folder endpoint on both sides, through its folder sync; and the licence
    /// check itself against a licence server stand-in that refuses.
    /// </summary>
    public class StartTests
    {
        private sealed class Run
        {
            public bool Success;
            public string EmailText;
            public string Destination;
            public JObject Log;
            public string[] Errors;
        }

        private static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>
        /// Runs the mapping "Folders" from sourceFolder to a new folder. The run log goes to
        /// logs/&lt;config name&gt; under the working folder, which is made first (Mono maps the
        /// writer's backslashes for files but not for the folder it creates).
        /// </summary>
        private static Run SyncFolders(string sourceFolder)
        {
            string root = NewFolder();
            string destination = Directory.CreateDirectory(Path.Combine(root, "destination")).FullName;
            string name = "job-" + Guid.NewGuid().ToString("N");
            string config = Path.Combine(root, name + ".json");
            File.WriteAllText(config, new JObject(
                new JProperty("DisplayName", "Start test"),
                new JProperty("Mappings", new JArray(new JObject(
                    new JProperty("MappingId", "m1"), new JProperty("Name", "Folders"), new JProperty("Enabled", true),
                    new JProperty("Source", new JObject(new JProperty("FolderId", sourceFolder))),
                    new JProperty("Destination", new JObject(new JProperty("FolderId", destination))))))).ToString());
            string logs = Directory.CreateDirectory(Path.Combine("logs", name)).FullName;

            ILoggerRepository repository = LogManager.CreateRepository(name);
            MemoryAppender memory = new MemoryAppender();
            BasicConfigurator.Configure(repository, memory);
            IIntegration integration = new FileSync();
            integration.Initialize(new Logger(logs, LogManager.GetLogger(name, name), null), null, new string[0]);
            IIntegrationConfig read = integration.SetConfiguration(config, out bool isPublishModel, out bool isIssueManagement, out string projectName);
            integration.SetConnections(new IIntegrationConnection[0]);

            Run run = new Run { Destination = destination };
            run.Success = integration.DoIntegration(out run.EmailText, isPublishModel, isIssueManagement);
            Assert.Equal(config, read.FilePath);
            Assert.Equal("Start test", projectName);
            run.Log = JObject.Parse(File.ReadAllText(Directory.GetFiles(logs).Single()));
            run.Errors = memory.GetEvents().Where(e => e.Level == log4net.Core.Level.Error).Select(e => e.RenderedMessage).ToArray();
            return run;
        }

        /// <summary>
        /// The folder sync lists the source through the Windows endpoint, which opens each file
        /// as a probe with a size threshold, file mode, access and share that are hidden values
        /// (0): every file is at least 0 bytes and file mode 0 is out of range, so each file is
        /// reported as an error and left out, and nothing is copied. The folder's result code
        /// after applying its changes is a hidden value too (0), which the mapping's status roll-up
        /// reads as a failed folder: the mapping is marked Failed and the run reports failure,
        /// with no error text. The run log holds the mapping and its folder, complete with no
        /// files.
        /// </summary>
        [Fact]
        public void FolderMappingRunsAndIsLogged()
        {
            string source = NewFolder();
            File.WriteAllText(Path.Combine(source, "a.txt"), "alpha");
            File.WriteAllText(Path.Combine(source, "b.txt"), "beta");

            Run run = SyncFolders(source);

            Assert.False(run.Success);
            Assert.Equal("", run.EmailText);
            Assert.Empty(Directory.GetFiles(run.Destination));
            string outOfRange = Assert.Throws<ArgumentOutOfRangeException>(() => File.Open(Path.Combine(source, "a.txt"), 0, 0, 0)).Message;
            Assert.Equal(new[] { "a.txt" + outOfRange, "b.txt" + outOfRange }, run.Errors.OrderBy(e => e));
            JToken mapping = run.Log["mappings"].Single();
            Assert.Equal("Folders", (string)mapping["name"]);
            Assert.Equal((int)FileSyncMappingTerminalStatus.Failed, (int)mapping["terminal_status"]);
            JToken folder = mapping["root_folders"].Single();
            Assert.Equal(source, (string)folder["folder_path"]);
            Assert.Equal(0, (int)folder["num_files"]);
            Assert.Empty(folder["files"]);
            Assert.Equal((int)FileSyncFolderTerminalStatus.Completed, (int)folder["terminal_status"]);
            Assert.True((bool)run.Log["is_complete"]);
        }

        [Fact]
        public void MissingSourceFolderFailsTheMapping()
        {
            string source = Path.Combine(NewFolder(), "missing");

            Run run = SyncFolders(source);

            Assert.False(run.Success);
            Assert.StartsWith("Mapping Folders: ", run.EmailText);
            Assert.Contains(source, run.EmailText);
            JToken mapping = run.Log["mappings"].Single();
            Assert.Equal((int)FileSyncMappingTerminalStatus.Failed, (int)mapping["terminal_status"]);
            Assert.Equal((int)FileSyncFolderTerminalStatus.Failed, (int)mapping["root_folders"].Single()["terminal_status"]);
        }

        /// <summary>
        /// The check has no valid licence, so it fails. Its request to the server never leaves:
        /// the name of the tracking header it adds is a hidden text (empty), which HttpHeaders
        /// refuses. The status report it stores next builds the machine key with a hidden search
        /// text (empty), which string.Replace refuses.
        /// </summary>
        [Fact]
        public void LicenceCheckFailsAndAsksNoServer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (LicenseServerStandIn server = new LicenseServerStandIn(port))
            using (ManualResetEventSlim finished = new ManualResetEventSlim())
            {
                LorbenixClient.ApiKey = server.BaseAddress;
                LicenseManager.Activate("360 Sync for Windows", null, "360 Sync for Windows", "1.0", onLicenseCheckProcessingComplete: valid => finished.Set());

                Assert.False(LicenseManager.CheckLicense(false, null, "entitlement-1", "secret-1", false));
                Assert.True(finished.Wait(TimeSpan.FromSeconds(30)));
                Assert.Empty(server.Requests);
                Assert.Throws<ArgumentException>(() => LicenseManager.BuildStatusReport());
            }
        }
    }
}
