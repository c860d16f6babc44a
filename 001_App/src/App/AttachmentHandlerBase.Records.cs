using System;
using System.Collections.Generic;
using System.Linq;
using Talnelia._360Sync.WindowsSync;

namespace App
{
    /// <summary>
    /// The record steps the RFI and submittal passes share: reading the record an entry stands
    /// for, and finding the record already on BIM 360 for it.
    /// </summary>
    internal abstract partial class AttachmentHandlerBase
    {
        /// <summary>
        /// The RFI an entry stands for: a copy of a BIM 360 RFI, or one built from a Procore
        /// RFI. isPending is set when the status differs from the existing RFI's (the status
        /// change is queued), replace when an existing RFI is updated, and message carries the
        /// answer text built from a Procore RFI.
        /// </summary>
        private Issue5 ReadPendingChange(FileEntry4 entry, Issue5 existing, out bool isPending, out string message, out bool replace)
        {
            message = null;
            replace = existing != null;
            Issue5 record;
            switch (entry.Source)
            {
                case Issue5 source:
                    record = CreateIssueRecord(source, null, DateTime.Now);
                    break;
                case ProjectFile projectFile when projectFile.source_data is Rfi:
                    record = CreateAttachmentRecord(projectFile, null, DateTime.Now, out message);
                    break;
                default:
                    throw new InvalidOperationException("The entry " + entry.FileName + " is not an RFI.");
            }
            if (existing != null)
            {
                record.Id = existing.Id;
            }
            isPending = existing != null && !string.Equals(existing.Status, record.Status, StringComparison.OrdinalIgnoreCase);
            return record;
        }

        /// <summary>
        /// The BIM 360 submittal an entry was synced to: matched by number when the entry
        /// carries one, else by the file name it was stored under. The submittal cache is loaded
        /// while it is empty.
        /// </summary>
        private Submittal2 FindDeviceFile(string key, FileSync.FileSyncInfo syncInfo, FileEntry4 entry, bool isReference)
        {
            if (SubmittalCache.Count == 0)
            {
                SubmittalCache = Connection.LoadSubmittals(Project) ?? new List<Submittal2>();
            }
            string number = null;
            switch (entry?.Source)
            {
                case Submittal2 submittal:
                    number = submittal.Identifier;
                    break;
                case ProjectFile projectFile when projectFile.source_data is Submittal procoreSubmittal:
                    number = procoreSubmittal.Number;
                    break;
            }
            if (!string.IsNullOrEmpty(number))
            {
                return SubmittalCache.FirstOrDefault(candidate => string.Equals(candidate.Identifier, number, StringComparison.InvariantCultureIgnoreCase));
            }
            return SubmittalCache.FirstOrDefault(candidate => string.Equals(candidate.SubmittalFileName, key, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// The submittal an entry stands for: a copy of a BIM 360 submittal, or one built from a
        /// Procore submittal; the existing submittal's id is kept.
        /// </summary>
        private Submittal2 CreateDeviceFile(FileEntry4 entry, Submittal2 existing)
        {
            Submittal2 record;
            switch (entry.Source)
            {
                case Submittal2 source:
                    record = BuildLinkedRecords(source);
                    break;
                case ProjectFile projectFile:
                    record = CreateRecord(projectFile);
                    break;
                default:
                    throw new InvalidOperationException("The entry " + entry.FileName + " is not a submittal.");
            }
            if (existing != null)
            {
                record.Id = existing.Id;
            }
            return record;
        }
    
        /// <summary>
        /// Records, in the sync index entry of a mapping, the remote item a file went to and the
        /// remark (name and date) of the version it became.
        /// </summary>
        private static void RegisterMapping(string remoteName, string remark, FileSync.FileSyncInfo mapping)
        {
            if (mapping.SyncIndex == null)
            {
                return;
            }
            SyncIndexFile file = mapping.SyncIndex.GetOrAddProject(mapping.IndexFileName).GetOrAddFile(mapping.SourceFileName ?? remoteName, out bool found);
            file.DestinationFileId = remoteName;
            file.DestinationVersion = remark;
        }
    }
}
