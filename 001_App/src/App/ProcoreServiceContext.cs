using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// The token reply of the exchange service that SingleInstanceGuard.DeserializeToken reads.
    /// </summary>
    internal sealed class ServiceContext
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonProperty("expires_in")]
        public int? ExpiresIn { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty("created_at")]
        public long CreatedAt { get; set; }
    }
}
