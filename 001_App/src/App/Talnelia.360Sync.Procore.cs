/*
 * Adapts a Procore-backed cloud file system to the sync engine's integration-source contract.
 * TryConnect must run first: it stores the API client, builds the ProcoreConfig, creates the
 * connector held in _ProcoreApiWrapper, selects the current company and project, and connects.
 * Members that dereference Config2 or _ProcoreApiWrapper without a null check throw before that.
 * Folder lookups go through GetFolderItem, which caches FolderItem objects by id in _FolderCache,
 * and DeleteFile2 evicts from that cache. GetFileItems and CopyItemToFolder turn Procore project
 * files into FileEntry4 records, while UploadFile2 writes a file to a local path by a route chosen
 * by connection type. Many results and branch choices come from FeatureFlags lookups rather than
 * literal constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync;
using Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config;
using static Talnelia._360Sync.WindowsSync.FileSync;
using Logger = WelvaVia.Logging.Logger;


namespace App
{
    internal sealed partial class ProcoreSyncConnection : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Connector created in TryConnect and null until then. Only TryConnect and HasChanges
        /// guard it with a null-conditional call; every other use dereferences it directly.
        /// </summary>
        ICloudFileSystem _ProcoreApiWrapper;
        /// <summary>
        /// Replaced on each TryConnect. It supplies RequiresConnectionCheck and the connection type
        /// that IsFolderItem and IsSupportedExtension branch on.
        /// </summary>
        ProcoreConfig Config2;
        ApiClient2 connection;
        Logger logger;
        string downloadFileToCleanup;
        string[] additionalFilesToCleanup;
        /// <summary>
        /// The flag value is cast through uint before widening, so a negative int becomes a large
        /// positive size. For example, -1 becomes 4294967295 rather than -1.
        /// </summary>
        long? _UnsupportedFileSize = new long?((long)(uint)FeatureFlags.Get(15944));
        /// <summary>
        /// Keyed by the id of the FolderItem the server returned, which GetFolderItem writes and
        /// DeleteFile2 evicts.
        /// </summary>
        Dictionary<long, FolderItem> _FolderCache = new Dictionary<long, FolderItem>();
        public ProcoreSyncConnection() { }


        public override bool SkipsSubfolders { get => FeatureFlags.Get(15668) != 0; }

        /// <summary>
        /// True only when the current connection type, cast to int, equals the flag value.
        /// </summary>
        public override bool ScanEnabled { get => (int)ProcoreSyncConnectionConnectionTypeReader.Call(this) == FeatureFlags.Get(15672); }


        public FolderBrowserForm.ConnectionType ConnectionType { get; set; }

        public ApiClient2 Connection
        {
            get => connection;
            set => connection = value;
        }

        public Type ConnectionType2 { get => TypeResolver2.Call(ConfigTypeHandle.Get()); }

        public IntegrationExtensions.Requirements Requirements { get => (IntegrationExtensions.Requirements)FeatureFlags.Get(15676); }
        public string IntegrationName { get => RequirementConverter.Call((IntegrationExtensions.Requirements)FeatureFlags.Get(15680)); }

        public string[] RequiredFiles { get => Array.Empty<string>(); }

        public bool IsConnected { get => FeatureFlags.Get(15684) != 0; }

        public Logger Log
        {
            get => logger;
            set => logger = value;
        }

        public string DownloadFile_ToCleanup
        {
            get => downloadFileToCleanup;
            set => downloadFileToCleanup = value;
        }

        public string[] AdditionalFiles_ToCleanup
        {
            get => additionalFilesToCleanup;
            set => additionalFilesToCleanup = value;
        }

        public string[] UnsupportedFileExtensions { get => Array.Empty<string>(); }

        public long? UnsupportedFileSize
        {
            get => _UnsupportedFileSize;
            set => _UnsupportedFileSize = value;
        }

        public long? MinFileSize
        {
            get
            {
                // Each read starts from null and hands it by reference to NullableLongResetter, so
                // the property returns whatever that call leaves in the variable.
                long? value = default;
                NullableLongResetter.ResetNullableLong(ref value);
                return value;
            }
        }

        /// <summary>
        /// Builds the entry for the newest version of a file inside the given folder.
        /// </summary>
        public override FileEntry4 CopyItemToFolder(string folderId, string fileName, FileSyncInfo syncInfo, FileEntry4 entry, bool force)
        {
            // Only the stored file name of this built version is used below, to pick the matching
            // project file out of the folder listing.
            FileVersion2 targetVersion = _ProcoreApiWrapper.BuildFileEntry(fileName, IdParser.Call(folderId), entry, syncInfo);
            // Both sides pass through EncodeName before FlagChecker compares them, so names that
            // EncodeName rewrites alike still match. First throws InvalidOperationException when
            // no file matches.
            ProjectFile projectFile = FileListReader.Read(GetFolderItem(folderId, null, FeatureFlags.Get(15692) != 0))
                                                       .First(file => FlagChecker.Call(EncodeName(ProjectFileNameReader.Apply(file)), EncodeName(StoredFileNameReader.Invoke(VersionFileReader.Invoke(targetVersion)))));
            // OrderBy followed by Last selects the version with the greatest sort key. For keys 1,
            // 3 and 2, the version keyed 3 wins. An empty version list makes Last throw.
            FileVersion2 latestVersion = ProjectFileFileVersionsReader.Invoke(projectFile)
                                                           .OrderBy(version => VersionSortKey.InvokeStubVirtual(version))
                                                           .Last();

            // When the config demands a connection check, the version is re-read from the server
            // by file id. A ProcoreRequestException only logs a warning and keeps the locally
            // chosen version.
            if (Config2.RequiresConnectionCheck)
            {
                try
                {
                    latestVersion = _ProcoreApiWrapper.GetItemRecord(ProcoreFileIdReader.Invoke(projectFile));
                }
                catch (ProcoreRequestException e)
                {
                    ObjectWarningLogger.Invoke(LoggerAccessor.Call(this), SingletonHolder0849.Call(StringTable2.Get(85267), ExceptionMessageGetter.Invoke(e)));
                }
            }

            // The version identifier and the source file id are the string forms, via
            // ExpiryWrapper, of the version id and the project file id. The source object is the
            // ProjectFile itself, which IsInFolder, MarkForDeletion and UploadFile2 later cast
            // back.
            var fileEntry = new FileEntry4();
            FileEntry4FileNameSetter.Invoke(fileEntry, ProjectFileNameReader.Apply(projectFile));
            long versionId = FileVersion2IdReader.Invoke(latestVersion);
            FileEntry4VersionIdentifierSetter.Invoke(fileEntry, ExpiryWrapper.Call(ref versionId));
            FileEntry4SourceSetter.Invoke(fileEntry, projectFile);
            DateTime? modified = FileVersion2CreatedAtReader.Invoke(latestVersion);
            fileEntry.LastModified = DateOrDefaultReader.Call(ref modified);
            FileSizeSetter.Invoke(fileEntry, new long?(FileVersion2SizeReader.Invoke(latestVersion)));
            long fileId = ProcoreFileIdReader.Invoke(projectFile);
            FileEntry4SourceFileIdSetter.Invoke(fileEntry, ExpiryWrapper.Call(ref fileId));

            return fileEntry;
        }

        /// <summary>
        /// Connects using an imported connection and selects the company and project.
        /// </summary>
        public bool TryConnect(IIntegrationConnection[] config, string companyId, string clientSecret, string clientId, bool chromeEndpoint, string integrationAlias, string[] addtlOptions, string parentName)
        {
            // The ApiClient2 is looked up among the imported connections by alias. If it is
            // missing, the method logs an error and returns the flag result before touching any
            // field.
            var apiClient = IntegrationExtensions.GetConnection<ApiClient2>(config, integrationAlias, null);

            if (apiClient == null)
            {
                ErrorReporter.Invoke(LoggerAccessor.Call(this), StringTable2.Get(63524), IntegrationName);
                return FeatureFlags.Get(15696) != 0;
            }

            ProcoreConnectionSetter.Call(this, apiClient);

            // A null or empty companyId falls back to a flag-supplied id. The same number then
            // serves as the config's company id, the ResolveFolder parent id and the
            // SetCurrentFolder project id.
            long procoreCompanyId = StringNullOrEmptyChecker.Call(companyId) ? FeatureFlags.Get(15700) : IdParser.Call(companyId);
            ProcoreConfig newConf = ProcoreConfigFactory.Call(clientId, procoreCompanyId, clientSecret, chromeEndpoint);
            Config2 = newConf;
            ProcoreSyncConnectionConnectionTypeSetter.Call(this, ProcoreConfigConnectionTypeReader.Invoke(Config2));
            // The connector is built from the config's connection type and shares the logger and
            // config with this object. It must exist before Connect and RenamePaths at the end of
            // the method.
            _ProcoreApiWrapper = ConnectorFactory.CreateConnector(ProcoreConfigConnectionTypeReader.Invoke(newConf), apiClient, LoggerAccessor.Call(this), newConf);
            ProcoreSyncConnectionConnectionTypeSetter.Call(this, ProcoreConfigConnectionTypeReader.Invoke(Config2));
            // Company selection on apiClient comes first, then the resource with the same id is
            // loaded as the current project, whose name the info log below reads.
            ResolveFolder(apiClient, ProcoreFolderTypeReader.Invoke(newConf), procoreCompanyId, companyId, parentName);
            SetCurrentFolder(apiClient, procoreCompanyId);

            InfoLog.Invoke(LoggerAccessor.Call(this), StringTable2.Get(69929), StringTable2.Get(6810), IntegrationName, Project2NameReader.Invoke(ApiClient2CurrentProjectReader.Invoke(apiClient)));

            // After connecting, the connector is given NormalizeName as its renaming callback for
            // paths.
            _ProcoreApiWrapper?.Connect();
            _ProcoreApiWrapper?.RenamePaths(NormalizeName);

            return FeatureFlags.Get(15704) != 0;
        }

        internal static void ResolveFolder(ApiClient2 client, FolderBrowserForm.ProcoreFolderType folderType, long parentId, string companyId = null, string parentName = null)
        {
            // Three modes. The default folder type picks the company whose id equals parentId. A
            // null companyId or any parentName picks the company whose id equals parentName parsed
            // as a number. Otherwise every company is tried in turn until one lists a project with
            // id parentId.
            IEnumerable<AppGroup> companies = client.GetCompanies();

            if (folderType == default)
            {
                // First throws InvalidOperationException when no company has that id.
                ApiClient2CurrentCompanySetter.Invoke(client, companies.First(company => AppGroupIdReader.Invoke(company) == parentId));
                return;
            }

            if (companyId == null || parentName != null)
            {
                ApiClient2CurrentCompanySetter.Invoke(client, companies.First(company => AppGroupIdReader.Invoke(company) == IdParser.Call(parentName)));
                return;
            }

            foreach (AppGroup company in companies)
            {
                // The candidate company must be current before ListEntries, because the project
                // listing is read for the current company.
                ApiClient2CurrentCompanySetter.Invoke(client, company);

                try
                {
                    // A hit returns with this company left current.
                    if (client.ListEntries().FirstOrDefault(project => Project2IdReader.Invoke(project) == parentId) != null) return;

                    // On a miss with a nonzero parentId, the current company is replaced by
                    // SyncItemRecordHolder.SyncItem before the next candidate is tried.
                    if (parentId != 0L) ApiClient2CurrentCompanySetter.Invoke(client, SyncItemRecordHolder.SyncItem);
                }
                catch (Exception e)
                {
                    // Exceptions whose message matches the table entry skip to the next company.
                    // Any other exception propagates out of the loop.
                    if (ErrorCodeComparer.Invoke(ExceptionMessageGetter.Invoke(e), StringTable2.Get(85344))) continue;

                    throw;
                }
            }
        }

        internal static void SetCurrentFolder(ApiClient2 client, long projectId)
        {
            // The resource fetched by id is installed as the client's current project.
            CurrentProjectSetter.Invoke(client, client.GetResource(projectId));
        }

        public bool IsSupportedPath(string path)
        {
            return FeatureFlags.Get(15708) != 0;
        }

        public void SyncFiles(SyncContext context, FileSync.FolderInfo folderInfo, SyncOptions settings, bool force)
        {
            // This method only adjusts settings and transfers no files. Each configuration option
            // is checked on its own and applied when present.
            if (SyncConfigurationReader.Invoke(context) != null)
            {
                if (ConfigFileSyncReplaceUnsupportedCharsReader.Invoke(SyncConfigurationReader.Invoke(context)))
                {
                    // Characters that the destination cannot hold in names become the set that
                    // PathNormalizerBase replaces.
                    PathNormalizerBaseCharsToReplaceSetter.Invoke(this, FolderInfoDestinationReader.Invoke(folderInfo).InvalidNameCharacters);
                }
            }
            if (SyncConfigurationReader.Invoke(context) != null)
            {
                if (ForceSyncIgnoreMetadataReader.Invoke(SyncConfigurationReader.Invoke(context)))
                {
                    // The force-update flag can only be set when the connector really is an
                    // RfiSyncService. For any other connector the cast yields null and nothing
                    // changes.
                    RfiSyncService rfiService = C1a0dCaster.TryCastToC1a0d(_ProcoreApiWrapper);
                    if (rfiService != null)
                    {
                        RfiSyncServiceForceUpdateSetter.Invoke(rfiService, ForceSyncIgnoreMetadataReader.Invoke(SyncConfigurationReader.Invoke(context)));
                    }
                }
            }
        }

        public string ResolvePath(string parentId, string name, bool create)
        {
            long folderId = IdParser.Call(parentId);
            // The parent is fetched directly from the connector, bypassing _FolderCache.
            FolderItem parent = _ProcoreApiWrapper.GetRfiItem(folderId, FeatureFlags.Get(15712));
            FolderItem item;
            // An existing child is found by comparing the normalized names for equality.
            FolderItem existing = parent == null
                ? ConfigHolder2.Value
                : ChildrenSelector.Call(parent).FirstOrDefault(child => StringEquality.Call(InstanceHolder10610.Invoke(FolderItemNameReader.Invoke(child)), InstanceHolder10610.Invoke(name), (StringComparison)FeatureFlags.Get(78596)));

            // A child that already matches by name is reused with a warning instead of being
            // created again. Without a match, GetOrCreateRfiItem supplies the item.
            if (existing != null)
            {
                ObjectWarningLogger.Invoke(LoggerAccessor.Call(this), ThreeStringConcatenator.Call(StringTable2.Get(85373), FolderItemNameReader.Invoke(existing), StringTable2.Get(63854)));
                item = existing;
            }
            else
            {
                item = _ProcoreApiWrapper.GetOrCreateRfiItem(folderId, name);
            }

            // With connection checks on, the item is re-read by id. A ProcoreRequestException logs
            // a warning and keeps the item already in hand.
            if (Config2.RequiresConnectionCheck)
            {
                InfoLogger.Invoke(LoggerAccessor.Call(this), StringTable2.Get(85468));
                try
                {
                    item = _ProcoreApiWrapper.GetItemDetails(FolderItemIdReader.Invoke(item));
                }
                catch (ProcoreRequestException)
                {
                    ObjectWarningLogger.Invoke(LoggerAccessor.Call(this), ThreeStringConcatenator.Call(StringTable2.Get(85555), FolderItemNameReader.Invoke(item), StringTable2.Get(63854)));
                }
            }

            // The caller receives the item's numeric id as a string, not a path.
            long itemId = FolderItemIdReader.Invoke(item);
            return ExpiryWrapper.Call(ref itemId);
        }

        public void MarkForDeletion(FileEntry4 entry, bool force = false)
        {
            ProjectFile file = OpaqueCastE.Cast(FileIdReader.Invoke(entry));
            _ProcoreApiWrapper.HasItem(ProcoreFileIdReader.Invoke(file));
        }

        public void DeleteFile2(string id, bool force = false)
        {
            long itemId = IdParser.Call(id);
            // The boolean from IsItemReadOnly decides both whether the cached folder is evicted
            // and which of two messages is logged.
            bool removed = _ProcoreApiWrapper.IsItemReadOnly(itemId);

            if (removed) FolderItemCacheRemover.Invoke(_FolderCache, itemId);

            InfoFormatWriter.Invoke(LoggerAccessor.Call(this), removed ? StringTable2.Get(67606) : StringTable2.Get(67549), id);
        }

        public override string CopyFile(string id, string destination, bool force = false)
        {
            try
            {
                // On success the same id is returned unchanged. On refusal or on any exception,
                // DefaultPath.Value is returned instead, so callers must compare against it rather
                // than expect an exception.
                long itemId = IdParser.Call(id);

                if (_ProcoreApiWrapper.CanAttachFile(itemId, destination))
                {
                    DebugLog.Invoke(LoggerAccessor.Call(this), StringTable2.Get(72930), id, destination);
                    return id;
                }

                TwoArgumentWarningLogger.Invoke(LoggerAccessor.Call(this), StringTable2.Get(73015), id, destination);
                return DefaultPath.Value;
            }
            catch (Exception e)
            {
                ThreeValueErrorLogger.Invoke(LoggerAccessor.Call(this), StringTable2.Get(73092), id, destination, ExceptionMessageGetter.Invoke(e));
                return DefaultPath.Value;
            }
        }

        public override bool IsInFolder(FileEntry4 entry, string folderId)
        {
            try
            {
                // An entry whose source is not a ProjectFile gets the flag result without calling
                // the server. Exceptions are logged with the entry name and folder, and a second
                // flag result is returned.
                ProjectFile file = RendererCast.AsRenderer(FileIdReader.Invoke(entry));

                if (file == null) return FeatureFlags.Get(15716) != 0;

                return _ProcoreApiWrapper.CanDeleteFile(ProcoreFileIdReader.Invoke(file), folderId);
            }
            catch (Exception e)
            {
                ThreeValueErrorLogger.Invoke(LoggerAccessor.Call(this), StringTable2.Get(73396), FileEntry4FileNameReader.Invoke(entry), folderId, ExceptionMessageGetter.Invoke(e));
                return FeatureFlags.Get(15720) != 0;
            }
        }

        public string UploadFile2(FileEntry4 entry, string localFolder, string parentId = null, bool force = false)
        {
            ProjectFile file = OpaqueCastE.Cast(FileIdReader.Invoke(entry));
            // A flag-sized array gets localFolder and the truncated file name at flag-given
            // indices. The combined path is stored as the download path and returned at the end.
            string[] pathParts = StringArrayFactory.CreateStringArray(FeatureFlags.Get(15724));
            pathParts[FeatureFlags.Get(15728)] = localFolder;
            pathParts[FeatureFlags.Get(15732)] = TruncateFileName(FileEntry4FileNameReader.Invoke(entry));
            DownloadPathSetter.Call(this, PathPartsCombiner.Combine(pathParts));

            // The download route depends on the connection type. The default type publishes the
            // latest version, one flagged type fetches the file's URL when it has one, and every
            // other case asks the connector to update the item revision at that path.
            if (ProcoreSyncConnectionConnectionTypeReader.Call(this) == default)
            {
                long fileId = ProcoreFileIdReader.Invoke(file);
                // The file's own id is passed as the folder id here. A different file with the
                // same name counts as the revision; otherwise the lambda's flag decides, and with
                // no match the file itself is published.
                ProjectFile revision = FileListReader.Read(GetFolderItem(ExpiryWrapper.Call(ref fileId), parentId, FeatureFlags.Get(15736) != 0))
                                                        .FirstOrDefault(candidate => ProcoreFileIdReader.Invoke(candidate) != ProcoreFileIdReader.Invoke(file)
                                                                                     ? FlagChecker.Call(ProjectFileNameReader.Apply(candidate), ProjectFileNameReader.Apply(file))
                                                                                     : FeatureFlags.Get(78600) != 0);
                ProcoreApiClientReader.Call(this).Executor.PublishLatestVersion(revision ?? file, DownloadPathGetter.Call(this));
            }
            else if ((int)ProcoreSyncConnectionConnectionTypeReader.Call(this) == FeatureFlags.Get(15740) && !StringNullOrEmptyChecker.Call(ProjectFileUrl.Invoke(file)))
            {
                ProcoreApiClientReader.Call(this).FetchAndSave(ProjectFileUrl.Invoke(file), DownloadPathGetter.Call(this));
            }
            else
            {
                // The file id is passed in both id positions, and an empty parentId is replaced by
                // a flag value.
                _ProcoreApiWrapper.UpdateItemRevision(DownloadPathGetter.Call(this), ProcoreFileIdReader.Invoke(file), ProcoreFileIdReader.Invoke(file), StringNullOrEmptyChecker.Call(parentId) ? FeatureFlags.Get(15744) : IdParser.Call(parentId));
            }

            return DownloadPathGetter.Call(this);
        }

        public bool HasChanges()
        {
            // Calling this disconnects the connector; only the flag value is returned.
            _ProcoreApiWrapper?.Disconnect();

            return FeatureFlags.Get(15764) != 0;
        }

        public FileEntry4[] GetFileItems(string id, ConfigFileSyncMapping mapping, bool refresh = false, bool force = false)
        {
            // Each project file in the folder becomes one FileEntry4. The size and creation date
            // come from the version with the greatest sort key, as in CopyItemToFolder.
            return FileListReader.Read(GetFolderItem(id, null, FeatureFlags.Get(15772) != 0)).Select(file =>
            {
                FileVersion2 latestVersion = ProjectFileFileVersionsReader.Invoke(file)
                                                               .OrderBy(version => VersionSortKey.InvokeStubVirtual(version))
                                                               .Last();
                string name = ProjectFileNameReader.Apply(file);

                // In the name-rewriting modes, a pattern of the invalid file name characters is
                // replaced in the name, and non-latest files get an extra marker.
                if ((int)ProcoreSyncConnectionConnectionTypeReader.Call(this) != FeatureFlags.Get(78604))
                {
                    var invalidChars = CharsToString.Call(InvalidFileNameCharsReader.Call());
                    name = TextReplacer.Invoke(RegexFactory.Call(OneValueFormatter.Call(StringTable2.Get(48344), RegexEscaper.Call(invalidChars))), name, StringTable2.Get(10358));

                    // The marker replacement applies only to files that are not the latest and
                    // only when the connection type is not the default. A null name is turned into
                    // an empty string first.
                    if (!LatestVersionFlag.Invoke(file) && ProcoreSyncConnectionConnectionTypeReader.Call(this) != default)
                    {
                        name = StringReplacer.Call(name ?? "", StringTable2.Get(311282), StringTable2.Get(311317));
                    }
                }

                long versionId = FileVersion2IdReader.Invoke(latestVersion);
                // This default identifier, the latest version id, survives whenever none of the
                // type branches below applies.
                string version = ExpiryWrapper.Call(ref versionId);
                DateTime? modified;

                if ((int)ProcoreSyncConnectionConnectionTypeReader.Call(this) == FeatureFlags.Get(78608))
                {
                    versionId = FileVersion2IdReader.Invoke(latestVersion);
                    version = ExpiryWrapper.Call(ref versionId);
                }
                else if ((int)ProcoreSyncConnectionConnectionTypeReader.Call(this) == FeatureFlags.Get(78612) || (int)ProcoreSyncConnectionConnectionTypeReader.Call(this) == FeatureFlags.Get(78616))
                {
                    // The timestamp prefers UpdatedAt, then CreatedAt, then the current clock. For
                    // example, a version with no UpdatedAt but a CreatedAt uses CreatedAt.
                    modified = VersionUpdatedAt.Invoke(latestVersion);
                    DateTime timestamp;

                    if (!NullablePresenceChecker.Call(ref modified))
                    {
                        DateTime? created = FileVersion2CreatedAtReader.Invoke(latestVersion);
                        timestamp = NullablePresenceChecker.Call(ref created) ? DateValue.Call(ref created) : Clock.Call();
                    }
                    else
                    {
                        timestamp = DateValue.Call(ref modified);
                    }

                    DateTime? stamp = new DateTime?(timestamp);
                    // modified is cleared before conversion, so TimestampConverter receives the
                    // chosen stamp and a null second value.
                    NullableDateTimeResetter.Clear(ref modified);
                    long ticks = TimestampConverter.Invoke(stamp, modified);

                    // In these types, non-latest files are identified by the converted ticks,
                    // while the latest file keeps its version id.
                    if (!LatestVersionFlag.Invoke(file))
                    {
                        version = ExpiryWrapper.Call(ref ticks);
                    }
                    else
                    {
                        versionId = FileVersion2IdReader.Invoke(latestVersion);
                        version = ExpiryWrapper.Call(ref versionId);
                    }
                }
                else if ((int)ProcoreSyncConnectionConnectionTypeReader.Call(this) == FeatureFlags.Get(78620))
                {
                    // This type identifies the entry by the project file id instead of any version
                    // id.
                    versionId = ProcoreFileIdReader.Invoke(file);
                    version = ExpiryWrapper.Call(ref versionId);
                }

                if (ProcoreSyncConnectionConnectionTypeReader.Call(this) == default && mapping != null)
                {
                    // Custom and default attributes are attached to the file only for the default
                    // connection type, with a mapping whose endpoint connection id equals the
                    // requirement string. The connector must also be a ProcoreEndPointBase.
                    if (FlagChecker.Invoke(ConfigFileSyncMappingEndPointConnectionIdReader.Invoke(MappingProvider.Invoke(mapping)), RequirementConverter.Call((IntegrationExtensions.Requirements)FeatureFlags.Get(78624))))
                    {
                        ProcoreEndPointBase endPoint = ConverterCaster.TryCast(_ProcoreApiWrapper);
                        if (endPoint != null)
                        {
                            endPoint.GetMetadata(file, out Dictionary<TypedName, string> fieldLabels, out Dictionary<TypedName, string> fieldValues);
                            ProjectFileItemCustomAttributesSetter.Invoke(file, fieldValues);
                            ProjectFileItemDefaultAttributesSetter.Invoke(file, fieldLabels);
                        }
                    }
                }

                var fileEntry = new FileEntry4();
                // The name is decoded before truncation, so the length limit applies to the
                // decoded form.
                FileEntry4FileNameSetter.Invoke(fileEntry, TruncateFileName(DecodeName(name)));
                FileEntry4VersionIdentifierSetter.Invoke(fileEntry, version);
                long fileId = ProcoreFileIdReader.Invoke(file);
                FileEntry4SourceFileIdSetter.Invoke(fileEntry, ExpiryWrapper.Call(ref fileId));
                FileEntry4SourceSetter.Invoke(fileEntry, file);
                // modified is reused here and overwritten with CreatedAt, so LastModified never
                // uses the UpdatedAt value chosen above.
                modified = FileVersion2CreatedAtReader.Invoke(latestVersion);
                fileEntry.LastModified = DateOrDefaultReader.Call(ref modified);
                FileSizeSetter.Invoke(fileEntry, new long?(FileVersion2SizeReader.Invoke(latestVersion)));

                return fileEntry;
            }).ToArray();
        }

        public string ReadFileText(string id, bool refresh = false, bool force = false)
        {
            // Returns the folder's name normalized with a flag-given separator character, not any
            // file content.
            string name = FolderItemNameReader.Invoke(GetFolderItem(id, null, FeatureFlags.Get(15776) != 0));

            return NormalizePath(name, (char)FeatureFlags.Get(15780));
        }

        public string DownloadFile2(string id, string parentId = null, bool refresh = false, bool force = false)
        {
            // Returns the normalized name of the folder found by id, with parentId used only on a
            // cache miss.
            return NormalizeName(FolderItemNameReader.Invoke(GetFolderItem(id, parentId, FeatureFlags.Get(15784) != 0)));
        }

        public string[] ListFileNames(string id, string parentId = null, bool refresh = false, bool force = false)
        {
            // Only directory children are kept, ordered by name case-insensitively. Their ids are
            // returned, not their names.
            return ChildrenSelector.Invoke(GetFolderItem(id, parentId, FeatureFlags.Get(15788) != 0))
                                   .Where(IsDirectoryItem)
                                   .OrderBy(item => FolderItemNameReader.Invoke(item), OrdinalIgnoreCaseComparerReader.Call())
                                   .Select(item =>
                                   {
                                       long itemId = FolderItemIdReader.Invoke(item);
                                       return ExpiryWrapper.Call(ref itemId);
                                   })
                                   .ToArray();
        }

        public ChildItem[] GetEntries(string id)
        {
            List<ChildItem> entries = ChildItemListFactory.Call();
            // The result always holds exactly one entry, describing the folder fetched by id.
            FolderItem folder = ProcoreApiClientReader.Call(this).FetchStream(IdParser.Call(id), FeatureFlags.Get(15792) != 0, FeatureFlags.Get(15796) != 0);
            var entry = new ChildItem();
            long folderId = FolderItemIdReader.Invoke(folder);
            ChildItemIdSetter.Invoke(entry, ExpiryWrapper.Call(ref folderId));
            ChildItemNameSetter.Invoke(entry, FolderItemNameReader.Invoke(folder));
            ListItemAppender.Invoke(entries, entry);

            return entries.ToArray();
        }

        public ChildItem[] GetAllEntries(string filter = null)
        {
            // One ChildItem per project the client lists, carrying the project id as a string and
            // its name.
            return ProcoreApiClientReader.Call(this).ListEntries().Select(project =>
            {
                var entry = new ChildItem();
                long projectId = Project2IdReader.Invoke(project);
                ChildItemIdSetter.Invoke(entry, ExpiryWrapper.Call(ref projectId));
                ChildItemNameSetter.Invoke(entry, Project2NameReader.Invoke(project));
                return entry;
            }).ToArray();
        }

        public string GetFolderPath(string id = null)
        {
            // An empty id falls back to a flag-supplied project id. No matching project yields
            // null.
            long projectId = !StringNullOrEmptyChecker.Call(id) ? IdParser.Call(id) : FeatureFlags.Get(15800);
            Project2 project = ProcoreApiClientReader.Call(this).ListEntries().FirstOrDefault(item => Project2IdReader.Invoke(item) == projectId);

            return project == null ? null : Project2NameReader.Call(project);
        }

        public void RemoveFile(string id)
        {
        }

        public bool IsFolderItem(FileEntry4 entry)
        {
            ProjectFile file = OpaqueCastE.Cast(FileIdReader.Invoke(entry));

            // For one connection type, an extension not matching the table entry returns early.
            // Otherwise, a matching config type compares the file's flag, as 0 or 1, with a flag
            // value.
            if ((int)ProcoreSyncConnectionConnectionTypeReader.Call(this) == FeatureFlags.Get(15804))
            {
                if (!IntegrationBuilder.Matches(ProjectFileExtensionReader.Invoke(OpaqueCastE.Cast(FileIdReader.Invoke(entry))), StringTable2.Get(85674)))
                {
                    return FeatureFlags.Get(15808) != 0;
                }
            }

            if ((int)ProcoreConfigConnectionTypeReader.Invoke(Config2) == FeatureFlags.Get(15812))
            {
                return (ProjectFileFlagReader.Invoke(file) ? 1 : 0) == FeatureFlags.Get(15816);
            }

            return FeatureFlags.Get(15820) != 0;
        }

        public bool IsSupportedExtension(string id)
        {
            // Only for one config type is the folder's private flag, as 0 or 1, compared with a
            // flag value; every other type gets a fixed flag result.
            if ((int)ProcoreConfigConnectionTypeReader.Invoke(Config2) == FeatureFlags.Get(15824))
            {
                return (FolderItemPrivateFlagReader.Invoke(GetFolderItem(id, null, FeatureFlags.Get(15828) != 0)) ? 1 : 0) == FeatureFlags.Get(15832);
            }

            return FeatureFlags.Get(15836) != 0;
        }

        public void RefreshFolder(string id, bool force = false)
        {
        }

        public string EncodeName(string name)
        {
            // Null or empty names come back unchanged.
            if (StringNullOrEmptyChecker.Call(name)) return name;

            if (StringChecker.Invoke(name, StringTable2.Get(10361)))
            {
                name = SingletonHolder0849.Call(StringTable2.Get(9379), ConfigReader.Invoke(name, FeatureFlags.Get(15840)));
            }

            int separator = StringSearcher.IndexOf(name, (char)FeatureFlags.Get(15844));

            // The name is split only when the separator index falls strictly between the two
            // flag-given bounds. The head is passed through CharTrimmer and joined with the tail;
            // other names are returned as they stand.
            if (separator > FeatureFlags.Get(15848) && separator < StringLengthReader.Invoke(name) - FeatureFlags.Get(15852))
            {
                string head = InstanceHolder0688.Invoke(name, FeatureFlags.Get(15856), separator);
                string tail = ConfigReader.Invoke(name, separator);
                return SingletonHolder0849.Call(CharTrimmer.Invoke(head, Array.Empty<char>()), tail);
            }

            return name;
        }

        public bool ShouldSkipItem(bool force, FileEntry4 source, FileEntry4 destination)
        {
            // The skip decision is delegated entirely to the connector.
            return _ProcoreApiWrapper.TrySyncItem(force, source, destination);
        }

        public bool IsValidName(string name)
        {
            return FeatureFlags.Get(15860) != 0;
        }

        public IEnumerable<Company2> GetFiles(long id)
        {
            // These members pass straight through to the API client, with no caching or checks.
            return ProcoreApiClientReader.Call(this).ListEntriesForId(id);
        }

        public IEnumerable<UserAccount3> GetFolders(long id)
        {
            return ProcoreApiClientReader.Call(this).ListItemsForId(id);
        }

        public Company2 GetChildEntry(long id, VendorProfile2 vendor)
        {
            return ProcoreApiClientReader.Call(this).CreateEntry(id, vendor);
        }

        public UserAccount3 GetItem(long id, ContactInfo contact)
        {
            return ProcoreApiClientReader.Call(this).UpdateEntry(id, contact);
        }

        public bool HasChild(long id, long parentId, long childId)
        {
            return ProcoreApiClientReader.Call(this).HasEntry(id, parentId, childId);
        }

        private FolderItem GetFolderItem(string id, string parentId = null, bool refresh = false)
        {
            // itemId starts at a flag value and is overwritten by LookupValue from id.
            long itemId = FeatureFlags.Get(15900);
            LookupValue.Call(id, ref itemId);
            FolderItem folder = default;

            // On a cache miss, the folder is fetched and stored under the id the server returned.
            // A later lookup hits only when that id equals the requested one.
            if (!DictionaryValueTryGetter.Invoke(_FolderCache, itemId, ref folder))
            {
                folder = _ProcoreApiWrapper.GetRfiItem(itemId, StringNullOrEmptyChecker.Call(parentId) ? FeatureFlags.Get(15904) : IdParser.Call(parentId));
                DictionaryValueSetter.Invoke(_FolderCache, FolderItemIdReader.Invoke(folder), folder);
            }

            // With refresh set, the entry is evicted and fetched again, even if it was just
            // fetched above.
            if (refresh)
            {
                FolderItemCacheRemover.Invoke(_FolderCache, itemId);
                folder = _ProcoreApiWrapper.GetRfiItem(itemId, FeatureFlags.Get(15908));
                DictionaryValueSetter.Invoke(_FolderCache, FolderItemIdReader.Invoke(folder), folder);
            }

            return folder;
        }

        internal static void CleanupFiles(string targetPath, List<Attachment2> attachments, ApiClient2 client)
        {
            List<string> savedFiles = StringListFactory.Call();

            foreach (Attachment2 attachment in attachments)
            {
                // Null attachments and attachments without a name are skipped.
                if (attachment == null || Attachment2NameReader.Call(attachment) == null) continue;

                string fileName = HttpHelpers.NormalizePath(Attachment2NameReader.Invoke(attachment));
                string extension = ValueHolder92.Call(fileName);
                string normalized = extension == null ? DefaultPath.Value : LowerCaser.Call(extension);

                // Only the four listed extensions, compared in lower case, are saved; anything
                // else is skipped before any download.
                if (!FlagChecker.Call(normalized, StringTable2.Get(57932)) &&
                    !FlagChecker.Call(normalized, StringTable2.Get(67837)) &&
                    !FlagChecker.Call(normalized, StringTable2.Get(67826)) &&
                    !FlagChecker.Call(normalized, StringTable2.Get(67846)))
                {
                    continue;
                }

                // Each attachment is saved under its normalized name in the directory that
                // contains targetPath.
                string localPath = FilePathCombiner.Call(DirectoryNameReader.Call(targetPath), fileName);
                client.PersistValue(localPath, attachment);

                // Files with the first listed extension are run through FileConverter into the
                // path from ExtensionChanger, and the saved original is deleted. The converted
                // path is what gets recorded.
                if (SuffixMatcher.Call(normalized, StringTable2.Get(57932)))
                {
                    string originalPath = localPath;
                    localPath = ExtensionChanger.Call(localPath, StringTable2.Get(57932));
                    FileConverter.Call(originalPath, localPath);
                    FileOperations.Delete(originalPath);
                }

                ListAdder.Invoke(savedFiles, localPath);
            }

            // Merging into targetPath and deleting the pieces happen only when the saved count
            // exceeds the flag threshold. Otherwise the saved files stay on disk.
            if (ListCountReader.Invoke(savedFiles) > FeatureFlags.Get(15912))
            {
                AttachmentFilesMerger.Call(targetPath, ListToArray.Invoke(savedFiles));

                foreach (string savedFile in savedFiles)
                {
                    if (FileOperations.Exists(savedFile)) FileOperations.Delete(savedFile);
                }
            }
        }

        private static string TruncateFileName(string fileName)
        {
            // Empty names and names within the flag length limit are returned unchanged.
            if (StringNullOrEmptyChecker.Call(fileName)) return fileName;

            if (StringLengthReader.Invoke(fileName) <= FeatureFlags.Get(15916)) return fileName;

            string extension = ValueHolder92.Call(fileName);
            string baseName = FileNameWithoutExtensionReader.Call(fileName);
            int hash = StringHashCodeReader.Invoke(baseName);
            // The suffix is a slice of the formatted hash of the base name, so long names with
            // different bases usually end differently after truncation.
            string suffix = InstanceHolder0688.Invoke(IntegerFormatter.Call(ref hash, StringTable2.Get(73657)), FeatureFlags.Get(15920), FeatureFlags.Get(15924));
            // keepLength is the room left after the extension, suffix and a flag margin, clamped
            // by RangeClamp. The base name is cut to the smaller of that and its own length before
            // the separator, suffix and extension are appended.
            int keepLength = RangeClamp.Call(FeatureFlags.Get(15928), FeatureFlags.Get(15932) - StringLengthReader.Invoke(extension) - StringLengthReader.Invoke(suffix) - FeatureFlags.Get(15936));

            return FourStringConcatenator.Call(InstanceHolder0688.Invoke(baseName, FeatureFlags.Get(15940), SmallerNumberPicker.Call(keepLength, StringLengthReader.Invoke(baseName))), StringTable2.Get(9379), suffix, extension);
        }
    }
}
