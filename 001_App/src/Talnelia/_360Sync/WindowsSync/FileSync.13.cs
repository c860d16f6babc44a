/*
 * Decides, for one budget item and/or pay-app line item, whether a matching remote budget entry is
 * updated, left as is, skipped or newly created, and returns a result string from StringTable2. A
 * SyncState first receives a code and a key derived through fallback chains (WBS detail, then cost
 * code detail, then DefaultPath.Value), and its predicates pick the first match from budgetItems.
 * When a match and a line item both exist, differing name, description and amount fields are
 * gathered into one LineItem and sent through GetFileItemByVersion. Without a match, a CostItem is
 * built from the budget item if given, otherwise from the line item, uploaded through GetFileItem,
 * and followed by a separate amount update. Every outcome is written to the class's shared logger.
 */
using App;
using static App.AttachmentHandlerBase;
using Talnelia._360Sync.Platform.Extension;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        /// <summary>
        /// Returns StringTable2 entry 10663 both after an update and after a creation, 10761 when a
        /// match exists but nothing is sent, and 16087 when GetSyncFileStatus rejects the line
        /// item. The handler, mapping and containerId are only used for the remote calls;
        /// projectName and itemName only appear in log messages.
        /// </summary>
        private string ProcessFileSync(BudgetItem2 budgetItem, PayAppLineItem lineItem, AttachmentHandlerBase handler, ConfigFileSyncMapping mapping, string containerId, List<BudgetItem2> budgetItems, string projectName, string itemName)
        {
            // The state's StartsWithName and ContainsName are passed to FirstOrDefault below, so
            // startsWithText and containsText must both be assigned before the search runs.
            var state = new SyncState();

            // The code comes from the line item's WBS code, then its cost code, then
            // DefaultPath.Value. With no line item it is always DefaultPath.Value. Example: a line
            // item with no WBS detail but a cost code detail yields that cost code.
            string code;
            if (lineItem == null)
            {
                code = null;
            }
            else
            {
                WbsCodeDetail wbsDetail = PayAppLineItemWbsCodeReader.Call(lineItem);
                code = wbsDetail == null ? null : WbsCodeReader.Call(wbsDetail);
            }
            if (code == null)
            {
                if (lineItem == null)
                {
                    code = DefaultPath.Value;
                }
                else
                {
                    CostCodeDetail costDetail = LineItemCostCodeReader.Call(lineItem);
                    code = costDetail == null ? DefaultPath.Value : CostCodeDetailCodeReader.Call(costDetail);
                }
            }
            state.startsWithText = code;

            // The key prefers the budget item's name. Only when that is null, whether because
            // there is no budget item or because the name is null, does it fall back to the WBS
            // full name (not the WBS code used above), then the cost code, then DefaultPath.Value.
            string key = budgetItem != null ? BudgetItemNameReader.Call(budgetItem) : null;
            if (key == null)
            {
                if (lineItem == null)
                {
                    key = null;
                }
                else
                {
                    WbsCodeDetail keyWbsDetail = PayAppLineItemWbsCodeReader.Call(lineItem);
                    key = keyWbsDetail == null ? null : WbsCodeDetailFullNameReader.Call(keyWbsDetail);
                }
                if (key == null)
                {
                    if (lineItem == null)
                    {
                        key = DefaultPath.Value;
                    }
                    else
                    {
                        CostCodeDetail keyCostDetail = LineItemCostCodeReader.Call(lineItem);
                        key = keyCostDetail == null ? DefaultPath.Value : CostCodeDetailCodeReader.Call(keyCostDetail);
                    }
                }
            }
            state.containsText = key;

            BudgetItem2 existing;
            // Matching uses the code unless StringNullOrEmptyChecker rejects it, in which case the key
            // is used. A null budget list falls back to ExecutorHolder.Executor instead of
            // searching.
            if (!StringNullOrEmptyChecker.Call(state.startsWithText))
            {
                // FirstOrDefault yields null when no entry satisfies the predicate, and a null
                // match leads to the creation path further down.
                existing = budgetItems != null ? budgetItems.FirstOrDefault(state.StartsWithName) : ExecutorHolder.Executor;
            }
            else
            {
                existing = budgetItems != null ? budgetItems.FirstOrDefault(state.ContainsName) : ExecutorHolder.Executor;
            }

            // Both start at zero and are filled by DecimalParser through ref. They are only
            // meaningful after a successful parse.
            decimal newAmount = default, currentAmount = default;
            if (existing != null && lineItem != null)
            {
                // changes receives only the fields found to differ. changed starts from flag 3608,
                // and each detected difference reassigns it from its own flag rather than setting
                // it to true.
                var changes = new LineItem();
                bool changed = FeatureFlags.GetInt(3608) != 0;

                if (!StringNullOrEmptyChecker.Call(state.containsText))
                {
                    // The name comparison runs only when the key passes the
                    // StringNullOrEmptyChecker test. Its StringComparison mode is read from flag
                    // 3612, not fixed in code.
                    if (!StringComparisonEquality.Invoke(state.containsText, BudgetItemNameReader.Invoke(existing), (StringComparison)FeatureFlags.GetInt(3612)))
                    {
                        // Log messages are built by filling a string array at flag-supplied
                        // positions and concatenating it. Here the message holds the old name and
                        // the new key.
                        string[] keyMessage = StringArrayFactory.CreateStringArray(FeatureFlags.GetInt(3616));
                        keyMessage[FeatureFlags.GetInt(3620)] = StringTable2.GetString(15736);
                        keyMessage[FeatureFlags.GetInt(3624)] = BudgetItemNameReader.Invoke(existing);
                        keyMessage[FeatureFlags.GetInt(3628)] = StringTable2.GetString(10923);
                        keyMessage[FeatureFlags.GetInt(3632)] = state.containsText;
                        keyMessage[FeatureFlags.GetInt(3636)] = StringTable2.GetString(14312);
                        InfoLogger.Invoke(logger, StringConcatenator.Call(keyMessage));
                        LineItemNameSetter.Invoke(changes, state.containsText);
                        changed = FeatureFlags.GetInt(3640) != 0;
                    }
                }

                // Null descriptions are turned into empty strings so that null and empty compare
                // as equal. The writer still receives the raw, possibly null, value from the line
                // item.
                string newDescription = DescriptionReader.Invoke(lineItem) ?? "";
                string currentDescription = BudgetItem2DescriptionReader.Invoke(existing) ?? "";
                if (!StringEquality.Call(newDescription, currentDescription, (StringComparison)FeatureFlags.GetInt(3644)))
                {
                    DescriptionWriter.Invoke(changes, DescriptionReader.Invoke(lineItem));
                    changed = FeatureFlags.GetInt(3648) != 0;
                }

                // Thanks to short-circuiting, the decimal comparison runs only if both amount
                // strings parse. An existing amount that cannot be parsed therefore forces the
                // amount, quantity and unit price to be sent again, even when the text is
                // identical.
                if (!DecimalParser.Call(LineItemAmountReader.Invoke(lineItem), ref newAmount)
                    || !DecimalParser.Call(AmountReader.Invoke(existing), ref currentAmount)
                    || !DecimalEquality.Call(newAmount, currentAmount))
                {
                    LineItemAmountSetter.Invoke(changes, LineItemAmountReader.Invoke(lineItem));
                    LineItemQuantitySetter.Invoke(changes, PayAppLineItemQuantityReader.Invoke(lineItem));
                    LineItemUnitPriceSetter.Invoke(changes, PayAppLineItemUnitCostReader.Invoke(lineItem));
                    changed = FeatureFlags.GetInt(3652) != 0;
                }

                // A single GetFileItemByVersion call applies every gathered change to the matched
                // entry, addressed by its ItemIdReader id under the converted mapping identifier
                // and containerId.
                if (changed)
                {
                    string[] updateMessage = StringArrayFactory.CreateStringArray(FeatureFlags.GetInt(3656));
                    updateMessage[FeatureFlags.GetInt(3660)] = StringTable2.GetString(15646);
                    updateMessage[FeatureFlags.GetInt(3664)] = state.containsText;
                    updateMessage[FeatureFlags.GetInt(3668)] = StringTable2.GetString(15795);
                    updateMessage[FeatureFlags.GetInt(3672)] = projectName;
                    updateMessage[FeatureFlags.GetInt(3676)] = StringTable2.GetString(15872);
                    InfoLogger.Invoke(logger, StringConcatenator.Call(updateMessage));
                    IssueQueryBuilder.Invoke(handler).GetFileItemByVersion(IdentifierConverter.Invoke(MappingProvider.Invoke(mapping)), containerId, ItemIdReader.Invoke(existing), changes);
                    return StringTable2.GetString(10663);
                }

                // When the match exists and nothing differs, only a log entry is written, and the
                // method returns without any remote call.
                string[] unchangedMessage = StringArrayFactory.CreateStringArray(FeatureFlags.GetInt(3680));
                unchangedMessage[FeatureFlags.GetInt(3684)] = StringTable2.GetString(15646);
                unchangedMessage[FeatureFlags.GetInt(3688)] = state.containsText;
                unchangedMessage[FeatureFlags.GetInt(3692)] = StringTable2.GetString(15881);
                unchangedMessage[FeatureFlags.GetInt(3696)] = projectName;
                unchangedMessage[FeatureFlags.GetInt(3700)] = StringTable2.GetString(15912);
                InfoLogger.Invoke(logger, StringConcatenator.Call(unchangedMessage));
                return StringTable2.GetString(10761);
            }

            // A match with no line item is never compared. It is logged and reported with the same
            // result as an unchanged entry.
            if (existing != null)
            {
                InfoLogger.Invoke(logger, ThreeStringConcatenator.Call(StringTable2.GetString(15646), state.containsText, StringTable2.GetString(15975)));
                return StringTable2.GetString(10761);
            }

            // GetSyncFileStatus is consulted only when a line item exists. A false Item1 logs a
            // warning that includes the reason in Item2 and returns 16087 before anything is
            // created.
            if (lineItem != null)
            {
                (bool, string) status = GetSyncFileStatus(lineItem);
                if (!status.Item1)
                {
                    string[] statusMessage = StringArrayFactory.CreateStringArray(FeatureFlags.GetInt(3704));
                    statusMessage[FeatureFlags.GetInt(3708)] = StringTable2.GetString(15646);
                    statusMessage[FeatureFlags.GetInt(3712)] = itemName;
                    statusMessage[FeatureFlags.GetInt(3716)] = StringTable2.GetString(16038);
                    statusMessage[FeatureFlags.GetInt(3720)] = projectName;
                    statusMessage[FeatureFlags.GetInt(3724)] = StringTable2.GetString(15716);
                    statusMessage[FeatureFlags.GetInt(3728)] = status.Item2;
                    ObjectWarningLogger.Invoke(logger, StringConcatenator.Call(statusMessage));
                    return StringTable2.GetString(16087);
                }
            }

            // When a budget item is given, all fields of the new entry come from it and the line
            // item is ignored here. Otherwise every field is read from the line item.
            CostItem newItem;
            if (budgetItem != null)
            {
                var copy = new CostItem();
                CodeWriter.Invoke(copy, BudgetItemCodeReader.Invoke(budgetItem));
                CostItemNameSetter.Invoke(copy, BudgetItemNameReader.Invoke(budgetItem));
                CostItemNameSetter.Invoke(copy, BudgetItem2DescriptionReader.Invoke(budgetItem));
                CostItemDescriptionSetter.Invoke(copy, BudgetItem2DescriptionReader.Invoke(budgetItem));
                CostItemBudgetIdSetter.Invoke(copy, FieldReader01.Invoke(budgetItem));
                FieldWriter01.Invoke(copy, BudgetItem2BudgetIdReader.Invoke(budgetItem));
                CostItemUnitPriceSetter.Invoke(copy, BudgetItem2UnitPriceReader.Invoke(budgetItem));
                // A null quantity becomes DefaultPath.Value. A present quantity is unwrapped and
                // converted to text, so the quantity setter always receives a string.
                decimal? amount = BudgetItem2QuantityReader.Invoke(budgetItem);
                string amountText;
                if (!NullableHasValue.Call(ref amount))
                {
                    amountText = DefaultPath.Value;
                }
                else
                {
                    decimal amountValue = NullableValueReader.Call(ref amount);
                    amountText = DecimalToTextConverter.Call(ref amountValue);
                }
                CostItemQuantitySetter.Invoke(copy, amountText);
                CostItemPositionSetter.Invoke(copy, BudgetPositionReader.Invoke(budgetItem));
                CostItemPositionSetter.Invoke(copy, BudgetPositionReader.Invoke(budgetItem));
                CostItemExternalIdSetter.Invoke(copy, BudgetItem2ExternalIdReader.Invoke(budgetItem));
                CostItemExternalMessageSetter.Invoke(copy, FieldReader02.Invoke(budgetItem));
                FieldWriter02.Invoke(copy, BudgetItem2LastSyncTimeReader.Invoke(budgetItem));
                IntegrationStateSetter.Invoke(copy, BudgetItem2IntegrationStateReader.Invoke(budgetItem));
                newItem = copy;
            }
            else
            {
                var created = new CostItem();

                // This reruns the same WBS-code, then cost-code, then DefaultPath.Value chain that
                // produced the state's code earlier, this time directly on the line item.
                WbsCodeDetail newWbsDetail = PayAppLineItemWbsCodeReader.Invoke(lineItem);
                string newCode = newWbsDetail == null ? null : WbsCodeReader.Call(newWbsDetail);
                if (newCode == null)
                {
                    CostCodeDetail newCostDetail = LineItemCostCodeReader.Invoke(lineItem);
                    newCode = newCostDetail == null ? DefaultPath.Value : CostCodeDetailCodeReader.Call(newCostDetail);
                }
                CodeWriter.Invoke(created, newCode);

                // The name follows the key's chain minus the budget item step: WBS full name, then
                // cost code, then DefaultPath.Value.
                WbsCodeDetail pathWbsDetail = PayAppLineItemWbsCodeReader.Invoke(lineItem);
                string newPath = pathWbsDetail == null ? null : WbsCodeDetailFullNameReader.Call(pathWbsDetail);
                if (newPath == null)
                {
                    CostCodeDetail pathCostDetail = LineItemCostCodeReader.Invoke(lineItem);
                    newPath = pathCostDetail == null ? DefaultPath.Value : CostCodeDetailCodeReader.Call(pathCostDetail);
                }
                CostItemNameSetter.Invoke(created, newPath);

                CostItemNameSetter.Invoke(created, DescriptionReader.Invoke(lineItem));
                FieldWriter01.Invoke(created, PayAppLineItemUomReader.Invoke(lineItem));
                CostItemUnitPriceSetter.Invoke(created, PayAppLineItemQuantityReader.Invoke(lineItem));
                CostItemQuantitySetter.Invoke(created, PayAppLineItemUnitCostReader.Invoke(lineItem));
                CostItemPositionSetter.Invoke(created, new int?(PayAppLineItemPositionReader.Invoke(lineItem)));
                newItem = created;
            }

            // The returned item is needed only for its id in the follow-up amount update. The
            // mapping and container arguments are the same ones used by the update path.
            BudgetItem2 uploaded = IssueQueryBuilder.Invoke(handler).GetFileItem(IdentifierConverter.Invoke(MappingProvider.Invoke(mapping)), containerId, newItem);
            // The amount is sent as a second update after creation, and only when the line's
            // amount passes the StringNullOrEmptyChecker check. If creation returns null, only this
            // follow-up is skipped. The creation is still logged and reported with the same result
            // as an update.
            if (uploaded != null && lineItem != null)
            {
                if (!StringNullOrEmptyChecker.Call(LineItemAmountReader.Invoke(lineItem)))
                {
                    DocumentClient3 client = IssueQueryBuilder.Invoke(handler);
                    string connectionId = IdentifierConverter.Invoke(MappingProvider.Invoke(mapping));
                    string uploadedId = ItemIdReader.Invoke(uploaded);
                    // This LineItem carries only the amount, so the follow-up call leaves the
                    // other fields of the new entry as they were created.
                    var amountChange = new LineItem();
                    LineItemAmountSetter.Invoke(amountChange, LineItemAmountReader.Invoke(lineItem));
                    client.GetFileItemByVersion(connectionId, containerId, uploadedId, amountChange);
                }
            }

            // The creation message names itemName rather than the computed key, while the update
            // and unchanged messages use the key.
            string[] createdMessage = StringArrayFactory.CreateStringArray(FeatureFlags.GetInt(3732));
            createdMessage[FeatureFlags.GetInt(3736)] = StringTable2.GetString(15646);
            createdMessage[FeatureFlags.GetInt(3740)] = itemName;
            createdMessage[FeatureFlags.GetInt(3744)] = StringTable2.GetString(16102);
            createdMessage[FeatureFlags.GetInt(3748)] = projectName;
            createdMessage[FeatureFlags.GetInt(3752)] = StringTable2.GetString(10441);
            InfoLogger.Invoke(logger, StringConcatenator.Call(createdMessage));
            return StringTable2.GetString(10663);
        }
    }
}
