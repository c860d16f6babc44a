/*
 * Copies the files of one folder to a destination folder, where each side is either an attachment
 * handler or a sync connection, and records the outcome of each file and of the folder in log
 * writers. SyncFolder2 first lists the source files sorted by path, then for each one checks the
 * destination by exact name and creates only the missing ones. Each file gets its own log writer
 * from the folder's writer, which is disposed after that file. Success, skip and error counts then
 * decide the folder's final status. IsIgnoredFile and SetConnections use the shared ignoredNames,
 * reservedNames and device members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;
using Talnelia._360Sync.Platform.Extension;
using WelvaVia;
using WelvaVia.Logging;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : Platform.Extension.IIntegration
    {
        /// <summary>
        /// Blank names are never ignored; a name is ignored if it is in ignoredNames or ends with
        /// any reservedNames entry, compared case-insensitively, so a suffix ".tmp" would match
        /// "Report.TMP".
        /// </summary>
        private static bool IsIgnoredFile(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
                return false;

            if (ignoredNames.Contains(fileName))
                return true;

            return reservedNames.Any(p => fileName.EndsWith(p, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Assigns the given array to the device, replacing any earlier connections.
        /// </summary>
        public void SetConnections(IIntegrationConnection[] connections)
        {
            device.Connections = connections;
        }

        /// <summary>
        /// Rethrows any failure that happens outside the per-file loop, such as listing the source;
        /// in that case the folder status is not marked.
        /// </summary>
        private void SyncFolder2(object item, object clientFolder, ConfigFileSyncMapping map, FileSyncFolderLogWriter folderFlw)
        {
            int totalCount = 0;
            int successCount = 0;
            int errorCount = 0;

            logger.Info(nameof(SyncFolder2) + ": " + ConvertSyncStep.GetSyncStepLog(map));
            try
            {
                // Stays empty if the source is neither supported type, which leaves totalCount at
                // 0 so the folder is later marked Success.
                List<object> folderFiles = new List<object>();

                AttachmentHandlerBase sourceHandler = item as AttachmentHandlerBase;
                if (sourceHandler != null)
                {
                    string searchPath = map.Source.FolderId;
                    // Sorting on Address + "/" + Name processes files in path order rather than in
                    // the handler's order.
                    List<CompanyInfo> files = sourceHandler.GetItemsByRange(searchPath, map.Source.ProjectId).OrderBy(x => x.Address + "/" + x.Name).ToList();
                    folderFiles.AddRange(files.Cast<object>());
                }
                else
                {
                    ProcoreSyncConnection sourceConnection = item as ProcoreSyncConnection;
                    if (sourceConnection != null)
                    {
                        // long.Parse throws on a non-numeric project id; here that reaches the
                        // outer catch and aborts the whole folder.
                        List<Company2> files = sourceConnection.GetFiles(long.Parse(map.Source.ProjectId)).OrderBy(x => x.DirMetadata + "/" + x.Name).ToList();
                        folderFiles.AddRange(files.Cast<object>());
                    }
                }

                logger.Info(nameof(SyncFolder2) + " Folder File(s): \r\n" + folderFiles.Count);

                foreach (object _file in folderFiles)
                {
                    // Counted before the try, so every listed item counts toward the total even
                    // when it is neither skipped nor created.
                    totalCount += 1;

                    // Stays empty for items of neither type, and that empty name is what the file
                    // log records.
                    string sourceName = "";
                    CompanyInfo sourceItem = _file as CompanyInfo;
                    if (sourceItem != null)
                    {
                        sourceName = sourceItem.Name;
                    }
                    else
                    {
                        Company2 sourceEntry = _file as Company2;
                        if (sourceEntry != null)
                        {
                            sourceName = sourceEntry.Name;
                        }
                    }

                    // The file log entry is opened before any destination work and is disposed in
                    // the finally block below.
                    FileSyncFileLogWriter flw = folderFlw.LogFile(sourceName, 0, string.Empty);

                    try
                    {
                        AttachmentHandlerBase targetHandler = clientFolder as AttachmentHandlerBase;
                        if (targetHandler != null)
                        {
                            string targetFolderId = map.Destination.FolderId;
                            // A blank destination folder id skips the file without counting a
                            // success or an error, so the folder cannot end as Success; with three
                            // files, two created and one skipped, it ends as Failed.
                            if (!string.IsNullOrWhiteSpace(targetFolderId))
                            {
                                string name = "";
                                string id = "";
                                string description = "";
                                string category = "";
                                string reference = "";
                                string itemKey = "";

                                CompanyInfo fileItem = _file as CompanyInfo;
                                if (fileItem != null)
                                {
                                    name = fileItem.Name;
                                    id = fileItem.Id;
                                }

                                // If an item matched both casts, these values would override the
                                // ones above because they are assigned last.
                                Company2 fileEntry = _file as Company2;
                                if (fileEntry != null)
                                {
                                    name = fileEntry.Name;
                                    id = fileEntry.Id.ToString();
                                    description = fileEntry.Description;
                                    category = fileEntry.Category;
                                    reference = fileEntry.Reference;
                                }

                                // Presence is an exact, case-sensitive name match against the
                                // destination range; only absent items are created.
                                if (!targetHandler.GetItemsByRange(targetFolderId, map.Destination.ProjectId).Any(x => x.Name == name))
                                {
                                    // A same-named item found by key is reused through its Id
                                    // instead of being created again.
                                    List<CompanyInfo> keyItems = targetHandler.GetItemsByKey(targetFolderId);
                                    bool exists = keyItems.Any(x => x.Name == name);
                                    if (exists)
                                    {
                                        itemKey = keyItems.FirstOrDefault(x => x.Name == name).Id;
                                    }

                                    Tuple<string, string, string, string, string, string> newItem;
                                    if (!exists)
                                    {
                                        // A blank source id is sent as "unknown"; the last tuple
                                        // element is the destination folder.
                                        newItem = new Tuple<string, string, string, string, string, string>(name, string.IsNullOrWhiteSpace(id) ? "unknown" : id, description, category, reference, targetFolderId);
                                        itemKey = targetHandler.GetItem(newItem).Id;
                                    }

                                    // Metadata is written for the reused or new item with the user
                                    // id taken from the destination project's user products.
                                    UserProducts products = targetHandler.GetUserProducts(map.Destination.ProjectId);
                                    targetHandler.SetFileMetadata(map.Destination.ProjectId, products.UserId, itemKey);

                                    logger.Info(nameof(SyncFolder2) + ": item '" + name + "' created.");
                                    flw.MarkTerminalStatus(FileSyncFileTerminalStatus.Success);
                                    successCount += 1;
                                }
                                else
                                {
                                    logger.Info(nameof(SyncFolder2) + ": item '" + name + "' already exists.");
                                    flw.MarkTerminalStatus(FileSyncFileTerminalStatus.NoSyncRequired);
                                    // An item that already exists counts as a success, so existing
                                    // items do not lower the folder status.
                                    successCount += 1;
                                }
                            }
                        }
                        else
                        {
                            // If the target is neither supported type, the file is counted but
                            // gets no terminal status here.
                            ProcoreSyncConnection targetConnection = clientFolder as ProcoreSyncConnection;
                            if (targetConnection != null)
                            {
                                string name = string.Empty;

                                Company2 fileEntry = _file as Company2;
                                if (fileEntry != null)
                                {
                                    name = fileEntry.Name;
                                }

                                // When both casts match, the CompanyInfo name wins because it is
                                // assigned last.
                                CompanyInfo fileItem = _file as CompanyInfo;
                                if (fileItem != null)
                                {
                                    name = fileItem.Name;
                                }

                                // A non-numeric destination project or folder id throws here,
                                // inside the per-file try, so only this file is marked
                                // UnknownError.
                                if (!targetConnection.GetFiles(long.Parse(map.Destination.ProjectId)).Any(x => x.Name == name))
                                {
                                    VendorProfile2 entry = new VendorProfile2
                                    {
                                        Name = name,
                                        ParentId = long.Parse(map.Destination.FolderId)
                                    };

                                    // Replaces the bare entry so that a CompanyInfo source also
                                    // carries its description, Trade as category, HubId as
                                    // reference and Id as external id.
                                    CompanyInfo copyItem = _file as CompanyInfo;
                                    if (copyItem != null)
                                    {
                                        entry = new VendorProfile2
                                        {
                                            Name = name,
                                            ParentId = long.Parse(map.Destination.FolderId),
                                            Description = copyItem.Description,
                                            Category = copyItem.Trade,
                                            Reference = copyItem.HubId,
                                            ExternalId = copyItem.Id
                                        };
                                    }

                                    Company2 created = targetConnection.GetChildEntry(long.Parse(map.Destination.ProjectId), entry);

                                    logger.Info(nameof(SyncFolder2) + ": file '" + name + "' created.");
                                    flw.MarkTerminalStatus(FileSyncFileTerminalStatus.Success);
                                    successCount += 1;
                                }
                                else
                                {
                                    logger.Info(nameof(SyncFolder2) + ": file '" + name + "' already exists.");
                                    flw.MarkTerminalStatus(FileSyncFileTerminalStatus.NoSyncRequired);
                                    successCount += 1;
                                }
                            }
                        }
                    }
                    catch (Exception exLoop)
                    {
                        // Only the message is logged; the loop continues with the next file.
                        logger.Error(nameof(SyncFolder2) + ": Failed to sync file - " + exLoop.Message);

                        flw.MarkTerminalStatus(FileSyncFileTerminalStatus.UnknownError);

                        errorCount += 1;
                    }
                    finally
                    {
                        // Disposing here closes each file's log entry whether the sync succeeded
                        // or threw.
                        if (flw != null)
                        {
                            flw.Dispose();
                        }
                    }
                }

                // For example, 5 files with 5 successes gives Success, 3 successes and 2 errors
                // gives PartialSuccess, and 0 successes gives Failed.
                if (successCount == totalCount)
                {
                    folderFlw.MarkTerminalStatus(FileSyncFolderTerminalStatus.Success);
                }
                else if (successCount > 0 && errorCount > 0)
                {
                    folderFlw.MarkTerminalStatus(FileSyncFolderTerminalStatus.PartialSuccess);
                }
                else
                {
                    // Also reached when successes fall short only through skipped files and no
                    // errors occurred.
                    folderFlw.MarkTerminalStatus(FileSyncFolderTerminalStatus.Failed);
                }
            }
            catch (Exception ex)
            {
                logger.Error(nameof(SyncFolder2) + ": Failed to process folder items - " + ex.Message);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }
    }
}
