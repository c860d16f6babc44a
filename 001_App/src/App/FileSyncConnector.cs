/*
 * Adapts a remote document store to the integration-source interface by wrapping a shared client
 * connection and a file-sync service. TryConnect must run first: it picks the shared client,
 * builds the config, creates and initializes the service, and selects the portfolio and then the
 * project on the client. Later calls use that state. GetFolder is the central lookup: it caches
 * folders by path and fetches either through the service or through the client's portfolio API,
 * depending on ConnectionType. Listing, existence checks, uploads and destination paths go through
 * GetFolder or the service. The local path of the last transfer is kept in DownloadFile_ToCleanup
 * so that Cleanup can remove it.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Talnelia._360Sync.Platform.Extension;
using WelvaVia.Logging;
using Talnelia._360Sync.WindowsSync;
using static Talnelia._360Sync.WindowsSync.FileSync;
using Talnelia._360Sync.WindowsSync.EndPoints.TrimbleIntegration.Config;

namespace App
{
    /// <summary>
    /// Trimble Integration (Base class).
    /// </summary>
    internal sealed class FileSyncConnector : PathNormalizerBase, IIntegrationSource
    {
        #region Private fields

        /// <summary>
        /// Created by TryConnect from the config's service type and null until then. GetFolder,
        /// ResolvePath, MarkForDeletion, DeleteFile2 and the upload paths use it without a null
        /// check, so TryConnect must have succeeded first.
        /// </summary>
        private IFileSyncService         service      ;
        /// <summary>
        /// Read from the same config as service. GetFolder and UploadFile2 compare its int value
        /// with a table constant to choose between the service and the client's portfolio API.
        /// </summary>
        private ServiceTypes.ServiceType ConnectionType;
        /// <summary>
        /// Set only by TryConnect, where it is read back once to obtain ConnectionType.
        /// </summary>
        private TrimbleConfig                     Config2;
        /// <summary>
        /// Backing field for Connection, filled by TryConnect from the shared connections passed
        /// in.
        /// </summary>
        private ProjectSightClient connection;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructs an instance of <see cref="FileSyncConnector"/>.
        /// </summary>
        public FileSyncConnector() : base() { }

        #endregion

        #region All Interface Properties

        internal ProjectSightClient Connection
        {
            get                                   => connection;
            set                                   => connection = value;
        }

        /// <summary>
        /// Formats a Requirements value taken from the constant table. TryConnect uses this text in
        /// its error report when no shared connection is found.
        /// </summary>
        public string IntegrationName             => RequirementFormatter.Format((IntegrationExtensions.Requirements)ConstantTable.Get(12932));
        public Type ConnectionType2               => ReflectionHelper.GetTypeFromHandle(ProjectSightClientTypeHandle.GetTypeHandle());
        public IntegrationExtensions.Requirements Requirements => (IntegrationExtensions.Requirements)ConstantTable.Get(12936);

        public string[] RequiredFiles
        {
            get
            {
                // A new array is built on each read, so callers cannot change the shared value.
                // GetPathVariants tests paths for membership in it.
                string[] files = StringArrayFactory.CreateStringArray(ConstantTable.Get(12940));
                files[ConstantTable.Get(12944)] = StringTable.Get(67996);
                return files;
            }
        }

        /// <summary>
        /// The value comes from a table constant, not from Connection or service, so it does not
        /// change after TryConnect or HasChanges.
        /// </summary>
        public bool IsConnected                   => ConstantTable.Get(12948) != 0;

        #endregion

        public override bool SkipsSubfolders
        {
            get
            {
                return ConstantTable.Get(12952) != 0;
            }
        }

        public Logger Log {
            get => logger;
            set => logger = value;
        }
        public string   DownloadFile_ToCleanup      {
            get => downloadFileToCleanup;
            set => downloadFileToCleanup = value;
        }

        /// <summary>
        /// The extension list is returned only when a client exists and the reader reports it
        /// enabled. Otherwise the result is an empty array, never null.
        /// </summary>
        public string[] UnsupportedFileExtensions   => Connection != null && ProjectSightClientIsProjectSightConnectionReader.IsEnabled(Connection) ? unsupportedExtensions : Array.Empty<string>();

        /// <summary>
        /// For a path listed in RequiredFiles, the static unsupportedExtensions array itself is
        /// returned, not a copy. Writing to the result would change it for every instance.
        /// </summary>
        public override string[] GetPathVariants(string path) => RequiredFiles.Contains(path) ? unsupportedExtensions : Array.Empty<string>();

        public string[] AdditionalFiles_ToCleanup {
            get => additionalFilesToCleanup;
            set => additionalFilesToCleanup = value;
        }

        /// <summary>
        /// Uses the same gate as UnsupportedFileExtensions. A null result means no size limit is
        /// reported.
        /// </summary>
        public long? UnsupportedFileSize            => Connection != null && ProjectSightClientIsProjectSightConnectionReader.IsEnabled(Connection) ? (long?) ConstantTable.GetLong(12960) : null;

        public long? MinFileSize                    => null;

        /// <summary>
        /// The path argument is ignored, so every path gets the same answer from the constant
        /// table.
        /// </summary>
        public bool IsSupportedPath(string path) => ConstantTable.Get(12968) != 0;

        /// <summary>
        /// Has an empty body, so the folder, options and change flag have no effect here.
        /// </summary>
        public void SyncFiles(SyncContext context, FileSync.FolderInfo folder, FileSync.SyncOptions settings, bool isChange) { }

        #region Private fields

        /// <summary>
        /// Filled once in the static constructor using the comparer from ComparerProvider.
        /// IsFolderItem looks up file extensions in this set.
        /// </summary>
        private static readonly HashSet<string> skippedExtensions;
        private Logger logger;
        private string downloadFileToCleanup;

        #endregion

        /// <summary>
        /// Built in the static constructor. Its first two entries use the same string-table keys as
        /// two members of skippedExtensions.
        /// </summary>
        private static readonly string[] unsupportedExtensions;
        private string[] additionalFilesToCleanup;

        #region Static Constructor

        /// <summary>
        /// Static constructor for <see cref="FileSyncConnector"/>.
        /// </summary>
        static FileSyncConnector()
        {
            // A HashSet drops duplicate entries in its initializer, so entries that resolve to
            // equal strings under the comparer count once.
            skippedExtensions
                    = new HashSet<string>(ComparerProvider.Invoke())
                    {
                        StringTable.Get(67781),
                        StringTable.Get(67808),

                        StringTable.Get(69208),
                        StringTable.Get(69217),
                        StringTable.Get(69228),
                        StringTable.Get(69253),
                        StringTable.Get(69276)

                    };

            // The array size and every index come from the constant table. If an index is out of
            // range, the static constructor throws and the type becomes unusable for the rest of
            // the process.
            string[] extensions = StringArrayFactory.CreateStringArray(ConstantTable.Get(13092));
            extensions[ConstantTable.Get(13096)] = StringTable.Get(69208);
            extensions[ConstantTable.Get(13100)] = StringTable.Get(69217);
            extensions[ConstantTable.Get(13104)] = StringTable.Get(69285);
            extensions[ConstantTable.Get(13108)] = StringTable.Get(69292);
            extensions[ConstantTable.Get(13112)] = StringTable.Get(69301);
            extensions[ConstantTable.Get(13116)] = StringTable.Get(69312);
            extensions[ConstantTable.Get(13120)] = StringTable.Get(69321);
            unsupportedExtensions = extensions;
        }
        #endregion

        #region Interface Methods

        /// <summary>
        /// Establishes a connection with the Trimble.
        /// </summary>
        /// <param name="connections">List of available <see cref="IIntegrationConnection"/>s.
        /// This is used for sharing Connections.
        /// </param>
        /// <returns>
        ///   <c>true</c> if successful; otherwise, <c>false</c>.
        /// </returns>
        public bool TryConnect(
            IIntegrationConnection[]   connections,
            string                     projectName,
            string                     path,
            string                     passphrase,
            bool                       isChange,
            string                     type,
            string[]                   requiredOptions,
            string                     portfolioName  = null )
        {
            // Takes the shared connection of the requested type from the supplied array, so
            // several integrations can reuse one client.
            Connection = IntegrationExtensions.GetConnection<ProjectSightClient>(
                                                                connections,
                                                                type,
                                                                null);


            // When no matching connection exists, the error is reported and the method returns
            // early. service and Config2 keep their earlier values, which are null on a first
            // call.
            if(Connection == null)
            {
                ErrorReporter.Report( Log,  StringTable.Get(63524), IntegrationName);
                return ConstantTable.Get(12972) != 0;
            }
            // The passphrase, project name, path and change flag all go into one config. The
            // service type is later derived from that config.
            var config = new TrimbleConfig(passphrase,
                                               projectName,
                                               path,
                                               isChange);
            Config2 = config;
            // The service type is read from the config here and again on the next line, so service
            // and ConnectionType always agree.
            service = SyncProviderFactory.Create(TrimbleConfigServiceTypeReader.GetServiceType(config),
                                                          Connection,
                                                          Log,
                                                          config);
            ConnectionType = TrimbleConfigServiceTypeReader.GetServiceType(Config2);
            // The portfolio must be selected before the project, because SelectProject lists
            // projects by portfolio name.
            SelectPortfolio(Connection, portfolioName);
            SelectProject(Connection, portfolioName, projectName);

            // If the factory returned null, Initialize is skipped and the method still returns the
            // table result.
            service?
                .Initialize();

            return ConstantTable.Get(12976) != 0;
        }

        #region File Path Caching

        /// <summary>
        /// Keyed by the exact path string with the default ordinal comparer. Entries are never
        /// removed, so they last for the life of the instance. Only GetFolder writes to it, and
        /// only for non-null results.
        /// </summary>
        private readonly Dictionary<string, DocumentFolder> folderCache = new Dictionary<string, DocumentFolder>();
        /// <summary>
        /// Returns the folder at path. When useCache is true, a cached hit is returned without any
        /// remote call. Otherwise the folder is fetched remotely and any non-null result is stored
        /// in the cache, replacing an older entry.
        /// </summary>
        private DocumentFolder GetFolder( string path, bool useCache = true)
        {
            DocumentFolder result = null;

            // Retrieve from cache if specified and it exists.
            if(useCache && DictionaryValueTryGetter.Invoke(folderCache, path, ref result))
            {
                return result;
            }

            // The service branch passes useCache on, so the service may apply its own caching as
            // well.
            if((int)ConnectionType == ConstantTable.Get(12980))
            {
                result            = service.GetFolder(path, useCache);
            }
            else
            {
                // The portfolio and project IDs come from the client's current selection. Either
                // ID is null when nothing is selected, and it is passed to FetchRecord as null.
                ChunkedUploader conn = Connection.Portfolios;
                ProjectInfo2 portfolio = CurrentPortfolioReader.GetCurrentPortfolio(Connection);
                string portfolioId = portfolio != null ? ProjectInfo2PortfolioIDReader.GetId(portfolio) : null;
                ConnectionSummary project = ProjectAccessor.GetCurrentProject(Connection);
                string projectId = project != null ? SlotHolder021.GetId(project) : null;

                result            = conn.FetchRecord(
                                                                  portfolioId,
                                                                  projectId,
                                                                  path,
                                                                  useCache,
                                                                  ConstantTable.Get(12984) != 0
                                                                 );
            }

            // Null results are not cached, so a missing folder is queried again on each call.
            if(result != null)
            {
                DictionaryWriter2.Set( folderCache,  path, result);
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Returns the Id of the named folder below the parent path, creating the folder if it does not exist.
        /// </summary>
        /// <param name="parentPath">Path of the parent folder.</param>
        /// <param name="name">Name of the folder.</param>
        /// <param name="option">Not used.</param>
        /// <returns>Id of the folder.</returns>
        public string ResolvePath(string parentPath, string name, bool option)
        {
            // IndexOfAny is compared with a table constant used as the "not found" value. Any
            // other result means the name contains a forbidden character, which is logged and
            // thrown as an argument error.
            if (StringCompare.IndexOfAny(name, InvalidNameCharacters) != ConstantTable.Get(12988))
            {
                OneValueErrorLogger.Error(Log, StringTable.Get(63593), name);
                throw ArgumentErrorFactory.Create(   StringTable.Get(63690));
            }

            // Both the subfolder names and the requested name pass through the same Normalize
            // call, and the comparison mode comes from the constant table. The first matching
            // subfolder wins, and duplicates after it are ignored.
            DocumentFolder folder = DocumentFolderFoldersReader.GetSubfolders(GetFolder(parentPath, ConstantTable.Get(12992) != 0)).FirstOrDefault(subfolder => StringEquality.Call(InstanceHolder10610.Normalize(DocumentFolderNameReader.GetName(subfolder)), InstanceHolder10610.Normalize(name), (StringComparison)ConstantTable.Get(78140)));
            if(folder != null)
            {
                // An existing folder is reused: its ID is returned without asking the service to
                // create anything.
                InfoLogger.Write( Log,  ThreeStringConcatenator.Concat(StringTable.Get(68035), DocumentFolderNameReader.GetName(folder), StringTable.Get(63854)));
                return FolderIdAccessor.GetId(folder);
            }

            // When no match is found, the service is asked for the item under the parent using the
            // normalized name. The ID of that item is the method's result.
            var trimbleFolder = service.GetItem(
                                                    parentPath, InstanceHolder10610.Normalize(name));

            // Re-reads the parent with a cache flag taken from the constant table. A non-null
            // result replaces the parent's cache entry, which lets later lookups see the new
            // subfolder when the read bypasses the cache.
            var newfolder = GetFolder(parentPath, ConstantTable.Get(12996) != 0);
            return FolderItem5IdReader.GetId(trimbleFolder);
        }

        /// <summary>
        /// The folder argument is ignored, so callers that pass a GetFolder result get a table
        /// constant either way.
        /// </summary>
        public bool IsContainer(DocumentFolder folder) { return ConstantTable.Get(13000) != 0; }


        /// <summary>
        /// Marks the file for deletion.
        /// </summary>
        public void MarkForDeletion(FileEntry4 entry, bool force = false)
        {
            // The entry's Source is cast back to the file type that GetFileItems stored there.
            // Entries from other sources may not cast.
            var fi = ExplicitCaster1.CastToType1(FileIdReader.GetSource(entry));
            // Only checks that the item still exists by its file ID and logs an error naming the
            // file if it does not. No deletion call is made here.
            if(!service.ItemExists( DocumentFileIdReader.GetId(fi)))
            {
                OneValueErrorLogger.Error( Log,  StringTable.Get(68130),  FileEntry4FileNameReader.GetFileName(entry));
            }
        }

        /// <summary>
        /// Deletes the file at the provided path.
        /// </summary>
        public void DeleteFile2(string path, bool force = false)
        {
            // Checks only whether a folder exists at path and logs the path when it does not.
            if(!service.FolderExists(path))
            {
                OneValueErrorLogger.Error( Log,  StringTable.Get(68199), path);
            }
        }

        /// <summary>
        /// Logs out of the Trimble Connect/Integration connection if applicable.
        /// </summary>
        /// <returns></returns>
        public bool HasChanges()
        {
            // Disconnects the service when one exists, then returns a table constant, whatever
            // changes there may be.
            service?.Disconnect();

            return ConstantTable.Get(13020) != 0;
        }


        /// <summary>
        /// Lists the files in the folder at the provided path.
        /// </summary>
        public FileEntry4[] GetFileItems(string path, ConfigFileSyncMapping mapping, bool refresh = false, bool force = false)
        {
            // Each file in the folder becomes a FileEntry4, with the file itself stored as Source.
            // MarkForDeletion and UploadFile2 later cast Source back. LastModified falls back to
            // DateTime.MinValue for a null file.
            return DocumentFolderFilesReader.GetFiles(GetFolder(path, ConstantTable.Get(13028) != 0)).Select(file =>
            {
                var entry = new FileEntry4();
                FileEntry4FileNameSetter.SetFileName(entry, DocumentFileNameReader.GetName(file));
                entry.LastModified = file != null ? FileTimestampReader.GetLastWriteTimeUtc(file) : DateTime.MinValue;
                FileEntry4VersionIdentifierSetter.SetPath(entry, DocumentFilePathReader.GetPath(file));
                FileEntry4SourceSetter.SetSource(entry, file);
                FileSizeSetter.SetFileSize(entry, DocumentFileSizeReader.GetSize(file));
                return entry;
            }).ToArray();
        }

        public string ReadFileText(string path, bool refresh = false, bool force = false)
        {
            // Resolves path as a folder and returns that folder's name. No file content is read.
            return DocumentFolderNameReader.GetName(GetFolder(path, ConstantTable.Get(13032) != 0));
        }

        public string DownloadFile2(string path, string name, bool refresh = false, bool force = false)
        {
            // Returns the name of the folder at path. The name argument and the flags are not
            // used.
            return DocumentFolderNameReader.GetName(GetFolder(path, ConstantTable.Get(13036) != 0));
        }
        /// <summary>
        /// Lists the Ids of the subfolders within the provided directory.
        /// </summary>
        public string[] ListFileNames(string path, string name, bool refresh = false, bool force = false)
        {
            // Returns the IDs, not the names, of the folder's subfolders, in the order the folder
            // lists them.
            return DocumentFolderFoldersReader.GetSubfolders(GetFolder(path, ConstantTable.Get(13040) != 0)).Select(subfolder => FolderIdAccessor.GetId(subfolder)).ToArray()
                                                                                                                         ?? Array.Empty<string>();
        }


        public bool IsFolderItem(FileEntry4 entry)
        {
            // Skipping by extension or size applies only when a connection exists and ProjectSightClientIsProjectSightConnectionReader is
            // enabled for it. Otherwise every entry falls through to the final return.
            if(Connection != null && ProjectSightClientIsProjectSightConnectionReader.IsEnabled( Connection) && entry != null)
            {
                // The extension is taken from the entry's file name and looked up with the set's
                // own comparer.
                var ext = ValueHolder92.GetExtension( FileEntry4FileNameReader.GetFileName(entry) );

                if( SetOps.Contains(skippedExtensions, ext) )
                {
                    // Skipped extensions are logged as a warning, and the method returns before
                    // any size check.
                    OneArgumentWarningLogger.Warn( Log, StringTable.Get(68288), FileEntry4FileNameReader.GetFileName(entry));
                    return ConstantTable.Get(13044) != 0;
                }

                // A missing size skips the size test entirely, and the entry falls through to the
                // final return.
                var len = SizeReader.GetFileSize(entry);
                if(NullableChecker.HasValue(ref len)) // ensure Length does not throw exception.
                {
                    len = SizeReader.GetFileSize(entry);
                    // The size limit comes from the constant table.
                    long max = ConstantTable.GetLong(13048);

                    // The "below the limit" outcome, as 1 or 0, is matched against a table
                    // constant. The non-short-circuit & always evaluates HasValue too. Only a
                    // match logs and returns early.
                    if((NullableLongReader.GetValueOrDefault(ref len) < max ? 1 : 0) == ConstantTable.Get(13056) & NullableChecker.HasValue(ref len))
                    {
                        len = SizeReader.GetFileSize(entry);
                        // The error names the file and its size formatted for display.
                        LogWriter.Error
                        (
                            Log,
                            StringTable.Get(68494),
                            FileEntry4FileNameReader.GetFileName(entry),
                            SizeFormatter.Format(NullableLongValueReader.GetValue(ref len))
                        );

                        return ConstantTable.Get(13060) != 0;
                    }
                }
            }
            // Reached when the gate is off, when the entry is null, or when neither check returned
            // early.
            return ConstantTable.Get(13064) != 0;
        }

        /// <summary>
        /// The path is ignored, so the answer is fixed by the constant table.
        /// </summary>
        public bool IsSupportedExtension(string path) { return ConstantTable.Get(13068) != 0; }

        public void RefreshFolder(string path, bool force = false) { }

        /// <summary>
        /// No extra edits are required with Trimble Connect for file paths, return path without edit.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns>The path as provided.</returns>
        public string EncodeName(string filePath) { return filePath; }

        public bool ShouldSkipItem(
                                bool isChange,
                                FileEntry4 endMostFile,
                                FileEntry4 current)
        {
            // Both entries and the change flag are ignored.
            return ConstantTable.Get(13072) != 0;
        }


        /// <summary>
        /// The name is ignored, so every name gets the same constant-table result.
        /// </summary>
        public bool IsValidName(string name) { return ConstantTable.Get(13076) != 0; }

        public string BuildDestinationPath(
                                string                             folderPath,
                                string                             destinationPath,
                                FileSyncInfo syncInfo,
                                FileEntry4 entry,
                                bool force = false)
        {
            // The warning delegate runs only on the failure path, just before the second warning
            // and the throw.
            Action build = () => WarningLogger.Warn( Log, StringTable.Get(64128) );

            // The GetFolder call also fills folderCache for folderPath. Upload happens only when
            // IsContainer accepts the folder, and the result is the path of the new file version.
            if (IsContainer(GetFolder(folderPath, ConstantTable.Get(13080) != 0)))
            {
                return FileVersionIdReader.GetPath( service.UploadFile(destinationPath, folderPath, entry, syncInfo));
            }

            build();
            WarningLogger.Warn( Log, StringTable.Get(68710) );
            // Reached when IsContainer rejects the folder. Two warnings are logged before the
            // exception.
            throw InvalidOperationFactory.Create(  StringTable.Get(66956));
        }

        public override FileEntry4 CopyItemToFolder(
                                        string                             folderPath,
                                        string                             destinationPath,
                                        FileSyncInfo syncInfo,
                                        FileEntry4 entry,
                                        bool force)
        {
            Action build = () => WarningLogger.Warn( Log, StringTable.Get(64128) );

            // The starting value is replaced by the uploaded version whenever the upload branch
            // runs.
            FileVersion version = OpaqueHolderK.Context;
            if (IsContainer(GetFolder(folderPath, ConstantTable.Get(13084) != 0)))
            {
                version = service.UploadFile(destinationPath, folderPath, entry, syncInfo);
                var result = new FileEntry4();
                FileEntry4FileNameSetter.SetFileName(result, VersionNameReader.GetName(version));
                FileEntry4VersionIdentifierSetter.SetPath(result, FileVersionIdReader.GetPath(version));
                FileEntry4SourceSetter.SetSource(result, version);
                // LastModified is set from the local UTC clock at upload time, not from the remote
                // version.
                result.LastModified = Clock.UtcNow();
                FileSizeSetter.SetFileSize(result, VersionSizeReader.GetSize(version));
                return result;
            }
            build();
            WarningLogger.Warn( Log, StringTable.Get(68710) );
            throw InvalidOperationFactory.Create(  StringTable.Get(66956));
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Returns null, not an empty array, so callers must check for null.
        /// </summary>
        public ChildItem[] GetEntries(string name) => null;
        /// <summary>
        /// Gets the projects at the provided path.
        /// </summary>
        /// <param name="parentPath"></param>
        /// <returns></returns>
        public ChildItem[] GetAllEntries(string parentPath = null)
        {
            // Lists the client's projects under parentPath. Each project becomes an entry whose
            // name is the project name and whose location is the project's root folder ID.
            // Connection must be set by TryConnect first.
            return Connection.GetProjects(parentPath).Select(project =>
            {
                var entry = new ChildItem();
                ChildItemIdSetter.SetName(entry, SlotHolder021.GetName(project));
                ChildItemNameSetter.SetLocation(entry, ConnectionSummaryRootFolderIdReader.GetLocation(project));
                return entry;
            }).ToArray();
        }
        /// <summary>
        /// Gets the location of the named project.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetFolderPath(string name = null)
        {
            // When name matches the current project's name, that project's root location is
            // returned without a remote search.
            var isCurrent = ProjectAccessor.GetCurrentProject(Connection) != null && StringComparer.AreEqual(name, SlotHolder021.GetName(ProjectAccessor.GetCurrentProject(Connection)));
            if (isCurrent)
            {
                return ConnectionSummaryRootFolderIdReader.GetLocation( ProjectAccessor.GetCurrentProject(Connection));

            }
            // Otherwise the project is looked up by name with DefaultPath.Value, and its root
            // location is returned.
            return ConnectionSummaryRootFolderIdReader.GetLocation(Connection.FindProject(name, DefaultPath.Value));
        }

        /// <summary>
        /// Has an empty body, so the name has no effect.
        /// </summary>
        public void RemoveFile(string name) { }

        /// <summary>
        /// Whether the folder at the path can be read; refresh skips the folder cache.
        /// </summary>
        public bool FileExists(string path, bool refresh = false, bool force = false) => GetFolder(path, !refresh) != null;

        /// <summary>
        /// Removes the last downloaded file, if any.
        /// </summary>
        public void Cleanup()
        {
            // Removes the recorded local file and then clears the field, so a second Cleanup
            // passes null to RemoveFile.
            FileSync.RemoveFile(DownloadFile_ToCleanup, true);
            DownloadFile_ToCleanup = null;
        }


        #endregion

        #region Business Methods

        /// <summary>
        /// Transfers the file into the local folder and returns the local file path that was used.
        /// </summary>
        public string UploadFile2(FileEntry4 entry, string localFolder, string name = null, bool force = false)
        {
            // Copies the entry's remote file into localFolder under its own file name and returns
            // that local path.
            try
            {
                // The local path is recorded before the transfer starts, so Cleanup can remove a
                // partly written file even if the transfer throws.
                DownloadFile_ToCleanup = FilePathCombiner.Combine(localFolder, FileEntry4FileNameReader.GetFileName(entry));

                // The service branch transfers through the service. The other branch uses the
                // client's portfolio API with the currently selected portfolio and project IDs.
                if ((int)ConnectionType == ConstantTable.Get(13088))
                {
                    service.DownloadFile(entry, DownloadFile_ToCleanup);
                }
                else
                {
                    // Source must hold the file object that GetFileItems stored, because it is
                    // cast back here.
                    var fileInfo             = ExplicitCaster1.CastToType1(FileIdReader.GetSource(entry));
                    ChunkedUploader conn             = Connection.Portfolios;
                    ProjectInfo2 portfolio = CurrentPortfolioReader.GetCurrentPortfolio(Connection);
                    string portfolioId = portfolio != null ? ProjectInfo2PortfolioIDReader.GetId(portfolio) : null;
                    ConnectionSummary project = ProjectAccessor.GetCurrentProject(Connection);
                    string projectId = project != null ? SlotHolder021.GetId(project) : null;

                    if( !conn.DownloadFile(
                                                  portfolioId,
                                                  projectId,
                                                  fileInfo,
                                                  DownloadFile_ToCleanup
                                                 ))
                    {
                        // A failed portfolio download is only logged. The local path is still
                        // returned to the caller.
                        OneValueErrorLogger.Error( Log,
                            StringTable.Get(64071), FileEntry4FileNameReader.GetFileName(entry));
                    }
                }

                return DownloadFile_ToCleanup;
            }
            catch(Exception e)
            {
                // The exception is serialized to JSON and logged at info level. The bare throw
                // then rethrows it with its original stack trace.
                InfoLogger.Write( Log,
                                InstanceHolder1332.Format(StringTable.Get(69092),
                                StringTable.Get(69183),
                                JsonSerializer3.Serialize(e)));
                throw;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Sets the client's current portfolio. A null name selects the root value. Otherwise the
        /// first portfolio whose name matches is chosen, or null when none matches.
        /// </summary>
        private static void SelectPortfolio(ProjectSightClient client, string portfolioName)
        {
            if(portfolioName == null)
            {
                PortfolioSetter.SetPortfolio(client, EntriesHolder.Entries);
                return; // Root
            }
            var                  portfolios = client.GetPortfolios();
            PortfolioSetter.SetPortfolio(client, portfolios.FirstOrDefault(portfolio => StringComparer.AreEqual(ProjectInfo2PortfolioIDReader.GetName(portfolio), portfolioName)));
        }
        /// <summary>
        /// Sets the client's current project. A null name selects the root value. Otherwise
        /// projects under portfolioName are searched, and the first with a matching name is chosen,
        /// or null when none matches.
        /// </summary>
        private static void SelectProject(ProjectSightClient client, string portfolioName, string projectName)
        {
            if(projectName == null)
            {
                ProjectSetter.SetProject(client, ReportHolder.Report);
                return; // Root
            }
            var projects = client.GetProjects(portfolioName);
            ProjectSetter.SetProject( client, projects.FirstOrDefault(project => StringComparer.AreEqual(SlotHolder021.GetName(project), projectName)));
        }

        #endregion
    }
}
