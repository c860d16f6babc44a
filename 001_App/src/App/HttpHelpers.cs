/*
 * Static helpers for HTTP requests and string cleanup: they attach file streams to a multipart
 * form with a MIME type chosen from the file name, strip punctuation from text, hash a string to a
 * 64-bit number, stamp a parameter dictionary and normalize paths. The methods share no state, and
 * AddFiles simply repeats AddFile for each stream.
 */
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace App
{
    internal static class HttpHelpers
    {
        /// <summary>
        /// A file name with every character a file name may not hold replaced by '_'.
        /// </summary>
        internal static string SanitizeFileName(string fileName)
        {
            return PathSanitizer.ReplaceInvalidChars(fileName, "_");
        }

        /// <summary>
        /// The stream is wrapped, not read here, so it must stay open until the multipart content
        /// is sent.
        /// </summary>
        internal static void AddFile(ref MultipartFormDataContent content, string name, FileStream stream, string fileName)
        {
            StreamContent streamContent = new StreamContent(stream);
            string mimeType = MimeTypes.GetMimeType(fileName);
            streamContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(mimeType);
            content.Add(streamContent, name, fileName);
        }

        /// <summary>
        /// Every stream gets the same part name and file name.
        /// </summary>
        internal static void AddFiles(ref MultipartFormDataContent content, string name, IEnumerable<FileStream> streams, string fileName)
        {
            foreach (FileStream fs in streams)
            {
                AddFile(ref content, name, fs, fileName);
            }
        }

#pragma warning disable CS0618
        public static string UrlEncode(string value,
            bool allowMultipleDashes = false)
        {
            // The lazy +? makes each match a single character from the class, dashes included, so
            // "it's a.b-c" becomes "it's abc" because apostrophes are kept and everything else
            // matched is dropped.
            string pattern = "[" + System.Text.RegularExpressions.Regex.Escape(@"^$&+:;=?@#|'<>.*()%!") + @"\-]+?";

            var encoded = System.Text.RegularExpressions.Regex.Replace(value, pattern, match =>
            {
                string matched = match.ToString();
                return matched == "'" ? "'" : matched == "\"" ? @"""""" : string.Empty;
            });

            if (!allowMultipleDashes)
            {
                encoded = System.Text.RegularExpressions.Regex.Replace(encoded, "-{2,}", "-"); // replace "--", "------", etc.
                                                                                   // with "-"
            }

            encoded = encoded.Trim('-');

            return encoded;
        }
#pragma warning restore CS0618

        public static long Sha256ToLong(string value)
        {
            using (SHA256 sha256Hash = SHA256.Create())
            {
                var bytes = Encoding.UTF8.GetBytes(value);
                // Takes the first 8 of the 32 digest bytes in the machine's byte order, so the
                // result can be negative, but equal input always yields the same number.
                return BitConverter.ToInt64(sha256Hash.ComputeHash(bytes), 0);
            }
        }

        internal static Dictionary<string, string> AddTimestamp(long timestamp,
            Dictionary<string, string> parameters = null)
        {
            // A supplied dictionary is changed in place and returned, and any existing "fileName"
            // entry is overwritten; a timestamp of 42 stores "42".
            var values = (parameters == null)
                            ? new Dictionary<string, string>()
                            : parameters;
            values["fileName"] = timestamp.ToString();
            return values;
        }

        private static string TrimDashes(string text)
        {
#pragma warning disable CS0618
            // Runs of dashes collapse before trimming, so "a---b-" becomes "a-b".
            text = System.Text.RegularExpressions.Regex
                .Replace(text, @"[-]{2,}", @"-"); // replace occurrences of "--", "------", etc. with "-"

            text = text.Trim('-');
#pragma warning restore CS0618

            return text;
        }

        private static string StripKeywords(string value)
        {
#pragma warning disable CS0618
            // Matching is case-insensitive and ignores word boundaries, so letters inside words
            // vanish too: "Orange" becomes "ange".
            return System.Text.RegularExpressions.Regex
                .Replace(value, @"(?i)(::|or|and|drop|insert|delete|update|select|create|alter|exec|execute|=|--)", string.Empty); // replace "::", "OR", "AND", "DROP", "INSERT", "DELETE", "UPDATE", "SELECT", "CREATE", "ALTER", "EXEC", "EXECUTE", "=", "--" with string.Empty;
#pragma warning restore CS0618
        }

        public static string NormalizePath(string path)
        {
            if (String.IsNullOrEmpty(path)) {
                return String.Empty;
            }

            // "My_File.TXT" ends as "my-file.txt", and null or empty input gives an empty string.
            path = path.ToLower(); // all lowercase
            if (path.Contains("_")) {
                path = path.Replace("_", "-"); // replace '_' with '-'
            }

            var dotIndex = path.IndexOf('.');
            // Only the first dot splits the path, and a dot at index 0 skips the split; the name
            // part loses surrounding whitespace, so " a.b" returns "a.b".
            if (dotIndex > 0)
            {
                // handle file extension
                string name = path.Substring(0, dotIndex).Trim();
                string extension = path.Substring(dotIndex + 1).ToLower();
                return name + "." + extension;
            }

            return path;
        }

    }
}
