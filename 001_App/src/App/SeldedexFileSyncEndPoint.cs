/*
 * Adapts a remote document store, reached through a SeldedexConnection, to the IIntegrationSource
 * sync contract. TryConnect must run first, because it sets the connection, the workspace and the
 * current folder id that the folder and document members read. Folder paths are resolved to
 * folders inside that workspace, and the documents in a folder become FileEntry4 items through
 * ToFileEntry. UploadFile2 pulls a document down to a local path kept in DownloadFile_ToCleanup,
 * which Cleanup later deletes. BuildDestinationPath pushes a local file up, and the status and
 * purpose-of-issue settings parsed in TryConnect decide which of two upload calls it makes. Many
 * answers and flags come from ConstantTable rather than from literals.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Talnelia.Seldedex.Dto.Document;
using Talnelia.Seldedex.Dto.Folder;
using Talnelia.Seldedex.Dto.Workspace;
using WelvaVia.Logging;
using Newtonsoft.Json;
using Talnelia;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync;
using Talnelia._360Sync.WindowsSync.EndPoints;

namespace App
{
    internal sealed class SeldedexFileSyncEndPoint : PathNormalizerBase, IIntegrationSource
    {
        #region Properties

        /// <summary>
        /// Assigned only in TryConnect, and only after the connection has passed its null and
        /// IsValid checks.
        /// </summary>
        private SeldedexConnection Connection { get; set; }
        /// <summary>
        /// Found from TryConnect's Path argument and passed to every folder lookup below.
        /// </summary>
        private SeldedexWorkspace Workspace { get; set; }
        /// <summary>
        /// Id of the folder at TryConnect's folderPath within the workspace.
        /// </summary>
        private string CurrentFolderId { get; set; }

        /// <summary>
        /// A Requirements value from the constant table turned into text by ToString, so the name
        /// is that enum member's name, or its number when no member matches.
        /// </summary>
        public string IntegrationName => ((IntegrationExtensions.Requirements)ConstantTable.Get(12040)).ToString();
        public Type ConnectionType2 => typeof(SeldedexConnection);
        public IntegrationExtensions.Requirements Requirements => (IntegrationExtensions.Requirements)ConstantTable.Get(12044);
        public string[] RequiredFiles => Array.Empty<string>();
        /// <summary>
        /// Fixed by a table constant, not by whether TryConnect succeeded.
        /// </summary>
        public bool IsConnected => ConstantTable.Get(12048) != 0;
        public Logger Log { get; set; }

        #endregion

        #region Cache

        /// <summary>
        /// Path of the last file written by UploadFile2. Cleanup deletes it and resets the property
        /// to empty.
        /// </summary>
        public string DownloadFile_ToCleanup { get; set; }
        public string[] AdditionalFiles_ToCleanup { get; set; }

        public string[] UnsupportedFileExtensions => Array.Empty<string>();
        /// <summary>
        /// The cast goes through uint, so a negative table value becomes a large positive one: for
        /// example, -1 becomes 4294967295 rather than -1.
        /// </summary>
        public long? UnsupportedFileSize => (long)(uint)ConstantTable.Get(12056);

        /// <summary>
        /// These two stay empty unless the settings JSON given to TryConnect holds the matching
        /// keys. While both are empty, BuildDestinationPath takes the plain upload branch.
        /// </summary>
        public string DestinationDocumentStatus { get; private set; } = "";
        public string DestinationPurposeOfIssue { get; private set; } = "";

        public long? MinFileSize => (long)ConstantTable.Get(12060);

        #endregion

        #region Actions

        public bool IsSupportedPath(string folderPath)
        {
            // The answer comes from a table constant and does not depend on the path.
            return ConstantTable.Get(12064) != 0;
        }

        public void SyncFiles(SyncContext context, FileSync.FolderInfo folderInfo, FileSync.SyncOptions syncState, bool isSource)
        {
            // Characters to replace are recorded only when the configuration asks for it, and they
            // are taken from the source side's invalid name characters.
            if (context.Configuration.ReplaceUnsupportedChars)
                CharsToReplace = folderInfo.Source.InvalidNameCharacters;
        }

        public string ResolvePath(string parentPath, string folderPath, bool assumePrefixIsParentPath)
        {
            // Creates or finds the folder under parentPath and returns its folder id, not a path.
            // assumePrefixIsParentPath is not used.
            return Connection.Folders.EnsureFolder(Workspace, folderPath, parentPath).FolderID;
        }

        public void MarkForDeletion(FileEntry4 entry, bool overrideAuditingMetadata = false)
        {
            // Entries cannot be deleted one by one; every call throws.
            throw new NotSupportedException();
        }

        public void DeleteFile2(string folderPath, bool overrideAuditingMetadata = false)
        {
            // The folder is fetched through CreateFolder (made under the root when missing) and then
            // checked. This method deletes nothing; it only fails when no folder comes back or it is locked.
            var folder = Connection.Folders.CreateFolder(Workspace, folderPath);
            if (folder == null)
                throw new ApplicationException(string.Concat(StringTable.Get(64251), folderPath));

            if (folder.IsLocked)
                throw new ApplicationException(string.Concat(StringTable.Get(64368), folderPath, StringTable.Get(64395)));
        }

        public string UploadFile2(FileEntry4 entry, string folderPath, string fileName = null, bool overrideAuditingMetadata = false)
        {
            // The cast uses "as", so an entry whose Source is not a document passes null to the
            // download call.
            var document = entry.Source as SeldedexDocument;

            // The array length and both indexes come from the table. Path.Combine joins parts in
            // array order, so the order of folderPath and FileName in the result depends on the
            // index each one lands at.
            string[] pathParts = new string[ConstantTable.Get(12068)];
            pathParts[ConstantTable.Get(12072)] = folderPath;
            pathParts[ConstantTable.Get(12076)] = entry.FileName;
            DownloadFile_ToCleanup = Path.Combine(pathParts);

            // Three flags come from the table. The method returns the path it combined, not
            // anything produced by the download call.
            Connection.Documents.DownloadDocument(folderPath, document, ConstantTable.Get(12080) != 0, ConstantTable.Get(12084) != 0, ConstantTable.Get(12088) != 0, entry.FileName);
            return DownloadFile_ToCleanup;
        }

        public void Cleanup()
        {
            // After the reset to empty, a second Cleanup passes an empty string to RemoveFile.
            FileSync.RemoveFile(DownloadFile_ToCleanup, ConstantTable.Get(12092) != 0);
            DownloadFile_ToCleanup = string.Empty;
        }

        public bool HasChanges()
        {
            return Connection.HasChanges();
        }

        #endregion

        #region Folders

        /// <summary>
        /// Each document in the folder becomes one entry. The mapping and the flags are not used.
        /// </summary>
        public FileEntry4[] GetFileItems(string folderPath, ConfigFileSyncMapping mapping, bool assumePrefixIsParentPath = false, bool overrideAuditingMetadata = false)
        {
            SeldedexFolder folder = Connection.Folders.GetFolderByPath(Workspace, folderPath);
            return Connection.Documents.GetDocuments(folder).Select(ToFileEntry).ToArray();
        }

        public string ReadFileText(string folderPath, bool assumePrefixIsParentPath = false, bool overrideAuditingMetadata = false)
        {
            // Returns the folder's id passed through NormalizeName; no file content is read.
            // DownloadFile2 below does the same.
            return NormalizeName(Connection.Folders.GetFolderByPath(Workspace, folderPath).FolderID);
        }

        public string DownloadFile2(string folderPath, string targetPath = null, bool assumePrefixIsParentPath = false, bool overrideAuditingMetadata = false)
        {
            SeldedexFolder folder = Connection.Folders.GetFolderByPath(Workspace, folderPath);
            return NormalizeName(folder.FolderID);
        }

        public string[] ListFileNames(string folderPath, string targetPath = null, bool assumePrefixIsParentPath = false, bool overrideAuditingMetadata = false)
        {
            // Returns the ids of the folder's direct child folders only.
            List<SeldedexFolder> folders = Connection.Folders.GetFolderByPath(Workspace, folderPath).Folders;
            return folders.Select(c => c.FolderID).ToArray();
        }

        public ChildItem[] GetEntries(string folderPath)
        {
            // GetEntries, GetAllEntries and GetFolderPath all return null, so their callers
            // receive no items or path.
            return null;
        }

        public ChildItem[] GetAllEntries(string folderPath = null)
        {
            return null;
        }

        public string GetFolderPath(string folderPath = null)
        {
            return null;
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void RemoveFile(string folderPath)
        {
        }

        /// <summary>
        /// Whether the workspace has a folder with this id.
        /// </summary>
        public bool FileExists(string folderPath, bool assumePrefixIsParentPath = false, bool overrideAuditingMetadata = false)
        {
            // True when the path lookup returns a folder; documents are not looked up.
            return Connection.Folders.GetFolderByPath(Workspace, folderPath) != null;
        }

        public bool IsFolderItem(FileEntry4 entry)
        {
            return ConstantTable.Get(12096) != 0;
        }

        public bool IsSupportedExtension(string folderPath)
        {
            // Returns the folder's lock flag, so a locked folder counts as supported.
            return Connection.Folders.GetFolderByPath(Workspace, folderPath).IsLocked;
        }

        #endregion

        public bool TryConnect(IIntegrationConnection[] connections, string Path, string folderPath, string settings, bool isSource, string postConnectionUrl, string[] connectionIdsQueryStringValue, string projectId = null)
        {
            var connection = connections.GetConnection<SeldedexConnection>(postConnectionUrl, null);

            if (connection == null)
            {
                // Both failure branches log and return the same table constant.
                Log.ErrorFormat(StringTable.Get(63524), IntegrationName);
                return ConstantTable.Get(12100) != 0;
            }
            else if (!connection.IsValid())
            {
                Log.Error(string.Concat(StringTable.Get(64454), IntegrationName, StringTable.Get(64493)));
                return ConstantTable.Get(12100) != 0;
            }

            // The connection is kept before the settings are parsed, so a later settings failure
            // still leaves Connection and Workspace assigned.
            Connection = connection;
            Workspace = connection.Workspaces.FindWorkspace(Path);
            CurrentFolderId = connection.Folders.GetFolderByPath(Workspace, folderPath).FolderID;

            // Settings are optional; a blank string skips parsing entirely.
            if (!string.IsNullOrWhiteSpace(settings))
            {
                try
                {
                    // Settings must be a flat JSON object of string values. A Newtonsoft parse or
                    // conversion failure raises a JsonException subtype, which the catch below
                    // handles.
                    Dictionary<string, string> jObject = JsonConvert.DeserializeObject<Dictionary<string, string>>(settings);
                    // These are the same keys that TryFilterItems uses to pick the status and
                    // purpose-of-issue criteria.
                    if (jObject.ContainsKey(StringTable.Get(64596)))
                    {
                        DestinationDocumentStatus = jObject[StringTable.Get(64596)];
                    }
                    if (jObject.ContainsKey(StringTable.Get(64615)))
                        DestinationPurposeOfIssue = jObject[StringTable.Get(64615)];
                }
                catch (JsonException ex)
                {
                    Log.Error(string.Concat(StringTable.Get(64624), ex.ToString()));
                    // Deserialization fails before either destination value is assigned, so both
                    // stay as they were.
                    return ConstantTable.Get(12104) != 0;
                }
            }

            return ConstantTable.Get(12108) != 0;
        }

        #region Internal SupportAdditionalFilterConditions

        public override bool TryFilterItems(bool isSource, FileEntry4 sourceEntry, FileEntry4 targetEntry, List<FilterCriteria> additionalFilterConditions, out string traceMessage)
        {
            traceMessage = string.Empty;
            // With no extra conditions, the result is a table constant and no document is
            // inspected.
            if (additionalFilterConditions == null || additionalFilterConditions.Count == 0)
            {
                return ConstantTable.Get(12112) != 0;
            }
            var document = sourceEntry.Source as SeldedexDocument;

            // Criteria are split by a case-insensitive match of their item identifier against the
            // same keys used in the settings.
            IEnumerable<FilterCriteria> matchingCriteriaForStatus = additionalFilterConditions.Where(c => c.ItemIdentifier.EqualsIgnoreCase(StringTable.Get(64596)));
            IEnumerable<FilterCriteria> matchingCriteriaForPurposeOfIssue = additionalFilterConditions.Where(c => c.ItemIdentifier.EqualsIgnoreCase(StringTable.Get(64615)));

            // Any on an empty sequence is false. If only purpose-of-issue criteria are given, the
            // status check still fails and still adds its message.
            if (!matchingCriteriaForStatus.Any(r => r.IsMatch(document.DocStatus)))
            {
                traceMessage = string.Concat(traceMessage, StringTable.Get(64685), document.DocStatus, StringTable.Get(56295));
            }

            if (!matchingCriteriaForPurposeOfIssue.Any(r => r.IsMatch(document.PurposeOfIssue)))
            {
                // Messages accumulate, so a document that fails both checks gets both texts in one
                // traceMessage.
                traceMessage = string.Concat(traceMessage, StringTable.Get(64758), document.PurposeOfIssue, StringTable.Get(56295));
            }

            // The outcome is 1 when no message was built and 0 otherwise, and that number is
            // compared with a table constant. For example, when both checks match, the 1 is
            // compared with that constant.
            return (string.IsNullOrWhiteSpace(traceMessage) ? 1 : 0) == ConstantTable.Get(12116);
        }

        #endregion

        public void RefreshFolder(string folderPath, bool overrideAuditingMetadata = false)
        {
        }

        public string EncodeName(string inputFolderPath)
        {
            // Names pass through unchanged.
            return inputFolderPath;
        }

        #region  custom folder mapping

        public bool ShouldSkipItem(bool isSource, FileEntry4 sourceEntry, FileEntry4 targetEntry)
        {
            if (isSource || targetEntry == null)
            {
                // On the source side, or when there is no target entry, a table constant is
                // returned without any checks.
                return ConstantTable.Get(12120) != 0;
            }

            var file = targetEntry.Source as SeldedexDocument;
            // The target document's folder is looked up by its FolderPath. If no proper upload
            // folder is found for its DocRef, the method stops with a table constant.
            var folder = Connection.Folders.GetFolderByPath(Workspace, file.FolderPath);
            if (Connection.Documents.GetProperFolderToUploadFile(folder, file.DocRef) == null)
            {
                return ConstantTable.Get(12124) != 0;
            }

            var instance = sourceEntry.FileName;
            var index = ConstantTable.Get(12128);

            // The start index, step and threshold all come from the table. The first character
            // below the threshold logs an error and ends the loop.
            while (index < instance.Length)
            {
                if (instance[index] < ConstantTable.Get(12132))
                {
                    Log.Error(StringTable.Get(64845));
                    return ConstantTable.Get(12136) != 0;
                }
                index = index + ConstantTable.Get(12140);
            }

            // Reached only when the loop finds no character below the threshold.
            return ConstantTable.Get(12144) != 0;
        }

        public bool IsValidName(string name)
        {
            return ConstantTable.Get(12148) != 0;
        }

        public string BuildDestinationPath(string folderPath, string filePath, FileSync.FileSyncInfo syncInfo, FileEntry4 entry, bool overrideAuditingMetadata = false)
        {
            // Status and purpose start empty and change only when the source is VersionDetails.
            // The ?? defaults below therefore apply only when VersionDetails holds null, not when
            // the source is of another type.
            string status = string.Empty;
            string purposeOfIssue = string.Empty;
            var versionDetails = entry.Source as VersionDetails;
            if (versionDetails != null)
            {
                status = versionDetails.Status;
                purposeOfIssue = versionDetails.PurposeOfIssue;
            }

            SeldedexFolder folder = Connection.Folders.GetFolderByPath(Workspace, folderPath);

            // With both destination settings empty, a plain upload returns the new DocumentId
            // directly.
            if (string.IsNullOrEmpty(DestinationDocumentStatus) && string.IsNullOrEmpty(DestinationPurposeOfIssue))
            {
                var properties = new DocumentUploadPropertiesDto
                {
                    DocTitle = Path.GetFileName(filePath),
                    status = status ?? StringTable.Get(64938),
                    PurposeOfIssue = purposeOfIssue ?? StringTable.Get(12713),
                    IsPrivate = ConstantTable.Get(12152) != 0,
                    RevisionNumber = StringTable.Get(64969)
                };
                return Connection.Documents.UploadDocument(filePath, folder, properties, string.Empty).DocumentId;
            }

            // With either destination setting present, the custom-attribute upload is used with no
            // custom attributes.
            var details = new UploadFileDetails
            {
                DocumentTitle = Path.GetFileName(filePath),
                StatusName = status ?? StringTable.Get(64938),
                PurposeOfIssueName = purposeOfIssue ?? StringTable.Get(12713),
                IsPrivateRevision = ConstantTable.Get(12156) != 0,
                Revision = StringTable.Get(64969),
                DestinationStatus = DestinationDocumentStatus,
                DestinationPurposeOfIssue = DestinationPurposeOfIssue,
                CustomAttributes = Array.Empty<CustomAttribute>(),
                NotifyUsers = ConstantTable.Get(12160) != 0
            };

            DocUploadResponseWithCustomAttributes uploadResponse = Connection.Documents.UploadDocumentWithCustomAttributes(filePath, folder, details, string.Empty);
            // This response gives only a DocumentRef, so the folder's documents are listed again
            // and the first one whose DocRef matches case-insensitively supplies the id.
            return Connection.Documents.GetDocuments(folder)
                .FirstOrDefault(d => d.DocRef.EqualsIgnoreCase(uploadResponse.DocumentRef))
                .DocumentId;
        }

        #endregion

        private FileEntry4 ToFileEntry(SeldedexDocument document)
        {
            // FileSize is indexed by a table constant, and a null item becomes empty text. A
            // failed TryParse leaves size at 0, so "abc" gives 0.
            string sizeText = document.FileSize[ConstantTable.Get(12164)] ?? "";
            long size;
            long.TryParse(sizeText, out size);

            // Source keeps the document, so that UploadFile2, TryFilterItems and ShouldSkipItem
            // can cast it back. The file name is decoded by the inherited DecodeName.
            return new FileEntry4
            {
                FileName = DecodeName(document.FileName),
                SourceFileId = document.DocumentId,
                Source = document,
                FileSize = size
            };
        }
    }
}
