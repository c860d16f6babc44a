/*
 * Collects the counters and timings of one sync run and turns them into a multi-line text report.
 * Subtract compares two snapshots of the same counters and returns the change between them, so a
 * report can cover one interval instead of the running totals. BuildReport is where the report
 * text is made, and ToString calls it without forcing output. Short idle runs produce an empty
 * string, which lets callers skip logging them.
 */
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using Newtonsoft.Json;
using PnP.Framework;
using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Mime;
using System.Runtime.Remoting.Messaging;
using System.Security.AccessControl;
using System.Security.Policy;
using System.Text;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        internal sealed partial class SyncStatistics
        {
            /// <summary>
            /// Each property only reads or writes its backing field and does no checking, so values
            /// such as negative counts are stored as given.
            /// </summary>
            public string Name { get { return label; } set { label = value; } }
            public DateTime ExecutionStart { get { return executionStart; } set { executionStart = value; } }
            public DateTime ExecutionFinish { get { return executionFinish; } set { executionFinish = value; } }
            public TimeSpan FileScanTime { get { return elapsedTime; } set { elapsedTime = value; } }
            public TimeSpan DownloadTransferTime { get { return downloadTransferTime; } set { downloadTransferTime = value; } }
            public long DownloadFiles { get { return downloadFiles; } set { downloadFiles = value; } }

            /// <summary>
            /// Name and both execution times are copied from current, and every counter and
            /// duration becomes current minus previous. For example, 10 downloaded files now and 7
            /// before gives DownloadFiles 3. The result is negative if previous is the later
            /// snapshot.
            /// </summary>
            public static SyncStatistics Subtract(SyncStatistics current, SyncStatistics previous)
            {
                return new SyncStatistics
                {
                    Name = current.Name,
                    ExecutionStart = current.ExecutionStart,
                    ExecutionFinish = current.ExecutionFinish,
                    FileScanTime = current.FileScanTime.Subtract(previous.FileScanTime),
                    DownloadTransferTime = current.DownloadTransferTime.Subtract(previous.DownloadTransferTime),
                    DownloadFiles = current.DownloadFiles - previous.DownloadFiles,
                    DownloadBytes = current.DownloadBytes - previous.DownloadBytes,
                    UploadTransferTime = current.UploadTransferTime.Subtract(previous.UploadTransferTime),
                    UploadFiles = current.UploadFiles - previous.UploadFiles,
                    UploadBytes = current.UploadBytes - previous.UploadBytes,
                    CreatedFolders = current.CreatedFolders - previous.CreatedFolders,
                    DeletedFolders = current.DeletedFolders - previous.DeletedFolders,
                    DeletedFiles = current.DeletedFiles - previous.DeletedFiles,
                    SkippedFiles = current.SkippedFiles - previous.SkippedFiles,
                    RenamedFiles = current.RenamedFiles - previous.RenamedFiles,
                    FailedFiles = current.FailedFiles - previous.FailedFiles
                };
            }

            /// <summary>
            /// Calls BuildReport without forcing, so quiet runs convert to an empty string.
            /// </summary>
            public override string ToString()
            {
                return BuildReport(false);
            }

            public string BuildReport(bool forceLog)
            {
                // Only transfers count as activity here. A run that only deleted, renamed or
                // skipped files still gets the short report without the detail block.
                bool runOnce = DownloadFiles > 0 || UploadFiles > 0;
                TimeSpan dif = ExecutionFinish.Subtract(ExecutionStart);
                if (!forceLog && !runOnce)
                {
                    // An idle run of 0.8 seconds returns "" unless forceLog is set. A 3-second
                    // idle run still reports its timing lines.
                    if (dif.TotalSeconds <= 1) return "";
                }

                // Uses the invariant culture with escaped separators, so durations print as
                // 00:02:05.1234 whatever the machine locale.
                string backFormat = @"hh\:mm\:ss\.ffff";
                string beginLine = "\r\n                  ";
                StringBuilder result = new StringBuilder().Append("EXECUTION: " + Name);
                result.Append(beginLine + "EXECUTION START:   " + ExecutionStart.ToString());
                result.Append(beginLine + "EXECUTION FINISH:  " + ExecutionFinish.ToString());
                result.Append(beginLine + "ELAPSED TIME:      " + dif.ToString(backFormat, CultureInfo.InvariantCulture));
                result.Append(beginLine + "FILE SCAN TIME:    " + FileScanTime.ToString(backFormat, CultureInfo.InvariantCulture));

                if (runOnce)
                {
                    result.Append(beginLine + "DOWNLOAD  TIME:    " + DownloadTransferTime.ToString(backFormat, CultureInfo.InvariantCulture));
                    result.Append(beginLine + "DOWNLOAD FILES:    " + DownloadFiles);
                    // Integer division rounds down, so 1500 bytes shows as 1 KB.
                    result.Append(beginLine + "DOWNLOAD KB:       " + (DownloadBytes / 1024).ToString("N0"));
                    // The divisor is at least one second, which avoids dividing by zero when no
                    // time was recorded. For example, 2,048,000 bytes moved in 0.5 s are counted
                    // over 1 s and give 2,000.00 KB/sec instead of 4,000.
                    double downloadRate = (double)DownloadBytes / Math.Max(DownloadTransferTime.TotalSeconds, 1.0) / 1024.0;
                    result.Append(beginLine + "DOWNLOAD KB/SEC:   " + downloadRate.ToString("N2"));
                    result.Append(beginLine + "UPLOAD    TIME:    " + UploadTransferTime.ToString(backFormat, CultureInfo.InvariantCulture));
                    result.Append(beginLine + "UPLOAD FILES:      " + UploadFiles);
                    result.Append(beginLine + "UPLOAD KB:         " + (UploadBytes / 1024).ToString("N0"));
                    // Uses the same one-second floor as the download rate, so an upload with zero
                    // recorded time reports bytes/1024 as its rate.
                    double uploadRate = (double)UploadBytes / Math.Max(UploadTransferTime.TotalSeconds, 1.0) / 1024.0;
                    result.Append(beginLine + "UPLOAD KB/SEC:     " + uploadRate.ToString("N2"));
                    result.Append(beginLine + "CREATED FOLDERS:   " + CreatedFolders);
                    result.Append(beginLine + "DELETED FOLDERS:   " + DeletedFolders);
                    result.Append(beginLine + "SKIPPED FILES:     " + SkippedFiles);
                    result.Append(beginLine + "DELETED FILES:     " + DeletedFiles);
                    result.Append(beginLine + "RENAMED FILES:     " + RenamedFiles);
                    result.Append(beginLine + "FAILED FILES:      " + FailedFiles);
                }
                return result.ToString();
            }
        }
    }
}
