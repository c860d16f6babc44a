/*
 * Synchronizes one budget sync entry with the budget items already present in a destination
 * project. SyncFileItem looks for a matching item by code. If it finds one, it compares the
 * amount, and for line items the name, and sends only the changed fields as an update. If it finds
 * none, it builds a new contract line item from the entry's Budget or LineItem and submits it. It
 * returns one status string for a stored update or creation, another for an unchanged item, and
 * null when the entry is skipped or creation returns nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;
using Talnelia._360Sync.Platform.Extension;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        /// <summary>
        /// entry.Budget takes precedence over entry.LineItem on both the update and create paths. A
        /// matched entry with neither is reported as unchanged, while an unmatched one returns
        /// null.
        /// </summary>
        private string SyncFileItem(AttachmentHandlerBase handler, ConfigFileSyncMapping mapping, BudgetSyncEntry entry, List<BudgetItem> existingItems)
        {
            var pathMatch = new PathMatchClosure();
            pathMatch.pathContext = entry;
            string containerId = mapping.Destination.ProjectId;
            // Only line-item entries have their code normalized before matching, so a budget
            // entry's code must match exactly as given.
            pathMatch.pathFilter = entry.LineItem != null ? NormalizeValue(entry.Code) : entry.Code;
            // If several items match, only the first in list order is compared and updated.
            BudgetItem existing = existingItems.FirstOrDefault(pathMatch.MatchesPathFilter);

            if (existing != null)
            {
                bool toStore = false;
                // The update starts empty and only differing fields are set on it, so unchanged
                // fields are left out of the request.
                EstimateItem update = new EstimateItem();
                if (entry.Budget != null)
                {
                    if (!CompareAmounts(entry.Budget.Value ?? entry.Budget.Amount, existing.Amount))
                    {
                        // Value takes precedence over Amount when it is set, in the comparison,
                        // the update and the log.
                        update.Amount = entry.Budget.Value ?? entry.Budget.Amount;
                        update.Quantity = entry.Budget.Quantity;
                        toStore = true;
                        logger.Info(StringTable2.Get(10364) + entry.Name + StringTable2.Get(10419) + existing.Amount + StringTable2.Get(10428) + (entry.Budget.Value ?? entry.Budget.Amount) + StringTable2.Get(10441));
                    }
                }
                else if (entry.LineItem != null)
                {
                    string amount = FormatAmount(entry);
                    string name = entry.Name;
                    // Both sides are compared as formatted amount strings rather than as decimals.
                    if (!CompareAmounts(amount, FormatBudgetAmount(existing)))
                    {
                        update.Amount = ParseNullableDecimal(amount);
                        // A line item update always sends quantity 1, whatever its Quantity field
                        // holds, unlike the create path below.
                        update.Quantity = 1m;
                        toStore = true;
                        logger.Info(StringTable2.Get(10364) + entry.Name + StringTable2.Get(10419) + existing.Amount + StringTable2.Get(10428) + amount + StringTable2.Get(10441));
                    }
                    if (!string.IsNullOrEmpty(name))
                    {
                        // The name comparison ignores case, and a null existing name counts as
                        // empty. An empty entry name skips the check, so this path never clears a
                        // name.
                        if (!string.Equals(name, existing.Name ?? "", StringComparison.OrdinalIgnoreCase))
                        {
                            update.Description = name;
                            toStore = true;
                            logger.Info(StringTable2.Get(10444) + entry.Name + StringTable2.Get(10495) + name + StringTable2.Get(10518) + existing.Name + StringTable2.Get(10441));
                        }
                    }
                }

                if (toStore)
                {
                    logger.Info(StringTable2.Get(10535) + entry.Name + StringTable2.Get(10570));
                    // One call sends every changed field together, after both checks have run.
                    handler.Connection.FindEntryByKey(containerId, existing.Id, update);
                    logger.Info(StringTable2.Get(10587) + entry.Name + StringTable2.Get(10604));
                    return StringTable2.Get(10663);
                }
                logger.Info(StringTable2.Get(10587) + entry.Name + StringTable2.Get(10678));
                // No field differed, so nothing is sent and the unchanged status is returned.
                return StringTable2.Get(10761);
            }

            ContractLineItem newItem;
            if (entry.Budget != null)
            {
                BudgetItem budget = entry.Budget;
                newItem = new ContractLineItem();
                newItem.Code = budget.Code;
                newItem.Name = budget.Name;
                newItem.Category = budget.Category;
                newItem.CostType = budget.CostType;
                newItem.Value = budget.Value;
                newItem.Unit = budget.Unit;
                newItem.Quantity = budget.Quantity;
                newItem.Notes = budget.Notes;
            }
            else if (entry.LineItem != null)
            {
                BudgetLineItem lineItem = entry.LineItem;
                newItem = new ContractLineItem();
                // A missing WBS field yields an empty code, which the check below rejects.
                IssueCustomField costCode = lineItem.WbsCode;
                string code;
                if (costCode == null)
                {
                    code = string.Empty;
                }
                else
                {
                    code = costCode.GetDisplayValue();
                }
                newItem.Code = NormalizeValue(code);
                newItem.Name = entry.Name;
                newItem.Value = ParseNullableDecimal(ResolveName(lineItem));
                newItem.Unit = lineItem.Uom;
                // The quantity falls back to 1 only when Quantity is empty; otherwise it is
                // parsed.
                newItem.Quantity = string.IsNullOrEmpty(lineItem.Quantity) ? 1m : ParseNullableDecimal(lineItem.Quantity);
            }
            else
            {
                return null;
            }

            // An item that would be created without a code is logged and skipped, returning null,
            // before any create call is made.
            if (string.IsNullOrEmpty(newItem.Code))
            {
                logger.Warn(StringTable2.Get(10587) + entry.Code + StringTable2.Get(10774));
                return null;
            }

            BudgetItem created = handler.Connection.FindEntry(containerId, newItem);
            // This log line is written before the result is checked, so it also appears when
            // creation returns null.
            logger.Info(StringTable2.Get(10587) + entry.Name + StringTable2.Get(10821));
            if (created == null)
            {
                return null;
            }
            // This is the same status string as a stored update, so the return value alone does
            // not tell creation from update.
            return StringTable2.Get(10663);
        }
    }
}
