/*
 * Declares the contract an integration source exposes to the sync code: identity and capability
 * properties, Initialize and Shutdown, a connect step that takes connection objects and paths,
 * file and folder operations, name encoding, and item filtering checks. Most file operations take
 * optional refresh and isTarget flags that default to false. The interface is internal, so it can
 * only be implemented and used inside its own assembly.
 */
using WelvaVia.Logging;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync;
using static Talnelia._360Sync.WindowsSync.FileSync;

namespace App
{
    internal interface IIntegrationSource
    {
        string IntegrationName {
            get;
        }
        /// <summary>
        /// Reports a System.Type object rather than an instance, written fully qualified because no
        /// using System directive is present.
        /// </summary>
        System.Type ConnectionType2 {
            get;
        }
        IntegrationExtensions.Requirements Requirements {
            get;
        }
        string[] RequiredFiles {
            get;
        }
        bool IsEnabled {
            get;
        }
        bool SupportsUpload {
            get;
        }
        void Initialize();
        void Shutdown();
        bool IsConnected {
            get;
        }
        /// <summary>
        /// Returns a bool for the connect result; mappingId defaults to null when callers omit it.
        /// </summary>
        bool TryConnect(IIntegrationConnection[] connections, string folderPath, string path, string projectId, bool isSource, string accountName, string[] fileNames, string mappingId = null);
        void SyncFiles(SyncContext context, FileSync.FolderInfo folderInfo, SyncOptions settings, bool isSource);
        bool HasChanges();
        /// <summary>
        /// Unlike the other properties this one has a setter, so callers can assign the Logger an
        /// implementation writes to.
        /// </summary>
        Logger Log {
            get;
            set;
        }
        string ResolvePath(string parentPath, string childPath, bool isArchive = false);
        void DeleteFile2(string path, bool isTarget = false);
        string CopyFile(string path, string destinationPath, bool isTarget = false);
        /// <summary>
        /// As with the neighbouring read methods, a caller that omits refresh and isTarget passes
        /// false for both.
        /// </summary>
        bool FileExists(string path, bool refresh = false, bool isTarget = false);
        string ReadFileText(string path, bool refresh = false, bool isTarget = false);
        string DownloadFile2(string path, string folderPath = null, bool refresh = false, bool isTarget = false);
        FileEntry4[] GetFileItems(string path, ConfigFileSyncMapping mapping = null, bool refresh = false, bool isTarget = false);
        string[] ListFileNames(string path, string folderPath = null, bool refresh = false, bool isTarget = false);
        ChildItem[] GetEntries(string folderPath);
        ChildItem[] GetAllEntries(string mappingId = null);
        string GetFolderPath(string folderPath = null);
        void RemoveFile(string folderPath);
        string UploadFile2(FileEntry4 item, string localPath, string folderPath = null, bool isTarget = false);
        /// <summary>
        /// Both cleanup properties are settable, so callers can assign values while Cleanup itself
        /// takes no arguments.
        /// </summary>
        string DownloadFile_ToCleanup {
            get;
            set;
        }
        string[] AdditionalFiles_ToCleanup {
            get;
            set;
        }
        void Cleanup();
        string BuildDestinationPath(string sourcePath, string targetFolder, FileSyncInfo syncInfo, FileEntry4 parentItem, bool isTarget = false);
        /// <summary>
        /// BuildDestinationPath lets isTarget default to false, but CopyItemToFolder requires the
        /// caller to pass it explicitly.
        /// </summary>
        FileEntry4 CopyItemToFolder(string sourcePath, string targetFolder, FileSyncInfo syncInfo, FileEntry4 parentItem, bool isTarget);
        void MarkForDeletion(FileEntry4 item, bool isTarget = false);
        bool IsInFolder(FileEntry4 item, string folder);
        void RefreshFolder(string path, bool isTarget = false);
        string EncodeName(string name);
        string DecodeName(string name);
        bool IsFolderItem(FileEntry4 item);
        bool SkipsSubfolders {
            get;
        }
        bool IsSupportedExtension(string path);
        bool IsSupportedPath(string path);
        bool ScanEnabled {
            get;
        }
        string[] UnsupportedFileExtensions {
            get;
        }
        char[] InvalidNameCharacters {
            get;
        }
        /// <summary>
        /// Nullable longs let an implementation return null instead of a size.
        /// </summary>
        long? UnsupportedFileSize {
            get;
        }
        long? MinFileSize {
            get;
        }
        /// <summary>
        /// Both checks take isSource first, then the source item and the target item.
        /// </summary>
        bool ShouldSkipItem(bool isSource, FileEntry4 sourceItem, FileEntry4 targetItem);
        bool IsValidName(string name);
        /// <summary>
        /// Because reason is an out parameter, C# requires each implementation to assign it before
        /// returning normally.
        /// </summary>
        bool TryFilterItems(bool isSource, FileEntry4 sourceItem, FileEntry4 targetItem, System.Collections.Generic.List<Talnelia._360Sync.WindowsSync.EndPoints.FilterCriteria> filters, out string reason);
    }
}
