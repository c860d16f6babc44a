/*
 * Maps user profile fields from JSON into named properties; the user id comes from the sub key.
 */
using Newtonsoft.Json;

namespace App
{
    internal sealed class UserProfile4
    {
        [JsonProperty("sub")]
        public string Id { get; set; }

        /// <summary>
        /// This key is spelled UserName, unlike the lowercase and snake_case keys around it.
        /// </summary>
        [JsonProperty("UserName")]
        public string Username { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("given_name")]
        public string FirstName { get; set; }

        [JsonProperty("family_name")]
        public string LastName { get; set; }

        [JsonProperty("identity_type")]
        public string IdentityType { get; set; }
    }
}
