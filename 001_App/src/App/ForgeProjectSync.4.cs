/*
 * Synchronises a list of imported issues with a Forge project container in two passes. The first
 * pass collects the ids already on the import items and fetches the matching remote issues in
 * batches through FetchItems. The second pass walks the items again: it updates items whose id
 * matched a fetched issue, creates items that have no id, and logs items whose id found no match.
 * The processed and failed counts feed a logged summary and the returned IssueSummary.
 * ResolveOrCreateItem makes the same update-or-create choice for a single issue, with a status
 * handoff around creation.
 */
using WelvaVia.Logging;
using System;
using System.Linq;
using Talnelia.Bim360.Forge;

namespace App
{
    internal sealed partial class ForgeProjectSync : ForgeClientBase
    {
        /// <summary>
        /// Returns a flag and an IssueSummary. The skipped count is never tallied directly but
        /// derived as totalCount minus processed and failed. Items whose id found no fetched match
        /// therefore appear only as skipped, and a totalCount that differs from the item count
        /// shifts that figure.
        /// </summary>
        public (bool, IssueSummary) SyncItems(ForgeImportData importData, string path, Talnelia.Bim360.Forge.ProjectPlatform platform, Action onProgress, int totalCount)
        {
            // existingItems gathers every remote issue fetched in the first loop and is the only
            // collection the second loop searches for matches.
            var existingItems = Issue2ListFactory.Call();
            var pendingIds = StringListFactory.Call();
            int failedCount = ConstantTable.Get(70508), processedCount = ConstantTable.Get(70512), index = ConstantTable.Get(70516);

            // First pass: ids are gathered into pendingIds and flushed to FetchItems in batches,
            // so one request covers many ids.
            while (index < ListCountReader.Invoke(ImportItemsProxy.Invoke(importData)))
            {
                var current = IndexedItemSelector.Invoke(ImportItemsProxy.Invoke(importData), index);
                if (!StringNullOrEmptyChecker.Call(Issue2IdReader.Invoke(current)))
                {
                    ListAdder.Invoke(pendingIds, Issue2IdReader.Invoke(current));
                }
                // Because && groups before ||, a flush happens either on the last item while
                // pendingIds holds more than one constant-table threshold, or whenever pendingIds
                // reaches another. Items without an id still advance the index and can trigger the
                // final flush.
                if (index == ListCountReader.Invoke(ImportItemsProxy.Invoke(importData)) - ConstantTable.Get(70520) && ListCountReader.Invoke(pendingIds) > ConstantTable.Get(70524) || ListCountReader.Invoke(pendingIds) == ConstantTable.Get(70528))
                {
                    var query = StringMapFactory.Call();
                    // The query map carries one entry whose value is all pending ids joined with a
                    // separator string; the fetch is scoped by the container id of the import
                    // data.
                    HeaderWriter.Invoke(query, StringTable.Get(111219), StringSequenceJoiner.Call(StringTable.Get(56519), pendingIds));
                    var fetchedItems = FetchItems(IssueLocationLinkIssueContainerIdReader.Invoke(ForgeImportDataContainerIdReader.Invoke(importData)), query);
                    ListRangeAdder.AddRange(existingItems, fetchedItems);
                    // A new list replaces pendingIds after each flush, so a flushed id is not sent
                    // again.
                    pendingIds = StringListFactory.Call();
                }

                index += ConstantTable.Get(70532);
            }

            // Second pass: each import item is handled on its own, and an exception on one item is
            // counted and logged without stopping the loop.
            int position = ConstantTable.Get(70536);
            while (position < ListCountReader.Invoke(ImportItemsProxy.Invoke(importData)))
            {
                // A fresh SourceMatchState per item holds the current Target, so the MatchesTarget
                // predicate compares fetched issues against this item only.
                var state = new ForgeProjectSync.SourceMatchState();

                // onProgress fires once per item before any work, including items that later fail
                // or are skipped.
                ActionRunner.Invoke(onProgress);
                state.Target = IndexedItemSelector.Invoke(ImportItemsProxy.Invoke(importData), position);
                string endpoint = string.Empty, payload = string.Empty, requestType = StringTable.Get(227406);
                Issue2 source;
                try
                {
                    if (!StringNullOrEmptyChecker.Call(Issue2IdReader.Invoke(state.Target)))
                    {
                        source = existingItems.FirstOrDefault(state.MatchesTarget);
                        // An item with an id but no fetched counterpart only produces a warning;
                        // neither counter changes, so it lands in the skipped figure.
                        if (source == null)
                        {
                            var logger = QueryBuilder2.Invoke(ForgeClientSessionReader.Call(this));
                            if (logger != null)
                            {
                                string[] parts = StringArrayFactory.CreateStringArray(ConstantTable.Get(70540));
                                parts[ConstantTable.Get(70544)] = StringTable.Get(269986);
                                // The warning text is built from the item's row index and a
                                // property value read by reflection on the item's runtime type.
                                // When that value is null, its array slot is left null.
                                int itemNumber = Issue2TempRowIndesReader.Invoke(state.Target);
                                parts[ConstantTable.Get(70548)] = NumberFormatter.Call(ref itemNumber);
                                parts[ConstantTable.Get(70552)] = StringTable.Get(270045);
                                object attribute = AttributeReader.Invoke(TypePropertyGetter.Invoke(ObjectTypeReader.Invoke(state.Target), StringTable.Get(105681)), state.Target, ReaderDefaults.Default);
                                parts[ConstantTable.Get(70556)] = attribute == null ? null : ServiceHolder077.Invoke(attribute);
                                parts[ConstantTable.Get(70560)] = StringTable.Get(270070);
                                WarningLogger.Call(logger, StringConcatenator.Call(parts));
                            }
                        }
                        else
                        {
                            var matchLogger = QueryBuilder2.Invoke(ForgeClientSessionReader.Call(this));
                            if (matchLogger != null)
                            {
                                LogWriter.Call(matchLogger, StringTable.Get(270097), AttributeReader.Invoke(TypePropertyGetter.Invoke(ObjectTypeReader.Invoke(state.Target), StringTable.Get(105681)), state.Target, ReaderDefaults.Default), Issue2TempRowIndesReader.Invoke(state.Target));
                            }
                            // CheckFileEligibility decides whether an update is sent at all.
                            // Through prepareFirst it also decides whether a status request goes
                            // to the same endpoint before the full issue payload.
                            if (CheckFileEligibility(state.Target
                                , source
                                , platform
                                , importData
                                , out bool prepareFirst
                                ))
                            {
                                endpoint = InstanceHolder1332.Format(StringTable.Get(270164), IssueLocationLinkIssueContainerIdReader.Invoke(ForgeImportDataContainerIdReader.Invoke(importData)), Issue2IdReader.Invoke(state.Target));
                                requestType = StringTable.Get(227406);
                                if (prepareFirst)
                                {
                                    payload = BuildStatusPayload(state.Target);
                                    var prepared = SendRequest(state.Target, requestType, endpoint, payload, ConstantTable.Get(70564) != 0);
                                }
                                // The full issue payload always follows the optional status
                                // request and uses the same endpoint and request type.
                                payload = BuildIssuePayload(state.Target, ConstantTable.Get(70568) != 0);
                                var updated = SendRequest(state.Target, requestType, endpoint, payload, ConstantTable.Get(70572) != 0);
                            }
                            // processedCount rises for every matched item, whether or not
                            // CheckFileEligibility let an update go out.
                            processedCount += ConstantTable.Get(70584);
                        }
                    }
                    else
                    {
                        // Items without an id are created. The endpoint is formatted from the
                        // container id alone, without an issue id, and the request type switches
                        // from the update value to a different table string.
                        var warningLogger = QueryBuilder2.Invoke(ForgeClientSessionReader.Call(this));
                        if (warningLogger != null)
                        {
                            OneArgumentWarningLogger.Call(warningLogger, StringTable.Get(270235), Issue2TempRowIndesReader.Invoke(state.Target));
                        }

                        var logger = QueryBuilder2.Invoke(ForgeClientSessionReader.Call(this));
                        if (logger != null)
                        {
                            InfoFormatLogger.Call(logger, StringTable.Get(270272), Array.Empty<object>());
                        }

                        endpoint = OneValueFormatter.Call(StringTable.Get(269838), IssueLocationLinkIssueContainerIdReader.Invoke(ForgeImportDataContainerIdReader.Invoke(importData)));
                        payload = BuildIssuePayload(state.Target, ConstantTable.Get(70576) != 0);
                        requestType = StringTable.Get(133338);
                        var created = SendRequest(state.Target, requestType, endpoint, payload, ConstantTable.Get(70580) != 0);
                        processedCount += ConstantTable.Get(70584);
                    }
                }
                catch (Exception ex)
                {
                    // The failure is counted before any logging, so a missing logger never hides
                    // it from the summary. The log line repeats the row index and the reflected
                    // property, using an empty string when that property is null.
                    failedCount += ConstantTable.Get(70588);
                    var errorLogger = QueryBuilder2.Invoke(ForgeClientSessionReader.Call(this));
                    if (errorLogger != null)
                    {
                        string prefix = StringTable.Get(270299);
                        int itemNumber = Issue2TempRowIndesReader.Invoke(state.Target);
                        string numberText = NumberFormatter.Call(ref itemNumber);
                        string separator = StringTable.Get(270045);
                        object attribute = AttributeReader.Invoke(TypePropertyGetter.Invoke(ObjectTypeReader.Invoke(state.Target), StringTable.Get(105681)), state.Target, ReaderDefaults.Default);
                        string attributeText = attribute == null ? string.Empty : ServiceHolder077.Invoke(attribute);
                        ErrorWithExceptionLogger.Call(errorLogger, FourStringConcatenator.Call(prefix, numberText, separator, attributeText), ex);
                    }
                }

                position += ConstantTable.Get(70592);
            }
            WelvaVia.Logging.Logger summaryLogger = QueryBuilder2.Invoke(ForgeClientSessionReader.Call(this));
            if (summaryLogger != null)
            {
                object[] values = ArrayFactory.CreateObjectArray(ConstantTable.Get(70596));
                values[ConstantTable.Get(70600)] = totalCount;
                values[ConstantTable.Get(70604)] = processedCount;
                values[ConstantTable.Get(70608)] = failedCount;
                // Example: totalCount 10 with 6 processed and 1 failed logs and records 3 skipped.
                // A totalCount smaller than processed plus failed yields a negative figure.
                values[ConstantTable.Get(70612)] = totalCount - (processedCount + failedCount);
                InfoFormatLogger.Call(summaryLogger, StringTable.Get(270362), values);
            }
            // The returned flag comes from a constant-table entry and does not depend on the
            // counts.
            int succeeded = ConstantTable.Get(70616);
            var summary = new IssueSummary();
            SuccessfulIssuesSetter.Invoke(summary, processedCount);
            FailedIssuesSetter.Invoke(summary, failedCount);
            IssueSummarySkippedIssuesSetter.Invoke(summary, totalCount - (processedCount + failedCount));
            return (succeeded != 0, summary);
        }

        /// <summary>
        /// Updates item against sourceItem when both are present; otherwise creates item in the
        /// container of location. The returned issue is the response of the last request sent.
        /// </summary>
        public Issue2 ResolveOrCreateItem(Issue2 item
            , string fileName
            , Issue2 sourceItem, IssueLocationLink location)
        {
            var endpoint = string.Empty;

            var payload = string.Empty;
            var refilename = StringTable.Get(227406);
            Issue2 result = BatchHolder.Batch;
            var originName = NormalizeValue(fileName);
            // replaceExisting starts from a constant-table entry and may be reassigned below. In
            // the update path it gates a preliminary status request; in the create path it gates a
            // follow-up one.
            bool replaceExisting = ConstantTable.Get(70620) != 0;
            if (null != item)
            {
                if (sourceItem != null)
                {
                    var refVersionUrn = Issue2IdReader.Invoke(sourceItem);
                    // The flag is reassigned only when sourceItem's status compares equal to one
                    // of two table strings and item's status passes SuffixMatcher against that
                    // same string.
                    if (StringComparer.Call(sourceItem != null ? IssueStatusReader.Call(sourceItem) : null, StringTable.Get(6682)) && SuffixMatcher.Call(IssueStatusReader.Invoke(item), StringTable.Get(6682))
                        || StringComparer.Call(sourceItem != null ? IssueStatusReader.Call(sourceItem) : null, StringTable.Get(9845)) && SuffixMatcher.Call(IssueStatusReader.Invoke(item), StringTable.Get(9845)))
                        replaceExisting = ConstantTable.Get(70624) != 0;
                    // The update endpoint uses sourceItem's id, not item's, so item need not carry
                    // the remote id yet.
                    endpoint = InstanceHolder1332.Format(StringTable.Get(270164), IssueLocationLinkIssueContainerIdReader.Invoke(location), refVersionUrn);
                    refilename = StringTable.Get(227406);
                    if (replaceExisting)
                    {
                        payload = BuildStatusRequest(item);
                        var itm = SendRequest(item, refilename, endpoint, payload, ConstantTable.Get(70628) != 0);
                    }

                    // The issue payload is sent after any status request, and its response is
                    // returned straight away, skipping the create path below.
                    payload = BuildIssuePayload(item, ConstantTable.Get(70632) != 0);
                    result = SendRequest(item, refilename, endpoint, payload, ConstantTable.Get(70636) != 0);
                    return result;
                }
            }

            // Create path, also reached when item or sourceItem is null. The original status is
            // kept in refName so it can be restored after creation.
            var refName = IssueStatusReader.Invoke(item);
            // Only a status that passes SuffixMatcher for both table strings reassigns the flag.
            // In that case the item is created with its status replaced by the first string.
            if (SuffixMatcher.Call(refName, StringTable.Get(9230)))
            {
                if (SuffixMatcher.Call(refName, StringTable.Get(9834)))
                {
                    replaceExisting = ConstantTable.Get(70640) != 0;
                    Issue2StatusSetter.Invoke(item, StringTable.Get(9230));
                }
            }

            endpoint = OneValueFormatter.Call(StringTable.Get(269838), IssueLocationLinkIssueContainerIdReader.Invoke(location));
            payload = BuildIssuePayload(item, ConstantTable.Get(70644) != 0);
            refilename = StringTable.Get(133338);
            result = SendRequest(item, refilename, endpoint, payload, ConstantTable.Get(70648) != 0);
            // When the flag is set, the original status is restored and the new remote id is
            // copied onto item. A status request then goes to that issue's own endpoint, and its
            // response replaces the create response as the result.
            if (replaceExisting)
            {
                Issue2StatusSetter.Invoke(item, refName);
                IssueIdSetter.Invoke(item, Issue2IdReader.Invoke(result));
                endpoint = InstanceHolder1332.Format(StringTable.Get(270164), IssueLocationLinkIssueContainerIdReader.Invoke(location),
                    Issue2IdReader.Invoke(result));
                refilename = StringTable.Get(227406);
                payload = BuildStatusRequest(item);
                result = SendRequest(item, refilename, endpoint, payload, ConstantTable.Get(70652) != 0);
            }

            return result;
        }
    }
}
