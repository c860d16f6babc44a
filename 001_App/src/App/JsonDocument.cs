using System;
using System.Collections.Generic;
using System.Linq;

namespace App
{
    /// <summary>
    /// The folders of one folder reply (folder details or folder contents). Only the folder
    /// entries are kept; each gets the project id it was read for.
    /// </summary>
    internal sealed class JsonDocument
    {
        public string RawJsonResponse { get; set; }

        public List<ForgeFolder2> Items { get; set; }

        /// <summary>
        /// A null or empty reply leaves the document as it was.
        /// </summary>
        internal void PopulateItems(string json, string projectId)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            RawJsonResponse = json;
            var reply = JsonHelper.Deserialize<Dictionary<string, object>>(json);
            Items = JsonApiData.Entries(reply, StringTable2.Get(128645))
                .Where(entry => HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable2.Get(6815)) == StringTable2.Get(267913))
                .Select(entry => new ForgeFolder2
                {
                    RawJsonResponse = JsonHelper.ToStringOrEmpty(entry),
                    Id = HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable2.Get(111219)),
                    Type = HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable2.Get(6815)),
                    Name = JsonApiData.Field(entry, StringTable2.Get(267928), StringTable2.Get(6642)),
                    DisplayName = JsonApiData.Field(entry, StringTable2.Get(267928), StringTable2.Get(163679)),
                    CreateTime = ParseTime(JsonApiData.Field(entry, StringTable2.Get(267928), StringTable2.Get(336230))),
                    LastModifiedTime = ParseTime(JsonApiData.Field(entry, StringTable2.Get(267928), StringTable2.Get(336276))),
                    ParentId = HttpRequestExtensions.GetValueOrDefault<string>(entry.GetDictionary(StringTable2.Get(268086)).GetDictionary(StringTable2.Get(268113)).GetDictionary(StringTable2.Get(128645)), StringTable2.Get(111219)),
                    ProjectId = projectId,
                })
                .ToList();
        }

        /// <summary>
        /// A missing or unreadable time gives DateTime.MinValue.
        /// </summary>
        internal static DateTime ParseTime(string text)
        {
            DateTime.TryParse(text, out DateTime time);
            return time;
        }
    }
}
