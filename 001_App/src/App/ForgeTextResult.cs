using System.Collections.Generic;
using System.Linq;

namespace App
{
    /// <summary>
    /// The hubs of a hub listing reply.
    /// </summary>
    internal sealed class ForgeTextResult
    {
        public string RawJsonResponse { get; set; }

        public List<ForgeItem> Items { get; set; }

        /// <summary>
        /// A null or empty reply leaves the result as it was.
        /// </summary>
        internal void RetrieveFromJson(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            RawJsonResponse = json;
            var reply = JsonHelper.Deserialize<Dictionary<string, object>>(json);
            Items = JsonApiData.Entries(reply, StringTable2.Get(128645)).Select(entry => new ForgeItem
            {
                RawJsonResponse = JsonHelper.ToStringOrEmpty(entry),
                Id = HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable2.Get(111219)),
                Type = HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable2.Get(6815)),
                Name = JsonApiData.Field(entry, StringTable2.Get(267928), StringTable2.Get(6642)),
            }).ToList();
            Items.ForEach(item => item.HubType = string.IsNullOrEmpty(item.Id) || item.Id.Length < 2 ? Talnelia.Bim360.Forge.ProjectType.Other : ForgeClientBase.GetForgeProjectType(item.Id));
        }
    }
}
