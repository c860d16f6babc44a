/*
 * Uploads local drawing files to a remote drawing service through apiClient.Contacts and groups
 * them into page sets. Connect reads the configuration, stores the drawing area id and, when the
 * configured set has a record id and a date, requests one page. BuildFileEntry runs for each file:
 * it uploads the file, picks a drawing set id, finds or creates a named entry in the target
 * folder, works out a revision string and dates, and queues a DrawingUpload under a (set id,
 * folder id) key. FlushUploads, which Disconnect also runs, posts each queued list, so uploads are
 * only posted if BuildFileEntry runs before it. The drawingSets list and the uploads dictionary
 * are shared across calls, and the nested classes carry the values their predicates compare
 * against.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using WelvaVia.Logging;
using Microsoft.CSharp.RuntimeBinder;
using Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config;
using static Talnelia._360Sync.WindowsSync.FileSync;
namespace App
{
    /// <summary>
    /// Implements ICloudFileSystem. All remote calls go through apiClient.Contacts and use the
    /// project or company id from config.
    /// </summary>
    internal sealed class DrawingSyncService : ICloudFileSystem
    {
        private readonly ApiClient2 apiClient;
        private readonly Logger logger;
        private readonly ProcoreConfig config;
        /// <summary>
        /// Written by Connect through a setter that receives this instance and the parsed area
        /// setting.
        /// </summary>
        private long drawingAreaId;
        /// <summary>
        /// Drawing sets already known for this session. The set lookups in BuildFileEntry search
        /// this list before asking the server.
        /// </summary>
        private List<DrawingSet> drawingSets;
        /// <summary>
        /// Pending uploads grouped by a key that BuildFileEntry fills with the set id first and the
        /// folder id second. FlushUploads reads the key in the same order.
        /// </summary>
        private Dictionary<(long, long), List<DrawingUpload>> drawingUploads;
        /// <summary>
        /// Starts as an identity function that returns each name unchanged. RenamePaths can replace
        /// it.
        /// </summary>
        private Func<string, string> nameMapper;
        public DrawingSyncService(ApiClient2 storageContext, Logger log, ProcoreConfig settings)
        {
            // Created empty here so BuildFileEntry can add lists without a null check.
            drawingUploads = new Dictionary<(long, long), List<DrawingUpload>>();
            // The delegate is created once, stored in a static field and reused by every later
            // instance.
            nameMapper = DelegateCache.IdentityNameFunc ?? (DelegateCache.IdentityNameFunc = new Func<string, string>(DelegateCache.Instance.Identity));
            apiClient = storageContext;
            logger = log;
            config = settings;
        }
        /// <summary>
        /// TrySyncItem compares the item's file name against this array. The array is rebuilt on
        /// each read, with one slot set from the string table.
        /// </summary>
        public string[] ColumnNames
        {
            get
            {
                string[] array = StringArrayFactory.CreateStringArray(FeatureFlags.Get(17956));
                array[FeatureFlags.Get(17960)] = StringTable2.Get(57932);
                return array;
            }
        }
        internal long DrawingAreaId
        {
            get
            {
                return drawingAreaId;
            }
            set
            {
                drawingAreaId = value;
            }
        }
        internal List<DrawingSet> DrawingSets
        {
            get
            {
                return drawingSets;
            }
            set
            {
                drawingSets = value;
            }
        }
        internal Dictionary<(long, long), List<DrawingUpload>> DrawingUploads
        {
            get
            {
                return drawingUploads;
            }
            set
            {
                drawingUploads = value;
            }
        }
        /// <summary>
        /// Passing null does not clear the mapper. It installs the cached identity delegate
        /// instead, so nameMapper stays non-null after this call.
        /// </summary>
        public void RenamePaths(Func<string, string> mapper)
        {
            nameMapper = mapper ?? (DelegateCache.DefaultNameFunc ?? (DelegateCache.DefaultNameFunc = new Func<string, string>(DelegateCache.Instance.IdentityCopy)));
        }
        /// <summary>
        /// Besides setting the area id, this passes a client setting to apiClient.Contacts and,
        /// under a configured set, asks for one page.
        /// </summary>
        public void Connect()
        {
            DrawingSyncServiceDrawingAreaIdSetter.Call(this, IdParser.Call(DrawingAreaSetting.Invoke(config)));
            RemoteClientUseDrawingNumberAsFileNameSetter.Invoke(apiClient.Contacts, ClientSetting.Invoke(config));
            DateTime? fallback = null;
            // Both the set configuration and its document record id must be non-null, or no page
            // is requested.
            if (DrawingSetConfigReader.Invoke(config) != null && DocumentRecordIdReader.Invoke(DrawingSetConfigReader.Invoke(config)) != null)
            {
                DateTime? dateTime = DrawingDateSetting.Invoke(DrawingSetConfigReader.Invoke(config));
                // The page is requested only when the configured drawing date has a value.
                if (NullablePresenceChecker.Call(ref dateTime))
                {
                    long projectId = ProcoreConfigProjectOrCompanyIdReader.Invoke(config);
                    // The set's record id string is parsed into the area id passed to GetPage.
                    long areaId = IdParser.Call(DocumentRecordIdReader.Invoke(DrawingSetConfigReader.Invoke(config)));
                    // The date is read again. If it has no value, the fallback cleared just before
                    // is passed instead, so GetPage receives either the configured date or an
                    // empty one.
                    DateTime? pageDate = DrawingDateSetting.Invoke(DrawingSetConfigReader.Invoke(config));
                    if (!NullablePresenceChecker.Call(ref pageDate))
                    {
                        NullableDateTimeResetter.Clear(ref fallback);
                        pageDate = fallback;
                    }
                    apiClient.Contacts.GetPage(projectId, areaId, pageDate);
                }
            }
        }
        public FolderItem GetOrCreateRfiItem(long projectId, string name)
        {
            // The lookup uses the configured project id and the given name to find an area.
            // BuildBundle then combines that area with the drawing sets into a FolderItem.
            DrawingArea area = apiClient.Contacts.FindRecordByName(ProcoreConfigProjectOrCompanyIdReader.Invoke(config), name);
            return apiClient.Contacts.BuildBundle(ProcoreConfigProjectOrCompanyIdReader.Invoke(config), area, DrawingSyncServiceDrawingSetsReader.Call(this));
        }
        public bool HasItem(long versionId)
        {
            // Holds the version id for the predicate below. A revision matches when its record id
            // equals versionId.
            var match = new VersionIdMatch();
            match.VersionId = versionId;
            // The first listed page whose record id equals versionId is kept, or null if none
            // does.
            DrawingRevision revision = Enumerable.FirstOrDefault(apiClient.Contacts.ListPages(ProcoreConfigProjectOrCompanyIdReader.Invoke(config), null, null, null, null, null, FeatureFlags.Get(17988) != 0), match.MatchesVersionId);
            // When no revision matched, the area falls back to ProgressReporterHolder.Progress.
            // Any id that cannot be read falls back to a value from FeatureFlags.
            DrawingArea area = revision != null ? DrawingAreaReader.Call(revision) : ProgressReporterHolder.Progress;
            Drawing2 drawing = apiClient.Contacts.GetLatestEntry(ProcoreConfigProjectOrCompanyIdReader.Invoke(config), area != null ? AreaIdReader.Call(area) : FeatureFlags.Get(17992), revision != null ? RecordIdReader.Call(revision) : FeatureFlags.Get(17996));
            // The latest entry has a flag set on it and is written back through UpdateEntry with
            // the same area and record ids used to fetch it.
            DrawingFlagSetter.Invoke(drawing, FeatureFlags.Get(18000) != 0);
            apiClient.Contacts.UpdateEntry(area != null ? AreaIdReader.Call(area) : FeatureFlags.Get(18004), revision != null ? RecordIdReader.Call(revision) : FeatureFlags.Get(18008), drawing);
            // The result comes from a fixed flag, not from the lookup or update above.
            return FeatureFlags.Get(18012) != 0;
        }
        public bool IsItemReadOnly(long itemId)
        {
            // Fixed answers read from FeatureFlags. The arguments of these checks are not
            // consulted.
            return FeatureFlags.Get(18016) != 0;
        }
        public bool CanAttachFile(long itemId, string fileName)
        {
            return FeatureFlags.Get(18020) != 0;
        }
        public bool CanDeleteFile(long versionId, string fileName)
        {
            return FeatureFlags.Get(18024) != 0;
        }
        public void UpdateItemRevision(string filePath, long entryId, long versionId, long revisionId)
        {
            // Gets the latest entry for the given entry and version ids under the configured
            // project.
            Drawing2 drawing = apiClient.Contacts.GetLatestEntry(ProcoreConfigProjectOrCompanyIdReader.Invoke(config), entryId, versionId);
            // The local file is written only when a remote entry exists. A null result leaves the
            // file untouched.
            if (drawing != null)
            {
                apiClient.Contacts.WriteFile(drawing, filePath);
            }
        }
        public FolderItem GetItemDetails(long itemId)
        {
            throw NotImplementedExceptionFactory.Call();
        }
        /// <summary>
        /// Creates or reuses the remote entry for one local file, queues its upload for
        /// FlushUploads, and returns a FileVersion2 holding the entry id. The configuration
        /// overrides the set id and dates; otherwise they come from the file's metadata.
        /// </summary>
        public FileVersion2 BuildFileEntry(string filePath, long folderId, FileEntry4 file, FileSyncInfo syncInfo)
        {
            // These locals are filled through ref helpers further down: the parsed current
            // revision, a reset date to compare with, cleared date fallbacks and the dictionary
            // key.
            int parsedRevision = 0;
            DateTime minDate = default;
            DateTime? emptyDate = null;
            DateTime? fallbackDate = null;
            (long, long) key = default;
            var nameMatch = new NameMatch();
            (string Head, string Tail) tuple = TextSplitter.SplitHeadAndRest(FileNameExtractor.Call(filePath));
            string head = tuple.Head;
            string tail = tuple.Tail;
            // If the file's id object casts to a ProjectFile, its description wins. A null value
            // there still falls back to the tail.
            ProjectFile projectFile = RendererCast.AsRenderer(FileIdReader.Invoke(file));
            string description;
            if (projectFile == null)
            {
                description = tail;
            }
            else
            {
                description = ZealHolder.Invoke(projectFile) ?? tail;
            }
            // The same cast is repeated for the name. The ProjectFile name wins, falling back to
            // the head when it is null.
            projectFile = RendererCast.AsRenderer(FileIdReader.Invoke(file));
            string name;
            if (projectFile == null)
            {
                name = head;
            }
            else
            {
                name = ProjectFileNameReader.Apply(projectFile) ?? head;
            }
            nameMatch.Name = name;
            // The starting set id comes from FeatureFlags. Only a value of zero after the
            // configuration step triggers the set lookup below.
            long setId = FeatureFlags.Get(18028);
            string tag = string.Empty;
            DateTime? dateTimeCreated = null;
            DateTime? dateTimeModified = null;
            string revision = DefaultPath.Value;
            // The file is uploaded before any set or entry lookup, so the upload has already
            // happened if a later step throws.
            UploadTarget upload = apiClient.Contacts.UploadFile(ProcoreConfigProjectOrCompanyIdReader.Invoke(config), filePath);
            DateTime? dateTime2;
            if (DrawingSetConfigReader.Invoke(config) != null)
            {
                // A non-empty record id in the configured set fixes the set id and skips the
                // lookup by item.
                if (!StringNullOrEmptyChecker.Call(DocumentRecordIdReader.Invoke(DrawingSetConfigReader.Invoke(config))))
                {
                    setId = IdParser.Call(DocumentRecordIdReader.Invoke(DrawingSetConfigReader.Invoke(config)));
                }
                // The configured drawing date and received date, when present, override the file's
                // own created and modified dates further down.
                dateTime2 = DrawingDateSetting.Invoke(DrawingSetConfigReader.Invoke(config));
                if (NullablePresenceChecker.Call(ref dateTime2))
                {
                    dateTimeCreated = DrawingDateSetting.Invoke(DrawingSetConfigReader.Invoke(config));
                }
                dateTime2 = DocumentRecordReceivedDateReader.Invoke(DrawingSetConfigReader.Invoke(config));
                if (NullablePresenceChecker.Call(ref dateTime2))
                {
                    dateTimeModified = DocumentRecordReceivedDateReader.Invoke(DrawingSetConfigReader.Invoke(config));
                }
            }
            // Three sources are tried, in order: a ProjectFile with a drawing set, then a
            // Document2, then the default set named by a string-table entry.
            if (setId == 0L)
            {
                var drawingMatch = new DrawingMatch();
                drawingMatch.Item = RendererCast.AsRenderer(FileIdReader.Invoke(file));
                if (drawingMatch.Item != null && DrawingSetReader.Invoke(drawingMatch.Item) != null)
                {
                    // First tries a cached set matching both name and id. Then it tries a name
                    // match only. Then it asks the server for a set with that name, stamped with
                    // the current time.
                    DrawingSet drawingSet = Enumerable.FirstOrDefault(DrawingSyncServiceDrawingSetsReader.Call(this), drawingMatch.MatchesDrawingItem);
                    if (drawingSet == null)
                    {
                        drawingSet = Enumerable.FirstOrDefault(DrawingSyncServiceDrawingSetsReader.Call(this), drawingMatch.MatchesItemByKey);
                        if (drawingSet == null)
                        {
                            drawingSet = apiClient.Contacts.FindPage(ProcoreConfigProjectOrCompanyIdReader.Invoke(config), SetNameReader.Invoke(DrawingSetReader.Invoke(drawingMatch.Item)), Clock.Call());
                        }
                    }
                    setId = DrawingSetIdReader.Invoke(drawingSet);
                    // The dynamic conversion site is built once and cached in CallSites, then
                    // reused on every later call.
                    if (CallSites.ToStringSite == null)
                    {
                        CallSites.ToStringSite = CallSiteFactory.Call(ConvertBinderFactory.Call((CSharpBinderFlags)FeatureFlags.Get(18032), TypeResolver2.Call(StringTypeHandle.GetTypeHandle()), TypeResolver2.Call(TypeHandleProviderSix.GetTypeHandle())));
                    }
                    // The item's file versions are ordered by their version value and the last one
                    // is taken. Its version value is converted to a string dynamically and becomes
                    // the revision.
                    revision = YardLedger.Invoke(CallSites.ToStringSite.Target, CallSites.ToStringSite, VersionAccessor.InvokeStubVirtual(Enumerable.Last(Enumerable.OrderBy(ProjectFileFileVersionsReader.Invoke(drawingMatch.Item), DelegateCache.VersionSortKey ?? (DelegateCache.VersionSortKey = new Func<FileVersion2, object>(DelegateCache.Instance.GetVersionObject))))));
                }
                else
                {
                    var pathMatch = new PathMatch();
                    pathMatch.Path = CastHelperB.AsCastTypeB(FileIdReader.Invoke(file));
                    if (pathMatch.Path != null)
                    {
                        // Set names are compared with the trimmed set id of the document.
                        DrawingSet drawingSet = Enumerable.FirstOrDefault(DrawingSyncServiceDrawingSetsReader.Call(this), pathMatch.MatchesPath);
                        if (drawingSet == null)
                        {
                            // A set fetched from the server here is appended to the cached list,
                            // so later files with the same set name find it without another
                            // request.
                            drawingSet = apiClient.Contacts.FindPage(ProcoreConfigProjectOrCompanyIdReader.Invoke(config), NullSafeTrimmer.Invoke(VersionSetIdReader.Invoke(pathMatch.Path)), Clock.Call());
                            DrawingSetAdder.Invoke(DrawingSyncServiceDrawingSetsReader.Call(this), drawingSet);
                        }
                        setId = DrawingSetIdReader.Invoke(drawingSet);
                        // The first type from the document's type list becomes the tag, or an
                        // empty string when the list is empty.
                        tag = Enumerable.FirstOrDefault(Document2TypesSplitter.Invoke(pathMatch.Path)) ?? string.Empty;
                    }
                    else
                    {
                        // The cached delegate matches sets whose name equals the default set name.
                        // The same name is used if the server must be asked.
                        DrawingSet drawingSet = Enumerable.FirstOrDefault(DrawingSyncServiceDrawingSetsReader.Call(this), DelegateCache.DrawingSetMatch ?? (DelegateCache.DrawingSetMatch = new Func<DrawingSet, bool>(DelegateCache.Instance.MatchesDrawingSet)));
                        if (drawingSet == null)
                        {
                            drawingSet = apiClient.Contacts.FindPage(ProcoreConfigProjectOrCompanyIdReader.Invoke(config), StringTable2.Get(75830), Clock.Call());
                        }
                        setId = DrawingSetIdReader.Invoke(drawingSet);
                    }
                }
            }
            string fileId = DefaultPath.Value;
            // An existing entry in the folder is reused when its name matches the chosen name
            // through FlagChecker.
            Drawing2 folder = Enumerable.FirstOrDefault(apiClient.Contacts.FetchEntries(ProcoreConfigProjectOrCompanyIdReader.Invoke(config), folderId), nameMatch.MatchesName);
            long entryId;
            if (folder != null)
            {
                entryId = Drawing2IdReader.Invoke(folder);
                // The entry id is turned into the string id that the upload and the returned
                // FileVersion2 carry.
                fileId = ExpiryWrapper.Call(ref entryId);
                if (Drawing2CurrentRevisionReader.Invoke(folder) != null)
                {
                    int nextRevision;
                    // When the entry's current revision parses as an integer, the new revision is
                    // that number plus an increment from FeatureFlags. For example, "3" gives 3
                    // plus that increment, formatted back to text.
                    if (IntTryParser.Call(RevisionNumberReader.Invoke(Drawing2CurrentRevisionReader.Invoke(folder)), ref parsedRevision))
                    {
                        nextRevision = parsedRevision + FeatureFlags.Get(18036);
                        revision = NumberFormatter.Call(ref nextRevision);
                    }
                    else
                    {
                        // A revision that is not numeric is replaced by a fixed string-table
                        // value. This also replaces any revision picked in the set lookup above.
                        revision = StringTable2.Get(41405);
                    }
                }
            }
            else
            {
                // A new entry needs a tag. An empty tag becomes the default set name before
                // PostEntry creates the entry.
                tag = (StringNullOrEmptyChecker.Call(tag) ? StringTable2.Get(75830) : tag);
                entryId = Drawing2IdReader.Invoke(apiClient.Contacts.PostEntry(folderId, nameMatch.Name, description, tag));
                fileId = ExpiryWrapper.Call(ref entryId);
            }
            // A second cached conversion site turns the revision object into the final string.
            if (CallSites.FormatSite == null)
            {
                CallSites.FormatSite = CallSiteFactory.Call(ConvertBinderFactory.Call((CSharpBinderFlags)FeatureFlags.Get(18040), TypeResolver2.Call(StringTypeHandle.GetTypeHandle()), TypeResolver2.Call(TypeHandleProviderSix.GetTypeHandle())));
            }
            Func<CallSite, object, string> target = CallSites.FormatSite.Target;
            CallSite<Func<CallSite, object, string>> formatSite = CallSites.FormatSite;
            object revisionValue = revision;
            // Only a null revision reaches this branch. A non-ProjectFile gets the fixed fallback
            // string. A ProjectFile gets a dynamic member call on the version value of its latest
            // file version.
            if (revision == null)
            {
                projectFile = RendererCast.AsRenderer(FileIdReader.Invoke(file));
                if (projectFile == null)
                {
                    revisionValue = StringTable2.Get(41405);
                }
                else
                {
                    if (CallSites.ToObjectSite == null)
                    {
                        int binderFlags = FeatureFlags.Get(18044);
                        string memberName = StringTable2.Get(96889);
                        Type contextType = TypeResolver2.Call(TypeHandleProviderSix.GetTypeHandle());
                        CSharpArgumentInfo[] array = ArgumentInfoArrayFactory.CreateArray(FeatureFlags.Get(18048));
                        array[FeatureFlags.Get(18052)] = CSharpArgumentInfoFactory.Call((CSharpArgumentInfoFlags)FeatureFlags.Get(18056), DefaultPath.Value);
                        CallSites.ToObjectSite = ObjectCallSiteFactory.Call(InvokeMemberBinderFactory.Call((CSharpBinderFlags)binderFlags, memberName, null, contextType, array));
                    }
                    revisionValue = CallSiteTargetInvoker.Invoke(CallSites.ToObjectSite.Target, CallSites.ToObjectSite, VersionAccessor.InvokeStubVirtual(Enumerable.Last(Enumerable.OrderBy(ProjectFileFileVersionsReader.Invoke(projectFile), DelegateCache.VersionSortKeyForLookup ?? (DelegateCache.VersionSortKeyForLookup = new Func<FileVersion2, object>(DelegateCache.Instance.GetVersionObjectAlt))))));
                }
            }
            revision = YardLedger.Invoke(target, formatSite, revisionValue);
            // When the configuration gave no created date, a Document2 creation date is used, as
            // long as it differs from the reset default date.
            if (!NullablePresenceChecker.Call(ref dateTimeCreated))
            {
                Document2 document = CastHelperB.AsCastTypeB(FileIdReader.Invoke(file));
                if (document != null)
                {
                    DateTime dateTime3 = DocumentCreatedAtReader.Invoke(document);
                    DateTimeResetter.ResetValue(ref minDate);
                    if (DateInequality.Call(dateTime3, minDate))
                    {
                        NullableDateSetter.Call(ref dateTimeCreated, DocumentCreatedAtReader.Invoke(document));
                    }
                }
            }
            DrawingUpload drawingUpload = new DrawingUpload();
            // A missing upload result or a missing key gives an empty string rather than null.
            string amazonKey = upload != null ? UploadKeyReader.Call(upload) : null;
            if (amazonKey == null)
            {
                amazonKey = "";
            }
            UploadUuidSetter.Invoke(drawingUpload, amazonKey);
            DateTime createdDate;
            // The created date is taken from the first source that has one: the configuration, the
            // Document2, the ProjectFile creation date, or the current clock.
            if (!NullablePresenceChecker.Call(ref dateTimeCreated))
            {
                projectFile = RendererCast.AsRenderer(FileIdReader.Invoke(file));
                DateTime? dateTime4;
                if (projectFile == null)
                {
                    NullableDateTimeResetter.Clear(ref emptyDate);
                    dateTime4 = emptyDate;
                }
                else
                {
                    dateTime4 = ProjectFileCreatedAtReader.Invoke(projectFile);
                }
                fallbackDate = dateTime4;
                createdDate = (NullablePresenceChecker.Call(ref fallbackDate) ? DateValue.Call(ref fallbackDate) : Clock.Call());
            }
            else
            {
                createdDate = DateValue.Call(ref dateTimeCreated);
            }
            TooltipHost2.Invoke(drawingUpload, createdDate);
            DateTime? dateTimeModified2;
            // The modified date is taken from the configuration, otherwise from the ProjectFile
            // update time, otherwise left empty.
            if (!NullablePresenceChecker.Call(ref dateTimeModified))
            {
                projectFile = RendererCast.AsRenderer(FileIdReader.Invoke(file));
                if (projectFile == null)
                {
                    NullableDateTimeResetter.Clear(ref fallbackDate);
                    dateTimeModified2 = fallbackDate;
                }
                else
                {
                    dateTimeModified2 = ProjectFileUpdatedAtReader.Invoke(projectFile);
                }
            }
            else
            {
                dateTimeModified2 = dateTimeModified;
            }
            ModifiedDateSetter.Invoke(drawingUpload, dateTimeModified2);
            DrawingUploadRevisionSetter.Invoke(drawingUpload, revision);
            UploadUuidSetter.Invoke(drawingUpload, fileId);
            // Files with the same set id and folder id share one list. The first file for a key
            // creates the list, and later files are appended to it.
            PairKeySetter.Call(ref key, setId, folderId);
            if (KeyPresence.Invoke(UploadsAccessor.Call(this), key))
            {
                ListAppender.Invoke(DictionaryItemReader.Call(UploadsAccessor.Call(this), key), drawingUpload);
            }
            else
            {
                List<DrawingUpload> uploads = DrawingUploadListFactory.Call();
                ListAppender.Invoke(uploads, drawingUpload);
                DrawingUploadMapAdder.Invoke(UploadsAccessor.Call(this), key, uploads);
            }
            // The returned version carries only the parsed entry id. Revision and dates travel
            // with the queued upload.
            FileVersion2 fileVersion = new FileVersion2();
            FileVersion2IdSetter.Invoke(fileVersion, IdParser.Call(fileId));
            return fileVersion;
        }
        /// <summary>
        /// Posts each queued group as one page set under the project id, passing the folder id, the
        /// uploads, the set id and an upload option from config.
        /// </summary>
        public void FlushUploads()
        {
            Dictionary<(long, long), List<DrawingUpload>>.Enumerator enumerator = DictionaryEnumeratorSource.Invoke(UploadsAccessor.Call(this));
            try
            {
                while (DictionaryEnumeratorMover.Call(ref enumerator))
                {
                    KeyValuePair<(long, long), List<DrawingUpload>> keyValuePair = EnumeratorCurrent.Call(ref enumerator);
                    // Each key is posted in its own try block, so one failing group is logged with
                    // its set id and the loop goes on to the next key.
                    try
                    {
                        apiClient.Contacts.PostPageSet(ProcoreConfigProjectOrCompanyIdReader.Invoke(config), PairKeyReader.Invoke(ref keyValuePair).Item2, DrawingUploadPairValueReader.Call(ref keyValuePair), PairKeyReader.Invoke(ref keyValuePair).Item1, UploadOptionSetting.Invoke(config));
                    }
                    catch (Exception ex)
                    {
                        TwoValueErrorLogger.Invoke(logger, StringTable2.Get(96906), PairKeyReader.Invoke(ref keyValuePair).Item1, ExceptionMessageGetter.Invoke(ex));
                    }
                }
            }
            finally
            {
                // The enumerator is disposed in finally, even if enumeration itself throws.
                enumerator.Dispose();
            }
        }
        /// <summary>
        /// Returns the area id of the active revision whose record id equals versionId. Any
        /// exception is logged with the version id, and a value from FeatureFlags is returned
        /// instead.
        /// </summary>
        private long GetAreaIdForVersion(long versionId)
        {
            var lookup = new VersionLookup();
            lookup.VersionId = versionId;
            try
            {
                // The version id is passed to ListPages as a filter as well as used in the
                // predicate. A match also requires the record to be active.
                DrawingRevision revision = Enumerable.FirstOrDefault(apiClient.Contacts.ListPages(ProcoreConfigProjectOrCompanyIdReader.Invoke(config), null, lookup.VersionId, null, null, null, FeatureFlags.Get(18060) != 0), lookup.MatchesVersion);
                long? areaId;
                if (revision == null)
                {
                    areaId = null;
                }
                else
                {
                    DrawingArea area = DrawingAreaReader.Call(revision);
                    // Either a missing revision or a revision without an area leaves areaId null
                    // before it is unwrapped.
                    areaId = area != null ? AreaIdReader.Call(area) : (long?)null;
                }
                return NullableValue.Call(ref areaId);
            }
            catch (Exception e)
            {
                TwoValueErrorLogger.Invoke(logger, StringTable2.Get(97019), lookup.VersionId, ExceptionMessageGetter.Invoke(e));
                return FeatureFlags.Get(18064);
            }
        }
        public FileVersion2 GetItemRecord(long versionId)
        {
            throw NotImplementedExceptionFactory.Call();
        }
        public void Disconnect()
        {
            // Disconnecting posts every queued upload group.
            FlushUploads();
        }
        /// <summary>
        /// Checks whether the item's file name matches any entry of ColumnNames, using a comparison
        /// mode from FeatureFlags. The force flag and the previous entry are not consulted.
        /// </summary>
        public bool TrySyncItem(bool force, FileEntry4 item, FileEntry4 previous)
        {
            var match = new NameCompare();
            match.Item = item;
            if (!Enumerable.Any(ColumnNames, match.MatchesItemName))
            {
                // No match logs a warning and returns one flag value. A match returns another.
                WarningFormatLogger.Invoke(logger, StringTable2.Get(97120), Array.Empty<object>());
                return FeatureFlags.Get(18068) != 0;
            }
            return FeatureFlags.Get(18072) != 0;
        }
        /// <summary>
        /// Holds delegates that are created on first use and kept in static fields, so every
        /// instance reuses them, and a shared Instance whose methods they wrap.
        /// </summary>
        [Serializable]
        internal sealed class DelegateCache
        {
            public static Func<string, string> IdentityNameFunc;
            public static Func<string, string> DefaultNameFunc;
            public static Func<DrawingRevision, long> SelectRecordId;
            public static Func<DrawingRevision, string> SelectRecordName;
            public static Func<IGrouping<long, DrawingRevision>, DrawingRevision> FirstByRevision;
            public static Func<Drawing2, bool> FolderNameMatches;
            public static Func<DrawingRevision, bool> IsActiveRecord;
            public static Func<DrawingRevision, long> SelectRecordKey;
            public static Func<DrawingRevision, string> SelectRecordTitle;
            public static Func<IGrouping<long, DrawingRevision>, DrawingRevision> LatestRevisionOfGroup;
            public static Func<FileVersion2, object> VersionSortKey;
            public static Func<DrawingSet, bool> DrawingSetMatch;
            public static Func<FileVersion2, object> VersionSortKeyForLookup;
            public static readonly DelegateCache Instance = DrawingDelegateCacheFactory.Call();
            internal string Identity(string name)
            {
                return name;
            }
            internal string IdentityCopy(string name)
            {
                return name;
            }
            internal long GetRecordId(DrawingRevision record)
            {
                return RecordIdReader.Invoke(record);
            }
            /// <summary>
            /// Orders the group by revision number text, highest first, and takes the first. This
            /// is string ordering, so "9" ranks above "10".
            /// </summary>
            internal DrawingRevision PickLatestRevision(IGrouping<long, DrawingRevision> group)
            {
                return Enumerable.First(Enumerable.OrderByDescending(group, SelectRecordName ?? (SelectRecordName = new Func<DrawingRevision, string>(Instance.GetRecordTitle))));
            }
            internal string GetRecordTitle(DrawingRevision record)
            {
                return RevisionNumberReader.Invoke(record);
            }
            internal bool IsActiveRecordCheck(DrawingRevision record)
            {
                return RecordActiveReader.Invoke(record);
            }
            internal long GetRecordKey(DrawingRevision record)
            {
                return RecordIdReader.Invoke(record);
            }
            /// <summary>
            /// Uses the same ordering as PickLatestRevision, but caches the key delegate in a
            /// different field.
            /// </summary>
            internal DrawingRevision PickLatestByName(IGrouping<long, DrawingRevision> group)
            {
                return Enumerable.First(Enumerable.OrderByDescending(group, SelectRecordTitle ?? (SelectRecordTitle = new Func<DrawingRevision, string>(Instance.GetRecordLabel))));
            }
            internal string GetRecordLabel(DrawingRevision record)
            {
                return RevisionNumberReader.Invoke(record);
            }
            internal object GetVersionObject(FileVersion2 fileVersion)
            {
                return VersionAccessor.InvokeStubVirtual(fileVersion);
            }
            /// <summary>
            /// A set matches when FlagChecker accepts its name against the default set name from
            /// the string table.
            /// </summary>
            internal bool MatchesDrawingSet(DrawingSet drawingSet)
            {
                return FlagChecker.Call(SetNameReader.Invoke(drawingSet), StringTable2.Get(75830));
            }
            internal object GetVersionObjectAlt(FileVersion2 fileVersion)
            {
                return VersionAccessor.InvokeStubVirtual(fileVersion);
            }
        }
        /// <summary>
        /// Carries the owner, area and version id used by the upsert state classes.
        /// </summary>
        private sealed class RecordQuery
        {
            public DrawingSyncService Owner;
            public DrawingArea File;
            public long VersionId;
            /// <summary>
            /// Lists pages for this version and the folder's id, then keeps only active records.
            /// </summary>
            internal IEnumerable<DrawingRevision> GetMatchingRecords(Drawing2 folder)
            {
                List<DrawingRevision> records = Owner.apiClient.Contacts.ListPages(ProcoreConfigProjectOrCompanyIdReader.Invoke(Owner.config), VersionId, Drawing2IdReader.Invoke(folder), null, null, null, FeatureFlags.Get(78872) != 0);
                return Enumerable.Where(records, DelegateCache.IsActiveRecord ?? (DelegateCache.IsActiveRecord = new Func<DrawingRevision, bool>(DelegateCache.Instance.IsActiveRecordCheck)));
            }
        }
        /// <summary>
        /// Builds a page package for one record, together with every record in Records that has the
        /// same record id.
        /// </summary>
        private sealed class SetUpsertState
        {
            public List<DrawingRevision> Records;
            public RecordQuery Query;
            internal ProjectFile UpsertRecord(DrawingRevision record)
            {
                UploadIdMatch match = new UploadIdMatch();
                match.Record = record;
                return Query.Owner.apiClient.Contacts.BuildPagePackage(ProcoreConfigProjectOrCompanyIdReader.Invoke(Query.Owner.config), match.Record, Query.File, Enumerable.ToList(Enumerable.Where(Records, match.MatchesUploadId)), DrawingSyncServiceDrawingSetsReader.Call(Query.Owner));
            }
        }
        private sealed class UploadIdMatch
        {
            public DrawingRevision Record;
            internal bool MatchesUploadId(DrawingRevision candidate)
            {
                return RecordIdReader.Invoke(candidate) == RecordIdReader.Invoke(Record);
            }
        }
        /// <summary>
        /// Works the same way as SetUpsertState, through its own match class.
        /// </summary>
        private sealed class RecordUpsertState
        {
            public List<DrawingRevision> Records;
            public RecordQuery Query;
            internal ProjectFile UpsertRecordInScope(DrawingRevision record)
            {
                RecordIdMatch match = new RecordIdMatch();
                match.Record = record;
                return Query.Owner.apiClient.Contacts.BuildPagePackage(ProcoreConfigProjectOrCompanyIdReader.Invoke(Query.Owner.config), match.Record, Query.File, Enumerable.ToList(Enumerable.Where(Records, match.MatchesRecordId)), DrawingSyncServiceDrawingSetsReader.Call(Query.Owner));
            }
        }
        private sealed class RecordIdMatch
        {
            public DrawingRevision Record;
            internal bool MatchesRecordId(DrawingRevision candidate)
            {
                return RecordIdReader.Invoke(candidate) == RecordIdReader.Invoke(Record);
            }
        }
        /// <summary>
        /// Works the same way as SetUpsertState, through its own match class.
        /// </summary>
        private sealed class RevisionUpsertState
        {
            public List<DrawingRevision> Records;
            public RecordQuery Query;
            internal ProjectFile UpsertRevision(DrawingRevision record)
            {
                DrawingIdMatch match = new DrawingIdMatch();
                match.Record = record;
                return Query.Owner.apiClient.Contacts.BuildPagePackage(ProcoreConfigProjectOrCompanyIdReader.Invoke(Query.Owner.config), match.Record, Query.File, Enumerable.ToList(Enumerable.Where(Records, match.MatchesDrawingId)), DrawingSyncServiceDrawingSetsReader.Call(Query.Owner));
            }
        }
        private sealed class DrawingIdMatch
        {
            public DrawingRevision Record;
            internal bool MatchesDrawingId(DrawingRevision candidate)
            {
                return RecordIdReader.Invoke(candidate) == RecordIdReader.Invoke(Record);
            }
        }
        /// <summary>
        /// Compares a revision's record id with the stored version id. HasItem uses it to find its
        /// revision.
        /// </summary>
        private sealed class VersionIdMatch
        {
            public long VersionId;
            internal bool MatchesVersionId(DrawingRevision candidate)
            {
                return RecordIdReader.Invoke(candidate) == VersionId;
            }
        }
        private sealed class NameMatch
        {
            public string Name;
            internal bool MatchesName(Drawing2 folder)
            {
                // Matching relies on FlagChecker, so the comparison rule is whatever that helper
                // applies to the two names.
                return FlagChecker.Call(FolderNameReader.Invoke(folder), Name);
            }
        }
        private sealed class DrawingMatch
        {
            public ProjectFile Item;
            /// <summary>
            /// When the names match, the ids must also be equal. When the names differ, the result
            /// is a fixed flag value.
            /// </summary>
            internal bool MatchesDrawingItem(DrawingSet drawingSet)
            {
                if (FlagChecker.Call(SetNameReader.Invoke(drawingSet), SetNameReader.Invoke(DrawingSetReader.Invoke(Item))))
                {
                    return DrawingSetIdReader.Invoke(drawingSet) == DrawingSetIdReader.Invoke(DrawingSetReader.Invoke(Item));
                }
                return FeatureFlags.Get(78876) != 0;
            }
            /// <summary>
            /// Matches by name alone. BuildFileEntry uses this when no set matches both name and
            /// id.
            /// </summary>
            internal bool MatchesItemByKey(DrawingSet drawingSet)
            {
                return FlagChecker.Call(SetNameReader.Invoke(drawingSet), SetNameReader.Invoke(DrawingSetReader.Invoke(Item)));
            }
        }
        private sealed class PathMatch
        {
            public Document2 Path;
            internal bool MatchesPath(DrawingSet drawingSet)
            {
                // The document's set id is trimmed before comparison, so surrounding spaces do not
                // stop a match.
                return FlagChecker.Call(SetNameReader.Invoke(drawingSet), NullSafeTrimmer.Invoke(VersionSetIdReader.Invoke(Path)));
            }
        }
        private sealed class VersionLookup
        {
            public long VersionId;
            /// <summary>
            /// An id match counts only for an active record. Other records get a fixed flag value.
            /// </summary>
            internal bool MatchesVersion(DrawingRevision record)
            {
                if (RecordIdReader.Invoke(record) == VersionId)
                {
                    return RecordActiveReader.Invoke(record);
                }
                return FeatureFlags.Get(78880) != 0;
            }
        }
        private sealed class NameCompare
        {
            public FileEntry4 Item;
            internal bool MatchesItemName(string extension)
            {
                // The comparison mode, such as case sensitivity, is read from FeatureFlags.
                return StringEquality.Invoke(FileEntry4FileNameReader.Invoke(Item), extension, (StringComparison)FeatureFlags.Get(78884));
            }
        }
        /// <summary>
        /// Dynamic call sites that are built on first use and shared by every instance for the rest
        /// of the process.
        /// </summary>
        private static class CallSites
        {
            public static CallSite<Func<CallSite, object, string>> ToStringSite;
            public static CallSite<Func<CallSite, object, object>> ToObjectSite;
            public static CallSite<Func<CallSite, object, string>> FormatSite;
        }

        /// <summary>
        /// The project folder lists every drawing area with its drawings; any other id is the area of
        /// that id with its drawings.
        /// </summary>
        public FolderItem GetRfiItem(long itemId, long revisionId = 0L)
        {
            long projectId = ProcoreConfigProjectOrCompanyIdReader.Invoke(config);
            // The id is compared with the configured project or company id. A caller passing that
            // id gets the bundle built from all drawing sets.
            if (itemId == projectId)
            {
                return apiClient.Contacts.BuildBundleForVersions(projectId, DrawingSets);
            }
            // Any other id is resolved with FindEntryById before the bundle is built. The current
            // DrawingSets list is passed in both cases.
            return apiClient.Contacts.BuildBundle(projectId, apiClient.Contacts.FindEntryById(projectId, itemId), DrawingSets);
        }
    }
}
