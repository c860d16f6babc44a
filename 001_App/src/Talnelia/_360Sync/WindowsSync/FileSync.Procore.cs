using System;
using System.Collections.Generic;
using System.Linq;
using App;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync
    {
        /// <summary>
        /// Root element names FindAllowedRootElement looks for in an XML file.
        /// </summary>
        private static readonly HashSet<string> allowedElementNames = new HashSet<string>();

        /// <summary>
        /// Renames the index entry of a synced file, so the next run finds the file under the
        /// name that carries its remote id and stamp.
        /// </summary>
        internal static void UpdateEntry(string fileKey, string newName, FileSyncInfo info)
        {
            info.SyncIndex.GetOrAddProject(info.IndexFileName).UpdateFileKey(fileKey, newName);
        }

        /// <summary>
        /// Records the remote id a synced file is stored under in its index entry.
        /// </summary>
        internal static void AssignId(FileSyncInfo info, string remoteId)
        {
            info.SyncIndex.GetOrAddProject(info.IndexFileName).GetOrAddFile(info.SourceFileName, out bool found).DestinationFileId = remoteId;
        }

        /// <summary>
        /// Runs the step, once more after a timeout; any other failure, or a second timeout, is
        /// logged with the step's description and thrown.
        /// </summary>
        private T ExecuteWithRetry<T>(Func<T> step, string description)
        {
            try
            {
                return step();
            }
            catch (Exception e) when (IsTransientFailure(e))
            {
                logger.Warn(description + " " + e.Message);
                return step();
            }
        }

        /// <summary>
        /// A commitment's attachments get a pass of their own after its items.
        /// </summary>
        private bool HasPendingFiles(object sourceEndpoint, ConfigFileSyncMapping mapping, string id, ContractSyncEntry entry)
        {
            return entry.ProcoreContract != null && entry.ProcoreContract.Attachments != null && entry.ProcoreContract.Attachments.Count > 0;
        }

        /// <summary>
        /// The mapping a contract migration runs for.
        /// </summary>
        /// <summary>
        /// Text joined after a value by JoinWithSourceLabel and compared by IsInSyncRoot. The
        /// original value is not known; it is left empty, so JoinWithSourceLabel returns the value
        /// itself.
        /// </summary>
        internal static string SourceLabel = string.Empty;

        /// <summary>
        /// The path a file entry is synced under: its file name as stored on the entry.
        /// </summary>
        private static string GetFilePath(FileEntry4 entry)
        {
            return entry.FileName;
        }

        /// <summary>
        /// The entry's file name with backslashes turned into forward slashes, for example
        /// "a\b.pdf" becomes "a/b.pdf". A null entry throws NullReferenceException.
        /// </summary>
        internal static string ToUnixPath(FileEntry4 entry)
        {
            string name = entry.FileName;
            return name == null ? null : name.Replace('\\', '/');
        }

        /// <summary>
        /// What one item's sync left behind: PrimaryFlag is passed on as the refresh flag of the
        /// existence check, SecondaryFlag is set when the source file is missing.
        /// </summary>
        internal struct ItemSyncResult
        {
            public bool PrimaryFlag;
            public bool SecondaryFlag;
        }

        /// <summary>
        /// Writes one budget entry to the Procore project of the mapping as a budget line. The
        /// line is keyed by the WBS code SyncFile finds or creates for the entry: an existing line
        /// with the same amount gives "Skipped", a changed amount is updated and a missing line is
        /// created, both giving "Success". A code id of zero or less (an early exit of SyncFile)
        /// gives an empty result, which the caller counts as a failure.
        /// </summary>
        private string SyncBudgetLineItems(ProcoreSyncConnection connection, ConfigFileSyncMapping mapping, BudgetSyncEntry entry,
            List<BudgetLineItem> existingLines, Dictionary<string, string> nameMap)
        {
            long projectId = long.Parse(StripHtml(mapping.Destination.FolderId));
            long wbsCodeId = SyncFile(connection, projectId, entry, nameMap);
            if (wbsCodeId <= 0)
            {
                return string.Empty;
            }

            string amount = FormatAmount(entry) ?? FormatBudgetAmount(entry.Budget);
            DocumentClient2 documents = connection.Connection.Organisations;
            BudgetLineItem existing = existingLines == null ? null : existingLines.FirstOrDefault(line => line.WbsCodeId == wbsCodeId);
            if (existing != null)
            {
                if (CompareAmounts(existing.OriginalBudgetAmount, amount))
                {
                    return "Skipped";
                }
                documents.UpdateDocumentRevision(projectId, existing.Id, new BudgetAmountUpdate { OriginalBudgetAmount = amount });
                return "Success";
            }

            documents.UpdateDocumentShare(projectId, new BudgetLineInput { WbsCodeId = wbsCodeId, OriginalBudgetAmount = amount });
            return "Success";
        }

        /// <summary>
        /// The budget's amount in invariant culture, for example 1250.5 gives "1250.5"; no budget
        /// or no amount gives null.
        /// </summary>
        internal static string FormatBudgetAmount(BudgetItem budget)
        {
            if (budget == null || !budget.Amount.HasValue)
            {
                return null;
            }
            return budget.Amount.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private sealed class ContractMappingContext
        {
            public FileSync Owner;
            public ConfigFileSyncMapping Mapping;
        }

        /// <summary>
        /// One contract of a contract migration and the endpoint it goes to.
        /// </summary>
        private sealed class ItemContext
        {
            public ContractMappingContext Context;
            public ContractSyncEntry Options;
            public AttachmentHandlerBase Item;

            internal string ResolvePath()
            {
                return Context.Owner._getUploadFileId(Item, Context.Mapping, Options);
            }
        }
    }

    /// <summary>
    /// Texts of the budget migration.
    /// </summary>
    internal static class Resources
    {
        internal const string MigratingBudgetsForFolderMessage = "Migrating budgets for folder {0}.";
        internal const string ProjectsFoundOnSourceMessage = "{0} project(s) found on the source.";
        internal const string BudgetsFoundOnSourceMessage = "{0} budget(s) found on the source.";
        internal const string FailureSyncingBudgetMessage = "Failure syncing budget {0}: {1}";
        internal const string CouldNotMigrateBudgetsMessage = "The budgets could not be migrated.";
        internal const string SkippingBudgetMessage = "The budget already exists; it is skipped.";
        internal const string MigratedBudgetsSummaryMessage = "Budgets migrated: {0} failed, {1} skipped, {2} succeeded of {3}.";
    }
}
