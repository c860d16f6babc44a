using System;
using System.Reflection;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// The token the sign-in service hands out, kept by OAuthClient and passed to
    /// ApiGateway.CreateClient as the options of every client built for a request.
    /// </summary>
    public sealed class ApiCredentials
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        /// <summary>
        /// Unix seconds at which the token was issued.
        /// </summary>
        [JsonProperty("created_at")]
        public long CreatedAt { get; set; }

        /// <summary>
        /// Name and version that go into the user agent of every client.
        /// </summary>
        [JsonIgnore]
        public string ApplicationName { get; set; } = Assembly.GetExecutingAssembly().GetName().Name;

        [JsonIgnore]
        public string ApplicationVersion { get; set; } = Assembly.GetExecutingAssembly().GetName().Version.ToString();

        /// <summary>
        /// True once the issue time plus the lifetime has been reached.
        /// </summary>
        public bool IsExpired()
        {
            return CreatedAt + ExpiresIn <= DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
