/*
 * Saves the MSAL token cache to a per-connection file encrypted with DPAPI for the current user.
 * RegisterTokenCache attaches OnBeforeAccess and OnAfterAccess to a cache, then sets the static
 * UserTokenCacheFile path through LoadTokenCache. Both hooks use whatever path that field holds
 * when they run. Before each access the decrypted file replaces the in-memory cache; after an
 * access that changed the cache, it is serialized, encrypted and written back. SaveTokenCache
 * repoints the path and deletes any existing file there.
 */
using App;
using Microsoft.Identity.Client;
using PnP.Framework;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace Talnelia.Microsoft.SharePoint
{
    public static partial class TokenCacheHelper
    {
        private const string cache_file = ".msalcache.bin3";
        /// <summary>
        /// Static and shared by every registered cache, so the most recent LoadTokenCache or
        /// SaveTokenCache call decides the file every hook uses.
        /// </summary>
        private static string UserTokenCacheFile = string.Empty;
        private static readonly object FileLock = new object();

        internal static void RegisterTokenCache(ITokenCache tokenCache, string connectionId, string accountKey)
        {
            tokenCache.SetBeforeAccess(OnBeforeAccess);
            tokenCache.SetAfterAccess(OnAfterAccess);
            LoadTokenCache(connectionId, accountKey);
        }

        internal static void LoadTokenCache(string connectionId, string accountKey)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringTable2.Get(212794));
            string cacheFileId = CreateCacheFileId(connectionId, accountKey);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            UserTokenCacheFile = Path.Combine(folder, StringTable2.Get(47612), cacheFileId);
        }

        internal static void SaveTokenCache(string connectionId, string accountKey)
        {
            string cacheFileId = CreateCacheFileId(connectionId, accountKey);
            UserTokenCacheFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringTable2.Get(212805), cacheFileId);
            if (File.Exists(UserTokenCacheFile))
            {
                File.Delete(UserTokenCacheFile);
            }
        }

        internal static void OnBeforeAccess(TokenCacheNotificationArgs args)
        {
            // Lock the file to ensure thread safety
            lock (FileLock)
            {
                // Reload the token cache from disk
                byte[] data = File.Exists(UserTokenCacheFile) ? ProtectedData.Unprotect(File.ReadAllBytes(UserTokenCacheFile), null, DataProtectionScope.CurrentUser) : null;
                // When no file exists, data is null and the clear flag still empties the in-memory
                // cache, so no accounts are cached.
                args.TokenCache.DeserializeMsalV3(data, shouldClearExistingCache: true);
            }
        }

        internal static void OnAfterAccess(TokenCacheNotificationArgs args)
        {
            // Read-only accesses skip the write, so a plain token lookup leaves the file
            // untouched.
            if (args.HasStateChanged)
            {
                // Lock the file to ensure thread safety
                lock (FileLock)
                {
                    var data = args.TokenCache.SerializeMsalV3();
                    File.WriteAllBytes(UserTokenCacheFile, ProtectedData.Protect(data, null, DataProtectionScope.CurrentUser));
                }
            }
        }

        /// <summary>
        /// Returns the available Azure environments, keyed by their numeric value.
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, string> GetSharePointTenantRegions()
        {
            // Maps each AzureEnvironment member's numeric value to its name; the second
            // ToDictionary copies the result into a new dictionary.
            return Enum.GetValues(typeof(AzureEnvironment)).Cast<AzureEnvironment>().ToDictionary(m => (int)m, m => m.ToString())
                .ToDictionary(c => c.Key, c => c.Value);
        }
    }
}
