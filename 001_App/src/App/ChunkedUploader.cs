// File: src/coresync/Services/Integration2/DataConnectorProxy.cs
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using alleBex.Trimble.Dto;

namespace App
{
    /// <summary>
    /// Reads document folders from the service and keeps them in a cache for one program run.
    /// </summary>
    internal sealed partial class ChunkedUploader : TransferHandlerBase
    {
        /// <summary>
        /// Set once in the constructor; when true, the URL builders use the portfolio folder
        /// endpoints with project and portfolio ids, otherwise the offline project endpoints keyed
        /// by a single id.
        /// </summary>
        private readonly bool legacyMode;

        /// <summary>
        /// 1073741824 bytes is 1024 × 1024 × 1024, so 1 GiB.
        /// </summary>
        private const long MaxCacheSizeBytes = 1073741824L;

        /// <summary>
        /// Matches the default pageSize of BuildPagedUrl.
        /// </summary>
        private const int DefaultPageSize = 100;

        /// <summary>
        /// 10485760 bytes is 10 × 1024 × 1024, so 10 MiB.
        /// </summary>
        private const long MaxEntrySizeBytes = 10485760L;

        // Simple read‑through cache kept for one program run
        private readonly Dictionary<string, DocumentFolder> recordCache =
            new Dictionary<string, DocumentFolder>();

        // Ids whose cache entry FetchRecord filled with its child folders.
        private readonly HashSet<string> fetchedRecords = new HashSet<string>();

        public ChunkedUploader(ProjectSightClient storageContext) : base(storageContext)
        {
            // Copied from the storage context's connection flag, so one instance never switches
            // endpoint families.
            legacyMode = storageContext.IsProjectSightConnection;
        }

        /*──────────────────────────  url builders ──────────────────────────*/

        private string BuildResourceUrl(string projectId, string portfolioId, string folderId)
        {
            if (!legacyMode)
            {
                return Endpoints.ProjectEndpoints.OfflineUrlBuilder.BuildFolderUploadUrl(folderId);
            }

            return Endpoints.PortfolioEndpoints.FolderEndpoints.BuildFolderUploadUrl(projectId, portfolioId, folderId);
        }

        /// <summary>
        /// Used by FetchRecordList to list the direct children of parentId.
        /// </summary>
        private string BuildChildListUrl(string projectId, string portfolioId, string parentId)
        {
            if (!legacyMode)
            {
                return Endpoints.ProjectEndpoints.OfflineUrlBuilder.BuildFolderCopyUrl(parentId);
            }

            return Endpoints.PortfolioEndpoints.FolderEndpoints.BuildFolderCopyUrl(projectId, portfolioId, parentId);
        }

        /// <summary>
        /// In non-legacy mode searchTerm is placed into the URL as the id argument; in legacy mode
        /// the URL is built from project and portfolio ids alone.
        /// </summary>
        private string BuildSearchUrl(string projectId, string portfolioId, string searchTerm)
        {
            if (!legacyMode)
            {
                return Endpoints.ProjectEndpoints.OfflineUrlBuilder.BuildFolderCopyUrl(searchTerm);
            }

            return Endpoints.PortfolioEndpoints.FolderEndpoints.FolderListUrl(projectId, portfolioId);
        }

        /// <summary>
        /// The non-legacy result is a fixed string-table entry with no ids in it.
        /// </summary>
        private string BuildItemUrl(string projectId, string portfolioId)
        {
            if (!legacyMode)
            {
                return StringTable2.Get(301249);
            }

            return Endpoints.PortfolioEndpoints.FolderEndpoints.CreateFolderUrl(projectId, portfolioId);
        }

        /// <summary>
        /// The non-legacy branch takes no page arguments, so pageIndex and pageSize only shape
        /// legacy URLs.
        /// </summary>
        private string BuildPagedUrl(string projectId, string portfolioId, string folderId, int pageIndex = 0, int pageSize = 100)
        {
            if (!legacyMode)
            {
                return Endpoints.ProjectEndpoints.OfflineUrlBuilder.BuildFolderCopyUrl(folderId);
            }

            string format = StringTable2.Get(301266);
            // The array length and every slot index come from FeatureFlags lookups, and the
            // string-table format must hold matching placeholders or string.Format throws a
            // FormatException.
            object[] args = new object[FeatureFlags.Get(75836)];
            args[FeatureFlags.Get(75840)] = Endpoints.PortfolioEndpoints.FolderEndpoints.FolderInfoUrl(projectId, portfolioId);
            args[FeatureFlags.Get(75844)] = folderId;
            args[FeatureFlags.Get(75848)] = pageIndex;
            args[FeatureFlags.Get(75852)] = pageSize;
            return string.Format(format, args);
        }

        private string BuildFolderUrl(string projectId, string portfolioId, string name)
        {
            if (!legacyMode)
            {
                return Endpoints.ProjectEndpoints.OfflineUrlBuilder.FolderMoveUrl(name);
            }

            return Endpoints.PortfolioEndpoints.FolderEndpoints.FolderMoveUrl(projectId, portfolioId, name);
        }

        /// <summary>
        /// Unlike the other builders, this branches on the passed connectionType rather than
        /// legacyMode, so a Portfolio folder gets the portfolio URL in either mode.
        /// </summary>
        private string BuildConnectionUrl(string projectId, string portfolioId, string name, ConnectionType connectionType)
        {
            if (connectionType != ConnectionType.Portfolio)
            {
                return Endpoints.ProjectEndpoints.OfflineUrlBuilder.FolderRenameUrl(name);
            }

            return Endpoints.PortfolioEndpoints.FolderEndpoints.FolderRenameUrl(projectId, portfolioId, name);
        }

        /// <summary>
        /// The non-legacy result is a fixed string-table entry with no ids in it.
        /// </summary>
        private string BuildUserUrl(string projectId, string portfolioId)
        {
            if (!legacyMode)
            {
                return StringTable2.Get(301341);
            }

            return Endpoints.PortfolioEndpoints.FolderEndpoints.FolderFilesUrl(projectId, portfolioId);
        }

        /*──────────────────────────  public APIs ──────────────────────────*/

        public DocumentFolder FetchRecord(string projectId, string portfolioId, string folderId, bool useCache = false, bool skipSummaries = false)
        {
            DocumentFolder cached;
            try
            {
                // A hit needs all three: useCache set, the id recorded by an earlier FetchRecord,
                // and an entry still in the cache; entries added only by GetRecord never satisfy
                // the second test.
                if (useCache && fetchedRecords.Contains(folderId) && recordCache.TryGetValue(folderId, out cached))
                {
                    return cached;
                }

                string url = BuildResourceUrl(projectId, portfolioId, folderId);
                object response = context.ApiClient.SendRequest<object>(StringTable2.Get(218757), url, null, null, null, HttpResponseMessageActionHolder.Value);
                DocumentFolder folder = ParseConnection(response);
                // Each call sends a second request for the child list, and a third for summaries
                // unless skipped, so one uncached FetchRecord costs two or three round trips.
                folder.Folders = FetchRecordList(projectId, portfolioId, folderId);
                if (!skipSummaries)
                {
                    // When skipSummaries is true Files is not assigned here, yet the folder is
                    // still marked fetched, so a later cached FetchRecord returns it without
                    // summaries.
                    folder.Files = GetConnectionSummaries(folder, projectId, portfolioId, folderId);
                }

                // The folder is stored only after every request succeeded; any exception skips
                // both the cache write and the fetchedRecords entry.
                recordCache[folderId] = folder;
                fetchedRecords.Add(folderId);
                return folder;
            }
            catch (Exception ex)
            {
                Log.Error(StringTable2.Get(301374) + folderId + StringTable2.Get(18526) + ex.Message, ex);
                // The error is logged and then rethrown with its original stack trace, so callers
                // still see the failure.
                throw;
            }
        }

        public DocumentFolder GetRecord(string projectId, string portfolioId, string folderId)
        {
            DocumentFolder cached;
            // This read ignores any useCache switch. An entry stored here has no Children or
            // Summaries, and a later FetchRecord with useCache true fetches again instead of returning it.
            if (recordCache.TryGetValue(folderId, out cached)) return cached;

            string url = BuildResourceUrl(projectId, portfolioId, folderId);
            object response = context.ApiClient.SendRequest<object>(StringTable2.Get(218757), url, null, null, null, HttpResponseMessageActionHolder.Value);
            DocumentFolder folder = ParseConnection(response);
            // A null parse result is not stored, so the next call for the same id sends the
            // request again.
            if (folder != null) recordCache[folderId] = folder;
            return folder;
        }

        public string FetchRawJson(string projectId, string portfolioId, string folderId)
        {
            DocumentFolder cached;
            try
            {
                if (recordCache.TryGetValue(folderId, out cached))
                {
                    // The cached entry may come from FetchRecord, with Folders set, or from
                    // GetRecord, without them, so the JSON shape depends on which call filled the
                    // cache.
                    return JsonConvert.SerializeObject(cached);
                }

                string url = BuildResourceUrl(projectId, portfolioId, folderId);
                // On a miss the typed response is serialized directly and is not added to the
                // cache.
                return JsonConvert.SerializeObject(context.ApiClient.SendRequest<DocumentFolder>(StringTable2.Get(218757), url, null, null, null, HttpResponseMessageActionHolder.Value));
            }
            catch (Exception ex)
            {
                Log.Error(StringTable2.Get(301374) + folderId + StringTable2.Get(18526) + ex.Message, ex);
                throw;
            }
        }

        public List<DocumentFolder> FetchRecordList(string projectId, string portfolioId, string parentId)
        {
            try
            {
                string url = BuildChildListUrl(projectId, portfolioId, parentId);
                List<object> results = context.ApiClient.SendRequest<List<object>>(StringTable2.Get(218757), url, null, null, null, HttpResponseMessageActionHolder.Value);
                // ToList forces the lazy mapping inside the try, so an ArgumentException from
                // ToRecord is logged here and rethrown.
                return ToRecords(results).ToList();
            }
            catch (Exception ex)
            {
                Log.Error(StringTable2.Get(294515) + parentId + StringTable2.Get(18526) + ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// Results are never cached; every call sends a request.
        /// </summary>
        public List<DocumentFolder> SearchRecords(string projectId, string portfolioId, string searchTerm)
        {
            try
            {
                string url = BuildSearchUrl(projectId, portfolioId, searchTerm);
                List<object> list = context.ApiClient.SendRequest<List<object>>(StringTable2.Get(218757), url, null, null, null, HttpResponseMessageActionHolder.Value);
                // ToList runs the mapping inside the try, so mapping failures are logged here as
                // well.
                return ToRecords(list).ToList();
            }
            catch (Exception ex)
            {
                Log.Error(StringTable2.Get(301449) + ex.Message, ex);
                throw;
            }
        }

        /*────────────────────────── mapping helpers ──────────────────────────*/

        private DocumentFolder ToRecord(object obj)
        {
            // Project-style records: Id is the string form of FolderID and is null when FolderID
            // is null.
            var record = obj as FolderRecord2;
            if (record != null)
            {
                return new DocumentFolder
                {
                    Id = record.FolderID?.ToString(),
                    Name = record.FolderName,
                    Url = record.Url,
                    ConnectionType = ConnectionType.Project
                };
            }

            // Portfolio-style items carry extra fields such as Path, ParentId and creation data
            // that project records leave unset.
            var item = obj as FolderItem3;
            if (item != null)
            {
                return new DocumentFolder
                {
                    Id = item.Id,
                    Name = item.Name,
                    Url = item.Url,
                    ConnectionType = ConnectionType.Portfolio,
                    Path = item.Path,
                    ParentId = item.ParentId,
                    CreatedOn = item.CreatedOn,
                    CreatedBy = item.CreatedBy
                };
            }

            // Any object that is neither record type aborts the whole list conversion, because
            // callers materialize the sequence at once.
            throw new ArgumentException(StringTable2.Get(301506));
        }

        /// <summary>
        /// The mode flag IsEnabled picks which converter turns each JObject into a typed object
        /// before ToRecord maps it.
        /// </summary>
        private IEnumerable<DocumentFolder> ToRecords(IEnumerable<object> items)
        {
            if (IsEnabled)
            {
                // OfType drops any element that is not a JObject before conversion, so such
                // elements vanish silently instead of failing.
                return items
                    .OfType<JObject>()
                    .Select(Converters.Instance.ToPage)
                    .AsEnumerable()
                    .Select(ToRecord);
            }

            // This branch keeps only items for which IsErrorItem returns true; the sequence is
            // lazy and runs only when the caller enumerates it.
            return items
                .OfType<JObject>()
                .Select(Converters.Instance.ToItem)
                .Where(Converters.Instance.IsErrorItem)
                .AsEnumerable()
                .Select(ToRecord);
        }
    }
}
// eof
