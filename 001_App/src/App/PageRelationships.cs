using System.Collections.Generic;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// One page of a relationship listing and the cursor of the next page.
    /// </summary>
    internal sealed class PageRelationships
    {
        [JsonProperty("relationships")]
        public List<ShareRecord> Results { get; set; }

        [JsonProperty("page")]
        public SyncCursor Page { get; set; }
    }
}
