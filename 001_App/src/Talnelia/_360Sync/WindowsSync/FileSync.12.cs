/*
 * Copies the items of one sync mapping from a source to a destination and counts the outcome of
 * each row. SyncFolderFiles reads the candidate items from the source, which is either an
 * attachment handler listing files or a Procore connection listing pages. It collects the source
 * budget item names into a set that ignores case, and it loads the destination's existing items
 * once before the loop. Each candidate is named with ResolveItemName, gets its own folder log
 * entry and goes to ProcessFileItem, which picks the sync routine for the destination's kind.
 * Small helpers format and parse dates in one fixed invariant pattern and check whether a line
 * item has a code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using App;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using WelvaVia.Logging;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        /// <summary>
        // Build the display name for a sync row: the budget item path or name,
        // or the line item's WBS code name when it has a code.
        // </summary>
        private string ResolveItemName(
            BudgetItem2 budgetItem,
            PayAppLineItem lineItem)
        {
            // A budget item wins when both arguments are set, and its code is tried before its
            // name, so an item with code "A.1" and name "Site works" shows as "A.1".
            if (budgetItem != null)
            {
                return budgetItem.Code
                    ?? budgetItem.Name
                    ?? "(unknown item)";
            }
            else if (lineItem != null)
            {
                // The null-conditional gives null when WbsCode is missing, and the emptiness check
                // below treats that the same as an empty code.
                var code = lineItem.WbsCode?.Code;
                if (!string.IsNullOrEmpty(code))
                {
                    // The code only decides this branch; the text returned is FullName, which is
                    // not checked here and may differ from the code.
                    return lineItem.WbsCode.FullName;
                }
                return "(unknown item)";
            }
            // Reached when both arguments are null, so the caller gets a placeholder instead of
            // null.
            return "(unknown item)";
        }

        /// <summary>
        // Check whether a line item carries a WBS code, or else a cost code.
        // </summary>
        private (bool hasCode, string message) GetSyncFileStatus(
            PayAppLineItem item)
        {
            // The cost code is tried only when the WBS code is null; an empty WBS code string
            // skips the cost code and is reported as having no code.
            var code = item.WbsCode?.Code;
            if (code == null)
            {
                code = item.CostCode?.Code;
            }
            if (string.IsNullOrEmpty(code))
            {
                // A false hasCode comes with a placeholder message, while an item with a code gets
                // a null message.
                return (hasCode: false, message: "(not yet computed)");
            }

            return (hasCode: true, message: null);
        }

        /// <summary>
        // Format a DateTime? for display.
        // </summary>
        private string FormatNullableDate(DateTime? value)
        {
            if (!value.HasValue)
            {
                return null;
            }
            // Invariant culture keeps digits and separators fixed whatever the thread culture is,
            // and the value is written with no time zone conversion, in the same pattern
            // ParseNullableDate reads.
            return value.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        // Format a DateTime? for display.
        // </summary>
        private string FormatNullableDateValue(DateTime? value)
        {
            // The null handling and pattern match FormatNullableDate, so both give the same string
            // for the same input.
            if (!value.HasValue)
            {
                return null;
            }
            return value.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        // Parse a stored date string in invariant format ("yyyy-MM-dd HH:mm:ss").
        // </summary>
        private DateTime? ParseNullableDate(string value)
        {
            // Null and empty input both mean that no date is stored.
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            DateTime utcValue;
            // The exact pattern rejects any other layout, such as text with fractional seconds or
            // a 'T' separator; AssumeUniversal reads the zoneless text as UTC, and
            // AdjustToUniversal keeps the result in UTC instead of local time.
            if (DateTime.TryParseExact(
                    value,
                    "yyyy-MM-dd HH:mm:ss",
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal,
                    out utcValue))
            {
                return utcValue;
            }
            // An unparseable string gives null rather than an exception, so a malformed stored
            // value looks the same as a missing one.
            return null;
        }

        /// <summary>
        /// Syncs every source item of a mapping into the destination and counts the outcome.
        /// </summary>
        /// <param name="sourceEntity">The source connection the items are read from</param>
        /// <param name="destinationEntity">The destination connection the items are written to</param>
        /// <param name="mapping">The mapping object from configurations</param>
        /// <param name="magiclink">The source id used to select the source items</param>
        /// <param name="submappingSubEntity">The destination id used to select the destination items</param>
        /// <param name="folderLog">The log writer for this folder</param>
        /// <param name="destinationPath">The destination path</param>
        /// <returns></returns>
        private ContractSyncCounts SyncFolderFiles(
            object sourceEntity,
            object destinationEntity,
            ConfigFileSyncMapping mapping,
            string magiclink,
            string submappingSubEntity,
            FileSyncFolderLogWriter folderLog,
            string destinationPath)
        {
            var result = new ContractSyncCounts();
            List<object> candidateEntities = new List<object>();

            // Only these two source kinds are recognised; any other sourceEntity leaves the list
            // empty, and the method then returns zero counts without logging.
            var asAttachmentHandler = sourceEntity as AttachmentHandlerBase;
            if (asAttachmentHandler != null)
            {
                var sourceItems = asAttachmentHandler.Connection.ListFiles(
                    mapping.Source.ProjectId,
                    magiclink);
                candidateEntities.AddRange(sourceItems.Cast<object>());
            }
            else
            {
                var asConnection = sourceEntity as ProcoreSyncConnection;
                if (asConnection != null)
                {
                    // Both ids must be numeric. long.Parse throws here, outside the per-item try
                    // block, so a bad project id or magiclink ends the whole call instead of
                    // adding to the skipped count.
                    var sourceLineItems = asConnection.Connection.Organisations.ListPages(
                        long.Parse(mapping.Source.ProjectId),
                        long.Parse(magiclink));
                    candidateEntities.AddRange(sourceLineItems.Cast<object>());
                }
            }

            // Only budget items add names, and case is ignored, so "Roof" and "ROOF" are stored
            // once; the set goes to ProcessConnectionSync through ProcessFileItem.
            var existingNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var candidateEntity in candidateEntities)
            {
                var budgetItem = candidateEntity as BudgetItem2;
                if (budgetItem != null)
                {
                    if (!string.IsNullOrEmpty(budgetItem.Name))
                    {
                        existingNames.Add(budgetItem.Name);
                    }
                }
            }

            // Which list is filled depends on the destination kind, and both stay null for an
            // unrecognised destination; each is loaded once, so every item is matched against the
            // same listing.
            List<BudgetItem2> destinationBudgetItems = null;
            List<PayAppLineItem> destinationLineItems = null;

            var destinationHandler = destinationEntity as AttachmentHandlerBase;
            if (destinationHandler != null)
            {
                destinationBudgetItems = destinationHandler.Connection.ListFiles(
                    mapping.Destination.ProjectId,
                    submappingSubEntity).ToList();
            }
            else
            {
                var destinationConnection = destinationEntity as ProcoreSyncConnection;
                if (destinationConnection != null)
                {
                    // As on the source side, non-numeric ids throw here before any item is
                    // processed.
                    destinationLineItems = destinationConnection.Connection.Organisations.ListPages(
                        long.Parse(mapping.Destination.ProjectId),
                        long.Parse(submappingSubEntity)).ToList();
                }
            }

            if (candidateEntities.Count > 0)
            {
                logger.Info(string.Format("Syncing into {0}: {1} items.", destinationPath, candidateEntities.Count));
            }

            foreach (var candidateEntity in candidateEntities)
            {
                // Total goes up before the attempt, so rows that later fail are counted too.
                result.Total++;
                // At most one of these casts succeeds for a given object, and the callees branch
                // on which one is set.
                var budgetItem = candidateEntity as BudgetItem2;
                var lineItem = candidateEntity as PayAppLineItem;
                var filePath = ResolveItemName(budgetItem, lineItem);
                // The log entry is opened before the try block, so a failure here is not counted
                // as skipped and ends the method.
                var logEntryWriter = folderLog.LogFile(filePath, 0, null);

                try
                {
                    // existingNames is the same set on every pass, so any name a callee adds to it
                    // is seen by later rows.
                    var id = ProcessFileItem(
                        budgetItem,
                        lineItem,
                        destinationEntity,
                        mapping,
                        submappingSubEntity,
                        destinationBudgetItems,
                        destinationLineItems,
                        destinationPath,
                        filePath,
                        existingNames,
                        candidateEntities
                    );

                    // The counts are passed by reference, so whatever RecordFileOutcome writes to
                    // them reaches result.
                    RecordFileOutcome(
                        logEntryWriter,
                        id,
                        ref result
                    );
                }
                catch (Exception ex)
                {
                    // Exceptions from the item sync or from recording its outcome both land here,
                    // so one bad row does not stop the rows after it.
                    logger.Error("FileSync mapping row failed. File: " + filePath
                        + ", LogPath: " + destinationPath
                        + ", Exception: " + ExceptionUtilities.FormatExceptionForBlog(ex));

                    logEntryWriter.MarkTerminalStatus(FileSyncFileTerminalStatus.UnknownError);
                    // A failed row counts as skipped, because there is no separate error count.
                    result.Skipped++;
                }
                finally
                {
                    // Runs on both paths and closes the row's log entry after its terminal status
                    // has been set.
                    if (logEntryWriter != null)
                    {
                        logEntryWriter.Dispose();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Hands a single source item to the sync routine of the destination's kind.
        /// </summary>
        /// <returns>Id of the synced element</returns>
        private string ProcessFileItem(
                BudgetItem2 budgetItem,
                PayAppLineItem lineItem,
                object destinationEntity,
                ConfigFileSyncMapping mapping,
                string submappingSubEntity,
                List<BudgetItem2> destinationBudgetItems,
                List<PayAppLineItem> destinationLineItems,
                string destinationPath,
                string itemName,
                HashSet<string> existingNames,
                List<object> candidateEntities)
        {
            // Attachment handlers are checked first, and each routine gets only the destination
            // list that SyncFolderFiles loaded for that kind.
            var destinationHandler = destinationEntity as AttachmentHandlerBase;
            if (destinationHandler != null)
            {
                return ProcessFileSync(
                    budgetItem,
                    lineItem,
                    destinationHandler,
                    mapping,
                    submappingSubEntity,
                    destinationBudgetItems,
                    destinationPath,
                    itemName);
            }

            // Connection destinations also get the name set and every candidate, which the handler
            // path does not receive.
            var destinationConnection = destinationEntity as ProcoreSyncConnection;
            if (destinationConnection != null)
            {
                return ProcessConnectionSync(
                    budgetItem,
                    lineItem,
                    destinationConnection,
                    mapping,
                    submappingSubEntity,
                    destinationLineItems,
                    destinationPath,
                    itemName,
                    existingNames,
                    candidateEntities);
            }

            // An unrecognised destination syncs nothing, and RecordFileOutcome receives this empty
            // id.
            return string.Empty;
        }
    }
}
