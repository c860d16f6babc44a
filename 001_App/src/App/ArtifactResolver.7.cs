using System;
using System.Collections.Generic;
using System.Linq;
using static Talnelia._360Sync.WindowsSync.FileSync;

namespace App
{
    internal sealed partial class ArtifactResolver
    {
        /// <summary>
        /// Stores a local file on the submittal it belongs to. When a listed submittal matches the
        /// file, the file is uploaded to it and the newest attachment is the stored file; otherwise
        /// a submittal is created for the file under the parent.
        /// </summary>
        public FileVersion2 BuildFileEntry(string path, long itemId, FileEntry4 entry, FileSyncInfo syncInfo)
        {
            localFiles.Add(syncInfo);
            bool useRenderer = RendererCast.AsRenderer(FileIdReader.Invoke(entry)) != null;
            Attachment2 attachment = PickNewestMatch(client, documents, entry, path, ProcoreConfigProjectOrCompanyIdReader.Invoke(config), useRenderer, out Submittal match);
            if (attachment != null)
            {
                return new FileVersion2 { id = attachment.id, file_id = match.Id };
            }
            Submittal created = CreateEntry(client, documents, entry, useRenderer, itemId);
            documents.Add(created);
            return new FileVersion2 { id = created.Id, file_id = created.Id };
        }

        /// <summary>
        /// Saves the attachment with this id of the submittal with the given id to the local path.
        /// </summary>
        public void UpdateItemRevision(string path, long itemId, long fileId, long revisionId)
        {
            Submittal submittal = client.Invoices.FetchRecord(ProcoreConfigProjectOrCompanyIdReader.Invoke(config), itemId);
            Attachment2 attachment = AttachmentListReader.Get(submittal).FirstOrDefault(candidate => candidate.id == fileId);
            if (attachment != null)
            {
                client.PersistValue(path, attachment);
            }
        }

        /// <summary>
        /// The stored record is unchanged when its title, number and description equal the values
        /// about to be sent.
        /// </summary>
        private static bool IsUnchanged(Submittal existing, SubmittalLog log)
        {
            return existing.Title == log.Title && existing.Number == log.Number && existing.Description == log.Description;
        }

        /// <summary>
        /// Finds the synced local file of a submittal by the end of its name.
        /// </summary>
        private sealed class ItemLookupClosure
        {
            public string Key;

            internal bool Matches(FileSyncInfo info)
            {
                return info.SourceFileName != null && info.SourceFileName.EndsWith(Key, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Finds the attachment that holds a tracked local file by its name.
        /// </summary>
        private sealed class FileMatchClosure
        {
            public KeyValuePair<string, FileSyncInfo> Entry;

            internal bool Matches(Attachment2 attachment)
            {
                return string.Equals(attachment.name, Entry.Key, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Finds the response whose name equals the resolved key.
        /// </summary>
        private sealed class SearchState
        {
            public string ResolvedKey;

            internal bool Matches(SubmittalResponse response)
            {
                return string.Equals(response.Name, ResolvedKey, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Finds the submittal a project file was built from.
        /// </summary>
        private sealed class ArtifactFilter
        {
            public ProjectFile Key;

            internal bool Matches(Submittal submittal)
            {
                return Key != null && submittal.Id == Key.id;
            }
        }

        /// <summary>
        /// Finds the submittal an item of another platform points at.
        /// </summary>
        private sealed class KeyMatcher
        {
            public SubmittalItem Key;

            internal bool Matches(Submittal submittal)
            {
                return Key != null && submittal.Id.ToString() == Key.SubmittalId;
            }
        }

        internal sealed partial class SelectorCache
        {
            /// <summary>
            /// A record that heads no folder of its own gives no item; those are dropped.
            /// </summary>
            internal bool IsVisible(FolderItem item)
            {
                return item != null;
            }

            internal bool IsLegacy(FolderItem item)
            {
                return item != null;
            }

            internal bool CheckCurrentVersion(FolderItem item)
            {
                return item != null;
            }
        }
    }
}
