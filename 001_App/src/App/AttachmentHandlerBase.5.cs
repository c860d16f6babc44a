/*
 * These helpers build the folder and document results the handler returns, loading data from the
 * connection on demand and keeping it in the handler's cache fields for later calls. BuildPage and
 * BuildReport fill their caches only when empty or forced, then wrap the data in timestamped
 * result objects. CollectRecords runs four rule tasks on a shared LoadContext, then filters, types
 * and sorts deviceFiles into ProjectFolder nodes before picking the requested one. Since
 * deviceFiles and the caches are reassigned in place, each result depends on what earlier calls
 * left there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace App
{
    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        #region Private Methods

        /// <summary>
        /// Reuses PhotoCache unless its count equals the table constant or forceRefresh is true;
        /// the returned node holds the cache list itself as ChildItems, not a copy.
        /// </summary>
        private FolderNode2 BuildPage(string folderPath, bool forceRefresh = false)
        {
            // Ensure we have file data
            if (this.PhotoCache.Count == ConstantTable.Get(13804) || forceRefresh)
            {
                this.PhotoCache = this.Connection.ListMediaTypes(this.Project, this.MediaTypes, ConstantTable.Get(13808) != 0);
                // Sanitizing runs after every fetch, so later grouping compares the cleaned names.
                this.PhotoCache = this.PhotoCache.Select(SanitizeName).ToList();
                // Labels are grouped case-insensitively, so "Plan" and "plan" fall into one group
                // when HasMultipleVersions selects it.
                var duplicateGroups = this.PhotoCache
                    .GroupBy(Selectors.Instance.GetLabel, StringComparer.OrdinalIgnoreCase)
                    .Where(Selectors.Instance.HasMultipleVersions);
                foreach (var fileGroup in duplicateGroups)
                {
                    foreach (var fileMapping in fileGroup)
                    {
                        // Each member of a duplicate group gets a slice of its Id text appended
                        // between two table strings, which gives same-named entries distinct
                        // titles.
                        string suffix = fileMapping.Id.ToString().Substring(ConstantTable.Get(13812), ConstantTable.Get(13816));
                        fileMapping.Title = string.Concat(fileMapping.Title, StringTable.Get(73535), suffix, StringTable.Get(32697));
                    }
                }
            }

            var ret = new FolderNode2
            {
                Name = folderPath,
                Timestamp = DateTime.Now,
                Source = StringTable.Get(73479),
                ChildItems = this.PhotoCache,
            };

            return ret;
        }

        private ProjectFolder CollectRecords(string folderPath)
        {
            var context = new LoadContext
            {
                Rules = this,
                Extension = folderPath,
            };

            // All four tasks share one context and run concurrently; Wait blocks the caller until
            // every task ends and rethrows any failure wrapped in an AggregateException.
            Task mergeTask = Task.Run(context.MergeFileList);
            Task directoryTask = Task.Run(context.ApplyDirectoryRule);
            Task subdirectoryTask = Task.Run(context.ApplySubdirectoryRule);
            Task fileTask = Task.Run(context.ApplyFileRule);
            Task[] tasks = new Task[ConstantTable.Get(13820)];
            tasks[ConstantTable.Get(13824)] = mergeTask;
            tasks[ConstantTable.Get(13828)] = directoryTask;
            tasks[ConstantTable.Get(13832)] = subdirectoryTask;
            tasks[ConstantTable.Get(13836)] = fileTask;
            Task.WhenAll(tasks).Wait();

            // Exclusion only runs when filter responses exist; names taken from matching cached
            // responses are dropped from deviceFiles.
            if (this.SubmittalFilterResponses != null && this.SubmittalFilterResponses.Count > ConstantTable.Get(13840))
            {
                var excludedFilter = new ExcludedNameFilter();
                excludedFilter.ExcludedNames = this.SubmittalResponsesCache
                    .Where(context.HasMatchingFile)
                    .Select(Selectors.Instance.GetDescriptionText)
                    .ToHashSet();
                this.deviceFiles = this.deviceFiles.Where(excludedFilter.IsNotExcluded).ToList();
            }

            foreach (var submittal in this.deviceFiles)
            {
                var fileFilter = new FileMappingFilter { File = submittal };
                SubmittalType submittalType = this.SubmittalTypesCache.FirstOrDefault(fileFilter.MatchesFileName);
                // Files with no matching submittal type get an empty Type rather than null.
                submittal.Type = submittalType?.Value ?? "";
            }

            DateTime? cutoff = this.SubmittalFilterUpdatedAfter;
            if (cutoff.HasValue)
            {
                // The date filter applies only when a cutoff is set.
                this.deviceFiles = this.deviceFiles.Where(context.IsOlderThanCutoff).ToList();
            }

            // Files are ordered by mapping order, then by title ignoring case, and the list is
            // materialized before each file becomes a folder rule.
            List<ProjectFolder> folders = this.deviceFiles
                .OrderBy(context.GetMappingOrder)
                .ThenBy(Selectors.Instance.ResolveTitle, StringComparer.OrdinalIgnoreCase)
                .ToList()
                .Select(context.CreateFileRule)
                .ToList();

            // Asking for the project name returns a root wrapping every built folder.
            if (folderPath == this.Project.Name)
            {
                var root = new ProjectFolder
                {
                    Name = folderPath,
                    ChildFolders = folders,
                    Source = StringTable.Get(73501),
                    Timestamp = DateTime.Now,
                };
                return root;
            }

            // A direct extension match wins; otherwise ancestor items are searched, and null is
            // returned if neither matches.
            ProjectFolder match = folders.FirstOrDefault(context.HasTargetFileExtension);
            if (match == null)
            {
                match = folders
                    .SelectMany(Selectors.Instance.GetAncestorItems)
                    .FirstOrDefault(context.HasTargetDirectoryExtension);
            }
            return match;
        }

        private Folder3 BuildReport(string folderPath)
        {
            // Sheets and version sets are loaded once and kept, so later paths reuse the first
            // results.
            if (this.SheetsCache.Count == 0)
            {
                this.SheetsCache = this.Connection.SearchEntries(this.Project, folderPath, ConstantTable.Get(13844) != 0);
            }
            if (!this.VersionSets.Any())
            {
                this.VersionSets = this.Connection.ListEntries(this.Project.ContainerId);
            }

            List<Document2> documents = this.SheetsCache
                .Select(NormalizeEntry)
                .OrderBy(Selectors.Instance.ResolveFileName, StringComparer.OrdinalIgnoreCase)
                .ToList();

            var ret = new Folder3
            {
                ProjectName = this.Project.Name,
                FolderPath = folderPath,
                Timestamp = DateTime.Now,
                Source = StringTable.Get(73522),
                Documents = documents,
            };

            return ret;
        }

        private List<Document2> FilterDocuments(string folderPath)
        {
            List<Document2> documents = this.Connection.ListEntries(this.Project)
                .Where(Selectors.Instance.IsHiddenItem)
                .ToList();
            // Current sheets come first; when CurrentForgeSheets is null only the filtered
            // connection entries are returned.
            return (this.CurrentForgeSheets?.Documents ?? new List<Document2>()).Concat(documents).ToList();
        }

        #endregion
    }
}
