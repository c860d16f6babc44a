/*
 * Presents remote RFIs as folders of a cloud file system for the sync engine. RFIs are fetched
 * through `_client.Items.GetFiles` with a filter built from `_procoreConfig`, cached in `_rfis`,
 * and turned into `FolderItem`s in `_folders`. The two loaded flags make that fetch happen at most
 * once per instance. `GetRfiItem` or `GetOrCreateRfiItem` must run before `TrySyncItem`,
 * `RegisterFileEntry` or `Disconnect` see any RFIs, since `_rfis` starts empty. `Disconnect`
 * pushes queued RFI updates and, when file dates are synced, writes id and timestamp metadata into
 * matching sync records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talnelia._360Sync.WindowsSync;
using Logger = WelvaVia.Logging.Logger;
using ProcoreConfig = Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config.ProcoreConfig;

namespace App
{
    internal sealed partial class RfiSyncService : ICloudFileSystem
    {
        /// <summary>
        /// Carries every remote call made here: listing, folder building, updates, uploads and the
        /// existence check.
        /// </summary>
        private readonly ApiClient2 _client;
        private readonly Logger _logger;
        /// <summary>
        /// Supplies the project or company id sent with each request, the RFI filter values and the
        /// flags for numbering, file dates and answers.
        /// </summary>
        private readonly ProcoreConfig _procoreConfig;
        private const char FILE_DELIMETER_IN_CUSTOMENTITY = 'p';

        private bool _forceUpdate;
        /// <summary>
        /// Folder cache built from `_rfis`; `_foldersLoaded` gates whether `GetRfiItem` rebuilds it
        /// or searches it.
        /// </summary>
        private List<FolderItem> _folders = new List<FolderItem>();
        private bool _foldersLoaded;
        /// <summary>
        /// Cached RFIs, set only by the two loading paths and patched in place by
        /// `RegisterFileEntry`.
        /// </summary>
        private List<Rfi> _rfis = new List<Rfi>();
        private bool _rfisLoaded;
        /// <summary>
        /// `RegisterFileEntry` replaces an entry here when one with the same `Id` exists.
        /// </summary>
        private List<Rfi> _pendingRfis = new List<Rfi>();
        private bool _changesLoaded;
        /// <summary>
        /// Each RFI here is sent through `RegisterFileEntry` when `Disconnect` runs.
        /// </summary>
        private List<Rfi> _changedRfis = new List<Rfi>();
        /// <summary>
        /// Searched in `Disconnect` by the tail of `SourceFileName` to find where a file's date
        /// metadata goes.
        /// </summary>
        private List<FileSync.FileSyncInfo> _syncedFiles = new List<FileSync.FileSyncInfo>();
        /// <summary>
        /// Starts as identity; `GetOrCreateRfiItem` compares mapped folder names, not raw ones.
        /// </summary>
        private Func<string, string> _nameMapper = name => name;

        public RfiSyncService(ApiClient2 client, Logger logger, ProcoreConfig procoreConfig)
        {
            _client = client;
            _logger = logger;
            _procoreConfig = procoreConfig;
        }

        public bool ForceUpdate
        {
            get => _forceUpdate;
            set => _forceUpdate = value;
        }

        public void Connect()
        {
        }

        public void RenamePaths(Func<string, string> nameMapper)
        {
            // A null mapper restores identity, so `_nameMapper` can be called without a null
            // check.
            _nameMapper = nameMapper ?? (name => name);
        }

        /// <summary>
        /// Decides from the cached RFI list alone, without a remote call. The name comes from a
        /// `CachedItem`'s display name or else a `ProjectFile`'s name; with neither, it stays empty
        /// and still goes through the lookup.
        /// </summary>
        public bool TrySyncItem(bool force, FileEntry4 local, FileEntry4 remote)
        {
            string fileName = string.Empty;
            CachedItem cached = local.Source as CachedItem;
            if (cached != null)
            {
                fileName = cached.DisplayName;
            }
            else
            {
                ProjectFile projectFile = local.Source as ProjectFile;
                if (projectFile != null)
                {
                    fileName = projectFile.name;
                }
            }

            if (fileName != null)
            {
                // String `==` is ordinal and case-sensitive, and only the first RFI with that name
                // is considered.
                Rfi match = _rfis.FirstOrDefault(r => r.Name == fileName);
                // A deleted match wins even when `force` is set: it is logged by title (or name)
                // and reference before returning.
                if (match != null && match.IsDeleted)
                {
                    _logger.Info(StringTable.Get(97489) + (match.Title ?? match.Name) + StringTable.Get(97526) + match.Reference);
                    return ConstantTable.Get(18160) != 0;
                }
                if (!force && match != null)
                {
                    // The status is compared with the enum member names of two separate status
                    // enums, chosen by table values. A match in either one triggers the branch.
                    if (match.Status == ((Talnelia.Bim360.Forge.HelperClasses.ForgeRFIStatuses)ConstantTable.Get(18164)).ToString()
                        || match.Status == ((ProcoreEnums.ProcoreRFIStatuses)ConstantTable.Get(18168)).ToString())
                    {
                        // The result in this case depends only on whether a remote entry already
                        // exists.
                        if (remote != null)
                        {
                            return ConstantTable.Get(18172) != 0;
                        }
                        _logger.Info(StringTable.Get(97567));
                        return ConstantTable.Get(18176) != 0;
                    }
                }
            }
            return ConstantTable.Get(18180) != 0;
        }

        /// <summary>
        /// The first call loads and returns a fresh virtual root with id `rfiId` holding the built
        /// folders. Later calls only search `_folders` recursively, so asking for `rfiId` again
        /// returns null unless some child folder carries that id.
        /// </summary>
        public FolderItem GetRfiItem(long rfiId, long parentId = 0L)
        {
            if (!_foldersLoaded)
            {
                if (!_rfisLoaded)
                {
                    var filter = new RfiFilter();
                    filter.Statuses = _procoreConfig.RfiFilterStatuses;
                    filter.CreatedAfter = _procoreConfig.CreatedAfter;
                    filter.IncludeDeleted = _procoreConfig.IncludeDeleted;
                    // Only the statuses, creation cutoff and deleted flag reach the server; the
                    // updated-after cutoff is applied locally just below.
                    _rfis = _client.Items.GetFiles(_procoreConfig.ProjectOrCompanyId, filter, ConstantTable.Get(18184) != 0);
                    DateTime? lastSync = _procoreConfig.RfiFilterUpdatedAfter;
                    if (lastSync.HasValue)
                    {
                        // Both sides are converted to UTC so that local-kind timestamps don't
                        // shift the cutoff.
                        _rfis = _rfis.Where(r => r.UpdatedAt.ToUniversalTime() > _procoreConfig.RfiFilterUpdatedAfter.Value.ToUniversalTime()).ToList();
                    }
                    _rfisLoaded = ConstantTable.Get(18188) != 0;
                }
                // Runs even when `_rfis` was loaded earlier by `GetOrCreateRfiItem`. A null title
                // falls back to the name, then to empty, and case is ignored, so "b" and "A" sort
                // as "A", "b".
                _rfis = _rfis.OrderBy(r => r.Title ?? r.Name ?? string.Empty, StringComparer.OrdinalIgnoreCase).ToList();
                // Each folder gets the whole `_rfis` list and `rfiId` as its parent.
                // `IsActiveFolder` filters here, whereas `GetOrCreateRfiItem` uses
                // `IsVisibleFolder`.
                _folders = _rfis
                    .Select(r => _client.Items.BuildFolder(r, rfiId, _rfis, _procoreConfig.ProjectOrCompanyId, _procoreConfig.UseRfiNumbers, _procoreConfig.SyncFileDates, _procoreConfig.IncludeAnswers))
                    .Where(IsActiveFolder)
                    .ToList();
                _foldersLoaded = ConstantTable.Get(18192) != 0;

                var root = new FolderItem();
                root.id = rfiId;
                root.name = StringTable.Get(73492);
                root.parent_id = null;
                root.IsFolder = ConstantTable.Get(18196) != 0;
                // The timestamp is the current local time shifted by a table-supplied number of
                // days.
                root.updated_at = DateTime.Now.AddDays(ConstantTable.GetDouble(18200));
                root.IsVirtual = ConstantTable.Get(18208) != 0;
                root.name_with_path = StringTable.Get(73492);
                // Guarantees a non-null array for consumers that iterate `folders` directly.
                root.folders = _folders.Any() ? _folders.ToArray() : Array.Empty<FolderItem>();
                root.files = Array.Empty<ProjectFile>();
                root.CanCreate = ConstantTable.Get(18212) != 0;
                root.CanRename = ConstantTable.Get(18216) != 0;
                root.CanDelete = ConstantTable.Get(18220) != 0;
                root.CanUpload = ConstantTable.Get(18224) != 0;
                return root;
            }
            return FindFolder(_folders, rfiId);
        }

        /// <summary>
        /// Depth-first, parent before children, returning the first folder with the id or null.
        /// Recursion depth equals the folder nesting depth.
        /// </summary>
        private FolderItem FindFolder(IEnumerable<FolderItem> folders, long rfiId)
        {
            foreach (FolderItem folder in folders)
            {
                if (folder.id == rfiId)
                {
                    return folder;
                }
                if (folder.folders != null && folder.folders.Any())
                {
                    FolderItem found = FindFolder(folder.folders, rfiId);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a placeholder with the given id and name first. The cache is consulted only when
        /// `itemId` is the configured project or company id; otherwise the placeholder comes back
        /// unchanged.
        /// </summary>
        public FolderItem GetOrCreateRfiItem(long itemId, string itemName)
        {
            var item = new FolderItem
            {
                id = itemId,
                name = itemName,
                name_with_path = StringTable.Get(97699) + itemName,
                files = Array.Empty<ProjectFile>(),
                folders = Array.Empty<FolderItem>()
            };

            if (itemId == _procoreConfig.ProjectOrCompanyId)
            {
                // This load skips the updated-after filter and sorting that `GetRfiItem` applies.
                // Because it sets `_foldersLoaded`, a later `GetRfiItem` call searches these
                // folders instead of building a root.
                if (!_foldersLoaded)
                {
                    var filter = new RfiFilter();
                    filter.Statuses = _procoreConfig.RfiFilterStatuses;
                    filter.CreatedAfter = _procoreConfig.CreatedAfter;
                    filter.IncludeDeleted = _procoreConfig.IncludeDeleted;
                    _rfis = _client.Items.GetFiles(_procoreConfig.ProjectOrCompanyId, filter, ConstantTable.Get(18228) != 0);
                    _folders = _rfis
                        .Select(r => _client.Items.BuildFolder(r, itemId, _rfis, _procoreConfig.ProjectOrCompanyId, _procoreConfig.UseRfiNumbers, _procoreConfig.SyncFileDates, _procoreConfig.IncludeAnswers))
                        .Where(IsVisibleFolder)
                        .ToList();
                    _rfisLoaded = ConstantTable.Get(18232) != 0;
                    _foldersLoaded = ConstantTable.Get(18236) != 0;
                }

                // Exact comparison against the mapped name, so a rename applied by `RenamePaths`
                // must be reversible to match.
                FolderItem match = _folders.FirstOrDefault(f => _nameMapper(f.name) == itemName);
                if (match == null && itemName != null)
                {
                    // Fallback match by prefix. The text up to and including the table-given
                    // separator, trimmed, becomes `parentPath`; folders match if their whole
                    // trimmed name equals it or their own prefix cut the same way does.
                    if (itemName.IndexOf(StringTable.Get(12706), (StringComparison)ConstantTable.Get(18240)) > ConstantTable.Get(18244))
                    {
                        string parentPath = itemName.Remove(itemName.IndexOf(StringTable.Get(12706), (StringComparison)ConstantTable.Get(18248)) + ConstantTable.Get(18252)).Trim();
                        List<FolderItem> candidates = _folders.Where(f =>
                        {
                            string name = _nameMapper(f.name);
                            if (string.IsNullOrEmpty(name))
                            {
                                return ConstantTable.Get(78892) != 0;
                            }
                            int index = name.IndexOf(StringTable.Get(12706), (StringComparison)ConstantTable.Get(78896));
                            if (index > ConstantTable.Get(78900) || name.Trim() != parentPath)
                            {
                                if (index > ConstantTable.Get(78904))
                                {
                                    return name.Remove(index + ConstantTable.Get(78908)).Trim() == parentPath;
                                }
                                return ConstantTable.Get(78912) != 0;
                            }
                            return ConstantTable.Get(78916) != 0;
                        }).ToList();
                        // A prefix match is accepted only when the candidate count equals a table
                        // value; otherwise the placeholder is returned.
                        if (candidates.Count == ConstantTable.Get(18256))
                        {
                            match = candidates[ConstantTable.Get(18260)];
                        }
                    }
                }
                return match ?? item;
            }
            return item;
        }

        public bool HasItem(long itemId)
        {
            // The result of the client's `TryDelete` for this id in the configured project or
            // company is returned unchanged.
            return _client.Items.TryDelete(itemId, _procoreConfig.ProjectOrCompanyId);
        }

        public bool IsItemReadOnly(long rfiId)
        {
            // Returns a table constant for every id; the same holds for the two permission checks
            // below, which ignore their arguments.
            return ConstantTable.Get(18264) != 0;
        }

        public bool CanAttachFile(long rfiId, string fileName)
        {
            return ConstantTable.Get(18268) != 0;
        }

        public bool CanDeleteFile(long entryId, string fileName)
        {
            return ConstantTable.Get(18272) != 0;
        }

        /// <summary>
        /// Sends an update built from the client's current project id and a table-set privacy flag.
        /// The RFI the server returns then replaces cached copies with the same `Id` in both
        /// `_rfis` and `_pendingRfis`.
        /// </summary>
        public void RegisterFileEntry(Rfi entry)
        {
            long projectId = _client.GetProject().id;
            var detail = new RfiDetail
            {
                IsPrivate = ConstantTable.Get(18388) != 0,
                ProjectId = projectId
            };
            Rfi updated = _client.Items.UpdateFolder(detail, entry.Id, _procoreConfig.ProjectOrCompanyId);
            int index = _rfis.FindIndex(r => r.Id == updated.Id);
            // `FindIndex` yields a miss index when absent, and the comparison value comes from the
            // table; only a found position is overwritten.
            if (index != ConstantTable.Get(18392))
            {
                _rfis[index] = updated;
            }
            int pendingIndex = _pendingRfis.FindIndex(r => r.Id == updated.Id);
            if (pendingIndex != ConstantTable.Get(18396))
            {
                _pendingRfis[pendingIndex] = updated;
            }
        }

        /// <summary>
        /// Updates go out before the date pass, so any RFI refreshed by `RegisterFileEntry` is
        /// already replaced in `_rfis` when its timestamp is read.
        /// </summary>
        public void Disconnect()
        {
            foreach (Rfi changed in _changedRfis)
            {
                RegisterFileEntry(changed);
            }

            if (_procoreConfig.SyncFileDates)
            {
                foreach (Rfi rfi in _rfis)
                {
                    // The lookup key is the URL-encoded RFI name plus a fixed suffix. A record
                    // matches when its source path ends with a fixed prefix followed by that key.
                    string relativePath = HttpHelpers.UrlEncode(rfi.Name, ConstantTable.Get(18400) != 0) + StringTable.Get(18714);
                    FileSync.FileSyncInfo syncInfo = _syncedFiles.FirstOrDefault(f =>
                    {
                        string path = f.SourceFileName;
                        if (path == null)
                        {
                            // Records without a source path return a table-decided result here
                            // instead of throwing on `EndsWith`.
                            return ConstantTable.Get(78924) != 0;
                        }
                        return path.EndsWith(StringTable.Get(48177) + relativePath);
                    });
                    // Only records carrying a sync id get metadata written.
                    if (!string.IsNullOrEmpty(syncInfo.SyncId))
                    {
                        string syncPath = syncInfo.SourceFileName;
                        // Builds a one-element separator array from table values and takes a
                        // table-chosen segment of the source path as the local path.
                        char[] separators = new char[ConstantTable.Get(18404)];
                        separators[ConstantTable.Get(18408)] = (char)ConstantTable.Get(18412);
                        string localPath = syncPath.Split(separators)[ConstantTable.Get(18416)];
                        long timestamp;
                        // Falls back from the update time to the creation time, and to the current
                        // UTC time when both are unset.
                        if (rfi.UpdatedAt == default(DateTime))
                        {
                            DateTime? fallback = rfi.CreatedAt != default(DateTime) ? rfi.CreatedAt : DateTime.UtcNow;
                            timestamp = DateConverter.ToUnixTime(fallback, null);
                        }
                        else
                        {
                            timestamp = DateConverter.ToUnixTime(rfi.UpdatedAt, null);
                        }
                        // The metadata string pairs the RFI id with that Unix timestamp, using a
                        // table-supplied format.
                        string metadata = string.Format(StringTable.Get(42499), rfi.Id, timestamp);
                        FileSync.UpdateEntry(localPath, metadata, syncInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Locates the target RFI by name, uploads the file to it, and returns the newest
        /// attachment (by `updated_at`) on the first question of the RFI the upload returns. That
        /// RFI is also handed back through `targetEntry`.
        /// </summary>
        private Attachment2 UploadAttachment(ApiClient2 client, List<Rfi> rfis, FileEntry4 entry, string filePath, long parentId, bool isProjectFile, out Rfi targetEntry)
        {
            if (isProjectFile)
            {
                ProjectFile projectFile = entry.Source as ProjectFile;
                string attachmentName = HttpHelpers.UrlEncode(projectFile.name, ConstantTable.Get(18544) != 0);
                // For project files, an unmatched name leaves `namedRfi` null, and that null is
                // passed straight to `UploadFile`.
                Rfi namedRfi = rfis.Where(r => HttpHelpers.UrlEncode(r.Name, ConstantTable.Get(78932) != 0) == attachmentName).FirstOrDefault();
                targetEntry = client.Items.UploadFile(filePath, namedRfi, parentId);
                return targetEntry.Questions.FirstOrDefault().Attachments.OrderByDescending(a => a.updated_at).FirstOrDefault();
            }

            CachedItem cached = entry.Source as CachedItem;
            // For cached items, the normalized display name is compared with each URL-encoded RFI
            // name; no match throws with the display name in the message.
            string pathName = DocumentClient3.NormalizeName(cached.DisplayName);
            Rfi match = rfis.Where(r => HttpHelpers.UrlEncode(r.Name, ConstantTable.Get(78936) != 0) == pathName).FirstOrDefault();
            if (match == null)
            {
                throw new Exception(StringTable.Get(98346) + cached.DisplayName + StringTable.Get(98415));
            }
            targetEntry = client.Items.UploadFile(filePath, match, parentId);
            return targetEntry.Questions.FirstOrDefault().Attachments.OrderByDescending(a => a.updated_at).FirstOrDefault();
        }

        /// <summary>
        /// Compares an issue's fields with the RFI's and logs at debug level which ones differ. The
        /// return value is a table constant, independent of the comparisons.
        /// </summary>
        private bool LogRfiDifferences(Rfi rfi, Issue5 issue, string defaultLocation, string defaultDueDate)
        {
            // Each flag compares a 1/0 equality result with a table constant, so that constant
            // decides which outcome counts as changed. Titles are compared in URL-encoded form.
            bool titleChanged = (string.Equals(HttpHelpers.UrlEncode(issue.Title, ConstantTable.Get(18548) != 0), HttpHelpers.UrlEncode(rfi.Name, ConstantTable.Get(18552) != 0), (StringComparison)ConstantTable.Get(18556)) ? 1 : 0) == ConstantTable.Get(18560);
            // The issue's first location, or `defaultLocation` when empty, is compared with
            // `defaultLocation` itself; the RFI's own location is not read.
            bool locationChanged = (string.Equals(string.IsNullOrEmpty(issue.Locations?.FirstOrDefault()) ? defaultLocation : issue.Locations.FirstOrDefault(), defaultLocation, (StringComparison)ConstantTable.Get(18564)) ? 1 : 0) == ConstantTable.Get(18568);
            bool answerChanged = ConstantTable.Get(18572) != 0;

            // Uses the first question's official answer, preferring the plain body, then the raw
            // body, then empty.
            string answerText = rfi.Questions.FirstOrDefault()?.Answers?.FirstOrDefault(a => a.IsOfficial)?.PlainBody;
            if (answerText == null)
            {
                answerText = rfi.Questions.FirstOrDefault()?.Answers?.FirstOrDefault(a => a.IsOfficial)?.Body ?? string.Empty;
            }

            // With no issue response, the flag is set from the table only when the RFI has an
            // answer text.
            if (!string.IsNullOrEmpty(issue.OfficialResponse))
            {
                answerChanged = (string.Equals(issue.OfficialResponse, answerText, (StringComparison)ConstantTable.Get(18576)) ? 1 : 0) == ConstantTable.Get(18580);
            }
            else if (!string.IsNullOrEmpty(answerText))
            {
                answerChanged = ConstantTable.Get(18584) != 0;
            }

            // The issue value maps to one of two status strings depending on whether it equals a
            // table string. A missing RFI impact defaults to the second of those strings; the
            // schedule comparison below repeats this scheme.
            string issueCost = issue.CostImpact == StringTable.Get(98309) ? StringTable.Get(98323) : StringTable.Get(98316);
            string rfiCost = rfi.CostImpact?.Status ?? StringTable.Get(98316);
            bool costChanged = (string.Equals(issueCost, rfiCost, (StringComparison)ConstantTable.Get(18588)) ? 1 : 0) == ConstantTable.Get(18592);

            string issueSchedule = issue.ScheduleImpact == StringTable.Get(98309) ? StringTable.Get(98323) : StringTable.Get(98316);
            string rfiSchedule = rfi.ScheduleImpact?.Status ?? StringTable.Get(98316);
            bool scheduleChanged = (string.Equals(issueSchedule, rfiSchedule, (StringComparison)ConstantTable.Get(18596)) ? 1 : 0) == ConstantTable.Get(18600);

            bool dueDateChanged = ConstantTable.Get(18604) != 0;
            DateTime? dueDate = issue.DueDate;
            if (dueDate.HasValue)
            {
                DateTime dueValue = issue.DueDate.Value;
                // The issue due date is formatted with a table pattern. The RFI's string due date
                // falls back to `defaultDueDate` when empty.
                string formattedDue = dueValue.ToString(StringTable.Get(15532));
                string rfiDue = string.IsNullOrEmpty(rfi.DueDate) ? defaultDueDate : rfi.DueDate;
                dueDateChanged = (string.Equals(formattedDue, rfiDue, (StringComparison)ConstantTable.Get(18608)) ? 1 : 0) == ConstantTable.Get(18612);
            }
            else if (!string.IsNullOrEmpty(rfi.DueDate))
            {
                dueDateChanged = ConstantTable.Get(18616) != 0;
            }

            var changes = new List<string>();
            if (titleChanged)
            {
                changes.Add(StringTable.Get(6474));
            }
            if (locationChanged)
            {
                changes.Add(StringTable.Get(98538));
            }
            if (answerChanged)
            {
                changes.Add(StringTable.Get(98555));
            }
            if (costChanged)
            {
                changes.Add(StringTable.Get(98572));
            }
            if (scheduleChanged)
            {
                changes.Add(StringTable.Get(98595));
            }
            if (dueDateChanged)
            {
                changes.Add(StringTable.Get(6521));
            }
            // Labels are joined in a fixed order: title, location, answer, cost, schedule, due
            // date. An empty summary logs a table placeholder instead.
            string summary = string.Join(StringTable.Get(6883), changes);
            _logger.Debug(StringTable.Get(98626), rfi.Name, string.IsNullOrEmpty(summary) ? StringTable.Get(98954) : summary);
            return ConstantTable.Get(18620) != 0;
        }
    }
}
