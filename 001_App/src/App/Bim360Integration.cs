/*
 * Connects the sync engine to a Bim360 project through an IBim360Client and answers its file and
 * folder queries from the client's cached folder tree. TryConnect must run first: it sets Glue,
 * ProjectId and ModelName, and most other members read them, so calling them earlier dereferences
 * a null Glue. Folder lookups either flatten Glue.ProjectInfo.Folders into a list (FlattenFolders)
 * or search it depth-first (ResolveFolder and FindFolder). ModelName changes how IsFolderItem,
 * ShouldSkipItem and BuildDestinationPath behave. UploadFile2 records a local path in
 * DownloadFile_ToCleanup, and Cleanup removes that file and clears the path. Many results are
 * fixed values read from ConstantTable rather than computed.
 */
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync;
using Talnelia.Bim360.Glue.Dto.Response.V1;
using WelvaVia.Logging;
using Microsoft.IdentityModel.Tokens;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace App
{
    internal sealed partial class Bim360Integration : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Assigned only in TryConnect; every member that reads the folder tree or calls the
        /// service goes through it.
        /// </summary>
        protected IBim360Client Glue { get; private set; }
        /// <summary>
        /// Set by TryConnect once a client is found, even if the Logout call that follows fails.
        /// </summary>
        protected string ProjectId { get; private set; }
        /// <summary>
        /// Empty when no folderPath was given, otherwise the first item ResolveFolder returns,
        /// which is null when no folder matched; HasValue treats null and empty alike.
        /// </summary>
        protected string ModelName { get; private set; }

        /// <summary>
        /// The Type is rebuilt from a runtime handle that HandleHolder2 supplies.
        /// </summary>
        public Type ConnectionType2 => Type.GetTypeFromHandle(HandleHolder2.GetHandleHolder2());

        public IntegrationExtensions.Requirements Requirements => (IntegrationExtensions.Requirements)ConstantTable.Get(16084);

        /// <summary>
        /// Returns true for null or empty input, so callers that test !HasValue(ModelName) take
        /// that branch only when a model name is set.
        /// </summary>
        internal static bool HasValue(string value) => string.IsNullOrEmpty(value);

        /// <summary>
        /// The name is the Requirements enum member for the table value, or its number if no member
        /// matches.
        /// </summary>
        public string IntegrationName => ((IntegrationExtensions.Requirements)ConstantTable.Get(16088)).ToString();

        public string[] RequiredFiles => Array.Empty<string>();

        public bool IsConnected => ConstantTable.Get(16092) != 0;

        /// <summary>
        /// Picks the Bim360Session client, stores the project, calls Logout, then resolves and logs
        /// the requested folders; the return value starts from a table value and CheckFolder may
        /// overwrite it.
        /// </summary>
        public bool TryConnect(IIntegrationConnection[] connections, string projectId, string path, string folderPath, bool isAdminModeEnabled, string xSoftPrefix, string[] metadataProperties, string downloadedConnectionFilePath = null)
        {
            // A null result ends the attempt with a logged error and leaves ProjectId and
            // ModelName unchanged.
            Glue = IntegrationExtensions.GetConnection<Bim360Session>(connections, xSoftPrefix, null);

            if (Glue == null)
            {
                Log.ErrorFormat(StringTable.Get(69330), StringTable.Get(6810), IntegrationName);
                return ConstantTable.Get(16096) != 0;
            }

            ProjectId = projectId;

            Log.InfoFormat(StringTable.Get(69793), StringTable.Get(6810), IntegrationName, ProjectId);

            try
            {
                // Any exception here is logged and returns a table-driven result before ModelName
                // is set.
                Glue.Logout(ProjectId);
            }
            catch (Exception ex)
            {
                Log.ErrorFormat(StringTable.Get(86955), StringTable.Get(6810), ProjectId);
                Log.Error(ex);
                return ConstantTable.Get(16100) != 0;
            }

            Log.DebugFormat(StringTable.Get(87016), StringTable.Get(6810), Glue.ProjectInfo.Name);

            bool success = ConstantTable.Get(16104) != 0;
            // The third argument selects whether ResolveFolder returns the folder name or its
            // built path.
            ModelName = !string.IsNullOrEmpty(folderPath)
                ? ResolveFolder(Glue.ProjectInfo, folderPath, ConstantTable.Get(16108) != 0).Item1
                : string.Empty;

            // path is always checked; folderPath is checked as well only when a model name was
            // resolved. With folderPath "", ModelName is "" and only path is checked.
            CheckFolder(StringTable.Get(87065), path);
            if (!HasValue(ModelName))
            {
                CheckFolder(StringTable.Get(87078), folderPath);
            }

            return success;

            // Local function that shares success with TryConnect, so a folder that is not found
            // changes the method's return value.
            void CheckFolder(string label, string folderToCheck)
            {
                string resolvedPath = ResolveFolder(Glue.ProjectInfo, folderToCheck, ConstantTable.Get(16324) != 0).Item1;
                if (string.IsNullOrEmpty(resolvedPath))
                {
                    Log.WarnFormat(StringTable.Get(87671), StringTable.Get(6810), label, folderToCheck);
                    success = ConstantTable.Get(16328) != 0;
                    return;
                }

                Log.InfoFormat(StringTable.Get(87724), StringTable.Get(6810), IntegrationName, label, resolvedPath);
            }
        }

        /// <summary>
        /// Copies the source's invalid name characters when the configuration asks for replacement,
        /// and throws when the file count exceeds a table limit.
        /// </summary>
        public void SyncFiles(SyncContext context, FileSync.FolderInfo folder, FileSync.SyncOptions counts, bool isAdminModeEnabled)
        {
            if (context.Configuration.ReplaceUnsupportedChars)
            {
                InvalidNameCharacters = folder.Source.InvalidNameCharacters;
            }

            if (counts.FileCount > ConstantTable.Get(16112))
            {
                throw new InvalidOperationException(string.Format(StringTable.Get(87089), IntegrationName));
            }
        }

        public bool HasChanges()
        {
            return ConstantTable.Get(16116) != 0;
        }

        /// <summary>
        /// Must be set before TryConnect, since every branch there logs through it.
        /// </summary>
        public Logger Log { get; set; }

        /// <summary>
        /// Returns the Id of an existing child folder of parentId with the normalized name, or
        /// creates one and returns its Id.
        /// </summary>
        public string ResolvePath(string parentId, string folderName, bool isAdminModeEnabled)
        {
            var folders = new List<FolderNode>();
            folderName = NormalizeName(folderName);
            foreach (FolderNode node in Glue.ProjectInfo.Folders)
            {
                folders.AddRange(FlattenFolders(node));
            }

            // Nodes whose parent differs from parentId yield a fixed table value instead of a name
            // comparison.
            FolderNode existing = folders
                .Where(node => PathComparer.AreEqual(node.ParentId, parentId, ConstantTable.Get(78636) != 0)
                    ? node.name == folderName
                    : ConstantTable.Get(78640) != 0)
                .FirstOrDefault();
            if (existing != null)
            {
                return existing.Id;
            }

            // The folder is created before Logout, so when Logout throws the method returns ""
            // even though the folder exists.
            CreateFolderResponseDto_V1 created = Glue.CreateFolder(ProjectId, folderName, parentId);
            try
            {
                Glue.Logout(ProjectId);
            }
            catch (Exception ex)
            {
                Log.ErrorFormat(StringTable.Get(86955), StringTable.Get(6810), ProjectId);
                Log.Error(ex);
                return "";
            }

            return created.Id;
        }

        public void DeleteFile2(string path, bool isAdminModeEnabled = false)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Item2 is the matched folder Id, or null when nothing matched; the 1 or 0 for "not found"
        /// is compared with a table value.
        /// </summary>
        public bool FileExists(string path, bool useFiles = false, bool isAdminModeEnabled = false)
        {
            (string, string) folder = ResolveFolder(Glue.ProjectInfo, path, ConstantTable.Get(16120) != 0);
            return (string.IsNullOrEmpty(folder.Item2) ? 1 : 0) == ConstantTable.Get(16124);
        }

        /// <summary>
        /// Returns the normalized folder name or path that ResolveFolder finds, not any file
        /// content.
        /// </summary>
        public string ReadFileText(string path, bool useFiles = false, bool isAdminModeEnabled = false)
        {
            (string, string) folder = ResolveFolder(Glue.ProjectInfo, path, ConstantTable.Get(16128) != 0);
            return NormalizeName(folder.Item1);
        }

        /// <summary>
        /// Resolves and normalizes a folder path like ReadFileText; nothing is fetched.
        /// </summary>
        public string DownloadFile2(string path, string projectId = null, bool useFiles = false, bool isAdminModeEnabled = false)
        {
            (string, string) folder = ResolveFolder(Glue.ProjectInfo, path, ConstantTable.Get(16132) != 0);
            return NormalizeName(folder.Item1);
        }

        /// <summary>
        /// Finds the valid folder whose Id equals path, then turns those of its direct children
        /// whose lowercased type matches a table string into FileEntry4 items with decoded names.
        /// Null children give an empty result, and a null type counts as "".
        /// </summary>
        public FileEntry4[] GetFileItems(string path, ConfigFileSyncMapping configFileSyncMapping = null, bool useFiles = false, bool isAdminModeEnabled = false)
        {
            var folders = new List<FolderNode>();
            foreach (FolderNode node in Glue.ProjectInfo.Folders)
            {
                folders.AddRange(FlattenFolders(node));
            }

            return folders
                .Where(node => PathComparer.AreEqual(node.Id, path, ConstantTable.Get(78644) != 0))
                .Where(node => IsFolderNameValid(node.type))
                .SelectMany(node => (IEnumerable<FolderNode>)node.Children ?? Enumerable.Empty<FolderNode>())
                .Where(node => (node.type ?? "").ToLower() == StringTable.Get(281665))
                .Select(node =>
                {
                    FileEntry4 entry = new FileEntry4();
                    entry.FileName = DecodeName(node.name);
                    entry.LastModified = node.LastModified;
                    entry.Source = node;
                    entry.FileSize = node.FileSize;
                    return entry;
                })
                .ToArray();
        }

        /// <summary>
        /// Returns the Ids of flattened folders whose ParentId equals path; only valid-type folders
        /// are in the flattened list.
        /// </summary>
        public string[] ListFileNames(string path, string projectId = null, bool useFiles = false, bool isAdminModeEnabled = false)
        {
            var folders = new List<FolderNode>();
            foreach (FolderNode node in Glue.ProjectInfo.Folders)
            {
                folders.AddRange(FlattenFolders(node));
            }

            return folders
                .Where(node => PathComparer.AreEqual(node.ParentId, path, ConstantTable.Get(78648) != 0))
                .Select(node => node.Id)
                .ToArray();
        }

        public ChildItem[] GetEntries(string projectId)
        {
            return null;
        }

        public ChildItem[] GetAllEntries(string projectPath = null)
        {
            return null;
        }

        public string GetFolderPath(string projectId = null)
        {
            return null;
        }

        public void RemoveFile(string filePath)
        {
        }

        /// <summary>
        /// Sets the cleanup path before checking the service, so the path is kept even when the
        /// exception is thrown. Path.Combine("out", "a.txt") joins the two with the platform
        /// separator.
        /// </summary>
        public string UploadFile2(FileEntry4 entry, string localFolder, string projectId = null, bool isAdminModeEnabled = false)
        {
            DownloadFile_ToCleanup = Path.Combine(localFolder, entry.FileName);
            if (!Glue.FileExists(localFolder, entry.FileName, Glue.ProjectInfo.Id))
            {
                throw new Exception(StringTable.Get(87233));
            }

            return DownloadFile_ToCleanup;
        }

        /// <summary>
        /// Written by UploadFile2 and reset to empty by Cleanup.
        /// </summary>
        public string DownloadFile_ToCleanup { get; set; }
        public string[] AdditionalFiles_ToCleanup { get; set; }

        /// <summary>
        /// Resetting afterwards means a later Cleanup passes an empty path instead of the earlier
        /// file.
        /// </summary>
        public void Cleanup()
        {
            FileSync.RemoveFile(DownloadFile_ToCleanup, ConstantTable.Get(16136) != 0);
            DownloadFile_ToCleanup = string.Empty;
        }

        /// <summary>
        /// Splits the integration path into a file name and directory, uploads the local file
        /// there, and returns the upload Id; a failed response throws.
        /// </summary>
        public string BuildDestinationPath(string localFilePath, string integrationFilePath, FileSync.FileSyncInfo fileSyncInfo, FileEntry4 serverFile, bool isAdminModeEnabled = false)
        {
            string fileName = PathNormalizer.GetFileName(integrationFilePath);
            string integrationRelativePath = PathNormalizer.GetDirectoryName(integrationFilePath);

            // With no model name (the connector's root) the directory argument is empty. Otherwise
            // the decoded relative directory is passed alongside the raw one.
            string integrationRelativeDirectory = HasValue(ModelName) ? string.Empty : DecodeName(integrationRelativePath);

            GlueUploadFileResponseDto_V1 fileUploadResponse = Glue.UploadFile(fileName, integrationRelativePath, ProjectId, localFilePath, integrationRelativeDirectory);

            if (!fileUploadResponse.OK())
            {
                throw new Exception(StringTable.Get(87306));
            }

            return fileUploadResponse.UploadId();
        }

        public void MarkForDeletion(FileEntry4 entry, bool isAdminModeEnabled = false)
        {
            throw new NotSupportedException();
        }

        public void RefreshFolder(string path, bool isAdminModeEnabled = false)
        {
        }

        /// <summary>
        /// Returns the name unchanged, while GetFileItems decodes names with DecodeName.
        /// </summary>
        public string EncodeName(string name)
        {
            return name;
        }

        /// <summary>
        /// A null entry gives a table value. With a model name set, only an entry whose name equals
        /// ModelName qualifies; otherwise the decision rests on the file extension.
        /// </summary>
        public bool IsFolderItem(FileEntry4 entry)
        {
            if (entry == null)
            {
                return ConstantTable.Get(16140) != 0;
            }

            if (!HasValue(ModelName))
            {
                return PathComparer.AreEqual(ModelName, entry.FileName, ConstantTable.Get(16144) != 0);
            }

            string extension = PathNormalizer.GetExtension(entry.FileName);

            // The array size and each slot index come from the table, and Any checks every slot,
            // including any left null.
            string[] modelExtensions = new string[ConstantTable.Get(16148)];
            modelExtensions[ConstantTable.Get(16152)] = StringTable.Get(87359);
            modelExtensions[ConstantTable.Get(16156)] = StringTable.Get(87368);
            modelExtensions[ConstantTable.Get(16160)] = StringTable.Get(87377);
            modelExtensions[ConstantTable.Get(16164)] = StringTable.Get(87388);
            modelExtensions[ConstantTable.Get(16168)] = StringTable.Get(87397);
            modelExtensions[ConstantTable.Get(16172)] = StringTable.Get(87406);
            modelExtensions[ConstantTable.Get(16176)] = StringTable.Get(87415);
            modelExtensions[ConstantTable.Get(16180)] = StringTable.Get(87424);
            modelExtensions[ConstantTable.Get(16184)] = StringTable.Get(87433);
            modelExtensions[ConstantTable.Get(16188)] = StringTable.Get(87444);
            modelExtensions[ConstantTable.Get(16192)] = StringTable.Get(87455);
            modelExtensions[ConstantTable.Get(16196)] = StringTable.Get(87464);
            modelExtensions[ConstantTable.Get(16200)] = StringTable.Get(87475);
            modelExtensions[ConstantTable.Get(16204)] = StringTable.Get(87488);
            modelExtensions[ConstantTable.Get(16208)] = StringTable.Get(87497);
            modelExtensions[ConstantTable.Get(16212)] = StringTable.Get(87504);
            modelExtensions[ConstantTable.Get(16216)] = StringTable.Get(87433);
            modelExtensions[ConstantTable.Get(16220)] = StringTable.Get(87513);
            modelExtensions[ConstantTable.Get(16224)] = StringTable.Get(87522);
            modelExtensions[ConstantTable.Get(16228)] = StringTable.Get(87531);
            modelExtensions[ConstantTable.Get(16232)] = StringTable.Get(87540);
            modelExtensions[ConstantTable.Get(16236)] = StringTable.Get(87549);
            modelExtensions[ConstantTable.Get(16240)] = StringTable.Get(87558);
            modelExtensions[ConstantTable.Get(16244)] = StringTable.Get(87573);
            modelExtensions[ConstantTable.Get(16248)] = StringTable.Get(87586);
            modelExtensions[ConstantTable.Get(16252)] = StringTable.Get(87599);
            modelExtensions[ConstantTable.Get(16256)] = StringTable.Get(87608);
            modelExtensions[ConstantTable.Get(16260)] = StringTable.Get(87617);
            modelExtensions[ConstantTable.Get(16264)] = StringTable.Get(87626);
            modelExtensions[ConstantTable.Get(16268)] = StringTable.Get(87635);
            modelExtensions[ConstantTable.Get(16272)] = StringTable.Get(87644);
            modelExtensions[ConstantTable.Get(16276)] = StringTable.Get(87653);
            modelExtensions[ConstantTable.Get(16280)] = StringTable.Get(87662);

            return modelExtensions.Any(candidate => PathComparer.AreEqual(candidate, extension, ConstantTable.Get(78652) != 0));
        }

        public bool IsSupportedExtension(string path)
        {
            return ConstantTable.Get(16284) != 0;
        }

        public bool IsSupportedPath(string path)
        {
            return ConstantTable.Get(16288) != 0;
        }

        /// <summary>
        /// With a model name set, only the local entry is compared with ModelName. Otherwise a
        /// local-only entry gives a table value, and the remaining cases compare the two names,
        /// with null names passed through as null.
        /// </summary>
        public bool ShouldSkipItem(bool isAdminModeEnabled, FileEntry4 localEntry, FileEntry4 serverEntry)
        {
            if (!HasValue(ModelName))
            {
                return PathComparer.AreEqual(ModelName, localEntry?.FileName, ConstantTable.Get(16292) != 0);
            }

            if (localEntry != null && serverEntry == null)
            {
                return ConstantTable.Get(16296) != 0;
            }

            return PathComparer.AreEqual(localEntry?.FileName, serverEntry?.FileName, ConstantTable.Get(16300) != 0);
        }

        /// <summary>
        /// A null name throws NullReferenceException from Contains.
        /// </summary>
        public bool IsValidName(string name)
        {
            if (name.Contains(StringTable.Get(10361)))
            {
                return ConstantTable.Get(16304) != 0;
            }

            return ConstantTable.Get(16308) != 0;
        }

        public string[] UnsupportedFileExtensions
        {
            get
            {
                // A new empty array is built on each read.
                return new string[] { };
            }
        }

        public long? UnsupportedFileSize { 
            get
            {
                return null;
            }
        }
        public long? MinFileSize => ConstantTable.Get(16316);

        /// <summary>
        /// Returns the folder and its descendants in pre-order, keeping only nodes whose type
        /// passes IsFolderNameValid. An invalid node adds nothing, and its whole subtree is dropped
        /// because children stays empty. An invalid top-level node gives an empty array.
        /// </summary>
        public static FolderNode[] FlattenFolders(FolderNode folder)
        {
            var folders = new List<FolderNode>();
            var children = new List<FolderNode>();
            if (IsFolderNameValid(folder.type))
            {
                folders.Add(folder);
                children = folder.Children;
            }

            if (children != null)
            {
                foreach (FolderNode child in children)
                {
                    if (IsFolderNameValid(child.type))
                    {
                        folders.AddRange(FlattenFolders(child));
                    }
                }
            }

            return folders.ToArray();
        }

        /// <summary>
        /// Despite the parameter name, projectName is compared with each node's Id. Returns (path
        /// or name, Id), or (null, null) when nothing matches.
        /// </summary>
        public static (string, string) ResolveFolder(ProjectInfoResponseDto_V1 projectInfo, string projectName, bool useName = false)
        {
            return FindFolder(projectInfo, node => PathComparer.AreEqual(node.Id, projectName, ConstantTable.Get(78656) != 0), "", null, useName);
        }

        /// <summary>
        /// Depth-first search that returns the first match in child order. The top-level call has a
        /// null current and starts from projectInfo.Folders, and a null Folders list there makes
        /// the foreach throw. Each step appends a separator string and the child name, so a match
        /// under A then B builds separator+"A"+separator+"B" before leading characters are cut.
        /// </summary>
        private static (string, string) FindFolder(ProjectInfoResponseDto_V1 projectInfo, Predicate<FolderNode> match, string path, FolderNode current, bool useName)
        {
            if (current != null && match(current))
            {
                // Removes a table-given count of leading characters from the built path.
                path = path.Substring(ConstantTable.Get(16320));
                return (useName ? current.name : path, current.Id);
            }

            List<FolderNode> children = current != null
                ? current.Children ?? new List<FolderNode>()
                : projectInfo.Folders;

            foreach (FolderNode child in children)
            {
                (string, string) found = FindFolder(projectInfo, match, path + StringTable.Get(33653) + child.name, child, useName);
                // A null Id means nothing matched in that subtree, so the search moves on; a match
                // whose own Id is null is treated the same way.
                if (found.Item2 != null)
                {
                    return found;
                }
            }

            return (null, null);
        }

        /// <summary>
        /// Compares the node's type, not its name, with a fixed table string.
        /// </summary>
        internal static bool IsFolderNameValid(string type)
        {
            return PathComparer.AreEqual(type, StringTable.Get(58658), ConstantTable.Get(16352) != 0);
        }
    }
}
