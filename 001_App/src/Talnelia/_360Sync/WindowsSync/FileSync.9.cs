/*
 * Migrates budgets for one folder mapping between two endpoints. MigrateBudgets loads the source
 * items to migrate. When the source is an AttachmentHandlerBase, it builds a lookup from budget
 * code to description out of the source folder's history. It then loads a destination listing
 * whose kind depends on the destination type, syncs each source item on its own and counts the
 * outcomes into a BudgetResult that decides the folder's terminal status. The helpers strip HTML
 * from folder ids, list an endpoint's child objects and wrap a payment application or contract in
 * a ContractSyncEntry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using App;
using Talnelia._360Sync.Platform.Extension;
using WelvaVia.Logging;
using HtmlAgilityPack;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        /// <summary>
        /// Per-item errors are logged and counted so the loop carries on. An exception outside the
        /// loop, such as failing to load source items, is logged and rethrown before folderWriter
        /// gets a terminal status.
        /// </summary>
        private FileSyncFolderTerminalStatus MigrateBudgets(object sourceEndpoint, object destEndpoint, ConfigFileSyncMapping mapping, FileSyncFolderLogWriter folderWriter)
        {
            logger.Info(string.Format(Resources.MigratingBudgetsForFolderMessage, mapping.Source.FolderId));

            var folderSummaries = new BudgetResult();

            try
            {
                var sourceFolders = LoadSyncItems(sourceEndpoint, mapping);
                logger.Info(string.Format(Resources.ProjectsFoundOnSourceMessage, sourceFolders.Count));

                // This empty, case-sensitive dictionary stays in place when the source is not an
                // AttachmentHandlerBase, so SyncBudgetLineItems then gets an empty lookup.
                var sourceBudgetIdsByLowerCaseName = new Dictionary<string, string>();
                AttachmentHandlerBase vaultBudgets = sourceEndpoint as AttachmentHandlerBase;
                
                if (vaultBudgets != null)
                {
                    // Folder ids can carry HTML markup; only their inner text is used as the path.
                    var sourceFolderPath = StripHtml(mapping.Source.FolderId);
                    
                    var allBudgets = new DocumentApiClient(ClientAccessor.GetClient(vaultBudgets.Connection)).GetHistory(sourceFolderPath);
                    
                    // Replaced with a case-insensitive comparer, which is what lets keys differing
                    // only in case collide.
                    sourceBudgetIdsByLowerCaseName = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    
                    foreach (var budget in allBudgets)
                    {
                        // Budget codes with no code or no description can't be matched, so they are left
                        // out of the count.
                        if (string.IsNullOrEmpty(budget.Code) || string.IsNullOrEmpty(budget.Description))
                        {
                            continue;
                        }

                        char[] pathSeparators = new char[] { '\\', '/' };
                        // Trailing slashes and backslashes are trimmed, so "Site A/" and "Site a"
                        // map to one key. The first budget seen keeps its description and later
                        // ones are dropped.
                        var budgetDataBaseName = budget.Code.TrimEnd(pathSeparators);
                        
                        // Checking first avoids the ArgumentException that Dictionary.Add throws
                        // on a duplicate key.
                        if (!sourceBudgetIdsByLowerCaseName.ContainsKey(budgetDataBaseName))
                        {
                            sourceBudgetIdsByLowerCaseName.Add(budgetDataBaseName, budget.Description);
                        }
                        
                    }
                    // This logs the number of distinct trimmed codes, not the raw history count.
                    logger.Info(string.Format(Resources.BudgetsFoundOnSourceMessage, sourceBudgetIdsByLowerCaseName.Count));
                }

                // At most one of these lists is filled, matching the destination type; the other
                // stays null and is never passed on.
                List<BudgetItem> destinationBudgetItems = null;
                List<BudgetLineItem> destinationBudgets = null;

                var budgetsEndpoint = destEndpoint as AttachmentHandlerBase;
                if (budgetsEndpoint != null)
                {
                    destinationBudgetItems = new DocumentApiClient(ClientAccessor.GetClient(budgetsEndpoint.Connection)).ListEntries2(StripHtml(mapping.Destination.FolderId));
                }
                else
                {
                    var vaultEndpoint = destEndpoint as ProcoreSyncConnection;
                    if (vaultEndpoint != null)
                    {
                        // A folder id that is not a valid long throws here; the outer catch logs
                        // and rethrows it.
                        var longValue = long.Parse(StripHtml(mapping.Destination.FolderId));
                        var projects = vaultEndpoint.Connection.Organisations.ListLabels(longValue).ToList();
                        // Only the first label's members are used. With no labels,
                        // destinationBudgets stays null.
                        if (projects.Any())
                        {
                            destinationBudgets = vaultEndpoint.Connection.Organisations.ListMembers(longValue, projects.First().Id).ToList();
                        }
                    }
                }


                foreach (var folder in sourceFolders)
                {
                    // Total is counted before the try, so items whose sync throws still count
                    // toward it.
                    folderSummaries.Total++;

                    FileSyncFileLogWriter fileWriter = folderWriter.LogFile(folder.ToString(), 0, string.Empty);

                    try
                    {
                        // If the destination is neither supported type, this stays empty and the
                        // item lands in the failure branch.
                        var destinationfile = string.Empty;
                        var budgetsDestination = destEndpoint as AttachmentHandlerBase;
                        if (budgetsDestination != null)
                        {
                            destinationfile = SyncFileItem(budgetsDestination, mapping, folder, destinationBudgetItems);
                        }
                        else
                        {
                            var vaultDestination = destEndpoint as ProcoreSyncConnection;
                            if (vaultDestination != null)
                            {
                                destinationfile = SyncBudgetLineItems(vaultDestination, mapping, folder, destinationBudgets, sourceBudgetIdsByLowerCaseName);
                            }
                        }

                        // The result is compared ordinally, so only the exact strings "Success"
                        // and "Skipped" are treated as non-failures.
                        if (string.Equals(destinationfile, "Success", StringComparison.Ordinal))
                        {
                            fileWriter.MarkTerminalStatus(FileSyncFileTerminalStatus.Success);
                            folderSummaries.Successful++;
                        }
                        else
                         if (string.Equals(destinationfile, "Skipped", StringComparison.Ordinal))
                        {
                            fileWriter.MarkTerminalStatus(FileSyncFileTerminalStatus.NoSyncRequired);
                            folderSummaries.Skipped++;
                        }
                        else
                        {
                            logger.Error(string.Format(Resources.FailureSyncingBudgetMessage, folder, Resources.CouldNotMigrateBudgetsMessage));
                            fileWriter.MarkTerminalStatus(FileSyncFileTerminalStatus.UnknownError);
                            folderSummaries.Failed++;
                        }
                    }
                    catch (Exception e)
                    {

                        var destinationMessage = "";
                        
                        // DestinationMessage is an optional entry in the exception's Data; when it
                        // is absent or null the message stays empty.
                        if (!e.Data.Contains("DestinationMessage"))
                        {
                            destinationMessage = "";
                        }
                        else
                        {
                            destinationMessage = e.Data["DestinationMessage"] == null ? "" : e.Data["DestinationMessage"].ToString();
                        }
                        
                        
                        // An "already exists" message, matched in any case, counts as a skip
                        // rather than a failure. The continue still runs the finally block, so the
                        // writer is disposed.
                        if (!string.IsNullOrEmpty(destinationMessage) && destinationMessage.IndexOf("already exists", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            logger.Warn(Resources.SkippingBudgetMessage);

                            fileWriter.MarkTerminalStatus(FileSyncFileTerminalStatus.NoSyncRequired);
                            folderSummaries.Skipped++;
                            continue;
                        }
                        else
                        {
                            logger.Error(string.Format(Resources.FailureSyncingBudgetMessage, folder, e));
                        }

                        fileWriter.MarkTerminalStatus(FileSyncFileTerminalStatus.UnknownError);
                        folderSummaries.Failed++;
                    }
                    finally
                    {
                        // The writer is disposed on every path: success, skip, failure and the
                        // continue from the catch.
                        if (fileWriter != null)
                        {
                            fileWriter.Dispose();
                        }
                    }

                }

                logger.Info(string.Format(Resources.MigratedBudgetsSummaryMessage,
                    folderSummaries.Failed, folderSummaries.Skipped, folderSummaries.Successful, folderSummaries.Total));

                // The folder status is derived only from the four counters gathered above.
                var result = DetermineBudgetStatus(folderSummaries);
                folderWriter.MarkTerminalStatus(result);

                return result;
            }
            catch (Exception e)
            {
                logger.Error(string.Format(Resources.FailureSyncingBudgetMessage, mapping.Source.FolderId, e));
                throw;
            }
        }

        /// <summary>
        /// String.Contains is ordinal and case-sensitive, so "Request timeout" returns true but
        /// "Timeout expired" returns false.
        /// </summary>
        private static bool IsTransientFailure(Exception e)
        {
            if (e.Message.Contains("timeout"))
            {
                return e.Message.Contains("timeout");
            }
            return false;
        }

        /// <summary>
        /// Null or empty input is returned unchanged. Anything else is parsed as HTML and its text
        /// content returned, so "&lt;b&gt;42&lt;/b&gt;" gives "42".
        /// </summary>
        private static string StripHtml(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return fileName;
            }

            var fileTitle = new HtmlDocument();
            fileTitle.LoadHtml(fileName);

            return fileTitle.DocumentNode.InnerText;
        }

        /// <summary>
        /// Returns an empty list when the endpoint is neither an AttachmentHandlerBase nor a
        /// ProcoreSyncConnection.
        /// </summary>
        private List<object> GetChildObjects(object endpoint, ConfigFileSyncMapping mapping)
        {
            var folder = new List<object>();
            var budgetsEndpoint = endpoint as AttachmentHandlerBase;
            if (budgetsEndpoint != null)
            {
                var safeFileName = StripHtml(mapping.Source.FolderId);
                folder.AddRange(new DocumentApiClient(ClientAccessor.GetClient(budgetsEndpoint.Connection)).ListFolders(safeFileName, false).Cast<object>());
            }else
            {
                var vaultEndpoint = endpoint as ProcoreSyncConnection;
                if (vaultEndpoint != null)
                {
                    // The stripped folder id must parse as a long, or long.Parse throws.
                    folder.AddRange(vaultEndpoint.Connection.Organisations.ListDocuments(long.Parse(StripHtml(mapping.Source.FolderId))).Cast<object>());
                }
            }

            return folder;
        }

        /// <summary>
        /// An item of any other type yields an entry with no contract, name or id set.
        /// </summary>
        private ContractSyncEntry BuildItemDescriptor(object item)
        {
            var entry = new ContractSyncEntry();
            var payment = item as PaymentApplication;
            if (payment != null)
            {
                entry.ForgeContract = payment;
                // The fallback applies only when Name is null, so an empty name is kept as it
                // is.
                entry.Name = payment.Name ?? payment.Code;
                entry.Id = payment.Code;
            }
            else
            {
                var contract = item as Contract;
                if (contract != null)
                {
                    entry.ProcoreContract = contract;
                    // The name falls back to the numeric id as text only when Title is null.
                    entry.Name = contract.Title ?? contract.Id.ToString();
                    entry.Id = contract.Id.ToString();
                }
            }

            return entry;
        }
    }
}
