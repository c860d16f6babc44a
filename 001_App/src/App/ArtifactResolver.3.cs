/*
 * Builds submittal log records from a file entry and sends them through client.Invoices, either
 * creating a new item under a parent (CreateEntry) or updating an existing one (RefreshEntry).
 * Each method uses the useSubmittal flag to pick its data source: a Submittal reached through the
 * file's id, or a Submittal2 record cast from that same id. It copies that source's fields onto a
 * fresh SubmittalLog and uses the current clock time for any missing date. Both methods share the
 * pendingSegments field when resolving the responsible contact for Submittal2 sources. Both also
 * record special-kind Submittal2 sources in entriesById and dirtyIds, keyed by the server item id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace App {
    internal sealed partial class ArtifactResolver : ICloudFileSystem {
        /// <summary>
        /// Creates a new item under parentId from the file's data, appends the server's returned
        /// Submittal to items, and returns it.
        /// </summary>
        private Submittal CreateEntry(
            ApiClient2 client,
            List<Submittal> items,
            FileEntry4 file,
            bool useSubmittal,
            long parentId)
        {
            // One project id fills both the received-from and manager ids of the log.
            long projectId = ProjectIdReader.Invoke(client.GetProject());
            // Captured once, so every missing date in this call falls back to the same instant.
            DateTime now = Clock.Get();
            var log = new SubmittalLog();
            List<SubmittalResponse> responses = new List<SubmittalResponse>();
            // Computed whatever the flag is, because the special-kind bookkeeping after the branch
            // reads it.
            Submittal2 source = LoadResultCast.As(
                FileIdReader.Invoke(file)
            );
            DateTime? date;
            long? number;

            if (useSubmittal)
            {
                Submittal submittal = ThreadRecordCast
                    .AsThreadRecord(
                        ProjectFileSourceDataReader.Invoke(
                            RendererCast
                                .AsRenderer(
                                    FileIdReader.Invoke(file)
                                )
                        )
                    );
                SubmittalLogTitleSetter.Invoke(log, ProcoreSubmittalTitleReader.Invoke(submittal));
                date = SubmittalDateReader.Invoke(submittal);
                // Each nullable date falls back to now; for example, a null submit-by date with a
                // clock of 10:00 gives a submit-by date of 10:00.
                SubmitByDateSetter.Invoke(log, date.GetValueOrDefault(now));
                number = SubmittalLeadTimeReader.Invoke(submittal);
                LeadTimeSetter.Invoke(log, NullableValue.Get(ref number));
                FirstCustomTextSetter.Invoke(log, SubmittalFormattedNumberReader.Invoke(submittal));
                date = SubmittalDateReaderB.Invoke(submittal);
                DateParameterBinderC.Invoke(log, date.GetValueOrDefault(now));
                date = SubmittalReceivedDateReader.Invoke(submittal);
                ReceivedDateSetter.Invoke(log, date.GetValueOrDefault(now));
                SubmittalLogReceivedFromIdSetter.Invoke(log, projectId);
                SubmittalManagerIdSetter.Invoke(log, projectId);
                date = InputMapper4.Invoke(submittal);
                RequiredOnSiteDateSetter.Invoke(log, date.GetValueOrDefault(now));
                SubmittalLogNumberSetter.Invoke(log, SubmittalNumberReader.Invoke(submittal));
                // The type and its name are guarded against null, so an absent type reaches the
                // fallback below instead of a lookup on null.
                SubmittalType2 submittalType = submittal == null ? null : SubmittalTypeReader.Get(submittal);
                string typeName = submittalType == null ? null : SubmittalType2NameReader.Get(submittalType);
                // With no type name, DefaultPath.Value becomes the log type.
                SubmittalLogTypeSetter.Invoke(log, typeName ?? DefaultPath.Value);
                SubmittalLogSourceSubmittalLogIdSetter.Invoke(log, SubmittalIdReader.Invoke(submittal));
                // The responsible contact is looked up from the name of the submittal's status.
                ResponsibleContactSetter.Invoke(log, client.Invoices.FetchFirstItemId(SubmittalStatusNameReader.Invoke(SubmittalStatusReader.Invoke(submittal))));
            }
            else
            {
                var record = source;
                // A null title becomes an empty string, not null.
                SubmittalLogTitleSetter.Invoke(log, SubmittalTitleAccessor.Invoke(record) ?? string.Empty);
                date = SubmittalDueDateReader.Invoke(record);
                SubmitByDateSetter.Invoke(log, date.GetValueOrDefault(now));
                number = Submittal2RevisionReader.Invoke(record);
                LeadTimeSetter.Invoke(log, NullableValue.Get(ref number));
                FirstCustomTextSetter.Invoke(log, Submittal2TypeIdReader.Invoke(record));
                date = TimestampColumnReaderB.Invoke(record);
                DateParameterBinderC.Invoke(log, date.GetValueOrDefault(now));
                date = Submittal2UpdatedAtReader.Invoke(record);
                ReceivedDateSetter.Invoke(log, date.GetValueOrDefault(now));
                SubmittalLogReceivedFromIdSetter.Invoke(log, projectId);
                SubmittalManagerIdSetter.Invoke(log, projectId);
                date = Submittal2CreatedAtReader.Invoke(record);
                RequiredOnSiteDateSetter.Invoke(log, date.GetValueOrDefault(now));
                SubmittalLogNumberSetter.Invoke(log, SubmittalTitleSource.Invoke(record));
                SubmittalLogTypeSetter.Invoke(log, Submittal2DescriptionReader.Invoke(record));
                long recordId = SubmittalRevisionReader.Invoke(record);
                SubmittalLogSourceSubmittalLogIdSetter.Invoke(log, ExpiryWrapper.Get(ref recordId));
                // The contact id comes from the status and the shared pendingSegments as it
                // currently stands; RefreshEntry is the method here that loads that field when it
                // is null or empty.
                ResponsibleContactSetter.Invoke(log, client.Invoices.GetOrCreateItemId(Submittal2StatusReader.Invoke(record), pendingSegments));
            }

            // The server creates the item under parentId; later steps key everything on the id of
            // this returned item, not on the file.
            Submittal created = client.Invoices.FetchItem(log, parentId);
            foreach (SubmittalResponse response in responses)
            {
                SubmittalResponse added = client.Invoices.SaveEntry(
                    response, SubmittalIdAccessor.Invoke(created), parentId);
            }

            if (!useSubmittal && source != null)
            {
                // Only Submittal2 sources of the special kind are remembered: the source goes into
                // entriesById under the new item id, and that id is marked in dirtyIds.
                if (IsSpecialKind(source))
                {
                    DictionaryValueSetter.Invoke(
                        entriesById,
                        SubmittalIdAccessor.Invoke(created),
                        source);
                    IdSetAdder.Invoke(
                        dirtyIds,
                        SubmittalIdAccessor.Invoke(created));
                }
            }
            // The caller's list gains the created item, so the caller sees it without another
            // fetch.
            items.Add(created);
            return created;
        }

        /// <summary>
        /// Rebuilds the log for an existing item from the file's data and sends an update only when
        /// IsUnchanged reports a difference; otherwise it returns existing untouched.
        /// </summary>
        private Submittal RefreshEntry(
            Submittal existing,
            ApiClient2 client,
            FileEntry4 file,
            long parentId,
            bool useSubmittal)
        {
            // This starting value is replaced in both branches before it is read.
            SubmittalLog log = QueueHolder.Queue;
            List<SubmittalResponse> responses = new List<SubmittalResponse>();
            long projectId = ProjectIdReader.Invoke(client.GetProject());
            DateTime now = Clock.Get();
            Submittal2 source = LoadResultCast.As(
                FileIdReader.Invoke(file)
            );
            DateTime? date;
            long? number;

            if (useSubmittal)
            {
                Submittal submittal = ThreadRecordCast
                    .AsThreadRecord(
                        ProjectFileSourceDataReader.Invoke(
                            RendererCast
                                .AsRenderer(
                                    FileIdReader.Invoke(file)
                                )
                        )
                    );

                var updated = new SubmittalLog();
                SubmittalLogTitleSetter.Invoke(updated, ProcoreSubmittalTitleReader.Invoke(submittal));
                date = SubmittalDateReader.Invoke(submittal);
                SubmitByDateSetter.Invoke(updated, date.GetValueOrDefault(now));
                number = SubmittalLeadTimeReader.Invoke(submittal);
                LeadTimeSetter.Invoke(updated, NullableValue.Get(ref number));
                FirstCustomTextSetter.Invoke(updated, SubmittalFormattedNumberReader.Invoke(submittal));
                // The description is set here on refresh; CreateEntry does not set it.
                SubmittalLogDescriptionSetter.Invoke(updated, SubmittalDescriptionReader.Invoke(submittal));
                date = SubmittalDateReaderB.Invoke(submittal);
                DateParameterBinderC.Invoke(updated, date.GetValueOrDefault(now));
                date = SubmittalReceivedDateReader.Invoke(submittal);
                ReceivedDateSetter.Invoke(updated, date.GetValueOrDefault(now));
                SubmittalManagerIdSetter.Invoke(updated, projectId);
                SubmittalLogSourceSubmittalLogIdSetter.Invoke(updated, SubmittalIdReader.Invoke(submittal));
                SubmittalLogReceivedFromIdSetter.Invoke(updated, projectId);
                date = InputMapper4.Invoke(submittal);
                RequiredOnSiteDateSetter.Invoke(updated, date.GetValueOrDefault(now));
                SubmittalLogNumberSetter.Invoke(updated, SubmittalNumberReader.Invoke(submittal));
                SubmittalType2 submittalType = submittal == null ? null : SubmittalTypeReader.Get(submittal);
                string typeName = submittalType == null ? null : SubmittalType2NameReader.Get(submittalType);
                SubmittalLogTypeSetter.Invoke(updated, typeName ?? DefaultPath.Value);
                ResponsibleContactSetter.Invoke(updated, client.Invoices.FetchFirstItemId(SubmittalStatusNameReader.Invoke(SubmittalStatusReader.Invoke(submittal))));
                log = updated;
            }
            else
            {
                var record = source;
                string name = SubmittalTitleAccessor.Invoke(record) ?? string.Empty;
                // pendingSegments is loaded for this parent only when it is missing or empty, and
                // the field then keeps it for later calls, CreateEntry included.
                if (pendingSegments == null || pendingSegments.Count == 0)
                {
                    pendingSegments = client.Invoices.GetPendingRecords(parentId);
                }

                // Special-kind records keep the status id already on the existing item; other
                // records resolve one from their status and the pending segments.
                long userId = IsSpecialKind(record)
                    ? SubmittalStatusIdReader.Invoke(SubmittalStatusReader.Invoke(existing))
                    : client.Invoices.GetOrCreateItemId(Submittal2StatusReader.Invoke(record), pendingSegments);
                // A resolved id of 0 is treated as "no match": for example, if GetOrCreateItemId
                // returns 0 and the existing status id is 42, the log gets 42.
                if (userId == 0)
                {
                    userId = SubmittalStatusIdReader.Invoke(SubmittalStatusReader.Invoke(existing));
                }
                var updated = new SubmittalLog();
                SubmittalLogTitleSetter.Invoke(updated, name);
                date = SubmittalDueDateReader.Invoke(record);
                SubmitByDateSetter.Invoke(updated, date.GetValueOrDefault(now));
                number = Submittal2RevisionReader.Invoke(record);
                LeadTimeSetter.Invoke(updated, NullableValue.Get(ref number));
                FirstCustomTextSetter.Invoke(updated, Submittal2TypeIdReader.Invoke(record));
                date = TimestampColumnReaderB.Invoke(record);
                DateParameterBinderC.Invoke(updated, date.GetValueOrDefault(now));
                date = Submittal2UpdatedAtReader.Invoke(record);
                ReceivedDateSetter.Invoke(updated, date.GetValueOrDefault(now));
                SubmittalManagerIdSetter.Invoke(updated, projectId);
                long recordId = SubmittalRevisionReader.Invoke(record);
                SubmittalLogSourceSubmittalLogIdSetter.Invoke(updated, ExpiryWrapper.Get(ref recordId));
                SubmittalLogReceivedFromIdSetter.Invoke(updated, projectId);
                date = Submittal2CreatedAtReader.Invoke(record);
                RequiredOnSiteDateSetter.Invoke(updated, date.GetValueOrDefault(now));
                SubmittalLogNumberSetter.Invoke(updated, SubmittalTitleSource.Invoke(record));
                SubmittalLogTypeSetter.Invoke(updated, Submittal2DescriptionReader.Invoke(record));
                ResponsibleContactSetter.Invoke(updated, userId);
                log = updated;
            }

            // When the rebuilt log matches the existing item, no update request is made, and the
            // same instance comes back.
            if (IsUnchanged(existing, log))
            {
                return existing;
            }

            // The update targets the existing item's id under parentId; its return value is what
            // this method returns.
            Submittal result = client.Invoices.FetchItemPair(log, SubmittalIdAccessor.Invoke(existing), parentId);
            // The approver-to-response selector is built once and cached in SelectorCache, so
            // repeated refreshes reuse the same delegate.
            List<SubmittalResponse> existingResponses = ApproversReader.Invoke(existing)
                .Select(ArtifactResolver.SelectorCache.SummarizeGroup ?? (ArtifactResolver.SelectorCache.SummarizeGroup =
                    new Func<Approver2, SubmittalResponse>(ArtifactResolver.SelectorCache.Instance.ToDetail)))
                .ToList();
            foreach (SubmittalResponse response in responses)
            {
                // Responses already among the existing approvers are not saved again.
                if (!ListContains.Invoke(existingResponses, response))
                {
                    SubmittalResponse added = client.Invoices.SaveEntry(
                        response, SubmittalIdAccessor.Invoke(existing), parentId);
                }
            }

            // Same bookkeeping as in CreateEntry, but keyed by the existing item's id, since the
            // update keeps that id.
            if (!useSubmittal && source != null && IsSpecialKind(source))
            {
                DictionaryValueSetter.Invoke(entriesById, SubmittalIdAccessor.Invoke(existing), source);
                IdSetAdder.Invoke(dirtyIds, SubmittalIdAccessor.Invoke(existing));
            }

            return result;
        }
    }
}
