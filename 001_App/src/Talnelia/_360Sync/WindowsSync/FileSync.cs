/*
 * Decides whether a synced issue or punch item must be updated, by comparing a source record field
 * by field with its counterpart `procoreItem`. DetermineIssueSyncAction first skips when there is
 * no counterpart or the index file has no DestinationFileId. It then chooses one of four
 * comparison branches, depending on which side the source is and on `issueType`. Each branch adds
 * a short label to a list of differences for every field that disagrees. Any label at all yields
 * Update, an empty list yields Skip, and the result is returned through the out parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : Talnelia._360Sync.Platform.Extension.IIntegration
    {
        /// <summary>
        /// Throws ArgumentException when `issueType` is neither PunchList nor Issues. The index
        /// file is read only for its DestinationFileId and, in one case, its SourceLastUpdated.
        /// </summary>
        private void DetermineIssueSyncAction(object sourceItem, object procoreItem, SyncIndexFile indexFile, FolderBrowserForm.ProcoreIssues issueType, Talnelia.Bim360.Forge.ProjectPlatform platform, bool sourceIsLocal, out IssueSyncAction issueSyncAction)
        {
            // Assigned before any early return so the out parameter has a value on every path.
            issueSyncAction = IssueSyncAction.Skip;
            if (procoreItem == null)
            {
                LogWarning("Issue does not exist in Procore.");
                issueSyncAction = IssueSyncAction.Skip;
                return;
            }
            // Without a DestinationFileId the counterpart cannot be matched to this record, so the
            // item is skipped rather than compared.
            if (indexFile == null || string.IsNullOrEmpty(indexFile.DestinationFileId))
            {
                LogWarning("Unable to read index file.");
                issueSyncAction = IssueSyncAction.Skip;
                return;
            }
            bool identicalData;
            identicalData = true;
            List<string> differences = new List<string>();
            IssueRecord2<object, Issue2> localRecord = null;
            // The local branch runs only when `sourceIsLocal` is true and the cast succeeds. If
            // the cast fails, control falls into the remote branch below, which casts `sourceItem`
            // to the other record shape.
            if (sourceIsLocal)
            {
                localRecord = sourceItem as IssueRecord2<object, Issue2>;
            }
            if (localRecord != null)
            {
                // A direct cast, so a `procoreItem` that is not an Issue2 throws
                // InvalidCastException here.
                Issue2 procoreIssue = (Issue2)procoreItem;
                if (issueType == FolderBrowserForm.ProcoreIssues.PunchList)
                {
                    PunchItem punchItem = (PunchItem)localRecord.SourceIssue;
                    string number = punchItem.Reference;
                    // A Reference longer than a flag-configured limit is cut with Substring, using
                    // a start and a length taken from two more flag values. That start plus length
                    // must fit inside the reference, or Substring throws
                    // ArgumentOutOfRangeException.
                    bool truncateNumber = number != null && number.Length > FeatureFlags.GetValue(2208);
                    string localNumber = truncateNumber ? number.Substring(FeatureFlags.GetValue(2212), FeatureFlags.GetValue(2216)) : number;
                    // Case is ignored, so "pi-7" and "PI-7" match.
                    if (!string.Equals(localNumber, procoreIssue.DisplayId, StringComparison.OrdinalIgnoreCase))
                    {
                        differences.Add("Wrong Revision");
                    }
                    // The name has HTML stripped, then goes through TruncateNameParts with the
                    // reference, and only the second part of the result is compared with the
                    // title.
                    string name = ForgeConstants.TruncateNameParts(punchItem.Reference, StripHtml(punchItem.Name)).Item2;
                    // Both sides are coalesced to empty, so a null name and an empty title count
                    // as equal.
                    if (!string.Equals(name ?? "", procoreIssue.Title ?? "", StringComparison.OrdinalIgnoreCase))
                    {
                        if (!string.IsNullOrEmpty(name) || !string.IsNullOrEmpty(procoreIssue.Title))
                        {
                            differences.Add("Wrong Name");
                        }
                    }
                    // The location name, or null when there is no Location, is first mapped
                    // through ResolveFileSyncPath for this issue type and platform, then compared
                    // with LocationDetails.
                    if (!string.Equals(ResolveFileSyncPath(punchItem.Location?.Name, issueType, platform), procoreIssue.LocationDetails, StringComparison.OrdinalIgnoreCase))
                    {
                        differences.Add("Wrong path");
                    }
                    // Only calendar days are compared, so two due times on the same day but at
                    // different hours count as equal.
                    DateTime? localDueDate = punchItem.DueDate;
                    if (localDueDate.HasValue)
                    {
                        // The remote due date is stored as text and parsed with DateTime.Parse
                        // under the current culture; text that cannot be parsed throws
                        // FormatException.
                        DateTime? procoreDueDate = !string.IsNullOrEmpty(procoreIssue.DueDate) ? new DateTime?(DateTime.Parse(procoreIssue.DueDate)) : null;
                        if (!procoreDueDate.HasValue || localDueDate.Value.Date != procoreDueDate.Value.Date)
                        {
                            differences.Add("Wrong revision date");
                        }
                    }
                    else if (!string.IsNullOrEmpty(procoreIssue.DueDate))
                    {
                        // A due date that exists only on the remote side is also a difference.
                        differences.Add("Wrong revision date");
                    }
                }
                else if (issueType == FolderBrowserForm.ProcoreIssues.Issues)
                {
                    // Same checks as the punch-list branch, but it reads Number, uses a separate
                    // set of flag values for truncation, and passes Location straight to
                    // ResolveFileSyncPath.
                    Issue4 issue = (Issue4)localRecord.SourceIssue;
                    string number = issue.Number;
                    bool truncateNumber = number != null && number.Length > FeatureFlags.GetValue(2236);
                    string localNumber = truncateNumber ? number.Substring(FeatureFlags.GetValue(2240), FeatureFlags.GetValue(2244)) : number;
                    if (!string.Equals(localNumber, procoreIssue.DisplayId, StringComparison.OrdinalIgnoreCase))
                    {
                        differences.Add("Wrong Revision");
                    }
                    string name = ForgeConstants.TruncateNameParts(issue.Number, StripHtml(issue.Name)).Item2;
                    if (!string.Equals(name ?? "", procoreIssue.Title ?? "", StringComparison.OrdinalIgnoreCase))
                    {
                        if (!string.IsNullOrEmpty(name) || !string.IsNullOrEmpty(procoreIssue.Title))
                        {
                            differences.Add("Wrong Name");
                        }
                    }
                    if (!string.Equals(ResolveFileSyncPath(issue.Location, issueType, platform), procoreIssue.LocationDetails, StringComparison.OrdinalIgnoreCase))
                    {
                        differences.Add("Wrong path");
                    }
                    DateTime? localDueDate = issue.DueDate;
                    if (localDueDate.HasValue)
                    {
                        DateTime? procoreDueDate = !string.IsNullOrEmpty(procoreIssue.DueDate) ? new DateTime?(DateTime.Parse(procoreIssue.DueDate)) : null;
                        if (!procoreDueDate.HasValue || localDueDate.Value.Date != procoreDueDate.Value.Date)
                        {
                            differences.Add("Wrong revision date");
                        }
                    }
                    else if (!string.IsNullOrEmpty(procoreIssue.DueDate))
                    {
                        differences.Add("Wrong revision date");
                    }
                    else if (indexFile.SourceLastUpdated != issue.UpdatedAt)
                    {
                        // Reached only when neither side has a due date. The index file's
                        // SourceLastUpdated is then compared with the issue's UpdatedAt, so any
                        // change since the last recorded sync still counts as a difference.
                        differences.Add(StringTable2.GetString(6538));
                    }
                }
                else
                {
                    throw new ArgumentException("Unknown Project Type: " + issueType);
                }
            }
            else
            {
                // In this direction the record's MappedDestIssue holds the source-side object, and
                // `procoreItem` is the item on the other side that it is checked against.
                IssueRecord2<Issue2, object> remoteRecord = sourceItem as IssueRecord2<Issue2, object>;
                if (issueType == FolderBrowserForm.ProcoreIssues.PunchList)
                {
                    // Both casts are direct, so a mismatched object type throws
                    // InvalidCastException.
                    ChangeEvent sourceEvent = (ChangeEvent)remoteRecord.MappedDestIssue;
                    PunchItem punchItem = (PunchItem)procoreItem;
                    if (!string.Equals(sourceEvent.Reference, punchItem.Reference, StringComparison.OrdinalIgnoreCase))
                    {
                        differences.Add(StringTable2.GetString(6642));
                    }
                    if (!string.Equals(sourceEvent.Name ?? "", punchItem.Name ?? "", StringComparison.OrdinalIgnoreCase))
                    {
                        if (!string.IsNullOrEmpty(sourceEvent.Name) || !string.IsNullOrEmpty(punchItem.Name))
                        {
                            differences.Add("Wrong Name");
                        }
                    }
                    // MtLocation is read from both ends: its last element is compared with the
                    // location Name and its first with the Code. For example, ["A", "B"] means
                    // name "B" and code "A", and a single-element list compares the same value
                    // against both.
                    if (!string.Equals(sourceEvent.MtLocation?.LastOrDefault(), punchItem.Location?.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        differences.Add("Wrong path");
                    }
                    if (!string.Equals(sourceEvent.MtLocation?.FirstOrDefault(), punchItem.Location?.Code, StringComparison.OrdinalIgnoreCase))
                    {
                        differences.Add(StringTable2.GetString(6651));
                    }
                    // default(DateTime) stands for "no due date" on the source side, because Due
                    // is not nullable here.
                    if (sourceEvent.Due != default(DateTime))
                    {
                        DateTime? procoreDueDate = punchItem.DueDate;
                        if (!procoreDueDate.HasValue || sourceEvent.Due.Date != procoreDueDate.Value.Date)
                        {
                            differences.Add("Wrong revision date");
                        }
                    }
                    else if (punchItem.DueDate.HasValue)
                    {
                        differences.Add("Wrong revision date");
                    }
                    // When both location names equal the same string-table value, ignoring case,
                    // every collected difference is discarded and the item ends up skipped. This
                    // happens only when at least one difference was found.
                    if (differences.Any() && string.Equals(punchItem.Location?.Name, StringTable2.GetString(6682), StringComparison.OrdinalIgnoreCase) && string.Equals(sourceEvent.MtLocation?.LastOrDefault(), StringTable2.GetString(6682), StringComparison.OrdinalIgnoreCase))
                    {
                        logger.Info(StringTable2.GetString(6695), StringTable2.GetString(6810));
                        differences.Clear();
                    }
                }
                else if (issueType == FolderBrowserForm.ProcoreIssues.Issues)
                {
                    // The source Number is turned into a string with ToString before the
                    // case-insensitive comparison with the item's string Number.
                    IssueRecord sourceIssue = (IssueRecord)remoteRecord.MappedDestIssue;
                    Issue4 issue = (Issue4)procoreItem;
                    if (!string.Equals(sourceIssue.Number.ToString(), issue.Number, StringComparison.OrdinalIgnoreCase))
                    {
                        differences.Add("Wrong Revision");
                    }
                    if (!string.Equals(sourceIssue.Name ?? "", issue.Name ?? "", StringComparison.OrdinalIgnoreCase))
                    {
                        if (!string.IsNullOrEmpty(sourceIssue.Name) || !string.IsNullOrEmpty(issue.Name))
                        {
                            differences.Add("Wrong Name");
                        }
                    }
                    // Only the last MtLocation element is checked here; this branch has no code
                    // comparison.
                    if (!string.Equals(sourceIssue.MtLocation?.LastOrDefault(), issue.Location, StringComparison.OrdinalIgnoreCase))
                    {
                        differences.Add("Wrong path");
                    }
                    // The statuses are compared as they stand, so a missing status on one side
                    // counts as a difference.
                    if (!object.Equals(sourceIssue.Status, issue.Status))
                    {
                        differences.Add(StringTable2.GetString(6815));
                    }
                    // As in the punch-list branch, default(DateTime) on the source means there is
                    // no due date.
                    if (sourceIssue.DueDate != default(DateTime))
                    {
                        DateTime? procoreDueDate = issue.DueDate;
                        if (!procoreDueDate.HasValue || sourceIssue.DueDate.Date != procoreDueDate.Value.Date)
                        {
                            differences.Add("Wrong revision date");
                        }
                    }
                    else if (issue.DueDate.HasValue)
                    {
                        differences.Add("Wrong revision date");
                    }
                    if (sourceIssue.Status != issue.Status)
                    {
                        differences.Add(StringTable2.GetString(6815));
                    }
                }
                else
                {
                    throw new ArgumentException("Unknown Project Type: " + issueType);
                }
            }
            // All labels are joined into one debug message, so a single log line shows every field
            // that disagreed.
            if (differences.Any())
            {
                identicalData = false;
                logger.Debug(string.Format(StringTable2.GetString(6824), string.Join(StringTable2.GetString(6883), differences)));
            }
            // No label means the two sides agree, and the item is left alone.
            if (identicalData)
            {
                issueSyncAction = IssueSyncAction.Skip;
                LogWarning("Files identical");
                return;
            }
            LogWarning("Wrong revision");
            // Any remaining difference, of whatever kind, leads to one and the same Update action.
            issueSyncAction = IssueSyncAction.Update;
        }
    }
}
