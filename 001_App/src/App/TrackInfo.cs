using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// A segment item a WBS code is made of: its id, code and name, and the segment it belongs to.
    /// </summary>
    public sealed class TrackInfo
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("segment")]
        public AlbumInfo Segment { get; set; }
    }
}
