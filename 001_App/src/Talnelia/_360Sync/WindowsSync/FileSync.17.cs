/*
 * Copies the items of one folder to another for a configured mapping, where each side is either an
 * attachment handler or a sync connection, told apart by a runtime type check. Source items are
 * read once, then for each item the destination is queried, a match is looked for, and a new entry
 * is written only when none is found. Every item gets its own file log record with a terminal
 * status, and the counters kept across the loop decide the folder log's final status. An error on
 * one item is caught and counted so the loop goes on, while errors outside the loop are logged and
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        /// <summary>
        /// Source and destination are typed as object and only AttachmentHandlerBase and
        /// ProcoreSyncConnection are acted on; a source of any other type yields no items, and a
        /// destination of any other type makes no writes. The folder log writer is set to a
        /// terminal status here but is not disposed, so the caller keeps ownership of it.
        /// </summary>
        private void SyncFolder(object source, object destination, ConfigFileSyncMapping configFileSyncMapping, FileSyncFolderLogWriter fileSyncFolderLogWriter)
        {
            // These counters decide the folder status at the end. Each item is added to the total
            // before any work, but it lands in success or fail only if a branch below marks it. An
            // item that reaches no branch, for example because the destination is of neither
            // handled type, is counted in the total alone.
            int totalFilesToProcess = 0;
            int totalSuccessFilesProcessed = 0;
            int totalFailFilesProcessed = 0;

            logger.Info($"ProcessFileSync : FileTransfer for EnvironmentMapping {configFileSyncMapping.Name}");

            try
            {
                // Holds Contact items from a handler source or UserAccount3 items from a
                // connection source as plain objects, so the type checks in the loop choose the
                // branch per item.
                List<object> sourceFolderFiles = new List<object>();

                AttachmentHandlerBase sourceHandler = source as AttachmentHandlerBase;
                if (null != sourceHandler)
                {
                    List<Contact> sourceFiles = sourceHandler.GetHandles(configFileSyncMapping.Source.FolderId);
                    sourceFolderFiles.AddRange(sourceFiles.Cast<object>());
                }
                else
                {
                    ProcoreSyncConnection sourceConnection = source as ProcoreSyncConnection;
                    if (null != sourceConnection)
                    {
                        // long.Parse throws on a non-numeric or out-of-range folder id; here that
                        // happens outside the per-item try, so it reaches the outer catch and is
                        // rethrown before any folder status is set.
                        IEnumerable<UserAccount3> sourceFolders = sourceConnection.GetFolders(long.Parse(configFileSyncMapping.Source.FolderId));
                        sourceFolderFiles.AddRange(sourceFolders.Cast<object>());
                    }
                }

                // Logged before the loop, so the count shows how many items were read even when
                // the method stops early on a missing destination path.
                logger.Info($"ProcessFileSync : count of source files {sourceFolderFiles.Count}");

                foreach (object sourceFolderFile in sourceFolderFiles)
                {
                    totalFilesToProcess = totalFilesToProcess + 1;
                    string sourceOriginalPath = string.Empty;
                    // The item's name becomes the path of its file log record; both source types
                    // expose Name, so the path is filled for every item the source lists.
                    Contact sourceContact = sourceFolderFile as Contact;
                    if (sourceContact != null)
                    {
                        sourceOriginalPath = sourceContact.Name;
                    }
                    else
                    {
                        UserAccount3 sourceAccount = sourceFolderFile as UserAccount3;
                        if (sourceAccount != null)
                        {
                            sourceOriginalPath = sourceAccount.Name;
                        }
                    }

                    // The file log is opened with no status before any work starts, so a record
                    // exists even if processing throws. The finally block disposes it after each
                    // item.
                    FileSyncFileLogWriter fileSyncFileLogWriter = fileSyncFolderLogWriter.LogFile(sourceOriginalPath, 0);

                    try
                    {
                        AttachmentHandlerBase destinationHandler = destination as AttachmentHandlerBase;
                        if (null != destinationHandler)
                        {
                            FileMatcher fileMatcher = new FileMatcher();
                            // The destination infos are fetched again for every item, inside the
                            // per-item try, so a failure here is counted against that item only.
                            List<HubUserInfo> destinationInfos = destinationHandler.GetInfos(configFileSyncMapping.Destination.ProjectId);
                            // The destination location is the label of the first info that the
                            // cached matching predicate accepts, or null when none does.
                            string destinationLocation = destinationInfos.Where(DelegateCache.Instance.IsMatchingEntry).Select(DelegateCache.Instance.EntryLabel).FirstOrDefault();
                            // The return leaves the whole method, not just this item: the folder
                            // is marked NotFound, the finally below still disposes this item's
                            // log, later items are not processed, and the status block after the
                            // loop is skipped.
                            if (string.IsNullOrEmpty(destinationLocation))
                            {
                                logger.Error("Folder Path not found on destination");
                                fileSyncFolderLogWriter.MarkTerminalStatus(FileSyncFolderTerminalStatus.NotFound);
                                return;
                            }

                            List<Contact> destinationFiles = destinationHandler.GetHandles(configFileSyncMapping.Destination.FolderId);

                            // Only a UserAccount3 item sets SourceFile; a handler source yields
                            // only Contact items, so this branch runs only when a connection
                            // source feeds a handler destination.
                            fileMatcher.SourceFile = sourceFolderFile as UserAccount3;
                            if (fileMatcher.SourceFile != null)
                            {
                                bool matchedInfo = destinationInfos.Any(fileMatcher.MatchesSourceInfo);
                                bool matchedFile = destinationFiles.Any(fileMatcher.MatchesSourceContact);
                                Contact destinationFile = destinationFiles.FirstOrDefault(fileMatcher.IsSourceContact);

                                // With neither an info match nor a file match, a handle is stored
                                // in the project, and because matchedFile is then false the else
                                // branch below also writes a new file into the folder, so one item
                                // leads to two writes.
                                if (!matchedInfo && !matchedFile)
                                {
                                    Contact newHandle = new Contact
                                    {
                                        Name = fileMatcher.SourceFile.Name,
                                        Path = fileMatcher.SourceFile.Path,
                                        Date = fileMatcher.SourceFile.Date,
                                        Size = fileMatcher.SourceFile.Size,
                                        Author = fileMatcher.SourceFile.Author,
                                        Checksum = fileMatcher.SourceFile.Checksum,
                                        Version = fileMatcher.SourceFile.Version
                                    };
                                    destinationHandler.StoreHandle(configFileSyncMapping.Destination.ProjectId, newHandle);
                                }

                                // An existing file counts as success; it is linked only when the
                                // destination copy has no link and the source item has one.
                                if (matchedFile)
                                {
                                    if (destinationFile.Link == null && fileMatcher.SourceFile.Link != null)
                                    {
                                        List<CompanyInfo> destinationRanges = destinationHandler.GetItemsByRange(configFileSyncMapping.Destination.ProjectId, configFileSyncMapping.Destination.FolderId);
                                        // The Any check gates the lookup, so CheckEntry is called
                                        // only when at least one range in the destination project
                                        // folder matches the source.
                                        if (destinationRanges.Any(fileMatcher.MatchesSourceRange))
                                        {
                                            CompanyInfo destinationRange = destinationRanges.FirstOrDefault(fileMatcher.IsSourceRange);
                                            destinationHandler.CheckEntry(configFileSyncMapping.Destination.FolderId, destinationFile.Id, destinationRange.Id);
                                        }
                                    }

                                    logger.Info($"Destination : {sourceOriginalPath} exists");
                                    fileSyncFileLogWriter.MarkTerminalStatus(FileSyncFileTerminalStatus.Success);
                                    totalSuccessFilesProcessed = totalSuccessFilesProcessed + 1;
                                }
                                else
                                {
                                    // The new file carries only name, path, date, the resolved
                                    // location and one permission entry with empty pattern and
                                    // operation; size, author, checksum and version are copied
                                    // into the stored handle above but not into this file.
                                    Contact newFile = new Contact
                                    {
                                        Name = fileMatcher.SourceFile.Name,
                                        Path = fileMatcher.SourceFile.Path,
                                        Date = fileMatcher.SourceFile.Date,
                                        Location = destinationLocation,
                                        Permissions = new List<ProductAccess>
                                        {
                                            new ProductAccess { Pattern = "", Operation = "" }
                                        }
                                    };
                                    destinationHandler.WrapResult(configFileSyncMapping.Destination.FolderId, newFile);

                                    logger.Info($"Destination : {sourceOriginalPath} transferred");
                                    fileSyncFileLogWriter.MarkTerminalStatus(FileSyncFileTerminalStatus.Success);
                                    totalSuccessFilesProcessed = totalSuccessFilesProcessed + 1;
                                }
                            }

                            // Contact items, which come from a handler source, take this branch;
                            // matching uses MatchesTargetContact alone and no link is added to an
                            // existing file.
                            fileMatcher.TargetFile = sourceFolderFile as Contact;
                            if (fileMatcher.TargetFile != null)
                            {
                                if (destinationFiles.Any(fileMatcher.MatchesTargetContact))
                                {
                                    logger.Info($"Destination : {sourceOriginalPath} exists");
                                    fileSyncFileLogWriter.MarkTerminalStatus(FileSyncFileTerminalStatus.Success);
                                    totalSuccessFilesProcessed = totalSuccessFilesProcessed + 1;
                                }
                                else
                                {
                                    Contact newFile = new Contact
                                    {
                                        Name = fileMatcher.TargetFile.Name,
                                        Path = fileMatcher.TargetFile.Path,
                                        Date = fileMatcher.TargetFile.Date,
                                        Location = destinationLocation,
                                        Permissions = new List<ProductAccess>
                                        {
                                            new ProductAccess { Pattern = "", Operation = "" }
                                        }
                                    };
                                    destinationHandler.WrapResult(configFileSyncMapping.Destination.FolderId, newFile);

                                    logger.Info($"Destination : {sourceOriginalPath} transferred");
                                    fileSyncFileLogWriter.MarkTerminalStatus(FileSyncFileTerminalStatus.Success);
                                    totalSuccessFilesProcessed = totalSuccessFilesProcessed + 1;
                                }
                            }
                        }
                        else
                        {
                            ProcoreSyncConnection destinationConnection = destination as ProcoreSyncConnection;
                            if (null != destinationConnection)
                            {
                                // For a connection destination the folder id is parsed again for
                                // each item; a parse failure here is inside the per-item try, so
                                // it is counted as a failure of that item and repeats for every
                                // item.
                                FolderMatcher folderMatcher = new FolderMatcher();
                                IEnumerable<UserAccount3> destinationFolders = destinationConnection.GetFolders(long.Parse(configFileSyncMapping.Destination.FolderId));

                                // A UserAccount3 item is compared only with the destination's
                                // folders; when none matches, a new entry with name, path and date
                                // is created through GetItem under the destination folder id.
                                folderMatcher.SourceFolder = sourceFolderFile as UserAccount3;
                                if (folderMatcher.SourceFolder != null)
                                {
                                    if (destinationFolders.Any(folderMatcher.MatchesSourceFolder))
                                    {
                                        logger.Info($"Destination : {sourceOriginalPath} exists");
                                        fileSyncFileLogWriter.MarkTerminalStatus(FileSyncFileTerminalStatus.Success);
                                        totalSuccessFilesProcessed = totalSuccessFilesProcessed + 1;
                                    }
                                    else
                                    {
                                        ContactInfo newFolder = new ContactInfo
                                        {
                                            Name = folderMatcher.SourceFolder.Name,
                                            Path = folderMatcher.SourceFolder.Path,
                                            Date = folderMatcher.SourceFolder.Date
                                        };
                                        destinationConnection.GetItem(long.Parse(configFileSyncMapping.Destination.FolderId), newFolder);

                                        logger.Info($"Destination : {sourceOriginalPath} transferred");
                                        fileSyncFileLogWriter.MarkTerminalStatus(FileSyncFileTerminalStatus.Success);
                                        totalSuccessFilesProcessed = totalSuccessFilesProcessed + 1;
                                    }
                                }

                                // For a Contact item both the folders and the files of the
                                // destination folder are listed; matchedFolder chooses between the
                                // existing and new paths, and matchedFile decides whether a link
                                // or a parent id is set.
                                folderMatcher.TargetFolder = sourceFolderFile as Contact;
                                if (folderMatcher.TargetFolder != null)
                                {
                                    bool matchedFolder = destinationFolders.Any(folderMatcher.MatchesTargetFolder);
                                    IEnumerable<Company2> destinationFiles = destinationConnection.GetFiles(long.Parse(configFileSyncMapping.Destination.FolderId));
                                    bool matchedFile = destinationFiles.Any(folderMatcher.MatchesTargetFile);

                                    if (matchedFolder)
                                    {
                                        UserAccount3 destinationFolder = destinationFolders.FirstOrDefault(folderMatcher.IsTargetFolder);
                                        // A link is added only when all three hold: the
                                        // destination folder has no link, the source item's link
                                        // is non-empty, and a destination file matches; otherwise
                                        // the existing folder is counted as success unchanged.
                                        if (destinationFolder.Link == null)
                                        {
                                            if (!string.IsNullOrEmpty(folderMatcher.TargetFolder.Link))
                                            {
                                                if (matchedFile)
                                                {
                                                    Company2 destinationFile = destinationFiles.First(folderMatcher.IsTargetFile);
                                                    destinationConnection.HasChild(long.Parse(configFileSyncMapping.Destination.FolderId), destinationFolder.Id, destinationFile.Id);
                                                }
                                            }
                                        }

                                        logger.Info($"Destination : {sourceOriginalPath} exists");
                                        fileSyncFileLogWriter.MarkTerminalStatus(FileSyncFileTerminalStatus.Success);
                                        totalSuccessFilesProcessed = totalSuccessFilesProcessed + 1;
                                    }
                                    else
                                    {
                                        // Name is written to both Name and DisplayName, and
                                        // Content uses Details' string form or an empty string
                                        // when Details is null, so Content is never null.
                                        ContactInfo newFile = new ContactInfo
                                        {
                                            Name = folderMatcher.TargetFolder.Name,
                                            DisplayName = folderMatcher.TargetFolder.Name,
                                            Path = folderMatcher.TargetFolder.Path,
                                            Date = folderMatcher.TargetFolder.Date,
                                            Key = folderMatcher.TargetFolder.Key,
                                            Owner = folderMatcher.TargetFolder.Owner,
                                            Status = folderMatcher.TargetFolder.Status,
                                            Content = folderMatcher.TargetFolder.Details?.ToString() ?? string.Empty,
                                            Description = folderMatcher.TargetFolder.Description
                                        };

                                        // ParentId is set only when a matching file exists, taking
                                        // the id of the first file accepted by FindTargetFile;
                                        // without a match the entry is created with no parent id.
                                        if (matchedFile)
                                        {
                                            Company2 destinationFile = destinationFiles.First(folderMatcher.FindTargetFile);
                                            newFile.ParentId = destinationFile.Id;
                                        }

                                        destinationConnection.GetItem(long.Parse(configFileSyncMapping.Destination.FolderId), newFile);

                                        logger.Info($"Destination : {sourceOriginalPath} transferred");
                                        fileSyncFileLogWriter.MarkTerminalStatus(FileSyncFileTerminalStatus.Success);
                                        totalSuccessFilesProcessed = totalSuccessFilesProcessed + 1;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception processFileSyncException)
                    {
                        // A check-out error is first marked FileInUse and then, since there is no
                        // else, also marked UnknownError by the lines after it; both calls are
                        // made in that order and the item counts as a failure either way.
                        if (processFileSyncException.Message.Contains("File requires check-out"))
                        {
                            logger.Warn("Exception Inner Exception ProcessFileSync(). File requires check-out");
                            fileSyncFileLogWriter.MarkTerminalStatus(FileSyncFileTerminalStatus.FileInUse);
                        }
                        logger.Warn($"Exception Inner ProcessFileSync() {processFileSyncException.Message}");
                        fileSyncFileLogWriter.MarkTerminalStatus(FileSyncFileTerminalStatus.UnknownError);
                        totalFailFilesProcessed = totalFailFilesProcessed + 1;
                    }
                    finally
                    {
                        // Runs for every item, including after the early return above, so each
                        // per-item log record is disposed before the next item or before the
                        // method exits.
                        if (null != fileSyncFileLogWriter)
                        {
                            fileSyncFileLogWriter.Dispose();
                        }
                    }
                }

                // Worked examples: zero items gives 0 == 0 and Success; 3 items with 2 successes
                // and 1 failure gives PartialSuccess; 3 items with 2 successes, 0 failures and one
                // item that reached no branch gives Failed, because failures must be above zero
                // for PartialSuccess; 3 failures gives Failed.
                if (totalSuccessFilesProcessed == totalFilesToProcess)
                {
                    fileSyncFolderLogWriter.MarkTerminalStatus(FileSyncFolderTerminalStatus.Success);
                }
                else if (totalSuccessFilesProcessed > 0 && totalFailFilesProcessed > 0)
                {
                    fileSyncFolderLogWriter.MarkTerminalStatus(FileSyncFolderTerminalStatus.PartialSuccess);
                }
                else
                {
                    fileSyncFolderLogWriter.MarkTerminalStatus(FileSyncFolderTerminalStatus.Failed);
                }

            }
            catch (Exception processFileSyncException)
            {
                // The bare throw rethrows with the original stack trace; on this path no folder
                // status is set here, while items logged so far keep their own status.
                logger.Error($"Top Error ProcessFileSync : {processFileSyncException.Message}");
                throw;
            }
        }

    }
}
