/*
 * Holds the data types FileSync uses to report on a sync run and to describe storage.
 * SyncStatistics exposes its counters through public properties. It combines them with mapping and
 * project details from the caller into a FileSyncSummary, stamped with the licensed user id,
 * timing and the assembly version. StorageInformation checks folder-layout limits when it is
 * converted to text. FileSyncInfo groups a sync index with its file name, sync id and source file
 * name.
 */
namespace Talnelia._360Sync.WindowsSync
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Talnelia._360Sync.Common;
    using Talnelia._360Sync.Platform.Extension;
    using System.Linq;
    using App;

    public partial class FileSync : IIntegration
    {
        internal sealed partial class SyncStatistics
        {
            /// <summary>
            /// Each property below only reads and writes one private counter field, paired exactly
            /// as written; for example, DownloadBytes stores its value in succeededCount.
            /// </summary>
            public long DownloadBytes
            {
                get { return succeededCount; }
                set { succeededCount = value; }
            }

            public TimeSpan UploadTransferTime
            {
                get { return cumulativeDuration; }
                set { cumulativeDuration = value; }
            }

            public long UploadFiles
            {
                get { return failedCount; }
                set { failedCount = value; }
            }

            public long UploadBytes
            {
                get { return skippedCount; }
                set { skippedCount = value; }
            }

            public long NewFiles
            {
                get { return retryCount; }
                set { retryCount = value; }
            }

            public long UpdatedFiles
            {
                get { return createdCount; }
                set { createdCount = value; }
            }

            public long DeletedFiles
            {
                get { return updatedCount; }
                set { updatedCount = value; }
            }

            public long SkippedFiles
            {
                get { return deletedCount; }
                set { deletedCount = value; }
            }

            public long UnchangedFiles
            {
                get { return bytesSent; }
                set { bytesSent = value; }
            }

            public long FailedFiles
            {
                get { return bytesReceived; }
                set { bytesReceived = value; }
            }

            /// <summary>
            /// Copies the counters and the caller's arguments into a new summary. Status, SyncType
            /// and MappingName are not set here, so a caller that needs them must fill them in.
            /// Both project items default to null.
            /// </summary>
            public FileSyncSummary CreateSummary(Guid mappingId, string source, string destination, string syncProjectName, string syncProjectId, ChildItem sourceProject = null, ChildItem destinationProject = null)
            {
                var summary = new FileSyncSummary();
                summary.MappingId = mappingId;
                // The licensed user id is turned into a Guid by Functions.ConvertToGuid before it
                // is stored.
                summary.UserId = Functions.ConvertToGuid(LicenseManager.UserId);
                summary.Source = source;
                summary.Destination = destination;
                summary.ExecutionStartAt = this.ExecutionStart;
                summary.ExecutionFinishAt = this.ExecutionFinish;
                // Elapsed time is derived from the two stamps: a start of 10:00:00 and a finish of
                // 10:02:30 give 00:02:30. If ExecutionFinish is earlier than ExecutionStart, the
                // span comes out negative.
                summary.TotalTimeTaken = this.ExecutionFinish - this.ExecutionStart;
                // SyncDate is local wall-clock time taken when the summary is built, not the
                // finish stamp.
                summary.SyncDate = DateTime.Now;
                // The version is read from the assembly that contains FileSync, whichever caller
                // builds the summary.
                summary.CurrentAppVersion = typeof(FileSync).Assembly.GetName().Version.ToString();
                // File counts are narrowed to int while byte sizes stay long. In an unchecked
                // context, a count above int.MaxValue would wrap around to a negative number.
                summary.DownloadFiles = (int)this.DownloadFiles;
                summary.DownloadSize = this.DownloadBytes;
                summary.UploadFiles = (int)this.UploadFiles;
                summary.UploadSize = this.UploadBytes;
                summary.NewFiles = (int)this.NewFiles;
                summary.UpdatedFiles = (int)this.UpdatedFiles;
                summary.UnchangedFiles = (int)this.UnchangedFiles;
                summary.DeletedFiles = (int)this.DeletedFiles;
                summary.SkippedFiles = (int)this.SkippedFiles;
                summary.FailedFiles = (int)this.FailedFiles;
                summary.SyncProjectName = syncProjectName;
                summary.SyncProjectId = syncProjectId;
                summary.SourceProject = sourceProject;
                summary.DestinationProject = destinationProject;
                return summary;
            }
        }

        internal sealed class FileSyncSummary
        {
            public Guid MappingId { get; set; }
            public Guid UserId { get; set; }
            public string Source { get; set; }
            public string Destination { get; set; }
            public DateTime ExecutionStartAt { get; set; }
            public DateTime ExecutionFinishAt { get; set; }
            public TimeSpan TotalTimeTaken { get; set; }
            public DateTime SyncDate { get; set; }
            public string CurrentAppVersion { get; set; }
            public int DownloadFiles { get; set; }
            public long DownloadSize { get; set; }
            public int UploadFiles { get; set; }
            public long UploadSize { get; set; }
            public int NewFiles { get; set; }
            public int UpdatedFiles { get; set; }
            public int UnchangedFiles { get; set; }
            public int DeletedFiles { get; set; }
            public int SkippedFiles { get; set; }
            public int FailedFiles { get; set; }
            public string Status { get; set; }
            public string SyncType { get; set; }
            public string SyncProjectName { get; set; }
            public string SyncProjectId { get; set; }
            public string MappingName { get; set; }
            public ChildItem SourceProject { get; set; }
            public ChildItem DestinationProject { get; set; }
        }

        /// <summary>
        /// Describes a folder layout. Its validity is reported only through ToString.
        /// </summary>
        internal struct StorageInformation
        {
            public int FilesPerFolder { get; set; }

            public int FolderLevels { get; set; }

            public string Message { get; set; }

            /// <summary>
            /// Only upper bounds are tested: FilesPerFolder above 65535 and FolderLevels above 4.
            /// Negative values and Message are never examined. With FilesPerFolder 70000 and
            /// FolderLevels 5, the result has three lines: the header, then one line for each
            /// invalid field.
            /// </summary>
            public override string ToString()
            {
                var retval = new List<string>();

                if (this.FilesPerFolder > 65535)
                    retval.Add($"Invalid FilesPerFolder : {this.FilesPerFolder}");

                if (this.FolderLevels > 4)
                    retval.Add($"Invalid FolderLevels : {this.FolderLevels}");

                if (retval.Any())
                {
                    // The header is inserted after both checks, so it appears only when at least
                    // one check has failed, and it always comes first.
                    retval.Insert(0, "Storage information is not valid.");
                    return string.Join(Environment.NewLine, retval);
                }
                else
                    return "Valid";
            }
        }

        /// <summary>
        /// Bundles the SyncIndex with the index file name, the sync id and the source file name as
        /// a single value type.
        /// </summary>
        internal struct FileSyncInfo
        {
            public SyncIndex SyncIndex { get; set; }
            public string IndexFileName { get; set; }
            public string SyncId { get; set; }
            public string SourceFileName { get; set; }
        }
    }
}
