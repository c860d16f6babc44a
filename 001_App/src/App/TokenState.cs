/*
 * Holds an access token, its type, lifetime, refresh token and scope in plain get/set properties
 * with no validation, so null or negative values are stored as given. IsExpired combines these
 * with the current clock to decide whether the token has lapsed.
 */
using System;

namespace App
{
    internal sealed class TokenState
    {
        private string accessToken;
        private string tokenType;
        private int expiresIn;
        private string refreshToken;
        private string scope;

        public TokenState()
        {
        }

        public string access_token
        {
            get
            {
                return accessToken;
            }
            set
            {
                accessToken = value;
            }
        }

        public string token_type
        {
            get
            {
                return tokenType;
            }
            set
            {
                tokenType = value;
            }
        }

        public int expires_in
        {
            get
            {
                return expiresIn;
            }
            set
            {
                expiresIn = value;
            }
        }

        public string refresh_token
        {
            get
            {
                return refreshToken;
            }
            set
            {
                refreshToken = value;
            }
        }
        public string Scope
        {
            get
            {
                return scope;
            }
            set
            {
                scope = value;
            }
        }

        public bool IsExpired()
        {
            // Value read from this instance by ExpiresInReader, reduced by the number
            // ConstantTable returns for this key, taken as the expiry point in seconds.
            long expiry = ExpiresInReader.Invoke(this) - ConstantTable.Get(74716);
            DateTimeOffset now = SystemClock.Invoke();
            // Expired only when that point is strictly before the current time in Unix seconds;
            // equal values count as not expired.
            return expiry < UnixSecondsReader.Invoke(ref now);
        }
    }
}
