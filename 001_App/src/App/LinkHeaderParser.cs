using System.Collections.Generic;
using System.Linq;

namespace App
{
    /// <summary>
    /// The versions of one item reply, from both its data and its included members. Each version
    /// keeps the parent folder id it was read for.
    /// </summary>
    internal sealed class LinkHeaderParser
    {
        public string RawJsonResponse { get; set; }

        public List<FileMetadata2> Items { get; set; }

        /// <summary>
        /// A null or empty reply leaves the parser as it was.
        /// </summary>
        internal void PopulateItems(string json, string parentFolderId)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            RawJsonResponse = json;
            var reply = JsonHelper.Deserialize<Dictionary<string, object>>(json);
            string attributes = StringTable2.Get(267928);
            Items = JsonApiData.Entries(reply, StringTable2.Get(128645))
                .Concat(JsonApiData.Entries(reply, StringTable2.Get(259687)))
                .Where(entry => HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable2.Get(6815)) == StringTable2.Get(277330))
                .Select(entry => new FileMetadata2
                {
                    RawJsonResponse = JsonHelper.ToStringOrEmpty(entry),
                    Id = HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable2.Get(111219)),
                    Type = HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable2.Get(6815)),
                    Name = JsonApiData.Field(entry, attributes, StringTable2.Get(6642)),
                    CreateTime = JsonDocument.ParseTime(JsonApiData.Field(entry, attributes, StringTable2.Get(336230))),
                    CreateUserId = JsonApiData.Field(entry, attributes, StringTable2.Get(336251)),
                    CreateUserName = JsonApiData.Field(entry, attributes, StringTable2.Get(336684)),
                    LastModifiedTime = JsonDocument.ParseTime(JsonApiData.Field(entry, attributes, StringTable2.Get(336276))),
                    LastModifiedUserId = JsonApiData.Field(entry, attributes, StringTable2.Get(336713)),
                    LastModifiedUserName = JsonApiData.Field(entry, attributes, StringTable2.Get(336750)),
                    FileType = JsonApiData.Field(entry, attributes, StringTable2.Get(273022)),
                    SelfUrl = JsonApiData.Field(entry, StringTable2.Get(336209), StringTable2.Get(267617)),
                    ForgeType = JsonApiData.Field(entry, StringTable2.Get(336345), StringTable2.Get(6815)),
                    ParentFolderId = parentFolderId,
                })
                .ToList();
        }
    }
}
