using System.Collections.Generic;
using System.Linq;
using static Talnelia._360Sync.WindowsSync.FileSync;

namespace App
{
    internal sealed partial class RfiSyncService
    {
        /// <summary>
        /// Uploads the local file to the RFI it belongs to; the RFI is registered again when the
        /// connector is disconnected, and the file is remembered for the date pass.
        /// </summary>
        public FileVersion2 BuildFileEntry(string filePath, long parentId, FileEntry4 entry, FileSyncInfo syncInfo)
        {
            _syncedFiles.Add(syncInfo);
            Attachment2 attachment = UploadAttachment(_client, _rfis, entry, filePath, parentId, entry.Source is ProjectFile, out Rfi target);
            _changedRfis.Add(target);
            return new FileVersion2 { id = attachment == null ? 0L : attachment.id, file_id = target.Id };
        }

        /// <summary>
        /// Saves the attachment with this id of the RFI with the given id to the local path.
        /// </summary>
        public void UpdateItemRevision(string path, long rfiId, long fileId, long revisionId)
        {
            Attachment2 attachment = Attachments(_rfis.Where(rfi => rfi.Id == rfiId)).FirstOrDefault(candidate => candidate.id == fileId);
            if (attachment != null)
            {
                _client.PersistValue(path, attachment);
            }
        }

        public FolderItem GetItemDetails(long itemId)
        {
            return FindFolder(_folders, itemId);
        }

        /// <summary>
        /// The stored file of an attachment of a loaded RFI, or null when no loaded RFI has it.
        /// </summary>
        public FileVersion2 GetItemRecord(long fileId)
        {
            Attachment2 attachment = Attachments(_rfis).FirstOrDefault(candidate => candidate.id == fileId);
            return attachment == null ? null : new FileVersion2 { id = attachment.id, file_id = fileId, url = attachment.url, updated_at = attachment.updated_at };
        }

        /// <summary>
        /// Every attachment of the questions and answers of the RFIs.
        /// </summary>
        private static IEnumerable<Attachment2> Attachments(IEnumerable<Rfi> rfis)
        {
            return rfis.Where(rfi => rfi.Questions != null)
                .SelectMany(rfi => rfi.Questions)
                .SelectMany(question => (question.Attachments ?? new List<Attachment2>())
                    .Concat((question.Answers ?? new List<RfiAnswer>()).SelectMany(answer => answer.Attachments ?? new List<Attachment2>())));
        }

        private static bool IsActiveFolder(FolderItem folder)
        {
            return folder != null;
        }

        private static bool IsVisibleFolder(FolderItem folder)
        {
            return folder != null && !folder.is_deleted;
        }
    }
}
