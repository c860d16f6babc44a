/*
 * Plain data holder that Newtonsoft.Json fills from or writes to JSON using the camelCase names
 * given in each attribute, so renaming a C# property leaves its JSON key unchanged.
 */
namespace App
{
    internal sealed class TokenResponse
    {
        [global::Newtonsoft.Json.JsonPropertyAttribute("accessToken")]
        public string AccessToken { get; set; }

        [global::Newtonsoft.Json.JsonPropertyAttribute("refreshToken")]
        public string RefreshToken { get; set; }

        [global::Newtonsoft.Json.JsonPropertyAttribute("tokenType")]
        public string TokenType { get; set; }

        [global::Newtonsoft.Json.JsonPropertyAttribute("expiresIn")]
        public int ExpiresIn { get; set; }

        /// <summary>
        /// Nullable, so a missing or null JSON value stays null instead of becoming 0.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("createdAt")]
        public int? CreatedAt { get; set; }

        public TokenResponse()
        {
        }
    }
}
