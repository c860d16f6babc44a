using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// The folder a create-folder reply describes.
    /// </summary>
    internal sealed class ForgeFolder
    {
        public string RawJsonResponse { get; set; }

        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// A null or empty reply leaves the folder as it was.
        /// </summary>
        internal void Load(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            RawJsonResponse = json;
            var data = JsonHelper.Deserialize<Dictionary<string, object>>(json).GetDictionary(StringTable2.Get(128645));
            Id = HttpRequestExtensions.GetValueOrDefault<string>(data, StringTable2.Get(111219));
            Name = JsonApiData.Field(data, StringTable2.Get(267928), StringTable2.Get(6642));
        }
    }
}
