/*
 * Turns per-file outcome strings into terminal log statuses and tallies them into a
 * ContractSyncCounts passed by reference. It then reduces counts to a folder-level terminal
 * status. RecordFileOutcome marks the log and changes the caller's counts in place, while
 * DetermineContractStatus and DetermineOverallStatus only read the numbers they are given.
 */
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
        /// null, is recorded as an upload failure and counted in Failed.
        /// </summary>
        private void RecordFileOutcome(FileSyncFileLogWriter subLog, string status, ref ContractSyncCounts result)
        {
            switch (status)
            {
                case "Success":
                    subLog.MarkTerminalStatus(FileSyncFileTerminalStatus.Success);
                    result.Successful++;
                    return;

                case "Failed":
                    subLog.MarkTerminalStatus(FileSyncFileTerminalStatus.NotProcessed);
                    result.Successful++;
                    return;

                case "Skipped":
                    subLog.MarkTerminalStatus(FileSyncFileTerminalStatus.NoSyncRequired);
                    result.Skipped++;
                    return;

                // Both "Skipped" and "NotProcessed" add to Skipped, so those files never reach
                // Failed or Successful.
                case "NotProcessed":
                    subLog.MarkTerminalStatus(FileSyncFileTerminalStatus.NotProcessed);
                    result.Skipped++;
                    return;

                default:
                    subLog.MarkTerminalStatus(FileSyncFileTerminalStatus.UnknownError);
                    result.Failed++;
                    return;
            }
        }
        

        /// <summary>
        /// Order matters: no contracts wins first. With no failures and no uploads the result is
        /// "no files uploaded"; 3 uploaded, 0 failed and 0 skipped returns Success.
        /// </summary>
        internal FileSyncFolderTerminalStatus DetermineContractStatus(ContractSyncCounts result)
        {
            // An empty contract returns here before any failure check, giving Completed rather
            // than Success or Failed.
            if (result.Total == 0)
            {
                return FileSyncFolderTerminalStatus.Completed;
            }

            if (result.Failed == 0)
            {
                // Zero failures with zero uploads returns Failed; for example, Total 2 with both
                // files skipped ends here.
                if (result.Successful == 0)
                {
                    return FileSyncFolderTerminalStatus.Failed;
                }
            }

            // Any mix of uploads and failures returns PartialSuccess; for example, 2 uploaded and
            // 1 failed.
            if (result.Failed > 0 && result.Successful > 0)
            {
                return FileSyncFolderTerminalStatus.PartialSuccess;
            }

            if (result.Successful > 0 && result.Failed == 0)
            {
                return FileSyncFolderTerminalStatus.Success;
            }

            // Reached when there are failures and no uploads.
            return FileSyncFolderTerminalStatus.Failed;
        }

        internal FileSyncFolderTerminalStatus DetermineOverallStatus(int successful, int failed, int total)
        {
            // Equality is tested first, so 0 successful out of 0 total counts as Success.
            if (successful == total)
            {
                return FileSyncFolderTerminalStatus.Success;
            }
            else if (successful > 0 && failed > 0)
            {
                return FileSyncFolderTerminalStatus.PartialSuccess;
            }
            else
            {
                // Every other case lands here, including 0 successful with 3 failed, and 2
                // successful out of 3 with no failures.
                return FileSyncFolderTerminalStatus.NotFound;
            }
        }
    }
}
