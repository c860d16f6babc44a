/*
 * Part of DocumentClient3 that moves files between a remote source, a local zip cache and target
 * folders, and wraps several listing and lookup calls. LoadFromZipCache opens a zip (or a
 * temporary copy of it), extracts the one entry whose name matches, and refuses any entry whose
 * path lands outside the target directory (checked by IsInsideDirectory). WriteCacheFile downloads
 * into a local path, going through a temporary file when PathSanitizer.IsSafePath accepts the
 * destination; StoreUploadedFile feeds it a signed URL. The remaining public methods fill a small
 * capture object with their arguments and Owner = this, then hand one of its methods to
 * SafeInvoke.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace App
{
    public sealed partial class DocumentClient3
    {
        /// <summary>
        /// Returns entryNameCapture.ExpectedEntryName when a matching entry was extracted, or
        /// sourcePath unchanged when no entry matched. On success the source zip is deleted, along
        /// with any temporary copy. Any exception is logged and rethrown.
        /// </summary>
        private string LoadFromZipCache(string sourcePath, string targetDirectory, string expectedEntryName)
        {
            var entryNameCapture = new EntryNameCapture();
            entryNameCapture.ExpectedEntryName = expectedEntryName;
            var success = false;
            var downloadFile = sourcePath;
            var usesTempCopy = false;
            try
            {
                // When IsSafePath accepts the source, the archive is read from a copy at a temp
                // path rather than from sourcePath itself, and usesTempCopy records that this copy
                // must be deleted later.
                if (PathSanitizer.IsSafePath(sourcePath))
                {
                    downloadFile = TempPathProvider.Invoke();
                    var downloadDestinationDir = ValueHolder92.Invoke(sourcePath);
                    // If ValueHolder92 yields a non-empty value for the source, the temp path is
                    // replaced by ExtensionChanger's result built from it. The file created at the
                    // first temp path is deleted so it is not left behind.
                    if (!StringNullOrEmptyChecker.Invoke(downloadDestinationDir))
                    {
                        var downloadDestDir = ExtensionChanger.Invoke(downloadFile, downloadDestinationDir);
                        FileDeleter.Invoke(downloadFile);
                        downloadFile = downloadDestDir;
                    }

                    FileOpener.Copy(sourcePath, downloadFile, ConstantTable.Get(68672) != 0);
                    usesTempCopy = true;
                }

                var zipArchive = ZipArchiveOpener.Invoke(downloadFile);
                try
                {
                    // Only the first entry accepted by MatchesEntryName is used; any later matches
                    // are ignored.
                    var zipEntry = ZipEntriesAccessor.Execute(zipArchive).FirstOrDefault(entryNameCapture.MatchesEntryName);
                    if (zipEntry != null)
                    {
                        InfoLogger.Execute(LogAccessor.Execute(QueryBuilder2.Execute(ClientAccessor.Invoke(this))), ThreeStringConcatenator.Invoke(StringTable.Get(10441), entryNameCapture.ExpectedEntryName, StringTable.Get(259219)));
                        // The target directory is created only when it is non-empty and missing;
                        // an empty target leaves the entry path relative to the current directory.
                        if (!StringNullOrEmptyChecker.Invoke(targetDirectory))
                        {
                            if (!DirectoryHelpers.Exists(targetDirectory))
                            {
                                var downloadLocationDir = DirectoryHelpers.CreateDirectory(targetDirectory);
                            }
                        }

                        // The array size and both slot indexes come from ConstantTable, so the
                        // order of the combined path parts is set by those values.
                        var renameItems = StringArrayFactory.CreateStringArray(ConstantTable.Get(68680));
                        renameItems[ConstantTable.Get(68684)] = targetDirectory;
                        renameItems[ConstantTable.Get(68688)] = ZipArchiveEntryFullNameReader.Execute(zipEntry);
                        var duplicateDestinationFileName = PathNormalizer.Combine(renameItems);
                        // Guards against entries whose names climb out of the target. For example,
                        // with target "out", an entry "../x" resolves beside "out" rather than
                        // inside it, so extraction is aborted before anything is written.
                        if (!IsInsideDirectory(targetDirectory, duplicateDestinationFileName))
                        {
                            throw new InvalidDataException("Zip entry resolves outside the target directory: " + ZipArchiveEntryFullNameReader.Execute(zipEntry));
                        }

                        // When the resolved destination passes IsSafePath, the entry is extracted
                        // to a temp path and then moved over the destination, deleting any
                        // existing file first. Otherwise it is extracted directly onto the
                        // destination.
                        if (PathSanitizer.IsSafePath(duplicateDestinationFileName))
                        {
                            var destinationFileDir = TempPathProvider.Invoke();
                            var duplicateDestinationFileDir = ValueHolder92.Invoke(duplicateDestinationFileName);
                            if (!StringNullOrEmptyChecker.Invoke(duplicateDestinationFileDir))
                            {
                                var destDir = ExtensionChanger.Invoke(destinationFileDir, duplicateDestinationFileDir);
                                FileDeleter.Invoke(destinationFileDir);
                                destinationFileDir = destDir;
                            }

                            ZipEntryExtractor.Invoke(zipEntry, destinationFileDir, ConstantTable.Get(68692) != 0);
                            if (FileOpener.Exists(duplicateDestinationFileName))
                            {
                                FileOpener.Delete(duplicateDestinationFileName);
                            }

                            FileOpener.Move(destinationFileDir, duplicateDestinationFileName);
                        }
                        else
                        {
                            ZipEntryExtractor.Invoke(zipEntry, duplicateDestinationFileName, ConstantTable.Get(68696) != 0);
                        }

                        success = true;
                    }
                    else
                    {
                        InfoLogger.Execute(LogAccessor.Execute(QueryBuilder2.Execute(ClientAccessor.Invoke(this))), ThreeStringConcatenator.Invoke(StringTable.Get(10441), entryNameCapture.ExpectedEntryName, StringTable.Get(259288)));
                    }
                }
                finally
                {
                    // The archive is disposed before the file deletions below, so it is closed by
                    // the time its source file or temp copy is removed.
                    if (zipArchive != null)
                    {
                        Disposer.Execute(zipArchive);
                    }
                }

                if (success)
                {
                    // sourcePath is deleted even when the archive was read from a temp copy, so
                    // after a success the caller's zip no longer exists.
                    if (FileOpener.Exists(sourcePath))
                    {
                        FileOpener.Delete(sourcePath);
                    }

                    if (usesTempCopy && FileOpener.Exists(downloadFile))
                    {
                        FileOpener.Delete(downloadFile);
                    }

                    InfoLogger.Execute(LogAccessor.Execute(QueryBuilder2.Execute(ClientAccessor.Invoke(this))), StringTable.Get(259405));
                    return entryNameCapture.ExpectedEntryName;
                }

                return sourcePath;
            }
            catch (Exception e)
            {
                ExceptionErrorLogger.Execute(LogAccessor.Execute(QueryBuilder2.Execute(ClientAccessor.Invoke(this))), SingletonHolder0849.Invoke(StringTable.Get(259474), ExceptionMessageGetter.Execute(e)), e);
                throw;
            }
        }

        /// <summary>
        /// Both paths are made absolute first so that "." and ".." segments cannot hide an escape.
        /// The base gets a trailing separator so that a sibling such as "/data/outer" does not pass
        /// as inside "/data/out". An empty base means the current directory. The comparison ignores
        /// case.
        /// </summary>
        private static bool IsInsideDirectory(string baseDirectory, string candidatePath)
        {
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                basePath += Path.DirectorySeparatorChar;
            }

            var fullPath = Path.GetFullPath(candidatePath);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Downloads from bucketKey (the source handed to WebFileDownloader) to the local path
        /// objectKey, creating its parent directory first. Failures are logged with the serialized
        /// exception and rethrown.
        /// </summary>
        public void WriteCacheFile(string bucketKey, string objectKey)
        {
            try
            {
                var uploadSourceFile = PathNormalizer.GetDirectoryName(objectKey);
                if (!StringNullOrEmptyChecker.Invoke(uploadSourceFile))
                {
                    if (!DirectoryHelpers.Exists(uploadSourceFile))
                    {
                        var uploadSourceFileDir = DirectoryHelpers.CreateDirectory(uploadSourceFile);
                    }
                }

                var uploadFile = objectKey;
                // When IsSafePath accepts objectKey, the download goes to a temp path built the
                // same way as in LoadFromZipCache. A failed download therefore does not leave a
                // partial file at objectKey.
                if (PathSanitizer.IsSafePath(objectKey))
                {
                    uploadFile = TempPathProvider.Invoke();
                    var uploadFileDir = ValueHolder92.Invoke(objectKey);
                    if (!StringNullOrEmptyChecker.Invoke(uploadFileDir))
                    {
                        var uploadDestDir = ExtensionChanger.Invoke(uploadFile, uploadFileDir);
                        FileDeleter.Invoke(uploadFile);
                        uploadFile = uploadDestDir;
                    }
                }

                WebFileDownloader.Execute(WebClientFactory.Invoke(), bucketKey, uploadFile);
                // The downloaded file is moved onto objectKey, replacing any existing file, only
                // when SuffixMatcher accepts the pair. When no temp path was used, uploadFile and
                // objectKey are the same string.
                if (SuffixMatcher.Invoke(uploadFile, objectKey))
                {
                    if (FileOpener.Exists(objectKey))
                    {
                        FileOpener.Delete(objectKey);
                    }

                    FileOpener.Move(uploadFile, objectKey);
                }
            }
            catch (Exception e)
            {
                InfoLogger.Execute(QueryBuilder2.Execute(ClientAccessor.Invoke(this)), InstanceHolder1332.Format(StringTable.Get(259543), StringTable.Get(231534), JsonSerializer3.Invoke(e)));
                throw;
            }
        }

        /// <summary>
        /// Does nothing when SharedHolder091 returns null for the request. Otherwise it logs the
        /// target file name and downloads the request's signed file URL into objectKey through
        /// WriteCacheFile.
        /// </summary>
        public void StoreUploadedFile(FileMetadata4 request, string objectKey)
        {
            var uploadFileLocation = SharedHolder091.Execute(request);
            if (uploadFileLocation != null)
            {
                InfoLogger.Execute(QueryBuilder2.Execute(ClientAccessor.Invoke(this)), SingletonHolder0849.Invoke(StringTable.Get(243572), PathNormalizer.GetFileName(objectKey)));
                var localFilePath = SignedUrlSetFileUrlReader.Execute(FileMetadata4SignedUrlsReader.Execute(request));
                WriteCacheFile(localFilePath, objectKey);
            }
        }

        /// <summary>
        /// Like every wrapper below, this stores its arguments and Owner = this on a fresh capture
        /// object, so the delegate passed to SafeInvoke needs no parameters. The value SafeInvoke
        /// returns is returned unchanged.
        /// </summary>
        public bool RunGuarded(string inputName, string tempName)
        {
            var context = new ExtractContext();
            context.TempName = tempName;
            context.Owner = this;
            context.InputName = inputName;
            return SafeInvoke<bool>(context.Run);
        }

        public List<User2> ListObjects(string folderName)
        {
            var query = new EntryListQuery();
            query.Owner = this;
            query.FolderName = folderName;
            return SafeInvoke<List<User2>>(query.ListEntriesIn);
        }

        /// <summary>
        /// Delegates to FolderListQuery.ListFolders, giving it only the folder path.
        /// </summary>
        public List<CompanyInfo> ListVersions(string folderPath)
        {
            var query = new FolderListQuery();
            query.Owner = this;
            query.FolderPath = folderPath;
            return SafeInvoke<List<CompanyInfo>>(query.ListFolders);
        }

        /// <summary>
        /// Same as ListVersions, except that the query also carries filterPattern and runs
        /// ListFilteredFolders.
        /// </summary>
        public List<CompanyInfo> ListVersionsByKey(string folderPath, string filterPattern)
        {
            var query = new FilteredListQuery();
            query.Owner = this;
            query.FolderPath = folderPath;
            query.FilterPattern = filterPattern;
            return SafeInvoke<List<CompanyInfo>>(query.ListFilteredFolders);
        }

        /// <summary>
        /// includeDeleted defaults to false and is passed through to ListRecords on the capture.
        /// </summary>
        public List<PaymentApplication> ListFolders(string recordKey, bool includeDeleted = false)
        {
            var capture = new FolderListCapture();
            capture.Owner = this;
            capture.RecordKey = recordKey;
            capture.IncludeDeleted = includeDeleted;
            return SafeInvoke<List<PaymentApplication>>(capture.ListRecords);
        }

        public List<BudgetItem2> ListFiles(string recordKey, string recordValue)
        {
            var capture = new FileListCapture();
            capture.Owner = this;
            capture.RecordKey = recordKey;
            capture.RecordValue = recordValue;
            return SafeInvoke<List<BudgetItem2>>(capture.ListRecordsWithValue);
        }

        /// <summary>
        /// Delegates to FolderCapture.FindRecord with the key and the Milestone spec.
        /// </summary>
        public PaymentApplication GetFolder(string recordKey, Milestone recordSpec)
        {
            var capture = new FolderCapture();
            capture.Owner = this;
            capture.RecordKey = recordKey;
            capture.RecordSpec = recordSpec;
            return SafeInvoke<PaymentApplication>(capture.FindRecord);
        }

        /// <summary>
        /// Despite the method's name, the delegate run here is FileInfoCapture.AddRecord.
        /// </summary>
        public PaymentApplication GetFileInfo(string recordKey, string recordValue, ProjectTask recordOptions)
        {
            var capture = new FileInfoCapture();
            capture.Owner = this;
            capture.RecordKey = recordKey;
            capture.RecordValue = recordValue;
            capture.RecordOptions = recordOptions;
            return SafeInvoke<PaymentApplication>(capture.AddRecord);
        }

        /// <summary>
        /// Delegates to FileItemCapture.OpenRecord with key, value and mode.
        /// </summary>
        public BudgetItem2 GetFileItem(string recordKey, string recordValue, CostItem recordMode)
        {
            var capture = new FileItemCapture();
            capture.Owner = this;
            capture.RecordKey = recordKey;
            capture.RecordValue = recordValue;
            capture.RecordMode = recordMode;
            return SafeInvoke<BudgetItem2>(capture.OpenRecord);
        }

        /// <summary>
        /// The delegate run here is FileItemByVersionCapture.WriteRecord, which receives the key,
        /// value, tag and options.
        /// </summary>
        public BudgetItem2 GetFileItemByVersion(string recordKey, string recordValue, string recordTag, LineItem recordOptions)
        {
            var capture = new FileItemByVersionCapture();
            capture.Owner = this;
            capture.RecordKey = recordKey;
            capture.RecordValue = recordValue;
            capture.RecordTag = recordTag;
            capture.RecordOptions = recordOptions;
            return SafeInvoke<BudgetItem2>(capture.WriteRecord);
        }

        public List<StorageFile> ListItems(string projectId, string folderId)
        {
            var capture = new ItemListCapture2();
            capture.Owner = this;
            capture.ProjectId = projectId;
            capture.FolderId = folderId;
            return SafeInvoke<List<StorageFile>>(capture.GetTopics);
        }

        /// <summary>
        /// fileName is optional and stays null when omitted. The delegate run here is
        /// FileUploadContext.Upload.
        /// </summary>
        public StorageFile GetItem(string projectId, string folderId, string contentType, string fileName = null)
        {
            var context = new FileUploadContext();
            context.FileName = fileName;
            context.ContentType = contentType;
            context.Owner = this;
            context.ProjectId = projectId;
            context.FolderId = folderId;
            return SafeInvoke<StorageFile>(context.Upload);
        }

        /// <summary>
        /// Forwards parentId, folderName and description to UpdateEntry.
        /// </summary>
        public void PutObject(string parentId, string folderName, string fileName, string description)
        {
            UpdateEntry(parentId, folderName, description);
        }
    }
}
