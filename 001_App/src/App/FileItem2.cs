using System.Collections.Generic;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// The entries of one lookup-list reply (a JSON array).
    /// </summary>
    internal sealed class FileItem2
    {
        public string RawJsonResponse { get; set; }

        public List<ProjectRecord> Items { get; set; } = new List<ProjectRecord>();

        internal void Load(string json)
        {
            RawJsonResponse = json;
            Items = JsonConvert.DeserializeObject<List<ProjectRecord>>(json) ?? new List<ProjectRecord>();
        }
    }
}
