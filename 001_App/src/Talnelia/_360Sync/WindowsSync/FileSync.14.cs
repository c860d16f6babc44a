using System.Collections.Concurrent;
using System.Runtime.Remoting;
using System.Security.Cryptography;
using System.Transactions;
using System.Web.UI;
using System.Windows.Forms;
using Talnelia._360Sync;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : Talnelia._360Sync.Platform.Extension.IIntegration
    {

        /// <summary>
        /// Status strings are matched exactly and are case-sensitive. Any other value, including
        /// null, is recorded as an upload failure and counted in FailedCount.
        /// </summary>
        private void RecordFileOutcome(FileSyncFileLogWriter subLog, string status, ref ContractSyncCounts result)
        {
            switch (status)
            {
                case "Success":
                    subLog.TerminalStatus = FileSyncFileTerminalStatus.SuccessfulSyncAndUpload;
                    var curS = result;
                    int s = curS.UploadedCount;
                    curS.UploadedCount = s + 1;
                    return;

                case "Failed":
                    subLog.TerminalStatus = FileSyncFileTerminalStatus.FailureToLocateOnVault;
                    var curF = result;
                    int f = curF.UploadedCount;
                    curF.UploadedCount = f + 1;
                    return;

                case "Skipped":
                    subLog.TerminalStatus = FileSyncFileTerminalStatus.SkippedFileUnchangedSinceLastProcessed;
                    var curK = result;
                    int k = curK.SkippedCount;
                    curK.SkippedCount = k + 1;
                    return;

                // NotProcessed shares the skipped counter, so the totals cannot tell it apart from
                // an unchanged file.
                case "NotProcessed":
                    subLog.TerminalStatus = FileSyncFileTerminalStatus.NotProcessed;
                    var curNP = result;
                    int np = curNP.SkippedCount;
                    curNP.SkippedCount = np + 1;
                    return;

                default:
                    subLog.TerminalStatus = FileSyncFileTerminalStatus.FailureToUpload;
                    var curD = result;
                    int d = curD.FailedCount;
                    curD.FailedCount = d + 1;
                    return;
            }
        }
        

        /// <summary>
        /// Order matters: no contracts wins first. With no failures and no skips the result is "no
        /// files uploaded" even when uploads were counted, because this check runs before the
        /// upload checks. For example, 3 uploaded, 0 failed and 0 skipped returns
        /// SyncPerformedButNoContractFilesUploaded.
        /// </summary>
        private FileSyncFolderTerminalStatus DetermineContractStatus(ContractSyncCounts result)
        {
            if (result.ContractCount == 0)
            {
                return FileSyncFolderTerminalStatus.SyncNotPerformedNoContractsToProcess;
            }

            if (result.FailedCount == 0)
            {
                if (result.SkippedCount == 0)
                {
                    return FileSyncFolderTerminalStatus.SyncPerformedButNoContractFilesUploaded;
                }
            }

            if (result.FailedCount > 0 && result.UploadedCount > 0)
            {
                return FileSyncFolderTerminalStatus.SyncPerformedNotAllContractsUploaded;
            }

            if (result.UploadedCount > 0 && result.FailedCount == 0)
            {
                return FileSyncFolderTerminalStatus.SyncPerformedAllContractsUploaded;
            }

            // Reached when nothing was uploaded, or when there are skips and no failures and no
            // uploads.
            return FileSyncFolderTerminalStatus.SyncPerformedButNoContractFilesUploaded;
        }

        /// <summary>
        /// The equality check runs first, so a run with 0 successful out of 0 total counts as all
        /// successful. Partial success needs at least one failure: 2 successful, 0 failed and 5
        /// total falls through to the last branch.
        /// </summary>
        private FileSyncFolderTerminalStatus DetermineOverallStatus(int successful, int failed, int total)
        {
            if (successful == total)
            {
                return FileSyncFolderTerminalStatus.SyncPerformedAllSuccessful;
            }
            else if (successful > 0 && failed > 0)
            {
                return FileSyncFolderTerminalStatus.SyncPerformedNotAllSuccessful;
            }
            else
            {
                return FileSyncFolderTerminalStatus.SyncPerformedNoVaultFilesAndMetadataLocated;
            }
        }
    }
}
