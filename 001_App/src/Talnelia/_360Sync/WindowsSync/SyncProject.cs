/*
 * Keeps a sync index for one project: a keyed list of per-file entries and a list of folder
 * mappings that pair a source folder id with a destination value. Files are looked up, added,
 * renamed and removed by exact, case-sensitive key. Folder mappings are matched on either id,
 * ignoring case, and are updated in place so that one mapping per source can be kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Talnelia._360Sync.WindowsSync
{
    public class SyncIndexProject
    {
        public List<IndexLookup<SyncIndexFile>> Files;

        /// <summary>
        /// The query is deferred, so First re-runs it after the Add and returns the Value of the
        /// new entry. With duplicate keys, the first match wins.
        /// </summary>
        internal SyncIndexFile GetOrAddFile(string fileName, out bool found)
        {
            var filesFound = Files.Where(x => x.Key == fileName);
            found = true;
            if (!filesFound.Any())
            {
                Files.Add(new IndexLookup<SyncIndexFile> { Key = fileName });
                found = false;
            }
            return filesFound.Select(x => x.Value).First();
        }

        /// <summary>
        /// Removing File From Project Index file
        /// </summary>
        internal void RemoveFile(string fileName)
        {
            // Pairs each entry with its position. DefaultIfEmpty(-1) makes "no match" come back as
            // -1 rather than 0, so the entry at index 0 is not removed by mistake. Only the first
            // matching entry is removed.
            int index = Files.Select((en, i) => new { Index = i, Name = en.Key })
                                .Where(x => x.Name == fileName)
                                .Select(x => x.Index)
                                .DefaultIfEmpty(-1)
                                .FirstOrDefault();
            if (index != -1)
            {
                Files.RemoveAt(index);

            }


        }
        /// <summary>
        /// Updating File Object in Project Index file
        /// </summary>


        internal void UpdateFileKey(string fileKey, string NewName)
        {
            // Renames only the first entry with this key. An unknown key is ignored.
            IndexLookup<SyncIndexFile> file = Files.FirstOrDefault(x => x.Key == fileKey);
            if (file != null)
                file.Key = NewName;
        }

        public List<SyncIndexFolderMapping> FolderMappings;

        /// <summary>
        /// Both lists start empty, so Files can be used right after construction. LastUpdated
        /// starts at the local time of construction.
        /// </summary>
        public SyncIndexProject()
        {
            LastUpdated = DateTime.Now;
            Files = new List<IndexLookup<SyncIndexFile>>();
            FolderMappings = new List<SyncIndexFolderMapping>();
        }

        DateTime _LastUpdated;

        public DateTime LastUpdated
        {
            get
            {
                return _LastUpdated;
            }
            set
            {
                _LastUpdated = value;
            }
        }

        internal string GetDestinationByName(string destinationName)
        {
            if (FolderMappings == null)
                return null;

            // Matches against DestinationFolderId, ignoring case, and returns that mapping's
            // SourceFolderId. Returns null if there is no list or no match.
            SyncIndexFolderMapping folderMapping = FolderMappings.FirstOrDefault(f => string.Equals(f.DestinationFolderId, destinationName, StringComparison.OrdinalIgnoreCase));
            if (folderMapping == null)
                return null;

            return folderMapping.SourceFolderId;
        }

        internal string GetDestinationIdBySource(string sourceFolderId)
        {
            if (FolderMappings == null)
                return null;

            SyncIndexFolderMapping folderMapping = FolderMappings.FirstOrDefault(f => string.Equals(f.SourceFolderId, sourceFolderId, StringComparison.OrdinalIgnoreCase));
            if (folderMapping == null)
                return null;

            return folderMapping.DestinationFolderId;
        }

        internal SyncIndexFolderMapping FindMappingBySource(string sourceFolderId)
        {
            if (FolderMappings == null)
                return null;

            return FolderMappings.FirstOrDefault(f => string.Equals(f.SourceFolderId, sourceFolderId, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Finds a mapping by source id first. If none matches, it tries the destination value, but
        /// only when one is given. Example: with mapping {A→X}, calling (B, X, …) finds it through
        /// X and rewrites it to {B→X} instead of adding a second mapping.
        /// </summary>
        internal void UpsertFolderMapping(string sourceFolderId, string destinationName, string originalSourceName, string cleanedDestName, string parentDestinationFolderId = null)
        {
            if (FolderMappings == null)
                FolderMappings = new List<SyncIndexFolderMapping>();

            SyncIndexFolderMapping folderMapping = FolderMappings.FirstOrDefault(f => string.Equals(f.SourceFolderId, sourceFolderId, StringComparison.OrdinalIgnoreCase));
            if (folderMapping == null && !string.IsNullOrEmpty(destinationName))
                folderMapping = FolderMappings.FirstOrDefault(f => string.Equals(f.DestinationFolderId, destinationName, StringComparison.OrdinalIgnoreCase));

            if (folderMapping != null)
            {
                folderMapping.SourceFolderId = sourceFolderId;
                folderMapping.DestinationFolderId = destinationName;
                folderMapping.OriginalSourceName = originalSourceName;
                folderMapping.CleanedDestName = cleanedDestName;
                // A null parent keeps the stored parent, so callers that lack one do not erase it.
                if (parentDestinationFolderId != null)
                    folderMapping.ParentDestinationFolderId = parentDestinationFolderId;
            }
            else
            {
                FolderMappings.Add(new SyncIndexFolderMapping
                {
                    SourceFolderId = sourceFolderId,
                    DestinationFolderId = destinationName,
                    OriginalSourceName = originalSourceName,
                    CleanedDestName = cleanedDestName,
                    ParentDestinationFolderId = parentDestinationFolderId
                });
            }
        }

        internal void RemoveMappingsMatching(string[] excludedSources)
        {
            if (FolderMappings == null || excludedSources == null)
                return;

            // Keeps only the mappings whose source id appears in the array, ignoring case.
            // Example: for ["a"] with mappings A and B, B is removed. An empty array removes every
            // mapping.
            FolderMappings.RemoveAll(f => !excludedSources.Any(s => string.Equals(s, f.SourceFolderId, StringComparison.OrdinalIgnoreCase)));
        }
    }


    /// <summary>
    /// One source-to-destination folder pairing. It also holds the original source name, the
    /// cleaned destination name and an optional parent destination id.
    /// </summary>
    public class SyncIndexFolderMapping
    {
        public string SourceFolderId { get; set; }
        public string DestinationFolderId { get; set; }
        public string OriginalSourceName { get; set; }
        public string CleanedDestName { get; set; }
        public string ParentDestinationFolderId { get; set; }
    }
}
