/*
 * Translates between turnover path segments and issue slugs in both directions, and builds budget
 * sync entries from a connected project service. ResolveIssueMessage lowercases a segment and
 * picks a slug, partly by issue type. ResolveFileSyncPath maps a slug back to a segment through a
 * lookup table chosen by platform. LoadSyncItems checks the runtime type of the query object to
 * pick one of two budget sources. The static helpers convert backslashes in a value and pull text
 * out of a custom field. The methods keep no state of their own; only LoadSyncItems writes to the
 * logger.
 */
using App;
using System;
using System.Collections.Generic;
using System.Linq;
using Talnelia.Bim360.Forge;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : Platform.Extension.IIntegration
    {
        /// <summary>
        /// Maps a turnover path segment to its issue slug for the given issue type
        /// </summary>
        /// <param name="path"></param>
        /// <param name="slugType"></param>
        /// <returns></returns>
        private string ResolveIssueMessage(string path, FolderBrowserForm.ProcoreIssues slugType)
        {
            // Lowercasing makes the match case-insensitive. For example, "Issue1A" gives "issue2a"
            // for AsBuilt and "issue1a" for any other issue type.
            string ProcoreIssueSlug = path.ToLower();
            switch (ProcoreIssueSlug)
            {
                case "vt":
                    // "vt" keeps its own slug only for Launch; every other issue type maps it to
                    // "df".
                    if (slugType != FolderBrowserForm.ProcoreIssues.Launch)
                    {
                        return "df";
                    }
                    return "vt";
                case "issue3a":
                    return "df";
                case "issue1a":
                    if (slugType != FolderBrowserForm.ProcoreIssues.AsBuilt)
                    {
                        return "issue1a";
                    }
                    return "issue2a";
                case "issue2c":
                    if (slugType != FolderBrowserForm.ProcoreIssues.Launch)
                    {
                        return "issue2a";
                    }
                    return "asbuilt";
                case "issue3b":
                    if (slugType != FolderBrowserForm.ProcoreIssues.Launch)
                    {
                        return "issuea";
                    }
                    return "asbuilt";
                case "issue0a":
                case "issue1b":
                case "issue2b":
                case "issue1c":
                    return "issuea";
                case "issue3c":
                    if (slugType != FolderBrowserForm.ProcoreIssues.Launch)
                    {
                        return "issuea";
                    }
                    return "issueb";
                case "issuec":
                    return "issuec";
                // Any segment not listed above falls back to "df", whatever the issue type.
                default:
                    return "df";
            }
        }

        /// <summary>
        /// Returns the turnover path segment for an issue slug on the given platform
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="issueType"></param>
        /// <param name="platform"></param>
        /// <returns></returns>
        private string ResolveFileSyncPath(string filePath, FolderBrowserForm.ProcoreIssues issueType, ProjectPlatform platform)
        {
            filePath = filePath.ToLower();
            // Both tables are rebuilt on every call. Their keys are all lowercase, so they match
            // the lowercased path from the line above.
            Dictionary<string, string> launchIssueMapping = new Dictionary<string, string>()
            {
                ["vt"] = "vt",
                ["df"] = "issue3a",
                ["issue1a"] = "issue1a",
                ["issue2a"] = "issue2c",
                ["vtissue1a"] = "issue2c",
                ["issuea"] = "issue1c",
                ["issueb"] = "issue3c",
                ["issuec"] = "issuec"
            };

            Dictionary<string, string> asBuiltIssueMapping = new Dictionary<string, string>()
            {
                ["vt"] = "vt",
                ["df"] = "issue3a",
                ["issue1a"] = "issue1b",
                ["issue2a"] = "issue3b",
                ["vtissue1a"] = "issue3b",
                ["issuea"] = "issue1b",
                ["issueb"] = "issue3b",
                ["issuec"] = "issuec"
            };

            // BIM360 reads the launch table and ACC reads the as-built table. For example,
            // "IssueA" gives "issue1c" on BIM360, "issue1b" on ACC and "issue3a" on any other
            // platform. A slug missing from the chosen table also gives "issue3a".
            if (platform == ProjectPlatform.BIM360)
            {
                if (launchIssueMapping.ContainsKey(filePath))
                {
                    return launchIssueMapping[filePath];
                }
            }

            if (platform == ProjectPlatform.ACC)
            {
                if (asBuiltIssueMapping.ContainsKey(filePath))
                {
                    return asBuiltIssueMapping[filePath];
                }
            }

            return "issue3a";
        }

        /// <summary>
        /// Builds the sync entries from the budget of the connected project service
        /// </summary>
        /// <param name="query"></param>
        /// <param name="syncConfigMapping"></param>
        /// <returns></returns>
        private List<BudgetSyncEntry> LoadSyncItems(object query, ConfigFileSyncMapping syncConfigMapping)
        {
            // If the query is neither an AttachmentHandlerBase nor a ProcoreSyncConnection, this
            // list is returned empty.
            List<BudgetSyncEntry> syncItems = new List<BudgetSyncEntry>();

            // The "as" cast yields null rather than throwing for other types. This makes the
            // attachment-handler branch win whenever the query is of that type.
            AttachmentHandlerBase handler = query as AttachmentHandlerBase;
            if (handler != null)
            {
                string projectId = syncConfigMapping.Source.ProjectId;
                foreach (BudgetItem budgetItem in handler.Connection.ListEntries2(projectId))
                {
                    BudgetSyncEntry syncEntry = new BudgetSyncEntry();
                    syncEntry.Item = budgetItem;
                    // The code falls back to the name, then to the literal "Unknown", so it is
                    // never null.
                    syncEntry.Code = budgetItem.Code ?? budgetItem.Name ?? "Unknown";
                    syncEntry.Description = budgetItem.Name;
                    syncEntry.Amount = FormatBudgetAmount(budgetItem);
                    syncItems.Add(syncEntry);
                }
            }
            else
            {
                ProcoreSyncConnection procoreConnection = query as ProcoreSyncConnection;
                if (procoreConnection != null)
                {
                    // long.Parse throws a FormatException when the configured project id is not
                    // numeric, and an ArgumentNullException when it is null.
                    long projectId = long.Parse(syncConfigMapping.Source.ProjectId);
                    List<ProjectSummary> budgetViews = procoreConnection.Connection.Organisations.ListLabels(projectId).ToList();
                    // With no budget views there are no line items to read, so the method logs a
                    // warning and returns the empty list.
                    if (!budgetViews.Any())
                    {
                        logger.Warn("No budget views were found for the project.");
                        return syncItems;
                    }

                    // Only the first budget view returned is used; any others are ignored.
                    long budgetViewId = budgetViews.First().Id;
                    logger.Info(string.Format("Using budget view {0} ({1})", budgetViews.First().Name, budgetViewId));

                    foreach (BudgetLineItem lineItem in procoreConnection.Connection.Organisations.ListMembers(projectId, budgetViewId).ToList())
                    {
                        BudgetSyncEntry syncEntry = new BudgetSyncEntry();
                        syncEntry.LineItem = lineItem;
                        // The code comes from the WBS code field first, then from the WBS code id,
                        // then "Unknown". The description is empty when the line item has no WBS
                        // code field.
                        syncEntry.Code = ReadCustomFieldValue(lineItem.WbsCode) ?? lineItem.WbsCodeId?.ToString() ?? "Unknown";
                        syncEntry.Description = lineItem.WbsCode != null ? lineItem.WbsCode.Name : string.Empty;
                        // Unlike the first branch, the amount is copied as-is, without
                        // FormatBudgetAmount.
                        syncEntry.Amount = lineItem.OriginalBudgetAmount;
                        syncItems.Add(syncEntry);
                    }
                }
            }

            return syncItems;
        }

        /// <summary>
        /// Returns null or empty input unchanged. Otherwise every backslash becomes a forward
        /// slash, e.g. "a\b\c.txt" becomes "a/b/c.txt".
        /// </summary>
        private static string NormalizeValue(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return fileName;
            }
            return fileName.Replace(@"\", @"/");
        }

        /// <summary>
        /// Returns Value when it is non-empty, otherwise DisplayValue, otherwise Name. A null field
        /// gives null, which lets the Procore branch of LoadSyncItems fall back to the WBS code id.
        /// </summary>
        private static string ReadCustomFieldValue(IssueCustomField customField)
        {
            if (customField == null)
            {
                return null;
            }
            if (!string.IsNullOrEmpty(customField.Value))
            {
                return customField.Value;
            }
            return customField.DisplayValue ?? customField.Name;
        }
    }
}
