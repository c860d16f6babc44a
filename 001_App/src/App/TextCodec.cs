using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// Client of the sheet service of a project: version sets, sheets and sheet collections,
    /// and the search and content reads the sheet sync uses. Lists are read page by page.
    /// </summary>
    internal sealed class TextCodec : ForgeClientBase
    {
        public TextCodec(ForgeSession session) : base(session)
        {
        }

        public List<IssuedBadge> ListEntries(string projectId)
        {
            return GetAllPages<IssuedBadge>(ForgeEndpoints.Url(ForgeEndpoints.VersionSets, projectId));
        }

        /// <summary>
        /// Creates a version set with the name (and type when given) and returns it.
        /// </summary>
        public IssuedBadge GetEntry(string projectId, string name, string type)
        {
            var body = new Dictionary<string, object> { { "name", name } };
            if (!string.IsNullOrEmpty(type))
            {
                body["type"] = type;
            }
            return Send<IssuedBadge>("POST", ForgeEndpoints.Url(ForgeEndpoints.VersionSets, projectId), body);
        }

        public bool HasEntry(string projectId, string name)
        {
            return ListEntries(projectId).Any(set => string.Equals(set.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Sheets of one version set, deleted ones too when asked.
        /// </summary>
        public List<Document2> SearchEntries(string projectId, string versionSetId, bool includeDeleted)
        {
            string url = ForgeEndpoints.Url(ForgeEndpoints.Sheets, projectId) + "?filter[versionSetId]=" + Uri.EscapeDataString(versionSetId ?? "");
            return GetAllPages<Document2>(url).Where(sheet => includeDeleted || !sheet.Deleted).ToList();
        }

        /// <summary>
        /// Sheets with the given number, within one version set when its id is given.
        /// </summary>
        public List<Document2> LoadEntries(string projectId, string number, string versionSetId)
        {
            string url = ForgeEndpoints.Url(ForgeEndpoints.Sheets, projectId) + "?filter[number]=" + Uri.EscapeDataString(number ?? "");
            return GetAllPages<Document2>(url).Where(sheet => string.IsNullOrEmpty(versionSetId) || sheet.VersionSetId == versionSetId).ToList();
        }

        public List<Document2> ListFolders(string projectId)
        {
            return GetAllPages<Document2>(ForgeEndpoints.Url(ForgeEndpoints.Sheets, projectId));
        }

        public List<AuditedRecord> ListGroups(string projectId)
        {
            return GetAllPages<AuditedRecord>(ForgeEndpoints.Url(ForgeEndpoints.Collections, projectId));
        }

        /// <summary>
        /// The item at the path below a folder, looked up by its name in the folder's contents.
        /// </summary>
        public UrnReference GetUrnReference(string folderUrn, string path)
        {
            string[] parts = folderUrn.Split(new[] { '|' }, 2);
            string projectId = parts.Length > 1 ? parts[0] : "";
            string folderId = parts[parts.Length - 1];
            string url = ForgeEndpoints.Url(ForgeEndpoints.FolderContents, projectId, folderId) + "?filter[displayName]=" + Uri.EscapeDataString(System.IO.Path.GetFileName(path) ?? "");
            LinkHeaderParser parser = new LinkHeaderParser();
            parser.PopulateItems(Send("GET", url, null), folderId);
            FileMetadata2 version = parser.Items?.FirstOrDefault();
            return version == null ? null : new UrnReference { Urn = version.Id, Name = version.Name, Path = path };
        }

        /// <summary>
        /// The first sheet whose field equals the value, within the sheets the filters select.
        /// </summary>
        public VersionRecord FindVersion(List<FieldValue> filters, string fieldName, string fieldValue)
        {
            var body = new Dictionary<string, object>
            {
                { "filters", filters ?? new List<FieldValue>() },
                { "field", fieldName },
                { "value", fieldValue },
            };
            return Send<VersionRecord>("POST", ForgeEndpoints.Url(ForgeEndpoints.SheetSearch, ""), body);
        }

        public DocumentSheet SearchDocuments(string projectId, string keyword, string filter, string sortField, string sortOrder)
        {
            string url = ForgeEndpoints.Url(ForgeEndpoints.Sheets, projectId)
                + "?filter[" + Uri.EscapeDataString(filter ?? "") + "]=" + Uri.EscapeDataString(keyword ?? "")
                + "&sort=" + Uri.EscapeDataString((sortOrder == "desc" ? "-" : "") + sortField);
            return GetAllPages<DocumentSheet>(url).FirstOrDefault();
        }

        /// <summary>
        /// One field of an item, read from its details.
        /// </summary>
        public object ReadValue(string projectId, string itemId)
        {
            var item = JsonConvert.DeserializeObject<Dictionary<string, object>>(Send("GET", ForgeEndpoints.Url(ForgeEndpoints.ItemContent, projectId, itemId), null));
            return item != null && item.TryGetValue("data", out object data) ? data : null;
        }

        /// <summary>
        /// Id of the file behind a sheet: its own file id, or the id of the sheet itself.
        /// </summary>
        public string GetEntryFileId(string projectId, Document2 sheet)
        {
            return string.IsNullOrEmpty(sheet.FileId) ? sheet.Id : sheet.FileId;
        }

        public string ReadEntryContent(string projectId, string fileId)
        {
            return Send("GET", ForgeEndpoints.Url(ForgeEndpoints.ItemContent, projectId, fileId), null);
        }

        /// <summary>
        /// A sheet number as a key: trimmed, upper case, with spaces removed.
        /// </summary>
        public static string NormalizeKey(string key)
        {
            return (key ?? "").Trim().Replace(" ", "").ToUpperInvariant();
        }
    }
}
