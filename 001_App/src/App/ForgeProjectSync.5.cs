/*
 * Pushes a list of imported issues to a remote project, updating records that already exist there
 * and creating the rest. SyncPages makes two passes over the same import list. The first pass
 * gathers non-empty ids in batches and fetches the matching remote items through
 * FetchFilteredItems. The second pass matches each item against those fetched items and sends an
 * update or a create through BuildIssueUpdatePayload and SendRequest, counting results into an
 * IssueSummary. ResolveItem and ResolveItemForPlatform apply the same update-or-create choice to a
 * single item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talnelia.Bim360.Forge;
using WelvaVia.Logging;

namespace App
{
    internal sealed partial class ForgeProjectSync : ForgeClientBase
    {
        /// <summary>
        /// Returns counts rather than throwing on per-item errors; reportProgress runs once per
        /// item in the second pass, and totalCount is used only to derive the skipped figure, e.g.
        /// total 10, succeeded 6, failed 1 gives skipped 3.
        /// </summary>
        public (bool, IssueSummary) SyncPages(
            ForgeImportData importData,
            string projectId,
            ProjectPlatform platform,
            Action reportProgress,
            int totalCount)
        {
            // Holds every remote item fetched across all batches; the second pass searches only
            // this list, so an id missing from every fetch is treated as not found.
            List<Issue2> existingItems = Issue2ListFactory.Invoke();
            List<string> pendingIds = StringListFactory.Invoke();
            int failed = FeatureFlags.Get(70656);
            int succeeded = FeatureFlags.Get(70660);
            // The normalized id goes into request URLs, while FetchFilteredItems receives the raw
            // projectId.
            string normalizedProjectId = NormalizeValue(projectId);
            int index = FeatureFlags.Get(70664);
            while (index < ListCountReader.Invoke(ImportItemsAccessor.Run(importData)))
            {
                Issue2 source = IndexedItemSelector.Invoke(ImportItemsAccessor.Run(importData), index);
                // Items with an empty id are never queued because the second pass sends them as
                // creates.
                if (!StringNullOrEmptyChecker.Invoke(Issue2IdReader.Run(source)))
                    ListAdder.Invoke(pendingIds, Issue2IdReader.Run(source));
                // Since && binds tighter than ||, a batch is fetched either when the index reaches
                // the end condition with enough ids pending, or as soon as the pending count hits
                // the batch size, whatever the index.
                if (index == ListCountReader.Invoke(ImportItemsAccessor.Run(importData)) - FeatureFlags.Get(70668)
                    && ListCountReader.Run(pendingIds) > FeatureFlags.Get(70672)
                    || ListCountReader.Run(pendingIds) == FeatureFlags.Get(70676))
                {
                    Dictionary<string, string> query = StringMapFactory.Invoke();
                    // The query gets a single entry whose value is all pending ids joined by one
                    // separator string.
                    DictionaryWriter2.Run(query, StringTable2.Get(111219), StringSequenceJoiner.Invoke(StringTable2.Get(56519), pendingIds));
                    List<Issue2> fetched = FetchFilteredItems(projectId, query);
                    ListRangeAdder.AddRange(existingItems, fetched);
                    // A new list starts the next batch, leaving the ids already sent out of it.
                    pendingIds = StringListFactory.Invoke();
                }
                index += FeatureFlags.Get(70680);
            }
            for (int i = FeatureFlags.Get(70684); i < ListCountReader.Invoke(ImportItemsAccessor.Run(importData)); i += FeatureFlags.Get(70736))
            {
                // The filter carries the current item so that its MatchesKey method can serve as
                // the lookup predicate below.
                var filter = new ItemFilter();
                ActionRunner.Run(reportProgress);
                filter.Target = IndexedItemSelector.Invoke(ImportItemsAccessor.Run(importData), i);
                string url = DefaultPath.Default;
                string payload = DefaultPath.Default;
                // The method starts as the update verb, the same string ResolveItem uses for
                // updates.
                string method = StringTable2.Get(227406);
                Issue2 match;
                int itemNumber;
                try
                {
                    if (!StringNullOrEmptyChecker.Invoke(Issue2IdReader.Run(filter.Target)))
                    {
                        // Only the first match is used, so duplicate remote items with the same
                        // key are ignored.
                        match = existingItems.FirstOrDefault(new Func<Issue2, bool>(filter.MatchesKey));
                        if (match == null)
                        {
                            // The session may supply no logger, so every log call in this loop is
                            // guarded by a null check.
                            Logger missingLogger = QueryBuilder2.Run(ForgeClientSessionReader.Invoke(this));
                            if (missingLogger != null)
                            {
                                string[] parts = StringArrayFactory.CreateStringArray(FeatureFlags.Get(70688));
                                parts[FeatureFlags.Get(70692)] = StringTable2.Get(269986);
                                itemNumber = Issue2TempRowIndesReader.Run(filter.Target);
                                parts[FeatureFlags.Get(70696)] = NumberFormatter.Invoke(ref itemNumber);
                                parts[FeatureFlags.Get(70700)] = StringTable2.Get(270045);
                                object title = AttributeReader.Invoke(TypePropertyGetter.Run(ObjectTypeReader.Run(filter.Target), StringTable2.Get(105681)), filter.Target, PropertyLookupOptions.Default);
                                // The title is read by reflection through a property name, and a
                                // null title leaves its message part null.
                                parts[FeatureFlags.Get(70704)] = title == null ? null : ServiceHolder077.Run(title);
                                parts[FeatureFlags.Get(70708)] = StringTable2.Get(270070);
                                WarningLogger.Invoke(missingLogger, StringConcatenator.Invoke(parts));
                            }
                            // Skipping here bumps neither counter, so the item shows up only in
                            // the derived skipped count.
                            continue;
                        }
                        Logger foundLogger = QueryBuilder2.Run(ForgeClientSessionReader.Invoke(this));
                        if (foundLogger != null)
                            DebugLog.Invoke(foundLogger, StringTable2.Get(270097), AttributeReader.Invoke(TypePropertyGetter.Run(ObjectTypeReader.Run(filter.Target), StringTable2.Get(105681)), filter.Target, PropertyLookupOptions.Default), Issue2TempRowIndesReader.Run(filter.Target));
                        bool eligibilityFlag;
                        // A matched item that fails the eligibility check sends nothing, yet it
                        // still reaches the succeeded increment below.
                        if (CheckFileEligibility(filter.Target, match, platform, importData, out eligibilityFlag))
                        {
                            // The update URL is built from the normalized project id and the
                            // item's own id, matching the update branch in ResolveItem.
                            url = InstanceHolder1332.Format(StringTable2.Get(270510), normalizedProjectId, Issue2IdReader.Run(filter.Target));
                            method = StringTable2.Get(227406);
                            payload = BuildIssueUpdatePayload(filter.Target, FeatureFlags.Get(70712) != 0);
                            Issue2 updated = SendRequest(filter.Target, method, url, payload, FeatureFlags.Get(70716) != 0);
                        }
                    }
                    else
                    {
                        Logger newLogger = QueryBuilder2.Run(ForgeClientSessionReader.Invoke(this));
                        if (newLogger != null)
                            OneArgumentWarningLogger.Invoke(newLogger, StringTable2.Get(270235), Issue2TempRowIndesReader.Run(filter.Target));
                        Logger createLogger = QueryBuilder2.Run(ForgeClientSessionReader.Invoke(this));
                        if (createLogger != null)
                            InfoFormatLogger.Invoke(createLogger, StringTable2.Get(270272), Array.Empty<object>());
                        // The create URL needs only the project id because the item has none yet.
                        url = OneValueFormatter.Invoke(StringTable2.Get(269901), normalizedProjectId);
                        payload = BuildIssueUpdatePayload(filter.Target, FeatureFlags.Get(70720) != 0);
                        method = StringTable2.Get(133338);
                        Issue2 created = SendRequest(filter.Target, method, url, payload, FeatureFlags.Get(70724) != 0);
                    }
                    // This is reached after either branch returns without an exception, whether or
                    // not a request was sent.
                    succeeded += FeatureFlags.Get(70728);
                }
                catch (Exception fs)
                {
                    // Any exception from matching, building the payload or sending marks this item
                    // failed, and the loop moves on to the next item.
                    failed += FeatureFlags.Get(70732);
                    Logger errorLogger = QueryBuilder2.Run(ForgeClientSessionReader.Invoke(this));
                    if (errorLogger != null)
                    {
                        string prefix = StringTable2.Get(270299);
                        itemNumber = Issue2TempRowIndesReader.Run(filter.Target);
                        string numberText = NumberFormatter.Invoke(ref itemNumber);
                        string separator = StringTable2.Get(270045);
                        object title = AttributeReader.Invoke(TypePropertyGetter.Run(ObjectTypeReader.Run(filter.Target), StringTable2.Get(105681)), filter.Target, PropertyLookupOptions.Default);
                        // Unlike the warning path, a null title here becomes the default string
                        // instead of null.
                        string titleText = title == null ? DefaultPath.Default : ServiceHolder077.Run(title);
                        ErrorWithExceptionLogger.Invoke(errorLogger, FourStringConcatenator.Invoke(prefix, numberText, separator, titleText), fs);
                    }
                }
            }
            // The summary lists total, succeeded, failed and skipped in that argument order.
            Logger summaryLogger = QueryBuilder2.Run(ForgeClientSessionReader.Invoke(this));
            if (summaryLogger != null)
            {
                string format = StringTable2.Get(270362);
                object[] arg = ArrayFactory.Create(FeatureFlags.Get(70740));
                arg[FeatureFlags.Get(70744)] = totalCount;
                arg[FeatureFlags.Get(70748)] = succeeded;
                arg[FeatureFlags.Get(70752)] = failed;
                arg[FeatureFlags.Get(70756)] = totalCount - (succeeded + failed);
                InfoFormatLogger.Invoke(summaryLogger, format, arg);
            }
            // The first tuple element comes from a flag value and is not derived from the
            // counters.
            int complete = FeatureFlags.Get(70760);
            var cnt = new IssueSummary();
            SuccessfulIssuesSetter.Run(cnt, succeeded);
            FailedIssuesSetter.Run(cnt, failed);
            // Skipped is derived and goes negative if totalCount is smaller than succeeded plus
            // failed.
            IssueSummarySkippedIssuesSetter.Run(cnt, totalCount - (succeeded + failed));
            return (complete != 0, cnt);
        }

        /// <summary>
        /// Sends an update when both an item and a non-empty id are given; in every other case it
        /// posts to the create URL.
        /// </summary>
        public Issue2 ResolveItem(
            Issue2 item,
            string projectId,
            string itemId)
        {
            string normalizedProjectId = NormalizeValue(projectId);
            if (item != null
                && !StringNullOrEmptyChecker.Invoke(itemId))
            {
                var url = InstanceHolder1332.Format(StringTable2.Get(270510),
                    normalizedProjectId, itemId);
                var tpd = BuildIssueUpdatePayload(item, FeatureFlags.Get(70764) != 0);
                return SendRequest(item, StringTable2.Get(227406),
                    url, tpd,
                    FeatureFlags.Get(70768) != 0);
            }
            string createUrl = OneValueFormatter.Invoke(StringTable2.Get(269901), normalizedProjectId);
            var tpdFlag = BuildIssueUpdatePayload(item, FeatureFlags.Get(70772) != 0);
            return SendRequest(
                item,
                StringTable2.Get(133338),
                createUrl,
                tpdFlag,
                FeatureFlags.Get(70776) != 0);
        }

        /// <summary>
        /// The platform is compared as an int with a flag value. That platform goes through
        /// ResolveItem, while every other platform fetches a token and defers to
        /// ResolveOrCreateItem with the existing item.
        /// </summary>
        public Issue2 ResolveItemForPlatform(
            string hubId,
            string projectId,
            Issue2 item,
            ProjectPlatform platform,
            Issue2 existingItem = null)
        {
            if ((int)platform == FeatureFlags.Get(70780))
            {
                return ResolveItem(
                    item,
                    projectId,
                    (existingItem != null ? Issue2IdReader.Invoke(existingItem) : null) ?? string.Empty);
            }
            var fp = GetAuthToken(hubId, projectId);
            return ResolveOrCreateItem(item, projectId, existingItem, fp);
        }
    }
}
