using System.Collections.Generic;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// The users of a user search reply; the reply is a JSON array of users.
    /// </summary>
    internal sealed class Collector
    {
        public string RawJsonResponse { get; set; }

        public List<HubUserInfo> Items { get; set; } = new List<HubUserInfo>();

        /// <summary>
        /// A null or empty reply leaves the list empty.
        /// </summary>
        internal void PopulateFromJson(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            RawJsonResponse = json;
            Items = JsonConvert.DeserializeObject<List<HubUserInfo>>(json) ?? new List<HubUserInfo>();
        }

        /// <summary>Files an entry under its key.</summary>
        internal static void Invoke<TKey, TValue>(Dictionary<TKey, TValue> entries, TKey key, TValue value) => entries.Add(key, value);
    }
}
