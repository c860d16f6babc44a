/*
 * Extends NamedEntity with a Login value mapped to JSON key "login".
 */
using Newtonsoft.Json;

namespace App
{
    public class AccountUser : NamedEntity
    {
        [JsonProperty("login")]
        public string Login { get; set; }
    }
}
