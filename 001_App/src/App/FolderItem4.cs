using System.Collections.Generic;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// The entries of one lookup-list reply (a JSON array).
    /// </summary>
    internal sealed class FolderItem4
    {
        public string RawJsonResponse { get; set; }

        public List<FolderRecord> Items { get; set; } = new List<FolderRecord>();

        internal void Load(string json)
        {
            RawJsonResponse = json;
            Items = JsonConvert.DeserializeObject<List<FolderRecord>>(json) ?? new List<FolderRecord>();
        }
    }
}
