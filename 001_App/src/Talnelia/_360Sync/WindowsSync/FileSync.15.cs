/*
 * Supplies this integration's fixed name, the connection IDs it needs, license and logger setup,
 * and the per-mapping migration of contracts into a destination. It also has two helpers: one
 * turns a URL-encoded action name into a destination kind, and one reads an XML file to find its
 * first allowed element name. Initialize stores the logger in a static field that MigrateContracts
 * and its helpers write to, so Initialize has to run before any migration. Several of the
 * properties are static, so every FileSync instance in the process shares them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using App;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using WelvaVia.Logging;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        /// <summary>
        /// This is static, so every FileSync instance reads and writes the same download directory.
        /// </summary>
        private static string TemporaryDownloadDirectory
        {
            get { return temporaryDownloadDirectoryValue; }
            set { temporaryDownloadDirectoryValue = value; }
        }

        /// <summary>
        /// This is static, so every FileSync instance shares the same flag.
        /// </summary>
        private static bool IsForgeRFIOrSubmittalDest
        {
            get { return isForgeRfioOrSubmittalDestValue; }
            set { isForgeRfioOrSubmittalDestValue = value; }
        }

        private bool TimestampSyncEnabled
        {
            get { return timestampSyncFlag; }
            set { timestampSyncFlag = value; }
        }

        private bool PropagateDeletionsEnabled
        {
            get { return propagateDeletionsFlag; }
            set { propagateDeletionsFlag = value; }
        }

        public string FullPath
        {
            get { return fullPathValue; }
            set { fullPathValue = value; }
        }
        public string Name { get { return "File Sync"; } }
        /// <summary>
        /// Connection IDs come from only one mapping kind, in this order: issue mappings if
        /// present, otherwise publish-model mappings, otherwise file mappings. Null IDs are
        /// dropped, and duplicates are kept.
        /// </summary>
        public List<string> RequiredConnectionIds
        {
            get
            {
                if (device?.IssueManagement != null)
                    return device.IssueManagement.Select(m => m.SourceConnectionId)
                        .Concat(device.IssueManagement.Select(m => m.DestinationConnectionId))
                        .Where(c => c != null).ToList();
                else if (device?.PublishModelManagement != null)
                    return device.PublishModelManagement.Select(m => m.ConnectionId)
                        .Where(c => c != null).ToList();
                // OneTimeBackup mappings do not add their source connection here, but every file
                // mapping still adds its destination connection.
                return device.FileManagement.Where(m => m.SyncType != ConfigFileSyncMapping.SyncTypes.OneTimeBackup).Select(m => m.SourceConnectionId)
                    .Concat(device.FileManagement.Select(m => m.DestinationConnectionId))
                    .Where(c => c != null).ToList();
            }
        }
        public bool RequiredConnectionsMustBeConnected { get { return true; } }
        public bool IsCloudTokenExpired { get; set; }

        /// <summary>
        /// The license data is verified first, and only then are the pro settings saved, with their
        /// log output tracked under the RV360 log type.
        /// </summary>
        public void SetLicenseData(string licenseData, ReportFeatureUsage reportFeatureUsage)
        {
            LicenseVerificationHelper.VerifyData(licenseData);
            device.SaveProSettings(log => Log.Track(LogType.RV360, log));
        }

        /// <summary>
        /// The static logger is shared by all instances, so the most recent call sets the logger
        /// used everywhere.
        /// </summary>
        public void Initialize(Logger logger, IEmailSettings emailSettings, string[] args)
        {
            device.Logger = logger;
            device.EmailSettings = emailSettings;
            device.Args = args;
            FileSync.logger = logger;
        }

        /// <summary>
        /// Returns null for a null or empty name.
        /// </summary>
        private string ResolveDestinationKind(string createActionName)
        {
            if (string.IsNullOrEmpty(createActionName))
                return null;

            // The name is decoded twice so that double-encoded names still match. For example,
            // "%252Fissues%252F7" becomes "%2Fissues%2F7", then "/issues/7", which maps to
            // "Issue". The prefix checks are case-sensitive.
            var issueID = WebUtility.UrlDecode(WebUtility.UrlDecode(createActionName));
            if (issueID.StartsWith("/issues/") || issueID.StartsWith("/i/"))
                return "Issue";
            else if (issueID.StartsWith("/rfi/"))
                return "RFI";
            else if (issueID.StartsWith("/item/") || issueID.StartsWith("/items/"))
                return "Item";
            else if (issueID.StartsWith("/submittals/"))
                return "Submittal";

            // Any other path is returned as its decoded text passed through
            // TextFormatter.ToTitleCase.
            return TextFormatter.ToTitleCase(issueID);
        }

        /// <summary>
        /// Each source contract gets its own log folder. Its folders are synced, and then its files
        /// if any are pending. The per-contract result feeds the update, error and skip counters,
        /// which decide the status returned for the whole mapping.
        /// </summary>
        private FileSyncFolderTerminalStatus MigrateContracts(object sourceEndpoint, object destEndpoint, ConfigFileSyncMapping mapping, FileSyncFolderLogWriter folderWriter)
        {
            #region Initialize Environment
            var mappingContext = new ContractMappingContext();
            mappingContext.Owner = this;
            mappingContext.Mapping = mapping;

            logger.Info(string.Format("Executing MigrateContracts on mapping {0}", mapping));

            // This counts every contract attempted, including those later skipped or failed, and
            // DetermineOverallStatus receives it as the total.
            var operationCount = 0;

            var updateCount = 0;
            var errorCount = 0;
            var skipCount = 0;

            try
            {
                // Get contracts from the source project.
                var contracts = GetChildObjects(sourceEndpoint, mappingContext.Mapping);
                logger.Info(string.Format("Sending contracts to the Migrator: {0}", contracts.Count));
                #endregion

                #region Loop Over Contracts
                // Run the migration for each contract.
                foreach (var sourceContract in contracts)
                {
                    var itemContext = new ItemContext();
                    itemContext.Context = mappingContext;
                    operationCount += 1;
                    itemContext.Options = BuildItemDescriptor(sourceContract);

                    var log = folderWriter.LogFolder(itemContext.Options.Name);
                    try
                    {
                        #region Determine Destination Path
                        string destinationPath = string.Empty;
                        // The destination path depends on the endpoint type. An attachment handler
                        // resolves it with retries, and a Procore connection uses ResolveSyncPath.
                        // Any other endpoint keeps the empty string, which is not null, so the
                        // contract still proceeds.
                        itemContext.Item = destEndpoint as AttachmentHandlerBase;
                        if (itemContext.Item != null)
                        {
                            destinationPath = ExecuteWithRetry<string>(new Func<string>(itemContext.ResolvePath),
                                "Determining the destination path for contract " + itemContext.Options.Name + ".");
                        }
                        else
                        {
                            var procoreEndpoint = destEndpoint as ProcoreSyncConnection;
                            if (procoreEndpoint != null)
                            {
                                destinationPath = ResolveSyncPath(procoreEndpoint, itemContext.Context.Mapping, itemContext.Options);
                            }
                        }
                        // A null path means the contract is skipped: its log is marked Completed
                        // and it counts as a skip.
                        if (destinationPath == null)
                        {
                            logger.Warn("Could not determine the destination path for contract " + itemContext.Options.Name + ".");
                            log.MarkTerminalStatus(FileSyncFolderTerminalStatus.Completed);
                            ++skipCount;

                            continue;
                        }
                        #endregion

                        #region Handle Upload On Contract
                        // The first pass writes into the contract's own log, and its counts become
                        // the running totals for the contract.
                        var folderCounts = SyncFolderFiles(sourceEndpoint, destEndpoint, itemContext.Context.Mapping,
                            itemContext.Options.Id, destinationPath, log, itemContext.Options.Name);
                        logger.Info(string.Format("Folders of contract {0}: {1} updated, {2} processed.",
                            itemContext.Options.Name, folderCounts.Successful, folderCounts.Total));
                        // Only when files are pending does a second SyncFolderFiles pass run,
                        // logged under a nested "Files" folder.
                        if (HasPendingFiles(sourceEndpoint, itemContext.Context.Mapping, itemContext.Options.Id, itemContext.Options))
                        {
                            using (var fileLog = log.LogFolder("Files"))
                            {
                                var fileCounts = SyncFolderFiles(sourceEndpoint, destEndpoint, itemContext.Context.Mapping,
                                    itemContext.Options.Id, destinationPath, fileLog, itemContext.Options.Name);
                                logger.Info(string.Format("Files of contract {0}: {1} updated, {2} processed.",
                                    itemContext.Options.Name, fileCounts.Successful, fileCounts.Total));
                                // With Total 0 the status is Completed. With 4 total and 0 failed
                                // it is Success. With 4 total, 1 failed and 3 successful it is
                                // PartialSuccess. With no successes and at least one failure it is
                                // Failed.
                                var fileStatus = fileCounts.Total == 0 ? FileSyncFolderTerminalStatus.Completed
                                    : fileCounts.Failed == 0 ? FileSyncFolderTerminalStatus.Success
                                    : fileCounts.Successful > 0 ? FileSyncFolderTerminalStatus.PartialSuccess
                                    : FileSyncFolderTerminalStatus.Failed;
                                fileLog.MarkTerminalStatus(fileStatus);
                                // The file counts are added to the folder counts so that the
                                // contract status covers both passes.
                                folderCounts.Total = folderCounts.Total + fileCounts.Total;
                                folderCounts.Successful = folderCounts.Successful + fileCounts.Successful;
                                folderCounts.Failed = folderCounts.Failed + fileCounts.Failed;
                            }
                        }
                        #endregion

                        #region Clean Up
                        // Success raises updateCount and Failed raises errorCount. Every other
                        // status, such as PartialSuccess or Completed, counts as a skip.
                        var contractStatus = DetermineContractStatus(folderCounts);
                        log.MarkTerminalStatus(contractStatus);
                        if (contractStatus == FileSyncFolderTerminalStatus.Success)
                        {
                            ++updateCount;
                        }
                        else if (contractStatus == FileSyncFolderTerminalStatus.Failed)
                        {
                            ++errorCount;
                        }
                        else // we didn't upload.
                        {
                            ++skipCount;
                        }
                        #endregion
                    }
                    catch (Exception exc)
                    {
                        // An exception inside one contract is logged and the contract is marked
                        // Failed, but it raises skipCount rather than errorCount, so it alone does
                        // not force the mapping to Failed. The loop then moves on to the next
                        // contract.
                        logger.Error(string.Format("Failed to migrate contract {0}.\n{1}", 
                            itemContext.Options.Name,
                            exc.ToString()
                        ));
                        log.MarkTerminalStatus(FileSyncFolderTerminalStatus.Failed);
                        ++skipCount;
                    }
                    finally
                    {
                        // The contract log is disposed here on every path, including the continue
                        // taken for a null destination path.
                        if (log != null)
                        {
                            log.Dispose();
                        }
                    }
                }
                #endregion

                #region Finalize Environment
                FileSyncFolderTerminalStatus status;
                // Any contract whose status came back Failed makes the whole mapping Failed.
                // Otherwise the status comes from the update, skip and total counts.
                if (errorCount > 0)
                {
                    status = FileSyncFolderTerminalStatus.Failed;
                }
                else
                {
                    status = DetermineOverallStatus(updateCount, skipCount, operationCount);
                }
                folderWriter.MarkTerminalStatus(status);

                return status;
                #endregion
            }
            catch (Exception exc)
            {
                // Failures outside the per-contract handling, such as when listing the contracts,
                // are logged and rethrown, and the folder writer is not given a status.
                logger.Error("MigrateContracts failed: " + exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Reads nodes in document order and returns the name of the first node whose Name is in
        /// allowedElementNames. It returns an empty string if none matches, or if reading fails
        /// after the message box is shown. File.Open is outside the try, so a file that cannot be
        /// opened throws to the caller instead.
        /// </summary>
        private static string FindAllowedRootElement(string path)
        {
            string rootElement = "";
            FileStream stream = File.Open(path, FileMode.Open);
            try
            {
                using (XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings()))
                {
                    while (reader.Read())
                    {
                        string elementName = reader.Name;
                        if (allowedElementNames.Contains(elementName))
                        {
                            rootElement = elementName;
                            break;
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show(string.Format("The file {0} could not be read.", Path.GetFileName(path)), "File Sync");
            }
            finally
            {
                // Closing here means the stream is released even when the reader throws partway
                // through.
                stream.Close();
            }
            return rootElement;
        }
    }
}
