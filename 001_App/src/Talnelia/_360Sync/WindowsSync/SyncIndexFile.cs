/*
 * Holds one sync index entry: source and destination update times, versions and file ids, the last
 * sync time, and the ids of attachments already synced. GetInstance hands out one shared static
 * entry, so changes made through it are seen by every caller using it.
 */
using System;
using System.Collections.Generic;

namespace Talnelia._360Sync.WindowsSync
{
    public class SyncIndexFile
    {
        private DateTime _sourceLastUpdated;
        private DateTime _destinationLastUpdated;
        private string _sourceVersion;
        private string _destinationVersion;
        /// <summary>
        /// Set to the UTC creation time, so a new entry counts as synced when created until a
        /// caller overwrites it.
        /// </summary>
        private DateTime _fileLastSynced = DateTime.UtcNow;
        /// <summary>
        /// Starts as an empty list; the setter can replace it with any list, including null.
        /// </summary>
        private List<string> _syncedAttachmentIds = new List<string>();
        private string _sourceFileId;
        private string _destinationFileId;

        public SyncIndexFile() { }

        /// <summary>
        /// The index entry shared by syncs that are given none.
        /// </summary>
        private static readonly SyncIndexFile instance = new SyncIndexFile();

        internal static SyncIndexFile GetInstance() => instance;

        public DateTime SourceLastUpdated { get => _sourceLastUpdated; set => _sourceLastUpdated = value; }
        public DateTime DestinationLastUpdated { get => _destinationLastUpdated; set => _destinationLastUpdated = value; }
        public string SourceVersion { get => _sourceVersion; set => _sourceVersion = value; }
        public string DestinationVersion { get => _destinationVersion; set => _destinationVersion = value; }
        public DateTime FileLastSynced { get => _fileLastSynced; set => _fileLastSynced = value; }
        public List<string> SyncedAttachmentIds { get => _syncedAttachmentIds; set => _syncedAttachmentIds = value; }
        public string SourceFileId { get => _sourceFileId; set => _sourceFileId = value; }
        public string DestinationFileId { get => _destinationFileId; set => _destinationFileId = value; }
    }

}
