/*
 * Builds a folder tree for an issue, forwards a group of lookups and updates to nested helper
 * objects, and derives file names from an issue's identifier and title. CreateFolderTree filters
 * the issue's attachments twice, once per predicate on a shared state object. In combined mode it
 * returns one folder that holds everything. Otherwise it returns a root folder holding only the
 * issue, with up to two category subfolders built by AddCategoryFolder. Most other public methods
 * copy their arguments onto a nested state object and run one of its methods through SafeInvoke.
 * NormalizeName cleans a title with a regex evaluator, a string replacement and a trim.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Talnelia.Bim360.Forge.HelperClasses;

namespace App
{
    public sealed partial class DocumentClient3
    {
        public ConflictPolicy CreateFolderTree(Issue5 issue, bool includeHidden, bool combined)
        {
            // The state object carries this client and the includeHidden flag, so that IsVisible
            // and IsAccessible can be passed as plain Func predicates to Where.
            DocumentClient3.CreateFolderTreeState state = new DocumentClient3.CreateFolderTreeState();
            state.Service = this;
            state.IncludeHidden = includeHidden;
            List<CachedItem> visibleItems = Enumerable.ToList<CachedItem>(Enumerable.Where<CachedItem>(Issue5AttachmentsReader.Invoke(issue), new Func<CachedItem, bool>(state.IsVisible)));
            // The attachments are read and filtered a second time with the other predicate. The
            // two lists are independent, so an item that passes both predicates appears in both.
            List<CachedItem> accessibleItems = Enumerable.ToList<CachedItem>(Enumerable.Where<CachedItem>(Issue5AttachmentsReader.Invoke(issue), new Func<CachedItem, bool>(state.IsAccessible)));
            // This runs before either branch builds a folder. Every title read below therefore
            // comes after this call.
            Issue5TitleSetter.Invoke(issue, ThreeStringConcatenator.Run(Issue5CustomIdentifierReader.Invoke(issue), StringTable2.Get(12706), Issue5TitleReader.Invoke(issue)));
            JournalWriter2.Invoke(issue, Issue5CustomIdentifierReader.Invoke(issue));
            if (combined)
            {
                List<object> contents = ObjectListFactory.Run();
                // The issue goes in first, so in the combined folder it sits at index 0, ahead of
                // all attachments.
                ListAdder.Invoke(contents, issue);
                // Concat keeps duplicates, so an attachment in both lists is added twice to the
                // combined contents.
                CollectionAppender.Invoke(contents, Enumerable.Concat<CachedItem>(visibleItems, accessibleItems));
                ConflictPolicy folder = new ConflictPolicy();
                FolderIdSetter.Invoke(folder, Issue5IdReader.Invoke(issue));
                string folderName;
                // With a non-empty identifier the name is identifier, separator, then the trimmed
                // title. With an empty or null identifier the name is the trimmed title alone.
                if (!StringNullOrEmptyChecker.Run(Issue5CustomIdentifierReader.Invoke(issue)))
                {
                    string key = Issue5CustomIdentifierReader.Invoke(issue);
                    string separator = StringTable2.Get(12706);
                    string title = Issue5TitleReader.Invoke(issue);
                    // The character array built here is passed with the title to CharTrimmer, and
                    // the same two-step setup recurs wherever a name is cleaned.
                    char[] trimChars = CharArrayFactory.CreateArray(FeatureFlags.Get(68892));
                    trimChars[FeatureFlags.Get(68896)] = (char)FeatureFlags.Get(68900);
                    folderName = ThreeStringConcatenator.Run(key, separator, CharTrimmer.Invoke(title, trimChars));
                }
                else
                {
                    string title = Issue5TitleReader.Invoke(issue);
                    char[] trimChars = CharArrayFactory.CreateArray(FeatureFlags.Get(68904));
                    trimChars[FeatureFlags.Get(68908)] = (char)FeatureFlags.Get(68912);
                    folderName = CharTrimmer.Invoke(title, trimChars);
                }
                ConflictPolicyNameSetter.Invoke(folder, folderName);
                // An empty subfolder list is set, so all content of the combined folder lives in
                // its child items.
                SubfolderSetter.Invoke(folder, ConflictPolicyListFactory.Run());
                ConflictPolicyChildItemsSetter.Invoke(folder, contents);
                FolderTypeSetter.Invoke(folder, (RFIFolderType)FeatureFlags.Get(68916));
                return folder;
            }
            // In split mode the subfolders are added in a fixed order: the visible category first,
            // then the accessible one. A category whose list does not pass AddCategoryFolder's
            // count check is left out.
            List<ConflictPolicy> subfolders = ConflictPolicyListFactory.Run();
            AddCategoryFolder(subfolders, visibleItems, StringTable2.Get(259709), (RFIFolderType)FeatureFlags.Get(68920));
            AddCategoryFolder(subfolders, accessibleItems, StringTable2.Get(259730), (RFIFolderType)FeatureFlags.Get(68924));
            ConflictPolicy root = new ConflictPolicy();
            FolderIdSetter.Invoke(root, Issue5IdReader.Invoke(issue));
            ConflictPolicyNameSetter.Invoke(root, ThreeStringConcatenator.Run(Issue5CustomIdentifierReader.Invoke(issue), StringTable2.Get(12706), Issue5TitleReader.Invoke(issue)));
            SubfolderSetter.Invoke(root, subfolders);
            List<object> rootContents = ObjectListFactory.Run();
            ListAdder.Invoke(rootContents, issue);
            // The root's own child items hold only the issue. The attachments are reachable only
            // through the category subfolders.
            ConflictPolicyChildItemsSetter.Invoke(root, rootContents);
            FolderTypeSetter.Invoke(root, (RFIFolderType)FeatureFlags.Get(68928));
            return root;
        }
        /// <summary>
        /// Appends a category folder to folders only when items has more entries than the
        /// threshold. Otherwise folders is left untouched and the contents list built here is
        /// dropped.
        /// </summary>
        private static void AddCategoryFolder(List<ConflictPolicy> folders, List<CachedItem> items, string name, RFIFolderType folderType)
        {
            List<object> contents = ObjectListFactory.Run();
            CollectionAppender.Invoke(contents, items);
            if (ListCountReader.Invoke(items) > FeatureFlags.Get(68932))
            {
                ConflictPolicy folder = new ConflictPolicy();
                ConflictPolicyNameSetter.Invoke(folder, name);
                // The category folder takes its id from the first item in the list, so its id
                // follows the order of the filtered attachments.
                FolderIdSetter.Invoke(folder, CachedItemIdReader.Invoke(Enumerable.First<CachedItem>(items)));
                SubfolderSetter.Invoke(folder, ConflictPolicyListFactory.Run());
                ConflictPolicyChildItemsSetter.Invoke(folder, contents);
                FolderTypeSetter.Invoke(folder, folderType);
                ListAdder.Invoke(folders, folder);
            }
        }
        public bool IsVisibleItem(CachedItem item, bool includeHidden = true)
        {
            // Delegates to IsTrustedHost on the item's resolved child. When the caller omits
            // includeHidden it is passed as true.
            return this.IsTrustedHost(ChildResolver.Invoke(item), includeHidden);
        }
        public void RenameItem(CachedItem item, string key)
        {
            // Item, client and key are stored on a helper so the work can run as a parameterless
            // Action through SafeInvoke. The wrappers below use the same pattern, with a Func of
            // their return type where a value is returned.
            DocumentClient3.AttachmentLinkUpdater updater = new DocumentClient3.AttachmentLinkUpdater();
            updater.Source = item;
            updater.Owner = this;
            updater.Key = key;
            SafeInvoke(new Action(updater.ApplyFirstLink));
        }
        public Issue5 FindOrCreateItem(ForgeProject project, Issue5 issue)
        {
            DocumentClient3.FindOrCreateItemState state = new DocumentClient3.FindOrCreateItemState();
            state.Owner = this;
            state.Project = project;
            state.Issue = issue;
            return this.SafeInvoke<Issue5>(new Func<Issue5>(state.GetItems));
        }
        public Issue5 GetOrAddItem(ForgeProject project, Issue5 issue)
        {
            DocumentClient3.GetOrAddItemState state = new DocumentClient3.GetOrAddItemState();
            state.Owner = this;
            state.Project = project;
            state.Issue = issue;
            return this.SafeInvoke<Issue5>(new Func<Issue5>(state.GetChildren));
        }
        public Issue5 GetOrCreateItem(ForgeProject project, Issue5 issue)
        {
            DocumentClient3.GetOrCreateItemState state = new DocumentClient3.GetOrCreateItemState();
            state.Owner = this;
            state.Project = project;
            state.Issue = issue;
            return this.SafeInvoke<Issue5>(new Func<Issue5>(state.GetVersions));
        }
        public Issue5 GetOrCreateFolder(ForgeProject project, Issue5 issue)
        {
            DocumentClient3.GetOrCreateFolderState state = new DocumentClient3.GetOrCreateFolderState();
            state.Owner = this;
            state.Project = project;
            state.Issue = issue;
            return this.SafeInvoke<Issue5>(new Func<Issue5>(state.GetReferences));
        }
        public Issue5 GetItemByName(ForgeProject project, string parentName, string name)
        {
            DocumentClient3.GetItemByNameState state = new DocumentClient3.GetItemByNameState();
            state.Owner = this;
            state.Project = project;
            // parentName is stored in the field RfiId and name in Reason, and CreateSearch runs
            // with those values.
            state.RfiId = parentName;
            state.Reason = name;
            return this.SafeInvoke<Issue5>(new Func<Issue5>(state.CreateSearch));
        }
        public Issue5 FindItemByName(ForgeProject project, string parentName, string name)
        {
            DocumentClient3.FindItemByNameState state = new DocumentClient3.FindItemByNameState();
            state.Owner = this;
            state.Project = project;
            state.RfiId = parentName;
            state.Reason = name;
            return this.SafeInvoke<Issue5>(new Func<Issue5>(state.RunSearch));
        }
        public Attachment4 ResolveFileUrl(ForgeProject project, string containerId, string itemName, string itemType)
        {
            DocumentClient3.ItemCreationRequester requester = new DocumentClient3.ItemCreationRequester();
            requester.Owner = this;
            requester.Project = project;
            requester.RfiId = containerId;
            requester.FileName = itemName;
            // itemName is stored in FileName and itemType in ObjectUrn before RequestItemCreation
            // runs.
            requester.ObjectUrn = itemType;
            return this.SafeInvoke<Attachment4>(new Func<Attachment4>(requester.RequestItemCreation));
        }
        internal List<Relationship> ListItems(ForgeProject project, string containerId, string filter)
        {
            DocumentClient3.ListItemsState state = new DocumentClient3.ListItemsState();
            state.Owner = this;
            state.Project = project;
            state.RfiId = containerId;
            // The filter string is carried in the Payload field of the state object.
            state.Payload = filter;
            return this.SafeInvoke<List<Relationship>>(new Func<List<Relationship>>(state.FetchRelatedItems));
        }
        public RfiAccessInfo GetProject(ForgeProject project)
        {
            DocumentClient3.GetProjectState state = new DocumentClient3.GetProjectState();
            state.Owner = this;
            state.Project = project;
            return this.SafeInvoke<RfiAccessInfo>(new Func<RfiAccessInfo>(state.FetchProject));
        }
        public UserProducts GetFolderByPath(string folderPath)
        {
            DocumentClient3.FolderFetcher fetcher = new DocumentClient3.FolderFetcher();
            fetcher.Owner = this;
            fetcher.FolderPath = folderPath;
            return this.SafeInvoke<UserProducts>(new Func<UserProducts>(fetcher.FetchFolder));
        }
        public void UpdateFolderPath(string projectId, string userId, string permission)
        {
            DocumentClient3.AttachmentUploader uploader = new DocumentClient3.AttachmentUploader();
            uploader.Owner = this;
            uploader.ProjectId = projectId;
            uploader.UserId = userId;
            // The three strings are copied onto the uploader, and its UploadAttachment method runs
            // as the Action.
            uploader.Permission = permission;
            SafeInvoke(new Action(uploader.UploadAttachment));
        }
        public string BuildFileName(Issue5 issue, bool? normalized = false)
        {
            // normalized defaults to false, so a call without the argument takes the first branch.
            // For example, identifier "A", separator S, title "B" and suffix X give "A" + S + "B"
            // + X.
            if (!NullableBoolValueReader.Run(ref normalized))
            {
                return FourStringConcatenator.Run(Issue5CustomIdentifierReader.Invoke(issue), StringTable2.Get(12706), Issue5TitleReader.Invoke(issue), StringTable2.Get(57932));
            }
            // This branch ignores the identifier. Only the normalized title is combined with the
            // table string.
            return SingletonHolder0849.Run(NormalizeName(Issue5TitleReader.Invoke(issue)), StringTable2.Get(18714));
        }
        public static string NormalizeName(string name)
        {
            string pattern = StringTable2.Get(226438);
            MatchEvaluator evaluator;
            // The MatchEvaluator is created on first use and cached in
            // DelegateCache.TokenReplacer, so later calls reuse one delegate. No lock guards this,
            // so concurrent first calls may each create one. Both wrap the same MapMatchToToken
            // method, so either can be stored.
            if ((evaluator = DocumentClient3.DelegateCache.TokenReplacer) == null)
            {
                evaluator = (DocumentClient3.DelegateCache.TokenReplacer = new MatchEvaluator(DocumentClient3.DelegateCache.Instance.MapMatchToToken));
            }
            // The regex replacement runs first, and the plain string replacement then applies to
            // its output. A match the evaluator turns into the searched string is therefore
            // replaced as well.
            string cleaned = StringReplacer.Run(RegexEvaluatorReplacer.Run(name, pattern, evaluator), StringTable2.Get(226465), StringTable2.Get(9379));
            // Unlike the folder-name trims, this array receives two characters, at two indices
            // taken from FeatureFlags, before the trim.
            char[] trimChars = CharArrayFactory.CreateArray(FeatureFlags.Get(68936));
            trimChars[FeatureFlags.Get(68940)] = (char)FeatureFlags.Get(68944);
            trimChars[FeatureFlags.Get(68948)] = (char)FeatureFlags.Get(68952);
            return CharTrimmer.Invoke(cleaned, trimChars);
        }
    }
}
