using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace App
{
    /// <summary>
    /// One page of an attribute list: the items of the reply's data block.
    /// </summary>
    internal sealed class ResponseItem
    {
        public List<ItemAttribute> Items { get; private set; } = new List<ItemAttribute>();

        /// <summary>
        /// Reads the items of the data block (the reply's key StringTable2 121212); a reply
        /// without one, or with a block that is not a list, leaves no items.
        /// </summary>
        public void Load(string json)
        {
            Items = new List<ItemAttribute>();
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            JObject root = JObject.Parse(json);
            if (root.TryGetValue(StringTable2.Get(121212), out JToken block) && block is JArray list)
            {
                Items = list.ToObject<List<ItemAttribute>>();
            }
        }
    }
}
