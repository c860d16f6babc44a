/*
 * Receives a token response whose JSON keys are camelCase, unlike the snake_case keys mapped by
 * OAuthToken; it computes no expiry time itself.
 */
using alleBex.Trimble.Dto;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace App
{
    internal sealed class TokenResponse4
    {
        [JsonProperty("accessToken")]
        public string AccessToken { get; set; }
        [JsonProperty("refreshToken")]
        public string RefreshToken { get; set; }
        [JsonProperty("tokenType")]
        public string TokenType { get; set; }
        [JsonProperty("expiresIn")]
        public int ExpiresIn { get; set; }
        /// <summary>
        /// CreatedAt is nullable, so a missing or null createdAt key leaves it null rather than
        /// zero.
        /// </summary>
        [JsonProperty("createdAt")]
        public int? CreatedAt { get; set; }
    }
}
