/*
 * Fetches filter-related record lists over HTTP and assembles the query for a detailed record
 * fetch. Each single-list getter formats an endpoint with the record id, builds a client through
 * ApiGateway.CreateClient with a flag-controlled option, and deserializes the response, logging
 * and rethrowing any failure. FetchRecordDetails chains these: BuildRecordUrl gathers id lists in
 * parallel and expands field names through a lazily built group index, optional filter values add
 * matching active ids, and the fetched items go through MergeGroups. The group index lives on the
 * client, is shared by its calls, and is first built under indexLock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace App
{
    public sealed partial class ApiClient5 : ApiClientBase4
    {
        // Field name to mapped values, built once per client.
        private Dictionary<string, List<string>> groupIndex = new Dictionary<string, List<string>>();
        // Lock object to protect the shared index
        private readonly object indexLock = new object();

        public ApiClient5(ApiClient2 client) : base(client)
        {
        }

        /// <summary>
        /// Logs and rethrows any failure, so callers such as SelectMatchingActiveIds abort the
        /// whole detailed fetch when this request fails.
        /// </summary>
        public List<CustomField2> GetActiveRecords(long id)
        {
            try
            {
                string url = string.Format(ApiConstants.FilterEndpoints.FilterCreateUrl, id);
                // Each getter reads its own flag id for this boolean client option, so the
                // endpoints can be switched independently.
                HttpClient client = ApiGateway.CreateClient(Log, Transport, AppGroupIdReader.Invoke(Endpoints), isValidated, FeatureFlags.Get(65204) != 0, null);
                return serializer.SendRequest<List<CustomField2>>(client, StringTable2.Get(218757), url, null, null, null, EnsureSuccess);
            }
            catch (Exception ex)
            {
                InfoLogger.Invoke(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(245142), JsonSerializer3.Format(ex)));
                throw;
            }
        }

        public List<CustomField2> GetArchivedRecords(long id)
        {
            try
            {
                string url = string.Format(ApiConstants.FilterEndpoints.FilterUpdateUrl, id);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, AppGroupIdReader.Invoke(Endpoints), isValidated, FeatureFlags.Get(65208) != 0, null);
                return serializer.SendRequest<List<CustomField2>>(client, StringTable2.Get(218757), url, null, null, null, EnsureSuccess);
            }
            catch (Exception ex)
            {
                InfoLogger.Invoke(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(245213), JsonSerializer3.Format(ex)));
                throw;
            }
        }

        /// <summary>
        /// Uses the same FilterStatusUrl endpoint as GetRecordEntries, but deserializes to
        /// CustomField2 and checks the response with EnsureSuccess.
        /// </summary>
        public List<CustomField2> GetPendingRecords(long id)
        {
            try
            {
                string url = string.Format(ApiConstants.FilterEndpoints.FilterStatusUrl, id);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, AppGroupIdReader.Invoke(Endpoints), isValidated, FeatureFlags.Get(65212) != 0, null);
                return serializer.SendRequest<List<CustomField2>>(client, StringTable2.Get(218757), url, null, null, null, EnsureSuccess);
            }
            catch (Exception ex)
            {
                InfoLogger.Invoke(Log, InstanceHolder1332.Format(StringTable2.Get(227142), StringTable2.Get(245290), JsonSerializer3.Format(ex)));
                throw;
            }
        }

        public List<Submittal> FetchRecordDetails(long id, bool includeActive = false, bool includeRelated = false, List<string> fieldNames = null, List<string> filterValues = null)
        {
            try
            {
                // The query is built before either early exit below, so parallel id loads and the
                // one-time index build happen even when the result turns out empty.
                string query = BuildRecordUrl(id, includeActive, includeRelated, fieldNames);
                // When more field names than the flag threshold are given, the query must pass
                // ErrorCodeComparer, or an empty list is returned and FilterUrl is never
                // requested.
                if (fieldNames != null && fieldNames.Count > FeatureFlags.Get(65216))
                {
                    if (!ErrorCodeComparer.Invoke(query, StringTable2.Get(245357)))
                        return new List<Submittal>();
                }

                if (filterValues != null && filterValues.Count > FeatureFlags.Get(65220))
                {
                    // Costs an extra active-record request; if no record matches, the detailed
                    // fetch is skipped entirely.
                    List<string> ids = SelectMatchingActiveIds(id, filterValues);
                    if (ids.Count == 0)
                        return new List<Submittal>();

                    string idQuery = string.Join(StringTable2.Get(79750), ids);
                    // For ids A and B joined with separator S: an empty query becomes A S B, and a
                    // query Q becomes Q S A S B.
                    query = string.IsNullOrEmpty(query) ? idQuery : string.Concat(query, StringTable2.Get(79750), idQuery);
                }

                // The endpoint path, a fixed separator string and the query are concatenated as
                // they stand, with no further encoding here.
                string url = string.Concat(string.Format(ApiConstants.FilterEndpoints.FilterUrl, id), StringTable2.Get(135008), query);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, AppGroupIdReader.Invoke(Endpoints), isValidated, FeatureFlags.Get(65224) != 0, null);
                List<Submittal> items = FetchItems(client, url);
                return MergeGroups(items);
            }
            catch (Exception ex)
            {
                LogError2(StringTable2.Get(245398), ex);
                throw;
            }
        }

        /// <summary>
        /// Matches are judged by SelectContext against filterValues; each kept record is reduced to
        /// its id and then formatted for the query.
        /// </summary>
        private List<string> SelectMatchingActiveIds(long id, List<string> filterValues)
        {
            var context = new SelectContext();
            context.filterValues = filterValues;

            return GetActiveRecords(id)
                .Where(context.Matches)
                .Select(DelegateCache.Instance.SelectItemId)
                .ToList()
                .Select(DelegateCache.Instance.FormatIdQuery)
                .ToList();
        }

        public List<MetadataEntry> GetRecordEntries(long id)
        {
            try
            {
                string url = string.Format(ApiConstants.FilterEndpoints.FilterStatusUrl, id);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, AppGroupIdReader.Invoke(Endpoints), isValidated, FeatureFlags.Get(65228) != 0, null);
                // Differs from the other getters by handing the response to
                // HttpResponseMessageActionHolder.Value instead of EnsureSuccess.
                return serializer.SendRequest<List<MetadataEntry>>(client, StringTable2.Get(218757), url, null, null, null, HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                LogError2(StringTable2.Get(245427), ex);
                throw;
            }
        }

        /// <summary>
        /// Combines id parts from optional parallel loads with entries from the group index, joined
        /// by the same separator FetchRecordDetails uses.
        /// </summary>
        private string BuildRecordUrl(long id, bool includeActive, bool includeRelated, List<string> fieldNames = null)
        {
            var context = new FetchContext();
            context.Owner = this;
            context.recordId = id;

            List<string> parts = new List<string>();
            List<Task<List<string>>> tasks = new List<Task<List<string>>>();
            // A disabled load is a completed empty task, so the wait and merge below treat both
            // slots alike.
            tasks.Add(includeActive
                ? Task.Run<List<string>>(context.LoadActiveIds)
                : Task.FromResult(new List<string>()));
            tasks.Add(includeRelated
                ? Task.Run<List<string>>(context.LoadRelatedIds)
                : Task.FromResult(new List<string>()));

            // Blocks until both loads finish; a failing load surfaces as an AggregateException.
            // Parts keep task order, active ids before related ids, whatever order the loads
            // finish in.
            Task.WaitAll(tasks.ToArray());
            foreach (Task<List<string>> task in tasks)
            {
                parts.AddRange(task.Result);
            }

            if (fieldNames != null && fieldNames.Count > FeatureFlags.Get(65232))
            {
                // Only build the index if we haven't yet.
                if (groupIndex.Count == 0)
                {
                    // Double-checked so concurrent callers build the index once; a rebuild that
                    // yields no groups leaves Count at zero, so later calls try again.
                    lock (indexLock)
                    {
                        if (groupIndex.Count == 0)
                            RebuildGroupIndex(id);
                    }
                }

                foreach (string name in fieldNames)
                {
                    List<string> values;
                    // Names missing from the index add nothing; a name found adds one formatted
                    // part per mapped value.
                    if (groupIndex.TryGetValue(LowerCaser.Invoke(name), out values))
                    {
                        foreach (string value in values)
                        {
                            parts.Add(SingletonHolder0849.Format(StringTable2.Get(245468), value));
                        }
                    }
                }
            }

            return string.Join(StringTable2.Get(79750), parts);
        }

        /// <summary>
        /// Replaces the whole index in one assignment rather than filling the shared dictionary in
        /// place.
        /// </summary>
        private void RebuildGroupIndex(long id)
        {
            try
            {
                // A failure here has already been logged and rethrown by GetRecordEntries, and is
                // caught again below.
                List<MetadataEntry> entries = GetRecordEntries(id);

                // Build the mapping.
                groupIndex = entries
                    .GroupBy(DelegateCache.Instance.NormalizeFieldText)
                    .ToDictionary(DelegateCache.Instance.GetGroupText, DelegateCache.Instance.SelectNames);
            }
            catch (Exception ex)
            {
                LogError2(StringTable2.Get(245511), ex);
                // Errors are swallowed so the detailed fetch continues without field-name
                // expansion; the empty index allows a retry on the next call.
                groupIndex = new Dictionary<string, List<string>>();
            }
        }

        /// <summary>
        /// Fetches active records, keeps those passing IsSupportedFile, and returns the
        /// GetSizeInBytes value of each, formatted by FormatSize.
        /// </summary>
        private List<string> SelectActiveIds(long id)
        {
            List<CustomField2> records = GetActiveRecords(id);

            return records
                .Where(DelegateCache.Instance.IsSupportedFile)
                .Select(DelegateCache.Instance.GetSizeInBytes)
                .ToList()
                .Select(DelegateCache.Instance.FormatSize)
                .ToList();
        }
    }
}
