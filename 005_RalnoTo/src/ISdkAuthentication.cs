using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace RalnoTo
{
    /// <summary>
    /// Provides authentication through user/pass or SSO
    /// </summary>
    [Guid("19242D17-91FD-46e0-A15C-E4678DC6F2D6")]
    public interface ISdkAuthentication
    {
        /// <summary>
        /// Returns a String (32 char max) session token for access to 4projects SDK assuming valid username/password combination.
        /// </summary>
        /// <param name="UserName">Username within 4projects we're requesting a token for.</param>
        /// <param name="Password">Username's current valid password.</param>
        /// <param name="SecretKey">Pass in a key from a 'Secret' put into the SDK config file.</param>
        /// <param name="ApplicationID">Python script will accept a parameter called 'ApplicationID', which it will match within the secret keys against a value.</param>
        /// <returns>The requested session token on success. An exception will be thrown on error.</returns>
        string GetToken(string UserName, string Password, string SecretKey, string ApplicationID);

        /// <summary>
        /// Returns a Boolean value as to whether the specified token is currently valid (Valid usage of the API is to call this routine and not 
        /// throw an error to be certain that a token is valid).
        /// </summary>
        /// <param name="Token">The token to validate.</param>
        /// <returns>False if the token is determined to be invalid or expired.</returns>
        bool ValidateToken (string Token);

        /// <summary>
        /// Renews a 4projects sdk token before it automatically times out.
        /// 
        /// NOTE: 4Projects sdk tokens will automatically expire after ~20 minutes (this may change in the future), generating
        /// fault ex. 16777216. When the token is renewed, this timer is reset.
        /// </summary>
        /// <param name="Token">The token to renew.</param>
        void RenewToken(string Token);
        
        /// <summary>
        /// Explicitly cancels a current valid sdk token.
        /// </summary>
        /// <param name="Token">The token to cancel.</param>
        void CancelToken(string Token);

        /// <summary>
        /// Will return a string containing the authentication signature 
        /// </summary>
        /// <param name="UserName">Username within 4projects we're requesting a token for.</param>
        /// <param name="Password">Username's current valid password.</param>
        /// <param name="SecretKey">Pass in a key from a 'Secret' put into the SDK config file.</param>
        /// <returns>The requested signature on success. An exception will be thrown on error.</returns>
        String GetSignature(string UserName, string Password, string SecretKey);
    }
}
