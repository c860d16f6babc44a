/*
 * Pushes one submittal into a remote record through the client's Invoices API, with
 * `TrySyncRecord` handling the whole job. It reads the record's first approver entry to learn its
 * current revision id. If that id is not above a configured threshold, it first writes a nested
 * field payload and reads the record back to get a revision. It then builds a `SubmittalLog` entry
 * from the submittal and finds or creates a matching response. Next it uploads any attachments and
 * the form data, and last it posts the entry again with a final status id. Failures are logged
 * through the shared `logger`, and the method returns a flag-derived result instead of throwing.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Linq;

namespace App
{
    internal sealed partial class ArtifactResolver : ICloudFileSystem
    {
        /// <summary>
        /// Returns a boolean read from configuration at each exit, not a literal; callers get the
        /// same flag-derived value from both the success path and the outer catch unless the flags
        /// differ.
        /// </summary>
        private bool TrySyncRecord(ApiClient2 client, long projectId,
            long recordId, Submittal2 submittal, long userId, IList<string> attachmentPaths = null)
        {
            // Reused scratch nullable: it holds the first approver id, then the submittal's
            // lead-time value, then a response id, then the re-read approver id, so each stage
            // overwrites it.
            long? revisionId = null;
            bool state;
            try
            {
                // Carries the resolved version key, which the `Matches` predicate later uses to
                // pick a response from the project list.
                var searchState = new SearchState();
                var request = client.Invoices.GetRecord(projectId, recordId);
                // Takes the id of the first approver entry on the record, and falls back to a
                // reset value when the record, its approver list or its first element is null.
                long? firstRevision;
                if (request == null)
                {
                    NullableLongResetter.ResetNullableLong(ref revisionId);
                    firstRevision = revisionId;
                }
                else
                {
                    var approvers = ArchiveIndex.Call(request);
                    if (approvers == null)
                    {
                        NullableLongResetter.ResetNullableLong(ref revisionId);
                        firstRevision = revisionId;
                    }
                    else
                    {
                        var approver = approvers.FirstOrDefault();
                        if (approver == null)
                        {
                            NullableLongResetter.ResetNullableLong(ref revisionId);
                            firstRevision = revisionId;
                        }
                        else
                        {
                            firstRevision = new long?(ApproverIdReader.Call(approver));
                        }
                    }
                }
                revisionId = firstRevision;
                // Fixed here before `revisionId` is reused, so later changes to `revisionId` do
                // not affect the branch choice below.
                var latestRevision = NullableValue.Call(ref revisionId);
                // Both status ids are looked up before any write. The initial one is set on the
                // entry before the response upload, and the final one after the upload succeeds.
                var initialStatusId = client.Invoices.FetchFirstItemId(StringTable2.Get(99613));
                var finalStatusId = client.Invoices.FetchFirstItemId(StringTable2.Get(17865));

                var entry = new SubmittalLog();
                FirstCustomTextSetter.Invoke(entry, Submittal2TypeIdReader.Invoke(submittal));
                SubmittalLogNumberSetter.Invoke(entry, SubmittalTitleSource.Invoke(submittal));
                SubmittalLogTypeSetter.Invoke(entry, Submittal2DescriptionReader.Invoke(submittal));
                var number = SubmittalRevisionReader.Invoke(submittal);
                SubmittalLogSourceSubmittalLogIdSetter.Invoke(entry, ExpiryWrapper.Call(ref number));
                SubmittalLogTitleSetter.Invoke(entry, DefaultPath.Value);

                // Uses the submittal's due date when it has a value, and otherwise uses the
                // current clock plus a configured number of days.
                var date = SubmittalDueDateReader.Invoke(submittal);
                DateTime now;
                DateTime uploadDate;
                if (!NullablePresenceChecker.Call(ref date))
                {
                    now = Clock.Call();
                    uploadDate = DaysAdder.Call(ref now, FeatureFlags.GetNumber(18828));
                }
                else
                {
                    uploadDate = DateValue.Call(ref date);
                }
                SubmitByDateSetter.Invoke(entry, uploadDate);

                // For each of these three dates a missing value falls back to the current clock
                // time. The `date` variable is reused and ends holding the created-at value.
                date = TimestampColumnReaderB.Invoke(submittal);
                DateParameterBinderC.Invoke(entry, NullablePresenceChecker.Call(ref date) ? DateValue.Call(ref date) : Clock.Call());
                date = Submittal2UpdatedAtReader.Invoke(submittal);
                ReceivedDateSetter.Invoke(entry, NullablePresenceChecker.Call(ref date) ? DateValue.Call(ref date) : Clock.Call());
                date = Submittal2CreatedAtReader.Invoke(submittal);
                RequiredOnSiteDateSetter.Invoke(entry, NullablePresenceChecker.Call(ref date) ? DateValue.Call(ref date) : Clock.Call());
                // `revisionId` now holds the submittal's revision value, which is unwrapped into
                // the entry's lead time.
                revisionId = Submittal2RevisionReader.Invoke(submittal);
                LeadTimeSetter.Invoke(entry, NullableValue.Call(ref revisionId));
                SubmittalLogReceivedFromIdSetter.Invoke(entry, userId);
                SubmittalManagerIdSetter.Invoke(entry, userId);

                // Revision id used for the form-data upload; set by whichever branch below runs.
                long revision;
                // Existing-revision path: when the first approver id is above the threshold, it
                // checks that approver's response id. A response id above its own threshold ends
                // the method early, and the record is not changed.
                if (latestRevision > FeatureFlags.Get(18836))
                {
                    revisionId = ApproverSubmittalResponseIdReader.Invoke(ArchiveIndex.Invoke(request).First());
                    if (NullableValue.Call(ref revisionId) > FeatureFlags.Get(18840))
                    {
                        state = FeatureFlags.Get(18844) != 0;
                        return state;
                    }
                    // Reuses the existing revision and posts the entry with the initial status id.
                    revision = latestRevision;
                    ResponsibleContactSetter.Invoke(entry, initialStatusId);
                    client.Invoices.FetchItemPair(entry, recordId, projectId);
                }
                else
                {
                    // No-revision path: it needs a due date for the payload, so it repeats the
                    // same fallback (clock plus configured days) with its own configured day
                    // count.
                    date = SubmittalDueDateReader.Invoke(submittal);
                    DateTime dueDate;
                    if (!NullablePresenceChecker.Call(ref date))
                    {
                        now = Clock.Call();
                        dueDate = DaysAdder.Call(ref now, FeatureFlags.GetNumber(18848));
                    }
                    else
                    {
                        dueDate = DateValue.Call(ref date);
                    }
                    // Builds a nested payload: one dictionary of values is placed in an inner
                    // array, the inner array in an outer array, and the outer array under a single
                    // field key. Array sizes and slot indexes come from configuration.
                    var fields = DictionaryFactory.Call();
                    var fieldKey = StringTable2.Get(99622);
                    var outer = ArrayFactory.Create(FeatureFlags.Get(18856));
                    var outerIndex = FeatureFlags.Get(18860);
                    var inner = ArrayFactory.Create(FeatureFlags.Get(18864));
                    var innerIndex = FeatureFlags.Get(18868);
                    var values = DictionaryFactory.Call();
                    DictionaryWriter.Invoke(values, StringTable2.Get(99649), StringTable2.Get(99676));
                    DictionaryWriter.Invoke(values, StringTable2.Get(99693), userId);
                    DictionaryWriter.Invoke(values, StringTable2.Get(99734), FeatureFlags.Get(18872) != 0);
                    DictionaryWriter.Invoke(values, StringTable2.Get(99769), FeatureFlags.Get(18876));
                    // The due date is formatted to a string with a configured format before it
                    // goes into the payload.
                    DictionaryWriter.Invoke(values, StringTable2.Get(99800), DateTimeFormatter.Call(ref dueDate, StringTable2.Get(15532)));
                    DictionaryWriter.Invoke(values, StringTable2.Get(99817), FeatureFlags.Get(18880));
                    inner[innerIndex] = values;
                    outer[outerIndex] = inner;
                    DictionaryWriter.Invoke(fields, fieldKey, outer);
                    // The record update must come before the entry post and the re-read, so that
                    // the re-read can see the approver entry the update produces.
                    client.Invoices.UpdateRecord(projectId,
                        recordId,
                        fields,
                        FeatureFlags.Get(18884) != 0);
                    ResponsibleContactSetter.Invoke(entry, initialStatusId);
                    client.Invoices.FetchItemPair(entry, recordId, projectId);
                    // Re-reads the record and takes the first approver id again, with the same
                    // null fallbacks as the first read. `revisionId` is reset first on each null
                    // path.
                    var activeRevisionDownloadInfo = client.Invoices.GetRecord(projectId, recordId);
                    long? activeRevision;
                    if (activeRevisionDownloadInfo == null)
                    {
                        NullableLongResetter.ResetNullableLong(ref revisionId);
                        activeRevision = revisionId;
                    }
                    else
                    {
                        var activeApprovers = ArchiveIndex.Call(activeRevisionDownloadInfo);
                        if (activeApprovers == null)
                        {
                            NullableLongResetter.ResetNullableLong(ref revisionId);
                            activeRevision = revisionId;
                        }
                        else
                        {
                            var activeApprover = activeApprovers.FirstOrDefault();
                            if (activeApprover == null)
                            {
                                NullableLongResetter.ResetNullableLong(ref revisionId);
                                activeRevision = revisionId;
                            }
                            else
                            {
                                activeRevision = new long?(ApproverIdReader.Call(activeApprover));
                            }
                        }
                    }
                    revisionId = activeRevision;
                    revision = NullableValue.Call(ref revisionId);
                }
                // Shared by both paths: a revision id that is not above the threshold is logged
                // with the record id, and the method returns before any response or upload work.
                if (revision <= FeatureFlags.Get(18888))
                {
                    ObjectWarningLogger.Invoke(logger, OneValueFormatter.Call(
                        StringTable2.Get(99838), recordId));
                    state = FeatureFlags.Get(18892) != 0;
                    return state;
                }
                // Submittal number falls back to an empty string when `FindLatestPath` returns
                // null.
                var submittalNumber = FindLatestPath(submittal) ?? string.Empty;
                string versionKey;
                if (submittal == null)
                {
                    versionKey = null;
                }
                else
                {
                    var options = Submittal2ResponsesReader.Call(submittal);
                    if (options == null)
                    {
                        versionKey = null;
                    }
                    else
                    {
                        // Picks the submittal response option with the newest date. The date
                        // selector delegate is created once and cached in a static field for later
                        // calls.
                        var latestOption = options.OrderByDescending(SelectorCache.RecordTimestamp ?? (SelectorCache.RecordTimestamp = new Func<AttributeOption, DateTime>(SelectorCache.Instance.ReadDate))).FirstOrDefault();
                        if (latestOption == null)
                        {
                            versionKey = null;
                        }
                        else
                        {
                            versionKey = VersionKeyReader.Call(latestOption);
                        }
                    }
                }
                // An empty key means no option was found. In that case the list search below is
                // skipped and a holder value is used instead.
                searchState.ResolvedKey = versionKey ?? string.Empty;
                var fileName = ApiClient5.ParseSubmittalResponse(ChooseLatestLabel(submittal));
                // A null list from the API becomes an empty list, so `FirstOrDefault` always has a
                // sequence to search.
                var responses = client.Invoices.ListEntries(projectId) ?? ResponseListFactory.Call();
                var response = !StringNullOrWhiteSpaceChecker.Call(searchState.ResolvedKey)
                    ? responses.FirstOrDefault(new Func<SubmittalResponse, bool>(searchState.Matches))
                    : ValueHolderI.Value;
                // A response counts as missing when it is null or its id is not above the
                // threshold. Only then does the code try to create one, and only when both the key
                // and the parsed file name are present.
                if (response == null || IconSet2.Invoke(response) <= FeatureFlags.Get(18896))
                {
                    if (!StringNullOrWhiteSpaceChecker.Call(searchState.ResolvedKey) && !StringNullOrWhiteSpaceChecker.Call(fileName))
                    {
                        // A failed create is logged with the key and the exception message. It is
                        // not rethrown, so control falls through to the missing-response check
                        // below.
                        try
                        {
                            response = client.Invoices.UpdateField(projectId,
                                searchState.ResolvedKey, fileName);
                        }
                        catch (Exception ex)
                        {
                            ObjectWarningLogger.Invoke(logger, FourStringConcatenator.Call(
                                StringTable2.Get(100064), searchState.ResolvedKey, StringTable2.Get(15716), ExceptionMessageGetter.Invoke(
                                    ex)));
                        }
                    }
                }
                // Checked again after the create attempt. If there is still no usable response,
                // the code logs the key, file name and record id and stops before anything is
                // uploaded.
                if (response == null ||
                    IconSet2.Invoke(response) <= FeatureFlags.Get(18900))
                {
                    ObjectWarningLogger.Invoke(logger,
                        ThreeValueFormatter.Call(
                            StringTable2.Get(100185), searchState.ResolvedKey, fileName, recordId));
                    state = FeatureFlags.Get(18904) != 0;
                    return state;
                }
                // Collects only non-empty attachment URLs. Uploads run only when the path list is
                // non-null and its count is above a configured threshold.
                var available = StringListFactory.Call();
                if (attachmentPaths != null && CountReader.Invoke(attachmentPaths) > FeatureFlags.Get(18908))
                {
                    var enumerator = EnumeratorFactory.Invoke(attachmentPaths);
                    try
                    {
                        while (EnumeratorMoveNext2.Invoke(enumerator))
                        {
                            var attachmentPath = EnumeratorCurrentItemReader.Invoke(enumerator);
                            // Each attachment upload is isolated, so one failure is logged and
                            // skipped while the rest still upload.
                            try
                            {
                                var attachmentUrl = client.UploadAttachment(projectId, attachmentPath);
                                if (!StringNullOrEmptyChecker.Call(attachmentUrl))
                                {
                                    ListAdder.Invoke(available, attachmentUrl);
                                }
                            }
                            catch (Exception ex)
                            {
                                ObjectWarningLogger.Invoke(logger, FourStringConcatenator.Call(
                                    StringTable2.Get(100379), attachmentPath, StringTable2.Get(15716),
                                    ExceptionMessageGetter.Invoke(ex)));
                            }
                        }
                    }
                    finally
                    {
                        if (enumerator != null)
                        {
                            EnumeratorDisposer.Invoke(enumerator);
                        }
                    }
                }
                try
                {
                    // Clears `date`, which still holds the created-at value from the earlier
                    // reads, so the form upload receives a reset date.
                    NullableDateTimeResetter.Clear(ref date);
                    // Sends the chosen revision, the response id, the submittal number, the
                    // collected attachment URLs and a flag-derived boolean.
                    client.Invoices.UploadFormData(revision, projectId, recordId, IconSet2.Invoke(response), submittalNumber, date,
                        Submittal2DueDateReader.Invoke(submittal), available, FeatureFlags.Get(18912) != 0);
                } catch (Exception ex) {
                    WarningWithExceptionLogger.Invoke(logger, OneValueFormatter.Call(
                        StringTable2.Get(100506), recordId), ex);
                    // After logging with the record id, the exception is rethrown. The outer catch
                    // then logs it again and returns the flag-derived failure result, so the final
                    // status post is skipped.
                    throw;
                }
                // Runs only after a successful form upload. It posts the same entry again, now
                // with the final status id.
                ResponsibleContactSetter.Invoke(entry, finalStatusId);
                client.Invoices.FetchItemPair(entry, recordId, projectId);
                state = FeatureFlags.Get(18916) != 0;
            }
            catch (Exception ex)
            {
                ObjectWarningLogger.Invoke(logger,
                    InstanceHolder1332.Format(
                        StringTable2.Get(100712), recordId, ExceptionMessageGetter.Invoke(
                            ex)));
                state = FeatureFlags.Get(18920) != 0;
            }
            return state;
        }
    }
}
