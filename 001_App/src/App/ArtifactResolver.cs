/*
 * Builds a folder tree for the ICloudFileSystem interface from records fetched through
 * `client.Invoices` for the configured project or company, and keeps it in `items`. The first
 * `GetRfiItem` call loads and shapes the records: it applies a date filter, splits out
 * directory-like records, sorts, then builds items either one per record or per group. Later calls
 * only search the cached tree. `GetOrCreateRfiItem` matches text against that same `items` list,
 * so it finds nothing until a load has filled it, and it returns a placeholder node in that case.
 * The constructor stores the collaborators, and `Connect` hands flag values to helpers together
 * with this instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelvaVia.Logging;
using Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config;
using static Talnelia._360Sync.WindowsSync.FileSync;

namespace App {
    internal sealed partial class ArtifactResolver : ICloudFileSystem {
        private ApiClient2 client;
        private WelvaVia.Logging.Logger logger;
        private Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config.ProcoreConfig config;
        
        // Mutable (config):
        private bool approvedOnly;
        private bool withSpecOnly;
        
        // === Misc private fields:
        private List<FolderItem> items = new List<FolderItem>();
        /// <summary>
        /// Holds the fetched records. `FilterSubmittals` later moves the directory-like ones into
        /// `filteredItems`, which then feed the files passed to `CreateItem`.
        /// </summary>
        private List<Submittal> documents = new List<Submittal>();
        private List<Submittal> filteredItems = new List<Submittal>();
        private List<CustomField2> pendingSegments = new List<CustomField2>();
        private List<FileSyncInfo> localFiles = new List<FileSyncInfo>();
        
        private readonly System.Collections.Generic.Dictionary<long, Submittal2> entriesById = new System.Collections.Generic.Dictionary<long, Submittal2>();
        private readonly System.Collections.Generic.HashSet<long> dirtyIds = new System.Collections.Generic.HashSet<long>();
        private readonly System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<string>> entries = new System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<string>>();
        private readonly System.Collections.Generic.Dictionary<long, System.Collections.Generic.Dictionary<string, FileSyncInfo>> filesByIdAndName = new System.Collections.Generic.Dictionary<long, System.Collections.Generic.Dictionary<string, FileSyncInfo>>();
        /// <summary>
        /// Path-rewriting delegate. It starts as the Identity selector, and `RenamePaths` can
        /// replace it.
        /// </summary>
        private Func<string, string> pathResolver = new Func<string, string>(SelectorCache.Instance.Identity);
        // ===
        
        // === Constructors & initialization:
        public ArtifactResolver(ApiClient2 client, WelvaVia.Logging.Logger logger, Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config.ProcoreConfig config) {
            this.client = client;
            this.logger = logger;
            this.config = config;
        }
        // ===
        
        internal bool ApprovedSubmittalsOnly {
            get { return approvedOnly; }
            set { approvedOnly = value; }
        }
        
        internal bool WithSpecSubmittalsOnly {
            get { return withSpecOnly; }
            set { withSpecOnly = value; }
        }
        
        /// <summary>
        /// Passes two flag-derived booleans, each paired with this instance, to helper routines.
        /// </summary>
        public void Connect() {
            FeatureFlags2.Run(this, (FeatureFlags.Get(18624) != 0));
            ArtifactResolverWithSpecSubmittalsOnlySetter.Run(this, (FeatureFlags.Get(18628) != 0));
        }
        
        public void RenamePaths(Func<String, String> resolver) {
            // A null resolver is never stored. The Echo selector is installed in its place.
            pathResolver = resolver ?? new Func<string, string>(SelectorCache.Instance.Echo);
        }
        
        /// <summary>
        /// Returns a flag value rather than a computed result. `path` keeps `DefaultPath.Value`
        /// unless `source` resolves to a renderer file, in which case that file's name-with-path is
        /// used.
        /// </summary>
        public bool TrySyncItem(bool syncEnabled, FileEntry4 source, FileEntry4 target) {
            var path = DefaultPath.Value;
            var file = RendererCast.AsRenderer(FileIdReader.Invoke(source));
            if (file != null) {
                path = ProjectFileNameWithPathReader.Invoke(file);
            }
            
            if (syncEnabled &&
                StringNullOrWhiteSpaceChecker.Run(path)) {
                // With sync enabled and a blank or whitespace path, the method logs a warning and
                // exits early with a separate flag value.
                WarningFormatLogger.Invoke(logger, StringTable2.Get(98969), Array.Empty<object>());
                return (FeatureFlags.Get(18632) != 0);
            } else if (syncEnabled) {
                // The export setting is read only when merge-attachments is off, and its result is
                // not used.
                if (!ProcoreConfigMergeAttachmentsReader.Invoke(config)) {
                    ProcoreConfigExportAsJsonReader.Invoke(config);
                }
            }
            
            return (FeatureFlags.Get(18636) != 0);
        }
        
        /// <summary>
        /// Loads only while `items` is empty; otherwise it searches the cached tree depth-first. If
        /// a load leaves `items` empty, the next call fetches again.
        /// </summary>
        public FolderItem GetRfiItem(long itemId, long parentId = 0L) {
            //Pull in new data
            var lookup = new NodeLookupContext();
            lookup.Owner = this;
            lookup.GroupKey = itemId;
            if (ListCountReader.Invoke(items) == 0) {
                documents = client.Invoices.FetchRecordDetails(ProcoreConfigProjectOrCompanyIdReader.Invoke(config), ClientAccessor.Run(this), WithSpecSubmittalsOnlyReader.Run(this), ProcoreConfigSubmittalFilterStatusesReader.Invoke(config), ProcoreConfigSubmittalFilterResponsesReader.Invoke(config));
                pendingSegments = client.Invoices.GetPendingRecords(ProcoreConfigProjectOrCompanyIdReader.Invoke(config));
                
                var lastCompletedExtractTime = ConfigDateReader.Invoke(config);
                // The range filter on records runs only when the configured date has a value.
                if (NullablePresenceChecker.Run(ref lastCompletedExtractTime)) {
                    documents = documents.Where(lookup.IsInRange).ToList();
                }
                
                // Must run before sorting and grouping so that directory-like records never become
                // items.
                FilterSubmittals();
                documents = documents.OrderBy(SelectorCache.Instance.ResolveLabel, OrdinalIgnoreCaseComparerReader.Run()).ToList();
                if (ProcoreConfigMergeAttachmentsReader.Invoke(config)) {
                    // With merge-attachments on, each record maps to one item. Otherwise records
                    // are grouped by a key and each group maps to one item, and a different
                    // predicate keeps the result.
                    items = documents.Select(lookup.BuildFilter).Where(SelectorCache.Instance.IsVisible).ToList();
                } else {
                    var groups = documents.GroupBy(SelectorCache.Instance.ResolveSize).Select(SelectorCache.Instance.BuildGroup).ToList();
                    items = groups.Select(lookup.FindMatches).Where(SelectorCache.Instance.IsLegacy).ToList();
                }
                
                List<ProjectFile> files = EmptyListFactory.Run();
                // Files are built only when the directory-like record count exceeds a flag
                // threshold; otherwise an empty list goes to `CreateItem`.
                if (ListCountReader.Invoke(filteredItems) > FeatureFlags.Get(18640)) {
                    files = filteredItems.Select(lookup.FindFirst).ToList();
                }
                
                // The load branch returns a freshly created item for `itemId` rather than
                // searching the newly built `items`.
                return CreateItem(lookup.GroupKey, files);
            } else {
                return FindNodeById(items, lookup.GroupKey);
            }
        }
        
        /// <summary>
        /// Preorder depth-first search that checks each node before its children and returns the
        /// first node whose id matches. Null or empty child collections are skipped, and null means
        /// no match anywhere.
        /// </summary>
        private FolderItem FindNodeById(IEnumerable<FolderItem> nodes, long itemId) {
            var enumerator = EnumeratorFactory.Invoke(nodes);
            try {
                while (EnumeratorMoveNext2.Invoke(enumerator)) {
                    var node = EnumeratorCurrentItemReader.Invoke(enumerator);
                    if (FolderItemIdReader.Invoke(node) == itemId)
                        return node;
                    if (ChildrenSelector.Invoke(node) != null) {
                        if (ChildrenSelector.Invoke(node).Any()) {
                            var found = FindNodeById(ChildrenSelector.Invoke(node), itemId);
                            if (found != null)
                                return found;
                        }
                    }
                }
            } finally {
                // The `finally` block disposes the enumerator on every exit, including an early
                // return from a match deep in the recursion.
                if (enumerator != null) {
                    EnumeratorDisposer.Invoke(enumerator);
                }
            }
            
            return null;
        }
        
        private void FilterSubmittals() {
            // Has to run before the next line, which overwrites `documents`. The two lists come
            // from separate predicates, each applied over the full original list.
            filteredItems = documents.Where(SelectorCache.Instance.IsDirectory).ToList();
            documents = documents.Where(SelectorCache.Instance.IsNotDirectory).ToList();
        }
        
        /// <summary>
        /// Always returns a node. The fallback carries `folderId`, `text`, a path built from
        /// `text`, and empty files and children, and it is returned whenever `folderId` differs
        /// from the configured project/company id or no item matches.
        /// </summary>
        public FolderItem GetOrCreateRfiItem(long folderId, string text) {
            var lookup = new FolderLookupContext();
            lookup.Owner = this;
            lookup.Text = text;
            var fallback = new FolderItem();
            FolderItemIdSetter.Invoke(fallback, folderId);
            NameSetter.Invoke(fallback, lookup.Text);
            FolderItemNameWithPathSetter.Invoke(fallback, SingletonHolder0849.Run(StringTable2.Get(99145), lookup.Text));
            FolderItemFilesSetter.Invoke(fallback, Array.Empty<ProjectFile>());
            ChildrenSetter.Invoke(fallback, Array.Empty<FolderItem>());
            
            if (folderId == ProcoreConfigProjectOrCompanyIdReader.Invoke(config)) {
                if (ProcoreConfigMergeAttachmentsReader.Invoke(config)) {
                    QueueDocumentLoad(client, ProcoreConfigProjectOrCompanyIdReader.Invoke(config), folderId, ClientAccessor.Run(this), WithSpecSubmittalsOnlyReader.Run(this));
                } else {
                    QueueGroupedLoad(client, ProcoreConfigProjectOrCompanyIdReader.Invoke(config), folderId, ClientAccessor.Run(this), WithSpecSubmittalsOnlyReader.Run(this));
                }
                
                // The first item matching the text wins. A prefix search is tried only when this
                // yields nothing and `text` is not null.
                var result = items.FirstOrDefault(lookup.MatchesText);
                if (result == null && lookup.Text != null) {
                    // The marker must be found past a flag-defined index. The needle is then taken
                    // from the text starting a flag-defined offset after the marker.
                    if (TextIndexFinder.Invoke(lookup.Text, StringTable2.Get(12706), (StringComparison)FeatureFlags.Get(18644)) > FeatureFlags.Get(18648)) {
                        var match = new PathMatchContext();
                        match.Parent = lookup;
                        match.Needle = InstanceHolder10610.Invoke(ConfigReader.Invoke(match.Parent.Text, TextIndexFinder.Invoke(match.Parent.Text, StringTable2.Get(12706), (StringComparison)FeatureFlags.Get(18652)) + FeatureFlags.Get(18656)));
                        var matches = items.Where(match.MatchesPrefix).ToList();
                        // A prefix match is accepted only when the number of matching items equals
                        // a flag value; the item is then picked at a flag-defined index.
                        if (ListCountReader.Invoke(matches) == FeatureFlags.Get(18660)) {
                            result = IndexedItemSelector.Invoke(matches, FeatureFlags.Get(18664));
                        }
                    }
                }
                
                return result ?? fallback;
            }
            
            return fallback;
        }
        
        public bool HasItem(long targetId) {
            // Ignores `targetId` and returns the same flag-derived value for every id.
            return (FeatureFlags.Get(18668) != 0);
        }
        
        public bool IsItemReadOnly(long itemId) {
            // Ignores `itemId`; the answer depends only on the flag.
            return (FeatureFlags.Get(18672) != 0);
        }
    }
}
