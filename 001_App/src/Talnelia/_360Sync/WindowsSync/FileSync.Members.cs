using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using App;

namespace Talnelia._360Sync.WindowsSync
{
    /// <summary>
    /// Small members the pieces of FileSync call in forms the others do not have.
    /// </summary>
    public partial class FileSync
    {
        /// <summary>
        /// Two amounts compare equal when both are set and equal, or both are unset.
        /// </summary>
        internal bool CompareAmounts(decimal? first, decimal? second)
        {
            return first == second;
        }

        /// <summary>
        /// Puts one source item into the Procore commitment containerId as a line item. An item
        /// whose code a line of the commitment already carries is left as it is ("Skipped");
        /// otherwise a line is created with the item's cost code, amount, quantity and unit
        /// ("Success").
        /// </summary>
        private string ProcessConnectionSync(BudgetItem2 budgetItem, PayAppLineItem lineItem, ProcoreSyncConnection connection, ConfigFileSyncMapping mapping, string containerId,
            List<PayAppLineItem> lineItems, string projectName, string itemName, HashSet<string> existingNames, List<object> candidates)
        {
            string code = budgetItem != null ? budgetItem.Code : lineItem?.WbsCode?.Code ?? lineItem?.CostCode?.Code;
            if (lineItems != null && lineItems.Any(line => (line.WbsCode?.Code ?? line.CostCode?.Code) == code))
            {
                logger.Info("Line item " + itemName + " is already in " + projectName + ".");
                return "Skipped";
            }
            SubcontractLineItem line = new SubcontractLineItem
            {
                CostCodeId = lineItem?.CostCode?.Id.ToString(CultureInfo.InvariantCulture),
                Amount = budgetItem?.Amount,
                Quantity = budgetItem?.Quantity?.ToString(CultureInfo.InvariantCulture),
                Unit = budgetItem?.Unit
            };
            connection.Connection.Organisations.FindPage(long.Parse(mapping.Destination.ProjectId), long.Parse(containerId), line);
            logger.Info("Line item " + itemName + " added to " + projectName + ".");
            return "Success";
        }

        /// <summary>
        /// The workbooks an issue-management run read or wrote.
        /// </summary>
        private readonly List<FileInfo> processedFiles = new List<FileInfo>();

        /// <summary>
        /// Records in the log that an issue-management mapping has reached its next step.
        /// </summary>
        private void CompleteMappingLog()
        {
            logger.Debug("Mapping " + (Context?.SyncId ?? "") + " reached a step at " + DateTime.Now.ToString("O"));
        }

        /// <summary>
        /// A status as a commitment status: its words title-cased, for example "out_for_signature"
        /// gives "Out For Signature"; null stays null.
        /// </summary>
        private string ResolveFileKind(string status)
        {
            return status == null ? null : TextFormatter.ToTitleCase(status.Replace('_', ' ').ToLowerInvariant());
        }

        /// <summary>
        /// Finds the document issue type of an issue type (Issues, RFIs, ...) by its title.
        /// </summary>
        private sealed class IssueFilterContext
        {
            public FolderBrowserForm.ProcoreIssues issueType;

            internal bool IsIssueTypeMatch(IssueType2 type) => string.Equals(type.Title, issueType.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Finds the subtype of an issue type that bears the type's own title.
        /// </summary>
        private sealed class ItemLookupContext
        {
            public IssueType2 Extension;

            internal bool MatchesExtension(IssueSubtype subtype) => string.Equals(subtype.Title, Extension.Title, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Finds the user map entry of the user a document issue is assigned to.
        /// </summary>
        private sealed class RecordLookupContext
        {
            public Issue2 KeyName;

            internal bool MatchesKey(KeyValuePair<string, string> entry) => entry.Key == KeyName.AssignedTo;
        }

        private sealed partial class FileTarget
        {
            /// <summary>
            /// The segment item whose code is the title segment item's code (suffix).
            /// </summary>
            internal bool MatchesTrack(CodeEntry entry)
            {
                return entry.Code == suffix;
            }
        }

        private sealed partial class SyncContext
        {
            /// <summary>
            /// The segment item whose code is the budget's path with its separators replaced.
            /// </summary>
            internal bool MatchesEntry(CodeEntry entry)
            {
                return entry.Code == endName;
            }
        }

        private sealed partial class PathInfo
        {
            /// <summary>
            /// The segment item whose code is the parent part of the path (extension).
            /// </summary>
            internal bool MatchesEntry(CodeEntry entry)
            {
                return entry.Code == extension;
            }
        }

        /// <summary>
        /// Matches the items of a folder sync by name: a Procore folder or a listed document
        /// against the destination's entries.
        /// </summary>
        private sealed class FileMatcher
        {
            public UserAccount3 SourceFile;
            public Contact TargetFile;

            internal bool MatchesSourceInfo(HubUserInfo info) => info.Name == SourceFile.Name;
            internal bool MatchesSourceContact(Contact contact) => contact.Name == SourceFile.Name;
            internal bool IsSourceContact(Contact contact) => contact.Name == SourceFile.Name;
            internal bool MatchesSourceRange(CompanyInfo range) => range.Name == SourceFile.Name;
            internal bool IsSourceRange(CompanyInfo range) => range.Name == SourceFile.Name;
            internal bool MatchesTargetContact(Contact contact) => contact.Name == TargetFile.Name;
        }

        private sealed class FolderMatcher
        {
            public UserAccount3 SourceFolder;
            public Contact TargetFolder;

            internal bool MatchesSourceFolder(UserAccount3 folder) => folder.Name == SourceFolder.Name;
            internal bool MatchesTargetFolder(UserAccount3 folder) => folder.Name == TargetFolder.Name;
            internal bool IsTargetFolder(UserAccount3 folder) => folder.Name == TargetFolder.Name;
            internal bool MatchesTargetFile(Company2 file) => file.Name == TargetFolder.Name;
            internal bool IsTargetFile(Company2 file) => file.Name == TargetFolder.Name;
            internal bool FindTargetFile(Company2 file) => file.Name == TargetFolder.Name;
        }

        internal sealed partial class DelegateCache
        {
            /// <summary>
            /// A destination entry with a label; the label names the folder path.
            /// </summary>
            internal bool IsMatchingEntry(HubUserInfo info) => !string.IsNullOrEmpty(info.Name);

            internal string EntryLabel(HubUserInfo info) => info.Name;

            public static Func<AlbumInfo, bool> ConnectionFilterPredicate;

            /// <summary>
            /// A segment item of the title segment, named by the same hidden text the segments
            /// are told apart by.
            /// </summary>
            internal bool IsRequestedTitle(TrackInfo item) => item.Segment?.Name == StringTable2.GetString(11537);

            /// <summary>
            /// A segment item of the second segment.
            /// </summary>
            internal bool IsRequestedArtist(TrackInfo item) => item.Segment?.Name == StringTable2.GetString(11556);

            /// <summary>
            /// The segment named like the second segment.
            /// </summary>
            internal bool HasMatchingConnectionName(AlbumInfo segment) => segment.Name == StringTable2.Get(11556);
        }
    }
}
