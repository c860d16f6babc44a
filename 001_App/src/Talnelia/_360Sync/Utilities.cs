/*
 * Shared sync helpers: ID comparison with optional case sensitivity, discovery of concrete
 * IIntegrationSource types, expiry checks on signed URLs, and readable file sizes.
 */
using App;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Talnelia._360Sync
{
    internal static class Utilities
    {
        /// <summary>
        /// Null is treated as empty, so null, "" and "  " all match; the comparison follows
        /// current-culture rules.
        /// </summary>
        internal static bool CompareIds(string id1, string id2, bool caseSensitive = false)
        {
            // Trim whitespaces + compare
            return string.Equals((id1 ?? "").Trim(), (id2 ?? "").Trim(), caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);
        }

        internal static IList<Type> FindAllIEndpoints()
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(x => x.GetTypes())
                .Where(x => typeof(IIntegrationSource).IsAssignableFrom(x) && !x.IsInterface && !x.IsAbstract).ToList();
        }

        internal static bool IsSignedUrlExpired(string url, int bufferSeconds = 120)
        {
            // Only the first Expires parameter after ? or & counts, and it is matched
            // case-sensitively; a null url makes Regex.Match throw.
            Match match = Regex.Match(url, @"[?&]Expires=(\d+)");
            if (match.Success && long.TryParse(match.Groups[1].Value, out long unixTimeEnd))
            {
                // convert unixTimeEnd to dateTimeEnd
                var dateTimeEnd = DateTimeOffset.FromUnixTimeSeconds(unixTimeEnd);

                // Example: with Expires=1000, the current time at 900 and a 120-second buffer,
                // 1020 >= 1000, so the URL already counts as expired.
                return DateTimeOffset.UtcNow.AddSeconds(bufferSeconds) >= dateTimeEnd;
            }

            // If no valid "Expires" in the URL, we give up so return true
            return true;
        }

        internal static string FormatFileSize(long bytes)
        {
            // Example: 1536 bytes fails the GB and MB tests and prints as 1.50 KB; negative sizes
            // fall through to plain bytes.
            if (bytes >= (1L << 30))
                return $"{bytes / (double)(1L << 30):F2} GB";
            if (bytes >= (1L << 20))
                return $"{bytes / (double)(1L << 20):F2} MB";
            if (bytes >= (1L << 10))
                return $"{bytes / (double)(1L << 10):F2} KB";

            return $"{bytes} bytes";
        }
    }
}
