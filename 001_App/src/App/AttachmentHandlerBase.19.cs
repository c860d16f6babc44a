/*
 * Looks up cached submittals, their attachments and cached RFI entries by pairs of string keys,
 * and normalizes file names and extensions. Each lookup wraps its arguments in a small scope
 * object whose methods serve as predicates for LINQ FirstOrDefault or Where over SubmittalCache or
 * RFICache. Lookups try a primary match first and use a fallback only when it finds nothing.
 * Static helpers test a file name against fixed string tables. A per-character helper swaps
 * characters from InvalidNameCharacters for ReplacementCharacter.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace App
{
    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Reads and writes the ignoredNames field directly, so a set replaces the array that any
        /// other reader of that field sees; nothing is copied here.
        /// </summary>
        public string[] UnsupportedFileExtensions
        {
            get { return ignoredNames; }
            set { ignoredNames = value; }
        }

        /// <summary>
        /// A new one-slot array is built on every read, so a caller that changes the returned array
        /// does not affect later reads.
        /// </summary>
        public string[] AllowedNames
        {
            get
            {
                string[] names = new string[ConstantTable.Get(15236)];
                names[ConstantTable.Get(15240)] = StringTable.Get(57932);
                return names;
            }
        }
        public Int64? UnsupportedFileSize { get; }
        public Int64? FileSizeLimit { get; }
        /// <summary>
        /// Computed from ConstantTable on each read; ReplaceIfInvalid substitutes this value for
        /// invalid characters.
        /// </summary>
        public char ReplacementCharacter
        {
            get { return (char)ConstantTable.Get(15248); }
        }
        /// <summary>
        /// Returns null when the cache is missing or both values are empty. A primary match wins
        /// over any secondary match. With an empty primary and a non-empty secondary, only the
        /// secondary search runs.
        /// </summary>
        internal Submittal2 FindItem(string primaryValue, string secondaryValue)
        {
            var maps = new PrimaryValueScope()
            {
                PrimaryValue = primaryValue,
                SecondaryValue = secondaryValue
            };
            if (SubmittalCache == null || (String.IsNullOrEmpty(maps.PrimaryValue) && String.IsNullOrEmpty(maps.SecondaryValue)))
                return null;

            if (!String.IsNullOrEmpty(maps.PrimaryValue))
            {
                var map = SubmittalCache
                    .FirstOrDefault(maps.MatchesPrimary);

                if (map != null)
                    return map;
            }

            if (!String.IsNullOrEmpty(maps.SecondaryValue))
            {
                var map = SubmittalCache
                    .FirstOrDefault(maps.MatchesSecondary);

                if (map != null)
                    return map;
            }
            return null;
        }

        /// <summary>
        /// The primary search flattens every submittal's items through
        /// Selectors.Instance.GetSyncItems. The fallback first finds a submittal and then searches
        /// only that submittal's Attachments.
        /// </summary>
        internal SubmittalItem FindItemDeep(string primaryValue, string secondaryValue)
        {
            var fileMap = new AlternatePrimaryScope()
            {
                PrimaryValue = primaryValue,
                SecondaryValue = secondaryValue
            };

            if (SubmittalCache == null || (String.IsNullOrEmpty(fileMap.PrimaryValue) && String.IsNullOrEmpty(fileMap.SecondaryValue)))
                return null;

            if (!String.IsNullOrEmpty(fileMap.PrimaryValue))
            {
                var file = SubmittalCache
                    .SelectMany<Submittal2, SubmittalItem>(Selectors.Instance.GetSyncItems)
                    .FirstOrDefault(fileMap.MatchesPrimaryTarget);

                if (file != null)
                    return file;
            }

            // Strips the last extension before the fallback, so "plan.v2.pdf" becomes "plan.v2". A
            // value such as ".pdf" passes the earlier emptiness check but becomes empty here, and
            // the method returns null.
            fileMap.SecondaryValue = Path.GetFileNameWithoutExtension(fileMap.SecondaryValue);
            if (!String.IsNullOrEmpty(fileMap.SecondaryValue))
            {
                var folderMap = SubmittalCache.FirstOrDefault(fileMap.MatchesSecondaryValue);

                if (folderMap != null)
                    return (folderMap.Attachments ?? new List<SubmittalItem>()).FirstOrDefault(fileMap.MatchesAlternatePrimary);
            }

            return null;
        }

        /// <summary>
        /// Owner passes this handler to the scope's predicates. Entries matching on the key alone
        /// are preferred, and the key-and-value match is tried only when none is found.
        /// </summary>
        internal Issue5 FindChild(string key, string value)
        {
            var scope = new KeyValueScope()
            {
                Key = key,
                Value = value,
                Owner = this
            };
            if (String.IsNullOrEmpty(scope.Key))
                return null;

            Issue5 change = RFICache.FirstOrDefault(scope.HasKey);
            if (change == null)
            {
                change = RFICache.FirstOrDefault(scope.MatchesKeyValue);
            }
            return change;
        }

        /// <summary>
        /// An empty input and a failed parse return two separate ConstantTable values. A regex
        /// match too large for an int makes TryParse fail and returns the second value.
        /// </summary>
        private int ParseVersion(string version)
        {
            if (string.IsNullOrEmpty(version))
            {
                return ConstantTable.Get(15252);
            }
            Match match = Regex.Match(version, StringTable.Get(84012));
            int GetvecrsionValue;
            if (match.Success && int.TryParse(match.Value, out GetvecrsionValue))
            {
                return GetvecrsionValue;
            }
            return ConstantTable.Get(15256);
        }

        /// <summary>
        /// Candidates are filtered by name and copied with ToList, then scanned in cache order. The
        /// first attachment that matches the pattern is returned, and entries with null Attachments
        /// are skipped.
        /// </summary>
        internal CachedItem FindDescendant(string pattern, string name)
        {
            var scope = new NamePatternScope()
            {
                Name = name,
                Pattern = pattern
            };
            if (String.IsNullOrEmpty(scope.Pattern))
                return null;

            foreach (Issue5 change in RFICache.Where(scope.MatchesName).ToList())
            {
                CachedItem item = change.Attachments?.FirstOrDefault(scope.MatchesNamePattern);
                if (item != null)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Mutates and returns the same object. The extension is derived from the title only when
        /// FileExtension is empty. For "report.final.docx", GetExtension gives ".docx", leading
        /// trimChars characters are trimmed, and the title becomes "report.final". A title with no
        /// extension sets FileExtension to an empty string.
        /// </summary>
        private FileMetadata4 SanitizeName(FileMetadata4 item)
        {
            item.Title = NormalizeName(item.Title);
            if (String.IsNullOrEmpty(item.FileExtension))
            {
                string extension = Path.GetExtension(item.Title);
                if (extension != null)
                {
                    char[] trimChars = new char[ConstantTable.Get(15260)];
                    trimChars[ConstantTable.Get(15264)] = (char)ConstantTable.Get(15268);
                    extension = extension.TrimStart(trimChars);
                }
                item.FileExtension = extension;
                item.Title = Path.GetFileNameWithoutExtension(item.Title);
            }
            return item;
        }

        /// <summary>
        /// Changes the passed document in place and returns the same instance.
        /// </summary>
        private Document2 NormalizeEntry(Document2 document)
        {
            document.Name = NormalizeName(document.Name);
            return document;
        }

        /// <summary>
        /// Check if file is any of the unsupported document format
        /// </summary>
        internal static bool IsUnsupportedExtension(string fileName)
        {
            var matcher = new NameMatcher() { Target = fileName };
            string[] array = new string[ConstantTable.Get(15272)];
            array[ConstantTable.Get(15276)] = StringTable.Get(84019);
            array[ConstantTable.Get(15280)] = StringTable.Get(84030);
            array[ConstantTable.Get(15284)] = StringTable.Get(84049);
            return array.Any(matcher.Matches);
        }

        /// <summary>
        /// Same test as IsUnsupportedExtension, but with a PathMatcher and a single table entry.
        /// </summary>
        internal static bool IsExcludedName(string fileName)
        {
            var matcher = new PathMatcher() { Target = fileName };
            string[] array = new string[ConstantTable.Get(15288)];
            array[ConstantTable.Get(15292)] = StringTable.Get(84082);
            return array.Any(matcher.Matches);
        }

        private char ReplaceIfInvalid(char character)
        {
            // A null InvalidNameCharacters counts as an empty set, so every character is kept
            // unchanged.
            return !(InvalidNameCharacters ?? new char[0]).Contains(character) ? character : ReplacementCharacter;
        }

        internal sealed class FileRecord
        {
            public string Id { get; set; }

            public string Name { get; set; }
        }
    }
}
