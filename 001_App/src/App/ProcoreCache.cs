/*
 * Keeps folders and file-version records fetched through an API client, and serves them through
 * the ICloudFileSystem members. Folders fetched by id stay in _fileUploads. The shared version
 * list is replaced by GetRfiItem, and it is loaded by UpdateItemRevision and BuildFileEntry only
 * when it is empty. File ids come from HttpHelpers.Sha256ToLong of the file name. GetItemRecord
 * finds a record again by recomputing that hash, so records already in the list are answered
 * without calling the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelvaVia.Logging;
using Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config;
using static Talnelia._360Sync.WindowsSync.FileSync;

namespace App
{
    internal sealed class ProcoreCache : ICloudFileSystem
    {
        private FileApiClient _apiClient;
        private WelvaVia.Logging.Logger _syncLogger;
        private ProcoreConfig _procoreConfig;
        /// <summary>
        /// Entries are added only by GetRfiItem; the other methods only read this list.
        /// </summary>
        private List<FolderItem> _fileUploads = new List<FolderItem>();
        /// <summary>
        /// Shared by the fetch, update, build and lookup methods; BuildFileEntry also appends each
        /// new upload here.
        /// </summary>
        private List<ImageFile> ProcoreFileVersions = new List<ImageFile>();
        private Func<string, string> nameMapper = s => s;

        public ProcoreCache(ApiClient2 apiClient, WelvaVia.Logging.Logger syncLogger, ProcoreConfig procoreConfig)
        {
            // Only the client's Payments member is kept; the ApiClient2 passed in is not stored.
            _apiClient = apiClient.Payments;
            _syncLogger = syncLogger;
            _procoreConfig = procoreConfig;
        }

        /// <summary>
        /// A new array is built on each access; TrySyncItem matches these strings as
        /// case-insensitive substrings of the file name.
        /// </summary>
        public string[] ColumnHeaders => new string[]
        {
            StringTable.Get(67817),
            StringTable.Get(67826),
            StringTable.Get(67837),
            StringTable.Get(67846),
            StringTable.Get(97245),
            StringTable.Get(97256),
        };

        public void Connect()
        {
            // Integer division by 1048576 truncates, so 3670016 bytes logs as 3.
            _syncLogger.DebugFormat("Memory Used in MB: {0}", (_procoreConfig.MemoryUsage / 1048576));
        }

        public void RenamePaths(Func<string, string> converter)
        {
            // Passing null resets the mapper to identity.
            nameMapper = converter ?? (s => s); // default identity
        }

        public bool TrySyncItem(bool updateFileName, FileEntry4 wrapItem, FileEntry4 procoreItem)
        {
            // A null FileName makes IndexOf yield null, and null >= 0 is false, so such a name
            // matches no key.
            var appliableKeys = ColumnHeaders.Where(key => wrapItem.FileName?.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0);
            if (!appliableKeys.Any())
            {
                _syncLogger.Debug("Skipped check for Procore update because file is not in test sync.");
                // Returns true only when the name contains none of the header strings.
                return true;
            }
            return false;
        }

        public FolderItem GetRfiItem(long id, long versionId = 0L)
        {
            // A cached folder skips the fetch, but the version list below is still requested
            // again.
            var folder = _fileUploads.FirstOrDefault(_ => _.id == id);
            if(folder == null) {
                folder = _apiClient.FetchAccount(_procoreConfig.ProjectOrCompanyId, id);
                _fileUploads.Add(folder);
            }

            // The list is replaced on each call, so the lazy loads elsewhere skip their fetch
            // while it holds records.
            ProcoreFileVersions = _apiClient.QueryRecords(_procoreConfig.ProjectOrCompanyId, folder.id, true);

            var files = ProcoreFileVersions
                .Where(_ => _.image_category_id == id)
                .Select(_ => _apiClient.MapToRecord(_))
                .ToList();

            // Subfolders are always set to empty.
            folder.files = files.Any() ? files.ToArray() : Array.Empty<ProjectFile>();
            folder.folders = Array.Empty<FolderItem>();
            return folder;
        }

        public FolderItem GetOrCreateRfiItem(long id, string name)
        {
            var folder = _fileUploads.FirstOrDefault(_ => _.id == id);
            if(folder == null) {
                // A fresh FolderItem is not added to _fileUploads, so a later lookup of the same
                // id misses again.
                folder = new FolderItem();
            }
            return folder;
        }

        public bool HasItem(long id)
        {
            throw new NotSupportedException();
        }

        public bool IsItemReadOnly(long id)
        {
            throw new NotSupportedException();
        }

        public bool CanAttachFile(long id, string fileName)
        {
            // The result depends on the constant alone, not on id or fileName.
            return ConstantTable.Get(18120) != 0;
        }

        public bool CanDeleteFile(long id, string fileName)
        {
            return ConstantTable.Get(18124) != 0;
        }

        public void UpdateItemRevision(string filePath, long id, long revisionId, long versionId)
        {
            // A list that already holds records from another folder is kept as it is.
            if (ProcoreFileVersions.Count == 0)
            {
                ProcoreFileVersions = _apiClient.QueryRecords(
                    _procoreConfig.ProjectOrCompanyId,
                    null,
                    (int)_procoreConfig.ConnectionType == ConstantTable.Get(18128));
            }

            // Matches on the record id; with no match, nothing is saved.
            var file = ProcoreFileVersions.FirstOrDefault(_ => _.id == revisionId);
            if (file != null)
            {
                _apiClient.SaveAttachment(file, filePath);
            }
        }

        public FileVersion2 BuildFileEntry(string filePath, long folderId, FileEntry4 wrapItem, FileSyncInfo syncInfo)
        {
            string fileName = System.IO.Path.GetFileName(filePath);

            if (ProcoreFileVersions.Count == 0)
            {
                ProcoreFileVersions = _apiClient.QueryRecords(_procoreConfig.ProjectOrCompanyId, folderId, ConstantTable.Get(18132) != 0);
            }

            // Match is exact and case-sensitive on the bare file name within this folder, so the
            // same name in another folder of the cached list does not match.
            var file = ProcoreFileVersions.FirstOrDefault(_ => _.image_category_id == folderId && string.Equals(_.filename, fileName));
            long fileId;
            if (file != null)
            {
                // The id is a hash of the name, so files with the same name in different folders
                // get the same id.
                fileId = HttpHelpers.Sha256ToLong(file.filename);
            }
            else
            {
                // Uploads the file, then registers it; the appended record lets a later call for
                // the same name match.
                var target = _apiClient.UploadDocument(_procoreConfig.ProjectOrCompanyId, filePath);
                var uploaded = _apiClient.SubmitReport(target.Url, fileName, _procoreConfig.ProjectOrCompanyId, folderId, _procoreConfig.RequiresConnectionCheck);
                ProcoreFileVersions.Add(uploaded);
                fileId = HttpHelpers.Sha256ToLong(uploaded.filename);
            }

            // Both fields get the same hashed value.
            return new FileVersion2
            {
                file_id = fileId,
                id = fileId
            };
        }

        public FileVersion2 GetItemRecord(long id)
        {
            // The hash is recomputed for each cached record until one matches; a miss goes to the
            // client.
            var file = ProcoreFileVersions.FirstOrDefault(_ => HttpHelpers.Sha256ToLong(_.filename) == id);
            if (file != null)
            {
                long fileId = HttpHelpers.Sha256ToLong(file.filename);
                return new FileVersion2
                {
                    file_id = fileId,
                    id = fileId
                };
            }
            return _apiClient.GetFirstEntry(_procoreConfig.ProjectOrCompanyId, id, _procoreConfig.RequiresConnectionCheck);
        }

        public FolderItem GetItemDetails(long id)
        {
            var folder = _fileUploads.FirstOrDefault(_ => _.id == id);
            if (folder != null)
            {
                // Only the id is copied from the cached folder.
                return new FolderItem { id = folder.id };
            }
            return new FolderItem();
        }

        /// <summary>
        /// There is nothing to release here.
        /// </summary>
        public void Disconnect()
        {
        }
    }
}
