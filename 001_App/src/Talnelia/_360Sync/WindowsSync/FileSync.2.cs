/*
 * Converts source items of two kinds, chosen by a ProcoreIssues value, into Issue2 records and
 * then into either a ChangeEvent or an IssueRecord. FindMatchingIssue lists issue types from the
 * document client and picks the first one the filter accepts. It passes that type's id to
 * CreateItem, returning the created data and the matched type through an out parameter.
 * BuildIssueRecord takes such an IssueType2 and a ForgeImportData and fills an Issue2.
 * DispatchIssueAction then sends that Issue2 to BuildIssueSummary for Issues or to
 * BuildIssueDetails for RFIs. The read, write, dispatch and record helpers throw
 * NotSupportedException for any other kind.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using App;
using Talnelia._360Sync.Platform.Extension;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        private ForgeImportData FindMatchingIssue(
            DocumentClient3 client,
            string containerId,
            string projectId,
            FolderBrowserForm.ProcoreIssues issueType,
            out IssueType2 matchedType)
        {
            // The filter carries the requested kind so that IsIssueTypeMatch can test each listed
            // type against it.
            var filter = new IssueFilterContext();
            filter.issueType = issueType;

            var fields = new Dictionary<string, string>();

            // A null list from ListItems is tolerated by the null-conditional below and leaves
            // matchedType null.
            List<IssueType2> issueTypes = client.ListItems(containerId, projectId, string.Empty);

            matchedType = issueTypes?.FirstOrDefault(filter.IsIssueTypeMatch);

            // When nothing matches, the fields dictionary stays empty and CreateItem is still
            // called, so a null matchedType does not stop creation.
            if (matchedType != null)
            {
                fields[StringTable2.Get(9195)] = matchedType.Id;
            }

            return client.CreateItem(containerId, projectId, fields);
        }

        private IEnumerable<object> BuildIssueQuery(
            ApiClient2 api, long projectId, FolderBrowserForm.ProcoreIssues issueType)
        {
            // Only Issues is tested here, so every other value, RFIs included, falls through to
            // QueryObservations instead of throwing as the other helpers do.
            if (issueType == FolderBrowserForm.ProcoreIssues.Issues)
            {
                return api.Accounts.QueryRootCauses(projectId, UploadJobHolder.Job);
            }

            return api.Accounts.QueryObservations(projectId, IssueJobHolder.Job);
        }

        private object ReadIssueValue(
            object item,
            FolderBrowserForm.ProcoreIssues issueType,
            ApiClient2 api,
            long projectId)
        {
            if (issueType == FolderBrowserForm.ProcoreIssues.Issues)
            {
                return api.Accounts.GetIssueLink(Issue2Caster.Cast(item), projectId);
            }

            if (issueType == FolderBrowserForm.ProcoreIssues.RFIs)
            {
                return api.Accounts.GetRfiLink(Issue2Caster.Cast(item), projectId);
            }

            throw new NotSupportedException(string.Format(StringTable2.Get(6585), issueType));
        }

        private object WriteIssueValue(
            object item,
            object value,
            FolderBrowserForm.ProcoreIssues issueType,
            ApiClient2 api,
            long projectId)
        {
            // The new value is read differently per kind: Issues takes the Id from
            // ValueCaster.ToValue and RFIs from Issue4Caster.Cast, and only that id is passed on.
            if (issueType == FolderBrowserForm.ProcoreIssues.Issues)
            {
                return api.Accounts.SetIssueLink(
                    Issue2Caster.Cast(item),
                    ValueCaster.ToValue(value).Id,
                    projectId);
            }

            if (issueType == FolderBrowserForm.ProcoreIssues.RFIs)
            {
                return api.Accounts.SetRfiLink(
                    Issue2Caster.Cast(item),
                    Issue4Caster.Cast(value).Id,
                    projectId);
            }

            throw new NotSupportedException(string.Format(StringTable2.Get(6585), issueType));
        }

        private object DispatchIssueAction(
            Issue2 issue,
            ForgeImportData data,
            FolderBrowserForm.ProcoreIssues issueType,
            DocumentClient3 client,
            ApiClient2 api)
        {
            // Issues yield a ChangeEvent and RFIs an IssueRecord, both returned as object, so
            // callers must cast according to the same issueType.
            if (issueType == FolderBrowserForm.ProcoreIssues.Issues)
            {
                return BuildIssueSummary(issue, data, client, api);
            }

            if (issueType == FolderBrowserForm.ProcoreIssues.RFIs)
            {
                return BuildIssueDetails(issue, data, client, api);
            }

            throw new NotSupportedException(string.Format(StringTable2.Get(6585), issueType));
        }

        private Issue2 BuildIssueRecord(
            object item,
            FolderBrowserForm.ProcoreIssues issueType,
            ForgeImportData data,
            IssueType2 matchedType,
            ApiClient2 api,
            string assigneeId)
        {
            var lookup = new ItemLookupContext();
            // The matched type is kept on the lookup context so that MatchesExtension can compare
            // subtypes against it further down.
            lookup.Extension = matchedType;

            var issue = new Issue2();

            if (issueType == FolderBrowserForm.ProcoreIssues.Issues)
            {
                PunchItem punchItem = ValueCaster.ToValue(item);
                issue.Title = punchItem.Name;
                issue.Description = StripHtml(punchItem.Description);
                // A punch item without a location passes null to ResolveFileSyncPath rather than
                // throwing.
                issue.LocationDetails = ResolveFileSyncPath(punchItem.Location?.Name, issueType, data.ProjectPlatform);

                if (punchItem.DueDate.HasValue)
                {
                    // The due date is set only when present and is stored as text using the format
                    // string from the table. BuildIssueDetails and BuildIssueSummary parse it back
                    // later.
                    issue.DueDate = punchItem.DueDate.Value.ToString(StringTable2.Get(9218));
                }
            }
            else if (issueType == FolderBrowserForm.ProcoreIssues.RFIs)
            {
                Issue4 rfi = Issue4Caster.Cast(item);
                issue.Title = rfi.Name;
                issue.Description = StripHtml(rfi.Description);
                issue.LocationDetails = ResolveFileSyncPath(rfi.Location, issueType, data.ProjectPlatform);

                if (rfi.DueDate.HasValue)
                {
                    issue.DueDate = rfi.DueDate.Value.ToString(StringTable2.Get(9218));
                }

                // Only the RFI branch sets an owner, and only when FindUserId returns a non-empty
                // id for the creator among data.Assignees.
                string ownerId = api.Accounts.FindUserId(rfi.CreatedBy, data.Assignees);
                if (!string.IsNullOrEmpty(ownerId))
                {
                    issue.Owner = ownerId;
                }
            }
            else
            {
                throw new NotSupportedException(string.Format(StringTable2.Get(6585), issueType));
            }

            // Truncation runs after both branches, so title and description from either kind are
            // shortened by the same rule and written back.
            var nameParts = ForgeConstants.TruncateNameParts(issue.Title, issue.Description);
            issue.Title = nameParts.Item1;
            issue.Description = nameParts.Item2;
            issue.IssueTypeId = lookup.Extension?.Id;

            // Falls back to the first subtype when none matches, and to an empty id when the
            // matched type has no subtypes or is null, since FindMatchingIssue can return a null
            // type.
            issue.IssueSubtypeId = lookup.Extension?.Subtypes.FirstOrDefault(lookup.MatchesExtension)?.Id
                                   ?? lookup.Extension?.Subtypes.FirstOrDefault()?.Id
                                   ?? string.Empty;

            // string.Equals is ordinal and null-aware. If both ids are null they count as equal,
            // so AssignedTo becomes null while the assignee type is still filled in. If the ids
            // differ, no assignment is made.
            if (string.Equals(data.DefaultAssigneeId, assigneeId))
            {
                issue.AssignedTo = assigneeId;
                issue.AssignedToType = StringTable2.Get(9221);
            }

            return issue;
        }

        private IssueRecord BuildIssueDetails(
            Issue2 issue,
            ForgeImportData data,
            DocumentClient3 client,
            ApiClient2 api)
        {
            // The issue is stored on the lookup context so that MatchesKey can select its entry
            // from data.Assignees.
            var lookup = new RecordLookupContext();
            lookup.KeyName = issue;

            var record = new IssueRecord();
            record.SourceIssueId = lookup.KeyName?.Id ?? string.Empty;
            record.SourceIssueData = lookup.KeyName;
            record.Name = lookup.KeyName.Title;
            record.Description = lookup.KeyName.Description;
            record.Status = ResolveIssueMessage(lookup.KeyName.Status, FolderBrowserForm.ProcoreIssues.RFIs);

            DateTime dueDate = default;
            // A missing or unparsable due date leaves record.DueDate unset. AssumeUniversal reads
            // a string without an offset as UTC, and ToUniversalTime undoes the shift to local
            // time that parsing applies. A date-only value therefore ends up as that day's
            // midnight UTC.
            if (!string.IsNullOrEmpty(lookup.KeyName.DueDate))
            {
                if (DateTime.TryParse(lookup.KeyName.DueDate, null, DateTimeStyles.AssumeUniversal, out dueDate))
                {
                    record.DueDate = dueDate.ToUniversalTime();
                }
            }

            // If no entry matches, FirstOrDefault yields a default pair whose Value is null, and
            // GetUserId receives that null.
            KeyValuePair<string, string> assignee = data.Assignees.FirstOrDefault(lookup.MatchesKey);
            record.AssigneeId = api.Accounts.GetUserId(assignee.Value);

            return record;
        }

        private ChangeEvent BuildIssueSummary(
            Issue2 issue,
            ForgeImportData data,
            DocumentClient3 client,
            ApiClient2 api)
        {
            var changeEvent = new ChangeEvent();
            changeEvent.SourceIssueId = issue?.Id ?? string.Empty;
            changeEvent.Name = issue.Title;
            changeEvent.Description = issue.Description;

            // The same parsing rule as in BuildIssueDetails applies, and Due stays unset when
            // parsing fails.
            DateTime dueDate = default;
            if (!string.IsNullOrEmpty(issue.DueDate))
            {
                if (DateTime.TryParse(issue.DueDate, null, DateTimeStyles.AssumeUniversal, out dueDate))
                {
                    changeEvent.Due = dueDate.ToUniversalTime();
                }
            }

            // The comparison ignores case, but the stored value is the table's own spelling, so a
            // status that differs only in case is normalized. Any other status, null included,
            // maps to the second table entry.
            changeEvent.WorkflowStatus = string.Equals(issue.Status, StringTable2.Get(6682), StringComparison.OrdinalIgnoreCase)
                ? StringTable2.Get(6682)
                : StringTable2.Get(9230);
            changeEvent.Status = ResolveIssueMessage(issue.Status, FolderBrowserForm.ProcoreIssues.Issues);
            changeEvent.SourceIssueData = issue;

            return changeEvent;
        }
    }
}
