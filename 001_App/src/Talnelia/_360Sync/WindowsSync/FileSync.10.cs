/*
 * Finds or creates the destination entry for one contract sync entry and returns its id. It lists
 * the entries under the mapping's destination project and looks for a match. For a matched entry
 * whose item carries a ProcoreContract, it compares each field and sends one combined update
 * holding only the fields that differ. When nothing matches, it builds a new Milestone from
 * whichever contract is present, creates it under the same project and returns the new id. With no
 * contract at all, it returns null and creates nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;
using Talnelia._360Sync.Platform.Extension;
using WelvaVia.Logging;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        /// <summary>
        /// Returns the id of the matched or newly created entry, or null when there is no match and
        /// the item has neither contract.
        /// </summary>
        private string _getUploadFileId(AttachmentHandlerBase integration, ConfigFileSyncMapping mapping,
            ContractSyncEntry item)
        {
            // The destination project id is the parent used for listing, updating and creating, so
            // all three calls act on the same set of entries.
            var path = mapping.Destination.ProjectId;
            List<PaymentApplication> existingItems = integration.Connection.ListFolders(path, true);

            PaymentApplication existingItem;
            // A contract number, when present, takes priority over the name for matching. Both
            // comparisons ignore case, and on duplicates the first match wins.
            if (item.ProcoreContract != null && !string.IsNullOrEmpty(item.ProcoreContract.Number))
            {
                existingItem = existingItems.FirstOrDefault(x =>
                    string.Equals(x.Code, item.ProcoreContract.Number, StringComparison.OrdinalIgnoreCase));
            }
            else
            {
                existingItem = existingItems.FirstOrDefault(x =>
                    string.Equals(x.Name, item.Name, StringComparison.OrdinalIgnoreCase));
            }

            if (existingItem != null)
            {
                logger.Info($"Found existing entry for {item.Name}");

                // A match found by name for an item without a ProcoreContract gets no field
                // updates; its id is simply returned.
                if (item.ProcoreContract != null)
                {
                    var updateExisting = false;
                    // The update starts empty and only differing fields are set on it, so the
                    // single call below carries just the changes.
                    var update = new ProjectTask();
                    var contract = item.ProcoreContract;

                    // An empty title never clears the existing name. Because the comparison
                    // ignores case, "Main Contract" against "MAIN CONTRACT" sends no rename.
                    if (!string.IsNullOrEmpty(contract.Title))
                    {
                        if (!string.Equals(contract.Title, existingItem.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            logger.Info($"Updating name ({existingItem.Name} -> {contract.Title})");
                            update.Name = contract.Title;
                            updateExisting = true;
                        }
                    }

                    // Both sides fall back to "" before an exact comparison, so a null kind and an
                    // empty existing status count as equal. When they differ, the update carries
                    // "" rather than null.
                    var kind = ResolveDestinationKind(contract.Status) ?? "";
                    var existingKind = existingItem.Status ?? "";
                    if (!string.Equals(kind, existingKind, StringComparison.Ordinal))
                    {
                        update.Status = kind;
                        updateExisting = true;
                        logger.Info($"Updating kind ({existingKind} -> {kind})");
                    }

                    var description = contract.Description ?? "";
                    var existingDescription = existingItem.Description ?? "";
                    // A null description on either side is treated as "". The value sent is the
                    // contract text passed through StripHtml.
                    if (!description.Equals(existingDescription, StringComparison.Ordinal))
                    {
                        update.Description = StripHtml(contract.Description);
                        updateExisting = true;
                        logger.Info("Updating description");
                    }

                    // A null formatted date is compared as "", so it matches an empty existing
                    // start date. When the dates differ, the update can carry null.
                    var startDate = FormatNullableDate(contract.ContractStartDate);
                    var existingStartDate = existingItem.StartDate ?? "";
                    if (!(startDate ?? "").Equals(existingStartDate, StringComparison.Ordinal))
                    {
                        update.StartDate = startDate;
                        updateExisting = true;
                        logger.Info($"Updating start date ({existingStartDate} -> {startDate})");
                    }

                    var endDate = FormatNullableDate(contract.ContractEstimatedCompletionDate);
                    var existingEndDate = existingItem.PlannedCompletionDate ?? "";
                    if (!(endDate ?? "").Equals(existingEndDate, StringComparison.Ordinal))
                    {
                        update.PlannedCompletionDate = endDate;
                        updateExisting = true;
                        logger.Info($"Updating end date ({existingEndDate} -> {endDate})");
                    }

                    // The signed-contract-received date is stored in the entry's
                    // ActualCompletionDate field, on both the update and create paths.
                    var signedDate = FormatNullableDate(contract.SignedContractReceivedDate);
                    var existingSignedDate = existingItem.ActualCompletionDate ?? "";
                    if (!(signedDate ?? "").Equals(existingSignedDate, StringComparison.Ordinal))
                    {
                        update.ActualCompletionDate = signedDate;
                        updateExisting = true;
                        logger.Info($"Updating signed date ({existingSignedDate} -> {signedDate})");
                    }

                    var executedDate = FormatNullableDate(contract.ExecutionDate);
                    var existingExecutedDate = existingItem.ExecutedDate ?? "";
                    if (!(executedDate ?? "").Equals(existingExecutedDate, StringComparison.Ordinal))
                    {
                        update.ExecutedDate = executedDate;
                        updateExisting = true;
                        logger.Info($"Updating executed date ({existingExecutedDate} -> {executedDate})");
                    }

                    // The update call is made at most once per entry, and only when at least one
                    // field check above found a difference.
                    if (updateExisting)
                    {
                        logger.Info($"Updating entry for {item.Name}");
                        // The changed fields go out in one call, addressed by the project path and
                        // the matched entry's id.
                        integration.Connection.GetFileInfo(path, existingItem.Id, update);
                        logger.Info($"Updated entry for {item.Name}");
                    }
                    else
                    {
                        logger.Info($"No changes for entry {item.Name}");
                    }
                }

                // The existing id is returned whether or not an update was sent.
                return existingItem.Id;
            }

            Milestone newItem;
            // When both contracts are present, ForgeContract wins, and only its name is copied
            // onto the new entry.
            if (item.ForgeContract != null)
            {
                var milestone = new Milestone();
                milestone.Name = item.ForgeContract.Name;
                newItem = milestone;
            }
            else if (item.ProcoreContract != null)
            {
                var contract = item.ProcoreContract;
                var milestone = new Milestone();
                milestone.Code = contract.Number;
                milestone.Name = contract.Title;
                milestone.Description = StripHtml(contract.Description);
                milestone.StartDate = FormatNullableDate(contract.ContractStartDate);
                milestone.PlannedCompletionDate = FormatNullableDate(contract.ContractEstimatedCompletionDate);
                milestone.ActualCompletionDate = FormatNullableDate(contract.SignedContractReceivedDate);
                milestone.ExecutedDate = FormatNullableDate(contract.ExecutionDate);
                // Unlike the update path, the status here is left null when ResolveDestinationKind
                // returns null.
                milestone.Status = ResolveDestinationKind(contract.Status);
                newItem = milestone;
            }
            else
            {
                // Neither contract is present, so there is nothing to build and no entry is
                // created.
                return null;
            }

            logger.Info($"Creating entry for {item.Name}");
            // GetFolder receives the new milestone under the project path, and the Id of the
            // object it returns becomes the result.
            var created = integration.Connection.GetFolder(path, newItem);
            logger.Info($"Created entry for {item.Name}");
            return created.Id;
        }
    }
}
