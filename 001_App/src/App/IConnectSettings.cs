/*
 * Declares the settings contract for connecting to a remote service: client credentials, tokens,
 * user profile, regional and caching options, and a stored certificate.
 */
using System.IO;

namespace App
{
    internal interface IConnectSettings
    {
        FileInfo SettingsFile { get; set; }

        string ClientId { get; set; }

        string ClientSecret { get; set; }

        string RedirectUri { get; set; }

        string AccessToken { get; set; }

        string RefreshToken { get; set; }

        string UserName { get; set; }

        string Email { get; set; }

        string DisplayName { get; set; }

        string Region { get; set; }

        string Scope { get; set; }

        string Culture { get; set; }

        int Timeout { get; set; }

        bool IsEnabled { get; set; }

        bool UseCache { get; set; }

        string Locale { get; set; }

        byte[] Certificate { get; set; }

        /// <summary>
        /// Version and Platform have only getters, so callers can read them but not assign them
        /// through this interface.
        /// </summary>
        string Version { get; }

        string Platform { get; }

        /// <summary>
        /// Both flags default to true when a caller omits them.
        /// </summary>
        void SaveSetting(string name, string value, bool save = true, bool overwrite = true);
    }
}
