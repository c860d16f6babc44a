using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync;
using Talnelia._360Sync.WindowsSync.Utils;
using Talnelia.Bim360.Forge.HelperClasses;

namespace App
{
    /// <summary>
    /// The sync-endpoint members of a BIM 360 sync node that its pieces do not spell out: the
    /// connect step, the item listing and download per kind (documents, RFIs, submittals,
    /// photos, sheets), and the interface names of the members the pieces name otherwise.
    /// </summary>
    internal abstract partial class AttachmentHandlerBase
    {
        /// <summary>
        /// Picks the client from the connections (by connection name), then loads the hub's
        /// project. False, with the reason logged, when either is missing.
        /// </summary>
        public bool TryConnect(IIntegrationConnection[] connections, string hubId, string folderPath, string projectId, bool isSource, string connectionName, string[] fileTypes, string mappingId = null)
        {
            Connect(connections, connectionName);
            if (Connection == null)
            {
                Log?.ErrorFormat("No BIM 360 connection named {0} was found.", connectionName);
                return false;
            }
            HubId = hubId;
            IsSource = isSource;
            Project = Connection.GetFile(hubId, projectId);
            if (Project == null)
            {
                Log?.ErrorFormat("The BIM 360 project {0} was not found in hub {1}.", projectId, hubId);
                return false;
            }
            Log?.InfoFormat("Connected to BIM 360 project {0} ({1}).", Project.Name, ConnectionType);
            return true;
        }

        bool IIntegrationSource.HasChanges() => Synchronize();

        string IIntegrationSource.ResolvePath(string parentPath, string childPath, bool isArchive) => Resolve(parentPath, childPath, isArchive);

        bool IIntegrationSource.FileExists(string path, bool refresh, bool isTarget) => IsDefined(path, refresh, isTarget);

        string IIntegrationSource.ReadFileText(string path, bool refresh, bool isTarget) => GetString(path, refresh, isTarget);

        string IIntegrationSource.DownloadFile2(string path, string folderPath, bool refresh, bool isTarget) => ResolveString(path, folderPath, refresh, isTarget);

        string IIntegrationSource.BuildDestinationPath(string sourcePath, string targetFolder, FileSync.FileSyncInfo syncInfo, FileEntry4 parentItem, bool isTarget) => ReadPage(sourcePath, targetFolder, syncInfo, parentItem, isTarget);

        long? IIntegrationSource.MinFileSize => FileSizeLimit;

        /// <summary>
        /// BIM 360 items are not deleted by a sync; the request is only logged.
        /// </summary>
        public void DeleteFile2(string path, bool isTarget = false)
        {
            Log?.WarnFormat("Deleting {0} from BIM 360 is not supported; the item is kept.", path);
        }

        /// <summary>
        /// The items of a folder for the node's kind: document versions, RFIs and their
        /// attachments, submittals and their attachments, photos, or sheets.
        /// </summary>
        public FileEntry4[] GetFileItems(string path, ConfigFileSyncMapping mapping = null, bool refresh = false, bool isTarget = false)
        {
            var builder = new RecordBuilder { Owner = this, Mapping = mapping, Extension = path };
            switch (ConnectionType)
            {
                case ForgeConnectionType.Photos:
                    return (BuildPage(path, refresh).ChildItems ?? new List<FileMetadata4>())
                        .Select(builder.CreateRecord).Where(entry => entry != null).ToArray();
                case ForgeConnectionType.Sheets:
                    return (BuildReport(path).Documents ?? new List<Document2>())
                        .Select(builder.CreateNamedRecord).Where(entry => entry != null).ToArray();
                case ForgeConnectionType.RFIs:
                    return ToEntries(FindEntries(path)?.ChildItems);
                case ForgeConnectionType.Submittals:
                    return ToEntries(CollectRecords(path)?.ChildItems);
                default:
                    ForgeFolder2 folder = Connection.FindNode(Project.ContainerId, path) ?? CurrentForgeFolder;
                    return (folder?.Items ?? new List<StorageItem>())
                        .Where(item => item.Versions != null && item.Versions.Count > 0)
                        .Select(item =>
                        {
                            var context = new EntryBuilderContext { Builder = builder };
                            return context.BuildRecord(context.CaptureLast(item));
                        }).ToArray();
            }
        }

        /// <summary>
        /// File entries for the RFIs, submittals and attachments of a folder; other children
        /// are skipped.
        /// </summary>
        private FileEntry4[] ToEntries(List<object> items)
        {
            var entries = new List<FileEntry4>();
            foreach (object item in items ?? new List<object>())
            {
                switch (item)
                {
                    case Issue5 rfi:
                        entries.Add(new FileEntry4 { FileName = DecodeName(Connection.BuildFileName(rfi)), SourceFileId = rfi.Id, Source = rfi, LastModified = rfi.UpdatedAt ?? rfi.CreatedAt });
                        break;
                    case Submittal2 submittal:
                        entries.Add(new FileEntry4 { FileName = DecodeName(Connection.GetDisplayName(submittal)), SourceFileId = submittal.Id, Source = submittal, LastModified = submittal.UpdatedAt ?? submittal.CreatedAt });
                        break;
                    case CachedItem attachment:
                        entries.Add(BuildRecord(attachment, attachment));
                        break;
                    case SubmittalItem attachment:
                        entries.Add(BuildNullableRecord(attachment, attachment));
                        break;
                }
            }
            return entries.ToArray();
        }

        /// <summary>
        /// Writes an item to the local folder and returns the file's path: an RFI or submittal
        /// as its PDF report, anything else as the file the item's download link gives.
        /// </summary>
        public string UploadFile2(FileEntry4 item, string localPath, string folderPath = null, bool isTarget = false)
        {
            string target = Path.Combine(localPath, item.FileName ?? "");
            DownloadFile_ToCleanup = target;
            switch (item.Source)
            {
                case Issue5 rfi:
                    ForgeRFIPdfHelper.GenerateRFIPdf(rfi, target, ProjectUsers ?? new List<User2>(), Project?.Name, Log);
                    return target;
                case Submittal2 submittal:
                    ForgeSubmittalPdfHelper.GenerateSubmittalPdf(submittal, target, ProjectUsers ?? new List<User2>(), Project?.Name, Log);
                    return target;
                default:
                    string url = Connection.GetDownloadUrl(HubId, Project?.ContainerId, item.SourceFileId ?? item.VersionIdentifier);
                    if (string.IsNullOrEmpty(url))
                    {
                        throw new InvalidOperationException("No download link for " + item.FileName);
                    }
                    using (var client = new System.Net.WebClient())
                    {
                        client.DownloadFile(url, target);
                    }
                    return target;
            }
        }

        /// <summary>
        /// The id of the sub-folder named name under folder, created when missing; defaultValue
        /// when the lookup is skipped or the name is empty.
        /// </summary>
        private string ResolveDefault(ForgeFolder2 folder, string defaultValue, string name, bool skipLookup = false)
        {
            if (skipLookup || folder == null || string.IsNullOrEmpty(name))
            {
                return defaultValue;
            }
            string normalized = NormalizeName(name);
            ForgeFolder2 existing = (folder.ProjectHierarchy ?? new List<ForgeFolder2>())
                .FirstOrDefault(child => string.Equals(child.Name, normalized, StringComparison.OrdinalIgnoreCase));
            if (existing != null)
            {
                return existing.Id;
            }
            return new ForgeProjectClient2(Connection.ForgeConnectionData).CreateFolder(folder.ProjectId ?? Project?.ContainerId, normalized, folder.Id)?.Id ?? defaultValue;
        }

        /// <summary>
        /// Uploads the local file into the folder with the given id (the node's folder when the
        /// id is not found) and returns the version made.
        /// </summary>
        private FileMetadata2 BuildDefaultEntry(ForgeFolder2 folder, string localPath, string folderId, FileEntry4 entry = null)
        {
            ForgeFolder2 target = Connection.FindNode(Project.ContainerId, folderId) ?? folder;
            return Connection.GetItemOrDefault(target, localPath, entry?.FileName);
        }

        /// <summary>
        /// The newest version of the item with the given name in the folder with the given id
        /// (the node's folder when the id is not found).
        /// </summary>
        private FileMetadata2 BuildFolderEntry(ForgeFolder2 folder, string folderId, string itemName, bool refresh)
        {
            ForgeFolder2 target = Connection.FindNode(Project.ContainerId, folderId) ?? folder;
            if (refresh)
            {
                Connection.RefreshEntry(target);
            }
            return Connection.FindItem(target, itemName);
        }

        /// <summary>
        /// Uploads a local file into the folder; the version made, or null when the file is
        /// missing.
        /// </summary>
        private FileMetadata2 UploadFile(ForgeFolder2 folder, string folderId, string localPath, bool overwrite)
        {
            return File.Exists(localPath) ? Connection.GetItemOrDefault(folder, localPath) : null;
        }
    }
}
