/*
 * Holds an OAuth token response deserialized from JSON and tracks, from the moment it is read,
 * when the token expires.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;
using alleBex.Trimble.Dto;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace App
{
    internal sealed class OAuthToken
    {
        private int _expiresIn;

        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn
        {
            get => _expiresIn;
            // Setting expires_in, including during deserialization, stamps ExpirationTime as the
            // current UTC time plus that many seconds; for example, expires_in 3600 set at 12:00
            // UTC gives 13:00 UTC.
            set
            {
                _expiresIn = value;
                ExpirationTime = DateTimeOffset.UtcNow.Add(TimeSpan.FromSeconds(value));
            }
        }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty("scope")]
        public string Scope { get; set; }


        public DateTimeOffset ExpirationTime { get; internal set; }

        public bool IsExpired()
        {
            // Reports the token as expired 60 seconds early: with ExpirationTime at 13:00 it
            // returns true from 12:59 onward, leaving a one-minute margin.
            if (DateTimeOffset.UtcNow.Add(TimeSpan.FromSeconds(60)) >= ExpirationTime)
                return true;

            return false;
        }

        /// <summary>
        /// JsonIgnore keeps GrantType out of JSON, so it has to be set in code after
        /// deserialization.
        /// </summary>
        [JsonIgnore]
        public OAuthGrantType GrantType { get; set; }
    }
}
