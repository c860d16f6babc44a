/*
 * Base type holding a long id and a name, mapped from JSON "id" and "name".
 */
using Newtonsoft.Json;

namespace App
{
    public class NamedEntity
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
