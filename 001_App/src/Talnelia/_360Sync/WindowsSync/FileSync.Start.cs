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
        /// File Sync needs no login of its own, so it has no authorization components.
        /// </summary>
        public object[] GetLoginAuthorizationComponents(IntegrationExtensions.Requirements connectionType, bool useProcoreSandbox = false)
        {
            return Array.Empty<object>();
        }

        /// <summary>
        /// Copies, for each enabled mapping, the files the source endpoint lists in the source
        /// folder into the destination folder, and records every mapping, folder and file in the
        /// run log. A mapping that fails is marked Failed and the run goes on; emailText lists the
        /// failures. True when no mapping failed.
        /// </summary>
        public bool DoIntegration(out string emailText, bool isModelPublish = false, bool isIssueManagement = false)
        {
            bool success = true;
            using (FileSyncLogWriter logWriter = new FileSyncLogWriter(ConfigFile, isModelPublish, isIssueManagement, logger))
            {
                foreach (ConfigFileSyncMapping mapping in device.Configuration.Mappings.Where(m => m.Enabled))
                {
                    Mapping = mapping;
                    using (FileSyncMappingLogWriter mappingLog = logWriter.LogMapping(mapping.MappingId, mapping.Name))
                    using (FileSyncFolderLogWriter folderLog = mappingLog.LogFolder(mapping.Source.FolderId))
                    {
                        try
                        {
                            Context = new FolderInfo { Source = OpenEndPoint(mapping.Source), Destination = OpenEndPoint(mapping.Destination), SyncId = mapping.MappingId };
                            FileEntry4[] items = Context.Source.GetFileItems(mapping.Source.FolderId, mapping);
                            folderLog.UpdateFolder(folder => { folder.FolderPath = mapping.Source.FolderId; folder.NumFiles = items.Length; });
                            foreach (FileEntry4 item in items)
                            {
                                CopyFile(item, mapping, folderLog);
                            }
                        }
                        catch (Exception ex)
                        {
                            success = false;
                            string message = string.Format("Mapping {0}: {1}", mapping.Name, ex.GetBaseException().Message);
                            logger.Error(message, ex);
                            ErrorMessages.Add(message);
                            folderLog.MarkTerminalStatus(FileSyncFolderTerminalStatus.Failed);
                            mappingLog.MarkTerminalStatus(FileSyncMappingTerminalStatus.Failed);
                        }
                    }
                }
            }
            emailText = string.Join(Environment.NewLine, ErrorMessages);
            return success;
        }

        private void CopyFile(FileEntry4 item, ConfigFileSyncMapping mapping, FileSyncFolderLogWriter folderLog)
        {
            using (FileSyncFileLogWriter fileLog = folderLog.LogFile(item.FileName, item.FileSize ?? 0))
            {
                try
                {
                    Context.Destination.CopyItemToFolder(mapping.Destination.FolderId, item.SourceFileId, new FileSyncInfo { SyncId = mapping.MappingId, SourceFileName = item.FileName }, null, false);
                    fileLog.MarkTerminalStatus(FileSyncFileTerminalStatus.Success);
                }
                catch (Exception ex)
                {
                    logger.Error(string.Format("File {0}: {1}", item.FileName, ex.Message), ex);
                    fileLog.MarkTerminalStatus(FileSyncFileTerminalStatus.UnknownError);
                }
            }
        }

        /// <summary>
        /// An endpoint without a connection is a Windows folder; any other is the endpoint of the
        /// connection the start loaded under its id.
        /// </summary>
        private IIntegrationSource OpenEndPoint(ConfigFileSyncMappingEndPoint endPoint)
        {
            IIntegrationSource source;
            if (string.IsNullOrEmpty(endPoint.ConnectionId))
            {
                source = new WindowsSyncIntegration();
            }
            else
            {
                IIntegrationConnection connection = (device.Connections ?? new IIntegrationConnection[0]).FirstOrDefault(c => c.ConnectionId == endPoint.ConnectionId);
                source = connection?.Connection as IIntegrationSource
                    ?? throw new InvalidOperationException("No connection is loaded for " + endPoint.ConnectionId);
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
