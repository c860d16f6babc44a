/*
 * Builds length-capped display names, maps folder names to fixed table strings, turns a submittal
 * into a ProjectFolder tree, and starts project data loads. Most loaders put `this` and their
 * arguments on a closure object and run one of its methods through SafeInvoke. LoadSubmittals
 * instead starts three fetches at once, waits for all of them, stores two of the results on the
 * shared closure, then runs Populate over every submittal in parallel. BuildSubmittalFolder uses
 * AppendFolderGroup to add a group folder only when a list's count passes a threshold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Talnelia.Bim360.Forge.HelperClasses;

namespace App
{
    public sealed partial class DocumentClient3
    {
        /// <summary>
        /// Only `second` is ever shortened; `first`, `separator` and `suffix` are measured as fixed
        /// overhead and kept whole. For example, a 10-character `first`, the default " - "
        /// separator, an empty suffix and maxLength 255 leave 242 characters, so a 300-character
        /// `second` is cut to fit 242.
        /// </summary>
        public static string JoinWithLimit(string first, string second, string separator = " - ", string suffix = "", int maxLength = 255)
        {
            // The null test keeps null away from the helper, and the `??` turns a null result into
            // an empty string, so the later length reads always get a string.
            first = (first != null ? InstanceHolder10610.Call(first) : null) ?? string.Empty;
            second = (second != null ? InstanceHolder10610.Call(second) : null) ?? string.Empty;
            int fixedLength = StringLengthReader.Apply(first) + StringLengthReader.Apply(separator) + StringLengthReader.Apply(suffix);
            int available = maxLength - fixedLength;
            // Shortening happens only when `second` would not fit. A `second` that already fits is
            // passed through unchanged.
            if (StringLengthReader.Apply(second) > available)
            {
                second = InstanceHolder0688.Invoke(second, ConstantTable.Get(68956), available);
            }
            return FourStringConcatenator.Call(first, separator, second, suffix);
        }

        /// <summary>
        /// Either of the first two table entries yields the same result. A third entry yields a
        /// different string, and null means the name matched none of the three.
        /// </summary>
        public static string ValidateFolderName(string name)
        {
            if (StringComparer.Call(name, StringTable.Get(259771)) || StringComparer.Call(name, StringTable.Get(98323)))
            {
                return StringTable.Get(98309);
            }
            if (StringComparer.Call(name, StringTable.Get(259790)))
            {
                return StringTable.Get(259816);
            }
            return null;
        }

        /// <summary>
        /// Two different inputs, the first and fourth checks, map to the same table string, and two
        /// others share a second value. Any name outside these four yields null.
        /// </summary>
        public static string TrimFolderName(string name)
        {
            if (StringComparer.Call(name, StringTable.Get(9230)))
            {
                return StringTable.Get(9230);
            }
            if (StringComparer.Call(name, StringTable.Get(6682)) || StringComparer.Call(name, StringTable.Get(259821)))
            {
                return StringTable.Get(6682);
            }
            if (StringComparer.Call(name, StringTable.Get(9834)))
            {
                return StringTable.Get(9230);
            }
            return null;
        }

        /// <summary>
        /// The closure holds this client and the project, so FetchUser can run later inside
        /// SafeInvoke. The result is whatever SafeInvoke returns.
        /// </summary>
        public AccessProfile LoadFolder(ForgeProject project)
        {
            DocumentClient3.FolderNodeClosure closure = new DocumentClient3.FolderNodeClosure();
            closure.Owner = this;
            closure.Project = project;
            return SafeInvoke<AccessProfile>(new Func<AccessProfile>(closure.FetchUser));
        }

        /// <summary>
        /// Both item lists come from the same ItemsAccessor output, filtered independently with the
        /// closure's IncludeHidden flag. An item can therefore land in both lists or in neither.
        /// </summary>
        public ProjectFolder BuildSubmittalFolder(Submittal2 submittal, bool includeHidden, bool flatten)
        {
            DocumentClient3.FolderEntryFilterClosure closure = new DocumentClient3.FolderEntryFilterClosure();
            closure.Owner = this;
            closure.IncludeHidden = includeHidden;
            List<SubmittalItem> visibleItems = ItemsAccessor.Invoke(submittal).Where(closure.IsVersionVisible).ToList<SubmittalItem>();
            List<SubmittalItem> accessibleItems = ItemsAccessor.Invoke(submittal).Where(closure.IsVersionAccessible).ToList<SubmittalItem>();
            if (flatten)
            {
                // In flatten mode the submittal's own title and file name are overwritten in
                // place. The caller's object is changed, not just the folder being built.
                Submittal2TitleSetter.Invoke(submittal, ThreeStringConcatenator.Call(Submittal2TypeIdReader.Invoke(submittal), StringTable.Get(12706), SubmittalTitleAccessor.Invoke(submittal)));
                SubmittalFileNameSetter.Invoke(submittal, Submittal2CustomIdentifierReader.Invoke(submittal));
                List<object> contents = ObjectListFactory.Call();
                ListAdder.Invoke(contents, submittal);
                // Order inside the folder is the submittal first, then visible items, then
                // accessible items. An item that passes both filters appears twice.
                CollectionAppender.Invoke(contents, visibleItems.Concat(accessibleItems));
                ProjectFolder folder = new ProjectFolder();
                ProjectFolderIdSetter.Invoke(folder, Submittal2IdReader.Invoke(submittal));
                string title;
                // With a type id, the name is the type id, the separator and the trimmed title
                // text. Without one, it is the trimmed text alone. The trim character sets come
                // from table constants.
                if (!StringNullOrEmptyChecker.Call(Submittal2TypeIdReader.Invoke(submittal)))
                {
                    string prefix = Submittal2TypeIdReader.Invoke(submittal);
                    string separator = StringTable.Get(12706);
                    string date = SubmittalTitleAccessor.Invoke(submittal);
                    char[] separators = CharArrayFactory.CreateArray(ConstantTable.Get(68960));
                    separators[ConstantTable.Get(68964)] = (char)ConstantTable.Get(68968);
                    title = ThreeStringConcatenator.Call(prefix, separator, CharTrimmer.Invoke(date, separators));
                }
                else
                {
                    string date = SubmittalTitleAccessor.Invoke(submittal);
                    char[] separators = CharArrayFactory.CreateArray(ConstantTable.Get(68972));
                    separators[ConstantTable.Get(68976)] = (char)ConstantTable.Get(68980);
                    title = CharTrimmer.Invoke(date, separators);
                }
                ProjectFolderNameSetter.Invoke(folder, title);
                ChildFoldersSetter.Invoke(folder, ProjectFolderListFactory.Call());
                ProjectFolderChildItemsSetter.Invoke(folder, contents);
                ProjectFolderFolderTypeSetter.Invoke(folder, (SubmittalFolderType)ConstantTable.Get(68984));
                return folder;
            }
            // In non-flatten mode, the filtered items go into child group folders. The root
            // folder's own entries hold only the submittal.
            List<ProjectFolder> childFolders = ProjectFolderListFactory.Call();
            AppendFolderGroup(childFolders, visibleItems, StringTable.Get(259709), (SubmittalFolderType)ConstantTable.Get(68988));
            AppendFolderGroup(childFolders, accessibleItems, StringTable.Get(259730), (SubmittalFolderType)ConstantTable.Get(68992));
            ProjectFolder result = new ProjectFolder();
            ProjectFolderIdSetter.Invoke(result, Submittal2IdReader.Invoke(submittal));
            ProjectFolderNameSetter.Invoke(result, ThreeStringConcatenator.Call(Submittal2TypeIdReader.Invoke(submittal), StringTable.Get(12706), SubmittalTitleAccessor.Invoke(submittal)));
            ChildFoldersSetter.Invoke(result, childFolders);
            List<object> rootEntries = ObjectListFactory.Call();
            ListAdder.Invoke(rootEntries, submittal);
            ProjectFolderChildItemsSetter.Invoke(result, rootEntries);
            ProjectFolderFolderTypeSetter.Invoke(result, (SubmittalFolderType)ConstantTable.Get(68996));
            return result;
        }

        /// <summary>
        /// The group folder takes its id from the first item's submittal id. So it is built only
        /// inside the count check, where the list is known to be above the threshold. Otherwise
        /// First would throw on an empty list.
        /// </summary>
        private static void AppendFolderGroup(List<ProjectFolder> folders, List<SubmittalItem> items, string title, SubmittalFolderType folderType)
        {
            List<object> contents = ObjectListFactory.Call();
            CollectionAppender.Invoke(contents, items);
            if (ListCountReader.Invoke(items) > ConstantTable.Get(69000))
            {
                ProjectFolder folder = new ProjectFolder();
                ProjectFolderNameSetter.Invoke(folder, title);
                ProjectFolderIdSetter.Invoke(folder, SubmittalItemSubmittalIdReader.Invoke(items.First<SubmittalItem>()));
                ChildFoldersSetter.Invoke(folder, ProjectFolderListFactory.Call());
                ProjectFolderChildItemsSetter.Invoke(folder, contents);
                ProjectFolderFolderTypeSetter.Invoke(folder, folderType);
                FolderListAdder.Invoke(folders, folder);
            }
        }

        /// <summary>
        /// Delegates fully to IsTrustedHost, passing the item's display name and the includeHidden
        /// flag, which defaults to true.
        /// </summary>
        public bool MatchesFilter(SubmittalItem source, bool includeHidden = true)
        {
            return IsTrustedHost(SubmittalItemDisplayNameReader.Invoke(source), includeHidden);
        }

        /// <summary>
        /// Submittals, attribute options and settings are fetched on three separate Task.Run calls
        /// sharing one closure. The passed `ids` list (possibly null) is stored on the closure
        /// before any task starts.
        /// </summary>
        public List<Submittal2> LoadSubmittals(ForgeProject project, List<string> ids = null)
        {
            DocumentClient3.SubmittalLoadClosure closure = new DocumentClient3.SubmittalLoadClosure();
            closure.Owner = this;
            closure.ProjectRef = project;
            closure.Ids = ids;
            Task<List<Submittal2>> submittalsTask = Task.Run<List<Submittal2>>(new Func<List<Submittal2>>(closure.LoadAll));
            Task<List<AttributeOption>> optionsTask = Task.Run<List<AttributeOption>>(new Func<List<AttributeOption>>(closure.LoadOptions));
            Task<SubmittalSettings> settingsTask = Task.Run<SubmittalSettings>(new Func<SubmittalSettings>(closure.LoadSettings));
            // The array size and slot indices come from the constant table. Each task occupies its
            // own slot for the combined wait.
            Task[] tasks = TaskArrayFactory.CreateArray(ConstantTable.Get(69004));
            tasks[ConstantTable.Get(69008)] = submittalsTask;
            tasks[ConstantTable.Get(69012)] = optionsTask;
            tasks[ConstantTable.Get(69016)] = settingsTask;
            AllTasksWaiter.Call(tasks);
            List<Submittal2> listToProcess = TaskResultReader.Invoke(submittalsTask);
            // Options and settings are stored on the closure only after the wait, and before the
            // parallel pass starts.
            closure.Options = TaskResultReader.Invoke(optionsTask);
            closure.Settings = SubmittalSettingsTaskResultReader.Invoke(settingsTask);
            // Populate runs concurrently, once per submittal, on the shared closure.
            // Parallel.ForEach returns only after every call finishes, so the returned list has
            // been processed in place.
            Parallel.ForEach<Submittal2>(listToProcess, new Action<Submittal2>(closure.Populate));
            return listToProcess;
        }

        /// <summary>
        /// Same pattern as the other loaders: the closure's Load runs through SafeInvoke with this
        /// client and the project captured.
        /// </summary>
        public List<CommentItem> LoadReviewers(ForgeProject project)
        {
            DocumentClient3.ReviewerLoadClosure closure = new DocumentClient3.ReviewerLoadClosure();
            closure.Owner = this;
            closure.ProjectRef = project;
            return SafeInvoke<List<CommentItem>>(new Func<List<CommentItem>>(closure.Load));
        }

        /// <summary>
        /// Attachments follow the same closure-plus-SafeInvoke path. The result is whatever
        /// SafeInvoke returns for the closure's Load.
        /// </summary>
        public List<Attachment> LoadAttachments(ForgeProject project)
        {
            DocumentClient3.AttachmentLoadClosure closure = new DocumentClient3.AttachmentLoadClosure();
            closure.Owner = this;
            closure.ProjectRef = project;
            return SafeInvoke<List<Attachment>>(new Func<List<Attachment>>(closure.Load));
        }

        /// <summary>
        /// Item groups load through their own closure's Load, using the same SafeInvoke wrapper.
        /// </summary>
        public List<AttributeOption> LoadItemGroups(ForgeProject project)
        {
            DocumentClient3.ItemGroupLoadClosure closure = new DocumentClient3.ItemGroupLoadClosure();
            closure.Owner = this;
            closure.ProjectRef = project;
            return SafeInvoke<List<AttributeOption>>(new Func<List<AttributeOption>>(closure.Load));
        }

        /// <summary>
        /// The group name and content type are stored on the closure so Find can use both inside
        /// SafeInvoke.
        /// </summary>
        public AttributeOption FindItemGroup(ForgeProject project, string groupName, string contentType)
        {
            DocumentClient3.ItemGroupSearchClosure closure = new DocumentClient3.ItemGroupSearchClosure();
            closure.Owner = this;
            closure.ProjectRef = project;
            closure.GroupName = groupName;
            closure.ContentType = contentType;
            return this.SafeInvoke<AttributeOption>(new Func<AttributeOption>(closure.Find));
        }
    }
}
