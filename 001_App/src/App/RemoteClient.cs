/*
 * Talks to a remote drawing API: it reads and edits drawings, drawing sets, areas, revisions and
 * disciplines, builds folder and file trees from them, and uploads local files in checksummed
 * chunks. Nearly every request method follows one pattern: format an endpoint URL, get an
 * HttpClient from ApiGateway.CreateClient with a per-call flag, send through the inherited
 * serializer with a method string from StringTable2, and on any exception log the serialized
 * exception and rethrow it. The static EntryCache holds drawing lists across calls and instances.
 * The UseDrawingNumberAsFileName flag picks how file names are built. Uploads need a fixed order:
 * chunk manifest, then segment upload, then SubmitManifest.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using WelvaVia.Logging;
using Newtonsoft.Json;

namespace App
{
    public sealed partial class RemoteClient : ApiClientBase4
    {
        /// <summary>
        /// Backing store for UseDrawingNumberAsFileName; it defaults to false, so generated names
        /// include the title unless a caller turns this on.
        /// </summary>
        private bool _useDrawingNumberAsFileName;

        private const long MultipartMaxBytes = 209715200L;

        /// <summary>
        /// The storage context goes only to the base class; the Log, Transport, Endpoints,
        /// isValidated, serializer and context members used below are all inherited.
        /// </summary>
        public RemoteClient(ApiClient2 storageContext) : base(storageContext)
        {
        }

        // Drawing lists keyed by (projectId, id).
        private static readonly Dictionary<(long projectId, long id), List<Drawing2>> EntryCache =
            new Dictionary<(long projectId, long id), List<Drawing2>>();

        /// <summary>
        /// Read by BuildPageBundle and BuildPagePackage. When true, file names are the trimmed
        /// drawing number plus the suffix; when false, the number, a separator and the title come
        /// before the suffix.
        /// </summary>
        public bool UseDrawingNumberAsFileName
        {
            get => _useDrawingNumberAsFileName;
            set => _useDrawingNumberAsFileName = value;
        }

        /// <summary>
        /// Finds a drawing in the list for (projectId, id) whose id equals version, then attaches
        /// its newest revision. A cache hit avoids the list request, but a revision request is
        /// still made for every match found. When nothing matches, the list is fetched again and
        /// replaces the cache entry, hit or miss.
        /// </summary>
        public Drawing2 GetLatestEntry(long projectId, long id, long version)
        {
            List<Drawing2> entries;
            try
            {
                Drawing2 result = null;
                // A cached list can still be null if null was stored, so the null check stops
                // FirstOrDefault from throwing.
                if (EntryCache.TryGetValue((projectId, id), out entries) && entries != null)
                    result = entries.FirstOrDefault(d => d.id == version);

                if (result == null)
                {
                    // FetchEntries' result is copied with ToList before caching, so later changes
                    // to the returned list do not reach the cache.
                    entries = FetchEntries(projectId, id).ToList();
                    EntryCache[(projectId, id)] = entries;
                    // After a refetch, the lookup only runs when version is greater than the value
                    // FeatureFlags.Get(64524) returns; otherwise the result stays null and the
                    // method returns null without asking for revisions.
                    result = version > FeatureFlags.Get(64524) ? entries.FirstOrDefault(d => d.id == version) : null;
                }

                if (result != null)
                {
                    // The version value goes in as the drawingId filter of ListPages, with no
                    // area, set, status or active filter.
                    List<DrawingRevision> revisions = ListPages(projectId, null, version, null, null, null, FeatureFlags.Get(64528) != 0);
                    if (revisions != null && revisions.Any())
                        result.current_revision = revisions.OrderBy(r => r.revision_number).Last();
                }

                return result;
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(241383), JsonConvert.SerializeObject(ex)));
                // A bare throw rethrows with the original stack trace kept; the log line above
                // only records the exception as JSON.
                throw;
            }
        }

        /// <summary>
        /// Fetches the project's full set list on every call and filters it here by id; nothing is
        /// cached, and a missing id returns null.
        /// </summary>
        public DrawingSet GetEntry(long projectId, long targetId)
        {
            try
            {
                return GetPages(projectId, FeatureFlags.Get(64532) != 0, null).FirstOrDefault(s => s.id == targetId);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(241404), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Same request as GetEntry, but it matches the set's code field to name without regard to
        /// case and returns the first hit.
        /// </summary>
        public DrawingSet GetEntryByName(long projectId, string name)
        {
            try
            {
                return GetPages(projectId, FeatureFlags.Get(64536) != 0, null)
                    .FirstOrDefault(s => string.Equals(s.code, name, StringComparison.OrdinalIgnoreCase));
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(241404), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Loads every area of the project through ListRecords and returns the first with the given
        /// id, or null.
        /// </summary>
        public DrawingArea FindEntryById(long projectId, long id)
        {
            try
            {
                return ListRecords(projectId).FirstOrDefault(a => a.id == id);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(241431), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Only the id goes into the URL; the project id travels as a multipart form field.
        /// GetLatestEntry and BuildBundle both call this, and only GetLatestEntry caches its
        /// result.
        /// </summary>
        public List<Drawing2> FetchEntries(long projectId, long id)
        {
            try
            {
                string url = string.Format(ApiConstants.ContactEndpoints.ContactUrl, id);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64540) != 0, null);
                MultipartFormDataContent content = new MultipartFormDataContent();
                content.Add(new StringContent(projectId.ToString()), StringTable2.Get(226478));
                return serializer.SendRequest<List<Drawing2>>(client, StringTable2.Get(218757), url, null, content, null, null);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(241460), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Sends a JSON body that nests name, description and tag, with tag wrapped in its own
        /// ValueWrapper. It returns the drawing the server sends back.
        /// </summary>
        public Drawing2 PostEntry(long id, string name, string description, string tag)
        {
            try
            {
                string url = string.Format(ApiConstants.ContactEndpoints.ContactUrl, id);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64544) != 0, null);
                var body = new DrawingHolder<DrawingSummary<string, string, ValueWrapper<string>>>(
                    new DrawingSummary<string, string, ValueWrapper<string>>(name, description, new ValueWrapper<string>(tag)));
                StringContent content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, StringTable2.Get(113697));
                return serializer.SendRequest<Drawing2>(client, StringTable2.Get(133338), url, null, content, null, null);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(233269), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Registers uploaded files against a drawing set in one JSON request; the body pairs id
        /// and targetId with one row per upload, in the list's order.
        /// </summary>
        public ProjectSettings PostPageSet(long projectId, long id, List<DrawingUpload> uploads, long targetId, bool excludeContent = false)
        {
            try
            {
                string url = string.Format(ApiConstants.ContactEndpoints.ContactListUrl, projectId);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64548) != 0, null);
                // A null Revision is replaced with table entry 41405. When excludeContent is true
                // the upload UUID becomes null.
                DrawingRecord<string, DateTime?, DateTime?, string, string>[] rows = uploads
                    .Select(u => new DrawingRecord<string, DateTime?, DateTime?, string, string>(
                        u.FileName,
                        u.DrawingDate,
                        u.ReceivedDate,
                        u.Revision ?? StringTable2.Get(41405),
                        excludeContent ? null : u.UploadUUid))
                    .ToArray();
                var body = new UploadHolder<DrawingKey<long, long, DrawingRecord<string, DateTime?, DateTime?, string, string>[]>>(
                    new DrawingKey<long, long, DrawingRecord<string, DateTime?, DateTime?, string, string>[]>(id, targetId, rows));
                // Null values are left out of the JSON, so with excludeContent the UUID property
                // is missing from each row, not sent as null; a null DrawingDate or ReceivedDate
                // is dropped in the same way.
                JsonSerializerSettings settings = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                };
                StringContent content = new StringContent(JsonConvert.SerializeObject(body, settings), Encoding.UTF8, StringTable2.Get(113697));
                return serializer.SendRequest<ProjectSettings>(client, StringTable2.Get(133338), url, null, content, null, null);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(241485), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Asks the server for an upload target for one file name; a fixed table value goes along
        /// as a second form field.
        /// </summary>
        private UploadTarget RequestUploadTarget(long projectId, string fileName)
        {
            try
            {
                string url = string.Format(ApiConstants.SubmittalEndpoints.SubmittalHistoryUrl, projectId);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64556) != 0, null);
                MultipartFormDataContent content = new MultipartFormDataContent();
                content.Add(new StringContent(fileName), StringTable2.Get(231852));
                content.Add(new StringContent(StringTable2.Get(235614)), StringTable2.Get(231887));
                return serializer.SendRequest<UploadTarget>(client, StringTable2.Get(133338), url, null, content, null, null);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(241524), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// The upload runs in order: hash the file in chunks and register them, upload the
        /// segments, then confirm with the returned hashes. A null registration result makes the
        /// method return null and upload nothing.
        /// </summary>
        public UploadTarget UploadFile(long projectId, string path)
        {
            try
            {
                FileInfo info = new FileInfo(path);
                UploadManifest.MultipartUpload upload = CreateMultipartUpload(projectId, path, info.Length);
                if (upload != null)
                {
                    // GetAwaiter().GetResult() blocks the calling thread until every segment is
                    // sent. A failure comes out as the task's own exception, not wrapped in an
                    // AggregateException.
                    List<string> hashes = SegmentUploader.UploadAsync(path, upload).GetAwaiter().GetResult();
                    // The confirmation must follow the segment upload, because it needs the hashes
                    // that upload returns.
                    SubmitManifest(projectId, upload.uuid, hashes);
                    UploadTarget target = new UploadTarget { Uuid = upload.uuid };
                    // Only the first segment's URL is kept; when there are no segments, or the
                    // list is null, Url becomes an empty string.
                    target.Url = upload.segments?.FirstOrDefault()?.url ?? string.Empty;
                    target.Token = null;
                    return target;
                }
                return null;
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(241559), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Uses the same URL as PostPageSet, with the read method and no body, and returns the
        /// project's list of settings records.
        /// </summary>
        public List<ProjectSettings> ListItems(long projectId)
        {
            try
            {
                string url = string.Format(ApiConstants.ContactEndpoints.ContactListUrl, projectId);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64560) != 0, null);
                return serializer.SendRequest<List<ProjectSettings>>(client, StringTable2.Get(218757), url, null, null, null, null);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(241592), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Writes the drawing's number, title, active flag and revision as form fields.
        /// StringContent throws on a null string, so number, title and Revision must all be set.
        /// </summary>
        public Drawing2 UpdateEntry(long id, long version, Drawing2 entry)
        {
            try
            {
                string url = string.Format(ApiConstants.ContactEndpoints.ContactCountUrl, id, version);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64564) != 0, null);
                MultipartFormDataContent content = new MultipartFormDataContent();
                content.Add(new StringContent(entry.number), StringTable2.Get(241629));
                content.Add(new StringContent(entry.title), StringTable2.Get(241660));
                // Convert.ToInt32 on a bool gives 1 for true and 0 for false, so the flag goes out
                // as "1" or "0".
                int isActive = Convert.ToInt32(entry.IsActive);
                content.Add(new StringContent(isActive.ToString()), StringTable2.Get(241689));
                content.Add(new StringContent(entry.Revision), StringTable2.Get(241724));
                return serializer.SendRequest<Drawing2>(client, StringTable2.Get(227406), url, null, content, null, null);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(241791), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Lists a project's drawing sets. includeAll is always sent as "1" or "0"; id is added
        /// only when given, under the same key ListPages uses for its area filter.
        /// </summary>
        public List<DrawingSet> GetPages(long projectId, bool includeAll = true, long? id = null)
        {
            try
            {
                string url = string.Format(ApiConstants.ContactEndpoints.ContactSearchUrl, projectId);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64568) != 0, null);
                Dictionary<string, string> query = new Dictionary<string, string>();
                int flag = Convert.ToInt32(includeAll);
                query.Add(StringTable2.Get(241818), flag.ToString());
                if (id.HasValue)
                    query.Add(StringTable2.Get(241873), id.ToString());
                return serializer.SendRequest<List<DrawingSet>>(client, StringTable2.Get(218757), url, query, null, null, null);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(241904), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Sends a set name and date as form fields and returns one set. A null date becomes an
        /// empty string because StringContent does not accept null, so the date field is always
        /// present.
        /// </summary>
        public DrawingSet FindPage(long projectId, string name, DateTime? date)
        {
            try
            {
                string url = string.Format(ApiConstants.ContactEndpoints.ContactSearchUrl, projectId);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64572) != 0, null);
                MultipartFormDataContent content = new MultipartFormDataContent();
                content.Add(new StringContent(name), StringTable2.Get(6642));
                string dateText = date.HasValue ? date.Value.ToString(StringTable2.Get(15532)) : null;
                if (dateText == null)
                    dateText = "";
                content.Add(new StringContent(dateText), StringTable2.Get(146247));
                return serializer.SendRequest<DrawingSet>(client, StringTable2.Get(133338), url, null, content, null, null);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(241935), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Sends a single date field to the set's detail URL with the update method, then returns
        /// the set. A missing date means the current local time, written in invariant-culture
        /// format so the text does not depend on the machine's locale.
        /// </summary>
        public DrawingSet GetPage(long projectId, long targetId, DateTime? date = null)
        {
            try
            {
                string url = string.Format(ApiConstants.ContactEndpoints.ContactDetailUrl, projectId, targetId);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64576) != 0, null);
                MultipartFormDataContent content = new MultipartFormDataContent();
                DateTime value = date.HasValue ? date.Value : DateTime.Now;
                content.Add(new StringContent(value.ToString(CultureInfo.InvariantCulture)), StringTable2.Get(241968));
                return serializer.SendRequest<DrawingSet>(client, StringTable2.Get(227406), url, null, content, null, null);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(242003), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Queries revisions with optional filters. Only filters that have a value are added to the
        /// query, except includeAll, which is always sent. Along with ListRecords, it is one of
        /// only two requests in this class that pass EnsureSuccess to the serializer.
        /// </summary>
        public List<DrawingRevision> ListPages(long projectId, long? areaId = null, long? drawingId = null, long? setId = null, long? statusId = null, bool? isActive = null, bool includeAll = false)
        {
            try
            {
                string url = string.Format(ApiConstants.ContactEndpoints.ContactExportUrl, projectId);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64580) != 0, null);
                Dictionary<string, string> query = new Dictionary<string, string>();
                int flag = Convert.ToInt32(includeAll);
                query.Add(StringTable2.Get(242036), flag.ToString());
                if (areaId.HasValue)
                    query.Add(StringTable2.Get(241873), areaId.ToString());
                if (drawingId.HasValue)
                    query.Add(StringTable2.Get(242063), drawingId.ToString());
                if (setId.HasValue)
                    query.Add(StringTable2.Get(242084), setId.ToString());
                if (statusId.HasValue)
                    query.Add(StringTable2.Get(242127), statusId.ToString());
                if (isActive.HasValue)
                {
                    // The flag variable is reused here: from this point it holds isActive, and
                    // includeAll's value has already been added to the query.
                    flag = Convert.ToInt32(isActive.Value);
                    query.Add(StringTable2.Get(242156), flag.ToString());
                }
                return serializer.SendRequest<List<DrawingRevision>>(client, StringTable2.Get(218757), url, query, null, null, EnsureSuccess);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(242179), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Reads a single revision by id from the same URL that UpdateRecord writes to.
        /// </summary>
        public DrawingRevision GetRecord(long projectId, long recordId)
        {
            try
            {
                string url = string.Format(ApiConstants.ContactEndpoints.ContactImportUrl, projectId, recordId);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64584) != 0, null);
                return serializer.SendRequest<DrawingRevision>(client, StringTable2.Get(218757), url, null, null, null, null);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(242220), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Writes a revision's dates, number, visibility, set id and drawing id as form fields.
        /// Missing dates are replaced with the current local time instead of being left out.
        /// </summary>
        public DrawingRevision UpdateRecord(long projectId, long recordId, DrawingRevision record)
        {
            try
            {
                string url = string.Format(ApiConstants.ContactEndpoints.ContactImportUrl, projectId, recordId);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64588) != 0, null);
                MultipartFormDataContent content = new MultipartFormDataContent();
                DateTime? startDate = record.drawing_date;
                DateTime value = startDate.HasValue ? startDate.Value : DateTime.Now;
                content.Add(new StringContent(value.ToString(CultureInfo.InvariantCulture)), StringTable2.Get(242259));
                DateTime? endDate = record.received_date;
                value = endDate.HasValue ? endDate.Value : DateTime.Now;
                content.Add(new StringContent(value.ToString(CultureInfo.InvariantCulture)), StringTable2.Get(242320));
                content.Add(new StringContent(record.number), StringTable2.Get(242383));
                int isVisible = Convert.ToInt32(record.IsVisible);
                content.Add(new StringContent(isVisible.ToString()), StringTable2.Get(242450));
                // Requires record.drawing_set to be non-null; otherwise reading its id throws, and
                // the error is logged and rethrown.
                long number = record.drawing_set.id;
                content.Add(new StringContent(number.ToString()), StringTable2.Get(242505));
                number = record.drawing_id;
                content.Add(new StringContent(number.ToString()), StringTable2.Get(242570));
                return serializer.SendRequest<DrawingRevision>(client, StringTable2.Get(227406), url, null, content, null, null);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(242627), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Returns every area of the project. FindEntryById, FindRecordByName and
        /// BuildBundleForVersions all build on it.
        /// </summary>
        public List<DrawingArea> ListRecords(long projectId)
        {
            try
            {
                string url = string.Format(ApiConstants.ContactEndpoints.ContactMergeUrl, projectId);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64592) != 0, null);
                return serializer.SendRequest<List<DrawingArea>>(client, StringTable2.Get(218757), url, null, null, null, EnsureSuccess);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(242670), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Find-or-create: an existing area with exactly this name is returned without a second
        /// request; otherwise one is created through the same URL with the name as a form field.
        /// </summary>
        public DrawingArea FindRecordByName(long projectId, string name)
        {
            try
            {
                // string.Equals on two strings compares them ordinally and with case, unlike the
                // case-insensitive match in GetEntryByName; "Level 1" and "level 1" count as
                // different, so a new area would be created.
                DrawingArea found = ListRecords(projectId).FirstOrDefault(a => string.Equals(a.name, name));
                if (found != null)
                    return found;

                string url = string.Format(ApiConstants.ContactEndpoints.ContactMergeUrl, projectId);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64596) != 0, null);
                MultipartFormDataContent content = new MultipartFormDataContent();
                content.Add(new StringContent(name), StringTable2.Get(6642));
                return serializer.SendRequest<DrawingArea>(client, StringTable2.Get(133338), url, null, content, null, null);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(242703), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Makes one folder for an area: it fetches the area's drawings, keeps the active ones,
        /// builds a file for each, and drops those with no current revision. Every active drawing
        /// costs one more revision request.
        /// </summary>
        public FolderItem BuildBundle(long projectId, DrawingArea root, List<DrawingSet> versionList)
        {
            List<Drawing2> entries = FetchEntries(projectId, root.id);
            ProjectFile[] files = entries
                .Where(IsActiveEntry)
                .Select(d => BuildPageBundle(projectId, d, versionList, root))
                .ToArray();
            // BuildPageBundle returns null for drawings with no current revision; those nulls are
            // removed here so the folder holds only real files.
            files = files.Where(IsValidFile).ToArray();
            return CreateBundle(root, files);
        }

        /// <summary>
        /// Builds the project's root folder with one child folder per area. Each child costs one
        /// drawing-list request plus one revision request per active drawing, so three areas with
        /// ten active drawings each make 3 + 30 requests after the area list.
        /// </summary>
        public FolderItem BuildBundleForVersions(long projectId, List<DrawingSet> versionList)
        {
            List<DrawingArea> areas = ListRecords(projectId);
            FolderItem item = new FolderItem
            {
                id = projectId,
                name = StringTable2.Get(230889),
                parent_id = null,
                IsFile = FeatureFlags.Get(64600) != 0,
                updated_at = DateTime.Now.AddDays(FeatureFlags.GetDouble(64604)),
                IsExpanded = FeatureFlags.Get(64612) != 0,
                name_with_path = StringTable2.Get(230889),
                folders = areas.Select(a => BuildBundle(projectId, a, versionList)).ToArray(),
                files = Array.Empty<ProjectFile>(),
                IsSelected = FeatureFlags.Get(64616) != 0,
                IsLoaded = FeatureFlags.Get(64620) != 0,
                read_only = FeatureFlags.Get(64624) != 0,
                IsVisible = FeatureFlags.Get(64628) != 0
            };
            return item;
        }

        /// <summary>
        /// The display name is cleaned for use as a file name, while name_with_path keeps the
        /// area's raw name.
        /// </summary>
        public FolderItem CreateBundle(DrawingArea root, ProjectFile[] files)
        {
            string name = root.name;
            string invalidChars = new string(Path.GetInvalidFileNameChars());
            // The pattern comes from a table format string filled with every character
            // Path.GetInvalidFileNameChars reports, escaped for regex; each match is replaced with
            // table entry 10358.
            name = new Regex(string.Format(StringTable2.Get(48344), Regex.Escape(invalidChars))).Replace(name, StringTable2.Get(10358));

            FolderItem item = new FolderItem
            {
                id = root.id,
                name = name,
                parent_id = null,
                IsFile = FeatureFlags.Get(64632) != 0,
                updated_at = DateTime.Now.AddDays(FeatureFlags.GetDouble(64636)),
                IsExpanded = FeatureFlags.Get(64644) != 0,
                name_with_path = root.name,
                folders = Array.Empty<FolderItem>(),
                files = files.Any() ? files : Array.Empty<ProjectFile>(),
                IsSelected = FeatureFlags.Get(64648) != 0,
                IsLoaded = FeatureFlags.Get(64652) != 0,
                read_only = FeatureFlags.Get(64656) != 0,
                IsVisible = FeatureFlags.Get(64660) != 0
            };
            return item;
        }

        /// <summary>
        /// Turns one drawing into a file entry. It takes the first revision marked current; with
        /// none, it returns null and BuildBundle drops the entry.
        /// </summary>
        public ProjectFile BuildPageBundle(long projectId, Drawing2 entry, List<DrawingSet> versionList, DrawingArea root)
        {
            // The result is filtered again by drawing_id, so only revisions of this drawing are
            // kept whatever the server returns.
            List<DrawingRevision> revisions = ListPages(projectId, null, entry.id, null, null, null, FeatureFlags.Get(64664) != 0)
                .Where(r => r.drawing_id == entry.id)
                .ToList();
            DrawingRevision match = revisions.Where(r => r.current).FirstOrDefault();
            if (match == null)
                return null;

            ProjectFile file = new ProjectFile();
            file.id = entry.id;
            string fileName;
            // string.Concat treats null as empty, so a drawing with no number or title yields a
            // name made only of the separator and suffix pieces, not an exception.
            if (!UseDrawingNumberAsFileName)
                fileName = string.Concat(entry.number?.Trim(), StringTable2.Get(12706), entry.title?.Trim(), StringTable2.Get(57932));
            else
                fileName = string.Concat(entry.number?.Trim(), StringTable2.Get(57932));
            file.name = fileName;
            file.AreaId = match.drawing_area.id;
            file.size = match.pdf_size;
            file.DisplayName = string.Concat(entry.number, StringTable2.Get(12706), entry.title, StringTable2.Get(56207), entry.Revision, StringTable2.Get(32697));
            file.Revision = entry.Revision;
            file.RevisionCode = match.revision_number;
            file.LatestRevisionCode = match.revision_number;
            file.name_with_path = string.Concat(StringTable2.Get(242738), root.name, StringTable2.Get(33653), entry.title);
            file.IsSelected = FeatureFlags.Get(64696) != 0;
            file.IsDownloaded = FeatureFlags.Get(64700) != 0;
            file.IsLocked = FeatureFlags.Get(64704) != 0;
            // Only current revisions become versions; file_versions therefore usually holds one
            // entry, the same one as match.
            file.file_versions = revisions.Where(r => r.current).Select(ToRecordSummary).ToArray();
            // If versionList has no set with the matching id, drawing_Set is null.
            file.drawing_Set = versionList.FirstOrDefault(s => s.id == match.drawing_set.id);
            file.drawing_date = match.drawing_date;
            file.received_date = match.received_date;
            file.drawing_number = entry.number;
            file.drawing_title = entry.title;
            file.status = match.status;
            return file;
        }

        /// <summary>
        /// Copies the revision's id, PDF URL and size, revision number, drawing number and drawing
        /// id into a version record; nothing else is carried over.
        /// </summary>
        public FileVersion2 ToRecordSummary(DrawingRevision record)
        {
            FileVersion2 version = new FileVersion2();
            version.id = record.id;
            version.url = record.pdf_url;
            version.size = record.pdf_size;
            version.RevisionCode = record.revision_number;
            version.DrawingNumber = record.number;
            version.DrawingId = record.drawing_id;
            return version;
        }

        /// <summary>
        /// Like BuildPageBundle, but built from a given revision and its history, with no request
        /// of its own. The revision field comes from the discipline's name instead of the drawing's
        /// revision.
        /// </summary>
        public ProjectFile BuildPagePackage(long projectId, DrawingRevision record, DrawingArea root, List<DrawingRevision> history, List<DrawingSet> versionList)
        {
            try
            {
                DrawingSet set = versionList.FirstOrDefault(s => s.id == record.drawing_set.id);
                ProjectFile file = new ProjectFile();
                file.id = record.drawing_id;
                string fileName;
                if (!UseDrawingNumberAsFileName)
                    fileName = string.Concat(record.number?.Trim(), StringTable2.Get(12706), record.title?.Trim(), StringTable2.Get(57932));
                else
                    fileName = string.Concat(record.number?.Trim(), StringTable2.Get(57932));
                file.name = fileName;
                file.AreaId = record.drawing_area.id;
                file.size = record.pdf_size;
                // record.discipline must not be null; its name is used here and below, and a null
                // discipline throws, which is logged and rethrown.
                file.DisplayName = string.Concat(record.number, StringTable2.Get(12706), record.title, StringTable2.Get(56207), record.discipline.name, StringTable2.Get(32697));
                file.Revision = record.discipline.name ?? "";
                file.RevisionCode = record.revision_number;
                file.LatestRevisionCode = record.revision_number;
                // root may be null; the path then lacks the area name, because Concat turns the
                // null into an empty string.
                file.name_with_path = string.Concat(StringTable2.Get(242738), root != null ? root.name : null, StringTable2.Get(33653), record.title);
                file.IsSelected = FeatureFlags.Get(64736) != 0;
                file.IsDownloaded = FeatureFlags.Get(64740) != 0;
                file.IsLocked = FeatureFlags.Get(64744) != 0;
                // All history entries become versions here, unlike BuildPageBundle, which keeps
                // only current ones.
                file.file_versions = history.Select(ToRecordSummary).ToArray();
                file.drawing_Set = set;
                file.drawing_date = record.drawing_date;
                file.received_date = record.received_date;
                file.drawing_number = record.number;
                file.drawing_title = record.title;
                file.status = record.status;
                file.selected_revision_url = record.pdf_url;
                return file;
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(242757), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Uses the same detail URL as GetPage, but with the delete method; the response is read as
        /// object and thrown away.
        /// </summary>
        public void DeleteEntry(long projectId, long targetId)
        {
            try
            {
                string url = string.Format(ApiConstants.ContactEndpoints.ContactDetailUrl, projectId, targetId);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64748) != 0, null);
                serializer.SendRequest<object>(client, StringTable2.Get(221490), url, null, null, null, null);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(242794), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Downloads the PDF of the drawing's current revision to path. current_revision must
        /// already be set, for example by GetLatestEntry; otherwise reading pdf_url throws.
        /// </summary>
        public void WriteFile(Drawing2 entry, string path)
        {
            try
            {
                string url = entry.current_revision.pdf_url;
                context.FetchAndSave(url, path);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(242827), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Lists the project's disciplines from the folder endpoint.
        /// </summary>
        public List<Discipline> ListVersions(long projectId)
        {
            try
            {
                string url = string.Format(ApiConstants.FolderEndpoints.FolderUrl, projectId);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64752) != 0, null);
                return serializer.SendRequest<List<Discipline>>(client, StringTable2.Get(218757), url, null, null, null, null);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(242858), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Creates a discipline under parentId; the name goes in the query string, not in a body,
        /// and the server's record is returned.
        /// </summary>
        public Discipline CreateVersion(long projectId, long parentId, string name)
        {
            try
            {
                string url = string.Format(ApiConstants.FolderEndpoints.FolderCountUrl, projectId, parentId);
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64756) != 0, null);
                Dictionary<string, string> query = new Dictionary<string, string>();
                query.Add(StringTable2.Get(242903), name);
                return serializer.SendRequest<Discipline>(client, StringTable2.Get(242922), url, query, null, null, null);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(242929), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Reads the file once, in chunks of FeatureFlags.Get(64768) bytes, and records each
        /// chunk's size, SHA-256 and MD5. It then sends the file name and this checksum list to
        /// register a multipart upload.
        /// </summary>
        private UploadManifest.MultipartUpload CreateMultipartUpload(long projectId, string path, long fileSize)
        {
            try
            {
                string fileName = Path.GetFileName(path);
                List<UploadManifest.FileChecksum> checksums = new List<UploadManifest.FileChecksum>();
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    long chunkSize = FeatureFlags.Get(64768);
                    // Every chunk is full size except possibly the last: with a chunk size of 100
                    // and a 250-byte file, the chunks are 100, 100 and 50. An empty file gives an
                    // empty checksum list.
                    while (stream.Position < stream.Length)
                    {
                        int size = (int)Math.Min(chunkSize, stream.Length - stream.Position);
                        // A new buffer is allocated for each chunk, sized to that chunk, so the
                        // hashes cover exactly the bytes in it.
                        byte[] buffer = new byte[size];
                        stream.Read(buffer, 0, size);
                        checksums.Add(new UploadManifest.FileChecksum
                        {
                            size = size,
                            sha256 = ComputeSha256(buffer),
                            md5 = ComputeMd5(buffer)
                        });
                    }
                }

                StringContent content = new StringContent(
                    JsonConvert.SerializeObject(new RequestPayload<string, List<UploadManifest.FileChecksum>>(fileName, checksums)),
                    Encoding.UTF8,
                    StringTable2.Get(113697));
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64776) != 0, null);
                string url = string.Format(ApiConstants.SubmittalEndpoints.SubmittalRootUrl, projectId);
                return serializer.SendRequest<UploadManifest.MultipartUpload>(client, StringTable2.Get(133338), url, null, content, null, null);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(242976), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Confirms a finished upload by sending the segment hashes as a JSON list, each wrapped in
        /// its own object, in the order given; the response is not used.
        /// </summary>
        public void SubmitManifest(long projectId, string uploadId, List<string> hashes)
        {
            try
            {
                StringContent content = new StringContent(
                    JsonConvert.SerializeObject(new ItemsPayload<List<Wrapper<string>>>(hashes.ConvertAll(h => new Wrapper<string>(h)))),
                    Encoding.UTF8,
                    StringTable2.Get(113697));
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(64780) != 0, null);
                // The URL is built from Endpoints.id and the upload id, not from projectId, even
                // though projectId is a parameter.
                string url = string.Format(ApiConstants.ProjectEndpoints.ProjectLinksUrl, Endpoints.id, uploadId);
                serializer.SendRequest<ProjectFile>(client, StringTable2.Get(227406), url, null, content, null, null);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(243025), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// BitConverter.ToString yields uppercase hex byte pairs with a separator between them;
        /// table entry 10358 is removed from that text and the result is lowercased.
        /// </summary>
        private static string ComputeSha256(byte[] data)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return BitConverter.ToString(sha.ComputeHash(data)).Replace(StringTable2.Get(10358), "").ToLowerInvariant();
            }
        }

        /// <summary>
        /// Formats the MD5 hash the same way as ComputeSha256, giving a digest string built the
        /// same way.
        /// </summary>
        private static string ComputeMd5(byte[] data)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(data)).Replace(StringTable2.Get(10358), "").ToLowerInvariant();
            }
        }

        /// <summary>
        /// Used as BuildBundle's filter; drawings with IsActive false get no file and cost no
        /// revision request.
        /// </summary>
        private static bool IsActiveEntry(Drawing2 entry)
        {
            return entry.IsActive;
        }

        /// <summary>
        /// Drawings without a current revision give no file; those are dropped.
        /// </summary>
        private static bool IsValidFile(ProjectFile file)
        {
            return file != null;
        }
    }
}
