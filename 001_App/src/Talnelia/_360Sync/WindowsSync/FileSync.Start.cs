using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App;
using Newtonsoft.Json;
using Talnelia._360Sync.Platform.Extension;
using WelvaVia.Logging;

namespace Talnelia._360Sync.WindowsSync
{
    /// <summary>
    /// The integration's state and its run: the configuration read from the config file, the
    /// connections the start loaded, and the mappings it syncs.
    /// </summary>
    public partial class FileSync : IIntegration
    {
        /// <summary>
        /// Logger shared with the static helpers; Initialize sets it.
        /// </summary>
        internal static Logger logger = Logger.INSTANCE;

        private static string temporaryDownloadDirectoryValue;
        private static bool isForgeRfioOrSubmittalDestValue;

        /// <summary>
        /// Exact file names never synced, and name endings (compared ignoring case) never synced.
        /// </summary>
        private static readonly HashSet<string> ignoredNames = new HashSet<string>();
        private static readonly List<string> reservedNames = new List<string>();

        /// <summary>
        /// The run's configuration, connections, logger, e-mail settings and arguments.
        /// </summary>
        private readonly App.SyncContext device = new App.SyncContext();

        private string fullPathValue;
        private bool timestampSyncFlag;
        private bool propagateDeletionsFlag;

        /// <summary>
        /// The mapping being synced and its two endpoints.
        /// </summary>
        internal ConfigFileSyncMapping Mapping { get; private set; }
        internal FolderInfo Context { get; private set; }

        /// <summary>
        /// Errors met during the run, in order.
        /// </summary>
        internal List<string> ErrorMessages { get; } = new List<string>();

        internal Dictionary<string, string> PendingValues { get; set; } = new Dictionary<string, string>();
        internal string LastMessage { get; set; }

        /// <summary>
        /// Run files of this configuration are kept in TempPathData under the config's name.
        /// </summary>
        internal string ConfigFile => device.Configuration?.FilePath;
        internal static string TempPathData => Path.Combine(Path.GetTempPath(), "360Sync");

        /// <summary>
        /// A "Publish_" config file (as Program.ParseConfig tells them apart) holds a model
        /// publish, any other a file sync. projectName is the configuration's display name.
        /// </summary>
        public IIntegrationConfig SetConfiguration(string configFile, out bool isPublishModel, out bool isIssueManagement, out string projectName)
        {
            isPublishModel = Path.GetFileName(configFile).Split('_')[0] == "Publish";
            isIssueManagement = false;
            string json = File.ReadAllText(configFile);
            IntegrationConfigBase config;
            if (isPublishModel)
            {
                device.ConfigPublishModel = JsonConvert.DeserializeObject<ConfigPublishModel>(json);
                projectName = device.ConfigPublishModel.DisplayName;
                config = device.ConfigPublishModel;
            }
            else
            {
                device.Configuration = JsonConvert.DeserializeObject<ConfigFileSync>(json);
                projectName = device.Configuration.DisplayName;
                config = device.Configuration;
            }
            config.FilePath = configFile;
            device.ConfigurationId = Path.GetFileNameWithoutExtension(configFile);
            return config;
        }

        /// <summary>
        /// File Sync stores no login components of its own: null, which every data source reads
        /// as nothing stored.
        /// </summary>
        public object[] GetLoginAuthorizationComponents(IntegrationExtensions.Requirements connectionType, bool useProcoreSandbox = false)
        {
            return null;
        }

        /// <summary>
        /// Hands each enabled mapping to the flow its endpoints take: issue-management mappings
        /// to SyncMapping; a mapping from an attachment handler or a Procore connection to
        /// SyncFolder (the source folder's files) or, when its source names a project, to
        /// SyncFolder2 (the project's items); a mapping between folder endpoints to the folder
        /// sync. Each mapping is recorded in the run log; one that fails is marked Failed and the
        /// run goes on. emailText lists the errors met. True when no mapping failed.
        /// </summary>
        public bool DoIntegration(out string emailText, bool isModelPublish = false, bool isIssueManagement = false)
        {
            bool success = true;
            using (FileSyncLogWriter logWriter = new FileSyncLogWriter(ConfigFile, isModelPublish, isIssueManagement, logger))
            {
                foreach (ConfigIssueManagementMapping mapping in isIssueManagement ? device.IssueManagement.Where(m => m.Enabled) : Enumerable.Empty<ConfigIssueManagementMapping>())
                {
                    using (FileSyncMappingLogWriter mappingLog = logWriter.LogMapping(mapping.MappingId, mapping.Name))
                    {
                        success &= RunMapping(mapping.Name, mappingLog, () =>
                        {
                            Context = new FolderInfo { Source = OpenEndPoint(mapping.SourceConnectionId), Destination = OpenEndPoint(mapping.DestinationConnectionId), SyncId = mapping.MappingId };
                            SyncMapping(mapping, mapping.Source.FilterCriteria, mappingLog, out IssueSummary summary);
                            mappingLog.IssueManagementCount(summary.TotalIssues);
                            return true;
                        });
                    }
                }
                foreach (ConfigFileSyncMapping mapping in (device.FileManagement ?? new List<ConfigFileSyncMapping>()).Where(m => m.Enabled))
                {
                    using (FileSyncMappingLogWriter mappingLog = logWriter.LogMapping(mapping.MappingId, mapping.Name))
                    {
                        success &= RunMapping(mapping.Name, mappingLog, () =>
                        {
                            Mapping = mapping;
                            Context = new FolderInfo { Source = OpenEndPoint(mapping.SourceConnectionId), Destination = OpenEndPoint(mapping.DestinationConnectionId), SyncId = mapping.MappingId };
                            Context.Stats = new SyncStatistics { Name = mapping.Name, ExecutionStart = DateTime.Now };
                            object source = Context.Source;
                            if (!(source is AttachmentHandlerBase) && !(source is ProcoreSyncConnection))
                            {
                                return SyncFolderMapping(mapping, mappingLog) != (int)Talnelia._360Sync.Platform.FourProjectsHelper.MappingStatus.Failed;
                            }
                            using (FileSyncFolderLogWriter folderLog = mappingLog.LogFolder(mapping.Source.FolderId))
                            {
                                if (string.IsNullOrEmpty(mapping.Source.ProjectId))
                                {
                                    SyncFolder(source, Context.Destination, mapping, folderLog);
                                }
                                else
                                {
                                    SyncFolder2(source, Context.Destination, mapping, folderLog);
                                }
                            }
                            return true;
                        });
                    }
                }
            }
            emailText = string.Join(Environment.NewLine, ErrorMessages);
            return success;
        }

        /// <summary>
        /// Runs one mapping's flow; an exception is recorded as an error of the mapping, and the
        /// mapping is marked Failed when the flow throws or reports failure.
        /// </summary>
        private bool RunMapping(string name, FileSyncMappingLogWriter mappingLog, Func<bool> flow)
        {
            bool succeeded;
            try
            {
                succeeded = flow();
            }
            catch (Exception ex)
            {
                ErrorEncountered(string.Format("Mapping {0}: {1}", name, ex.GetBaseException().Message), ex);
                succeeded = false;
            }
            if (!succeeded)
            {
                mappingLog.MarkTerminalStatus(FileSyncMappingTerminalStatus.Failed);
            }
            return succeeded;
        }

        /// <summary>
        /// An endpoint without a connection is a Windows folder; any other is the endpoint of the
        /// connection the start loaded under its id.
        /// </summary>
        private IIntegrationSource OpenEndPoint(string connectionId)
        {
            IIntegrationSource source;
            if (string.IsNullOrEmpty(connectionId))
            {
                source = new WindowsSyncIntegration();
            }
            else
            {
                IIntegrationConnection connection = (device.Connections ?? new IIntegrationConnection[0]).FirstOrDefault(c => c.ConnectionId == connectionId);
                source = connection?.Connection as IIntegrationSource
                    ?? throw new InvalidOperationException("No connection is loaded for " + connectionId);
            }
            source.Log = logger;
            return source;
        }

        internal sealed partial class SyncStatistics
        {
            public long CreatedFolders { get; set; }
            public long DeletedFolders { get; set; }
            public long RenamedFiles { get; set; }
        }

        /// <summary>
        /// How an endpoint syncs a folder's files; the endpoints take no options yet.
        /// </summary>
        internal sealed class SyncOptions
        {
            /// <summary>
            /// Number of files the folder holds.
            /// </summary>
            public int FileCount { get; set; }
        }
    }
}
