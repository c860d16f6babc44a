/*
 * Copies file attachments in one direction between a linked pair of items, a document issue
 * (`Issue2`) on one side and a punch list or RFI item on the other. `SyncItem` chooses the
 * direction from the `pull` flag and casts the arguments; `PullFiles` adds the other side's
 * attachments to the document issue, and `PushFiles` uploads the document issue's related files to
 * the other item. Both directions read and add to the same `sif.SyncedAttachmentIds` set, so a
 * file recorded there is skipped on later runs. Each file passes through a temporary local copy
 * that is deleted afterwards, and a failure on one file is logged without stopping the rest.
 */
using App;
using Talnelia._360Sync.Platform.Extension;
using WelvaVia.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using File = System.IO.File;
using ProcoreIssues = App.FolderBrowserForm.ProcoreIssues;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        /// <summary>
        /// Returns with no work if either side is null, and uses the shared
        /// `SyncIndexFile.GetInstance()` when no index is passed. In pull mode `target` is the
        /// document issue; in push mode `source` is.
        /// </summary>
        private void SyncItem(object source, object target, ProcoreIssues issueType, bool pull,
            string accountId, string projectId, long procoreProjectId,
            DocumentClient3 documentClient, ApiClient2 procoreClient, SyncIndexFile sif)
        {
            if (source == null || target == null)
                return;
            if (sif == null)
                sif = SyncIndexFile.GetInstance();

            if (pull)
            {
                PullFiles(source, Issue2Caster.Cast(target), issueType, accountId, projectId,
                    procoreProjectId, documentClient, procoreClient, sif);
                return;
            }
            PushFiles(Issue2Caster.Cast(source), target, issueType, accountId, projectId,
                procoreProjectId, documentClient, procoreClient, sif);
        }

        private void PullFiles(object procoreItem, Issue2 documentIssue, ProcoreIssues issueType,
            string accountId, string projectId, long procoreProjectId,
            DocumentClient3 documentClient, ApiClient2 procoreClient, SyncIndexFile sif)
        {
            // Without a document issue id there is nothing to relate the files to.
            if (string.IsNullOrEmpty(documentIssue?.Id))
                return;

            List<FileAttachment> attachments;
            // Punch list: combines attachments on the item from `GetRootCause` with those in each
            // entry returned by `GetRootCauseDetails`. Null results become empty lists so `Concat`
            // never sees null.
            if (issueType == ProcoreIssues.PunchList)
            {
                int punchItemId = ValueCaster.ToValue(procoreItem).Id;
                PunchItem punchItem = procoreClient.Accounts.GetRootCause(procoreProjectId, punchItemId);
                List<FileAttachment> itemAttachments = punchItem?.Attachments ?? new List<FileAttachment>();
                List<FileAttachment> responseAttachments =
                    (procoreClient.Accounts.GetRootCauseDetails(procoreProjectId, punchItemId) ?? new List<AttachmentsResponse>())
                    .Where(response => response.Attachments != null)
                    .SelectMany(response => response.Attachments)
                    .ToList();
                attachments = itemAttachments.Concat(responseAttachments).ToList();
            }
            else if (issueType == ProcoreIssues.RFIs)
            {
                // RFIs: reloads the item by id through `GetObservation`, then adds attachments
                // from every reply returned by `GetObservationCounts`.
                Issue4 rfi = Issue4Caster.Cast(procoreItem);
                Issue4 currentRfi = procoreClient.Accounts.GetObservation(procoreProjectId, rfi.Id);
                List<FileAttachment> rfiAttachments = currentRfi?.Attachments ?? new List<FileAttachment>();
                List<FileAttachment> replyAttachments =
                    (procoreClient.Accounts.GetObservationCounts(procoreProjectId, rfi.Id) ?? new List<AttachmentSet>())
                    .Where(reply => reply.Attachments != null)
                    .SelectMany(reply => reply.Attachments)
                    .ToList();
                attachments = rfiAttachments.Concat(replyAttachments).ToList();
            }
            else
            {
                // Other issue types have no attachment source here, so nothing is pulled.
                return;
            }

            if (attachments == null || !attachments.Any())
                return;

            logger.LogFormat(Severity.Info, StringTable2.Get(9239),
                attachments.Count, documentIssue.Title ?? documentIssue.Id);

            foreach (FileAttachment attachment in attachments)
            {
                long attachmentId = attachment.Id;
                // The key is the attachment id as a decimal string, kept in the same set that
                // `PushFiles` uses.
                string syncKey = attachmentId.ToString();
                string fileName = attachment.FileName ?? attachment.Name ?? StringTable2.Get(9358);
                fileName = HttpHelpers.SanitizeFileName(fileName);

                // An attachment without a URL is never recorded, so it is checked again on every
                // run.
                if (!sif.SyncedAttachmentIds.Contains(syncKey) && !string.IsNullOrEmpty(attachment.Url))
                {
                    // The GUID prefix keeps two attachments with the same name from sharing one
                    // temp file.
                    string uniqueId = Guid.NewGuid().ToString();
                    string tempFolder = Path.GetTempPath();
                    string extension = Path.GetExtension(fileName);
                    string baseName = Path.GetFileNameWithoutExtension(fileName);
                    // The base name gets whatever is left of the overall limit after the temp
                    // folder, the GUID, a fixed allowance and the extension. For example, a
                    // 20-character temp path, a 36-character GUID and ".pdf" leave the limit minus
                    // 60 minus the allowance.
                    int maxBaseNameLength = FeatureFlags.GetValue(2500) - tempFolder.Length - uniqueId.Length
                                            - FeatureFlags.GetValue(2504) - extension.Length;
                    // When that budget falls below a floor, a fixed length is used in its place.
                    if (maxBaseNameLength < FeatureFlags.GetValue(2508))
                    {
                        maxBaseNameLength = FeatureFlags.GetValue(2512);
                    }
                    if (baseName.Length > maxBaseNameLength)
                    {
                        // Only the base name is shortened, so the extension survives in the temp
                        // file name.
                        baseName = baseName.Substring(FeatureFlags.GetValue(2516), maxBaseNameLength);
                    }
                    string localFilePath = Path.Combine(tempFolder,
                        string.Concat(uniqueId, StringTable2.Get(9379), baseName, extension));

                    try
                    {
                        // The steps run in order: download to disk, get a URL for the local file,
                        // relate it to the issue. The key is recorded only after all three
                        // succeed, so a failure is retried next run.
                        procoreClient.FetchAndSave(attachment.Url, localFilePath);
                        string fileUrl = documentClient.GetDownloadUrl(accountId, projectId, localFilePath);
                        documentClient.CreateRelationship(accountId, projectId, documentIssue.Id, fileUrl, fileName,
                            StringTable2.Get(9382));
                        sif.SyncedAttachmentIds.Add(syncKey);
                        logger.LogFormat(Severity.Info, StringTable2.Get(9431),
                            fileName, documentIssue.Title ?? documentIssue.Id);
                    }
                    catch (Exception ex)
                    {
                        // The failure is logged per attachment and the loop moves on to the next
                        // one.
                        logger.LogFormat(Severity.Error, StringTable2.Get(9524), fileName, ex.Message);
                    }
                    finally
                    {
                        // The temp file is removed whether the copy succeeded or failed.
                        if (File.Exists(localFilePath))
                        {
                            File.Delete(localFilePath);
                        }
                    }
                }
            }
        }

        private void PushFiles(Issue2 documentIssue, object procoreItem, ProcoreIssues issueType,
            string accountId, string projectId, long procoreProjectId,
            DocumentClient3 documentClient, ApiClient2 procoreClient, SyncIndexFile sif)
        {
            if (string.IsNullOrEmpty(documentIssue?.Id))
                return;

            long procoreItemId;
            if (issueType == ProcoreIssues.PunchList)
            {
                // The item id is resolved before any file work; it is needed for the attach call
                // and the log line.
                procoreItemId = ValueCaster.ToValue(procoreItem).Id;
            }
            else if (issueType == ProcoreIssues.RFIs)
            {
                procoreItemId = Issue4Caster.Cast(procoreItem).Id;
            }
            else
            {
                return;
            }

            // Returns with nothing to push when the document issue has no related files.
            List<StoredFile2> relatedFiles = documentClient.GetRelationships(accountId, projectId, documentIssue.Id);
            if (relatedFiles == null || !relatedFiles.Any())
                return;

            foreach (StoredFile2 relatedFile in relatedFiles)
            {
                // The key prefers `Urn`, then `Id`, then an empty string.
                string syncKey = string.IsNullOrEmpty(relatedFile.Urn)
                    ? (relatedFile.Id ?? string.Empty)
                    : relatedFile.Urn;

                if (sif.SyncedAttachmentIds.Contains(syncKey))
                    continue;
                // The id is checked after the key lookup, so a file without an id is skipped even
                // when it has a `Urn`.
                if (string.IsNullOrEmpty(relatedFile.Id))
                    continue;

                string fileName = string.IsNullOrEmpty(relatedFile.Name) ? StringTable2.Get(9358) : relatedFile.Name;
                fileName = HttpHelpers.SanitizeFileName(fileName);
                // Each file gets its own GUID-named subfolder, so the sanitized original name can
                // be used unchanged without colliding.
                string tempFolder = Path.Combine(Path.GetTempPath(), StringTable2.Get(9589),
                    Guid.NewGuid().ToString(StringTable2.Get(9636)));
                Directory.CreateDirectory(tempFolder);
                string localFilePath = Path.Combine(tempFolder, fileName);

                try
                {
                    // `DeleteItem` receives the file id and the local path before
                    // `UploadAttachment` reads that path.
                    documentClient.DeleteItem(relatedFile.Id, localFilePath);
                    // The returned upload id is attached to the item through the call that matches
                    // its type.
                    string uploadId = procoreClient.UploadAttachment(procoreProjectId, localFilePath);
                    if (issueType == ProcoreIssues.PunchList)
                    {
                        procoreClient.Accounts.AddTagToItem(procoreProjectId, procoreItemId, uploadId);
                    }
                    else if (issueType == ProcoreIssues.RFIs)
                    {
                        procoreClient.Accounts.AddTagToObservation(procoreProjectId, procoreItemId, uploadId);
                    }
                    // The key is recorded only after the attach call returns, so a failed upload
                    // or attach is tried again later.
                    sif.SyncedAttachmentIds.Add(syncKey);
                    logger.LogFormat(Severity.Info, StringTable2.Get(9639),
                        relatedFile.Name, documentIssue.Title ?? documentIssue.Id, issueType, procoreItemId);
                }
                catch (Exception ex)
                {
                    logger.LogFormat(Severity.Error, StringTable2.Get(9769), relatedFile.Name, ex.Message);
                }
                finally
                {
                    // Only the temp file is removed here, on success or failure.
                    if (File.Exists(localFilePath))
                    {
                        File.Delete(localFilePath);
                    }
                }
            }
        }
    }
}
