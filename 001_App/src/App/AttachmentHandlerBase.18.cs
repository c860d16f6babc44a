/*
 * Finds or creates a per-issue folder in a remote project hierarchy, answers access questions
 * about file entries, and implements IIntegrationSource by forwarding each explicit member to a
 * public method. ResolveEntry goes from the project's top folders to a root folder, then to a
 * pending-sync child, then to a child named after the issue, creating the missing levels on the
 * way. The Can* checks look at what kind of object an entry's id holds; many other answers are
 * constants read from FeatureFlags. ProcessItem, IsSupported and ValidateAccess branch on the
 * connection type that HandlerConnectionTypeReader returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace App
{
    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Returns the folder for one issue. Each folder is refreshed before its children are read,
        /// so the lookups see the current remote state. Missing levels are created and then fetched
        /// again with FindNode, so the caller gets a folder node and not just an id.
        /// </summary>
        private ForgeFolder2 ResolveEntry(Issue5 issue)
        {
            AttachmentHandlerBase.LabelMatchScope labelScope = new AttachmentHandlerBase.LabelMatchScope();
            System.Collections.Generic.List<ForgeFolder2> folders = IssueQueryBuilder.Call(this).FindChildren(ProjectIdAccessor.Call(this), ForgeProjectContainerIdReader.Invoke(AttachmentHandlerProjectReader.Call(this)));
            // A folder that matches IsSynced is preferred, and the first folder is the fallback.
            // If the project has no folders, rootFolder stays null and the throw below is reached.
            ForgeFolder2 syncedFolder = System.Linq.Enumerable.FirstOrDefault(folders, Selectors.Instance.IsSynced);
            if (syncedFolder == null)
            {
                syncedFolder = System.Linq.Enumerable.FirstOrDefault(folders);
            }
            ForgeFolder2 rootFolder = syncedFolder;
            IssueQueryBuilder.Call(this).RefreshEntry(rootFolder, DefaultValueProvider.Default);
            if (rootFolder == null)
            {
                throw ExceptionFactory.Call(StringTable2.Get(83068));
            }
            // Only the first child of the root that matches IsPendingSync is used. If there is
            // none, folderId stays null and the branch below creates a folder.
            ForgeFolder2 pendingFolder = System.Linq.Enumerable.FirstOrDefault(ForgeFolder2ProjectHierarchyReader.Invoke(rootFolder), Selectors.Instance.IsPendingSync);
            string folderId;
            if (pendingFolder == null)
            {
                folderId = null;
            }
            else
            {
                folderId = ForgeFolderIdReader.Call(pendingFolder);
            }
            if (folderId == null)
            {
                // Creates the missing pending folder under the root with a fixed name from the
                // string table. The new id is then used by FindNode below, the same way as an id
                // that was found.
                folderId = IssueQueryBuilder.Call(this).CreateFolder(ForgeProjectContainerIdReader.Invoke(AttachmentHandlerProjectReader.Call(this)), ForgeFolderIdReader.Invoke(rootFolder), StringTable2.Get(83206));
            }
            string targetFolderId = folderId;
            ForgeFolder2 parentFolder = IssueQueryBuilder.Call(this).FindNode(ForgeProjectContainerIdReader.Invoke(AttachmentHandlerProjectReader.Call(this)), targetFolderId);
            AttachmentHandlerBase.LabelMatchScope scope = labelScope;
            // The raw label is the issue's custom identifier, a separator string and the title
            // joined together, then passed through InstanceHolder10610.
            string rawLabel = InstanceHolder10610.Invoke(ThreeStringConcatenator.Call(Issue5CustomIdentifierReader.Invoke(issue), StringTable2.Get(12706), Issue5TitleReader.Invoke(issue)));
            // The trim set is a char array whose length, filled slot and character all come from
            // FeatureFlags.
            char[] trimChars = CharArrayFactory.CreateArray(FeatureFlags.Get(15064));
            trimChars[FeatureFlags.Get(15068)] = (char)FeatureFlags.Get(15072);
            scope.Label = CharTrimmer.Invoke(rawLabel, trimChars);
            // The label is normalized before the lookup. MatchesLabel compares against this same
            // field, and a new folder is created with it, so matching and creation use one string.
            labelScope.Label = NormalizeName(labelScope.Label);
            IssueQueryBuilder.Call(this).RefreshEntry(parentFolder, DefaultValueProvider.Default);
            // MatchesLabel reads labelScope.Label, so the label must be set before this lookup
            // runs.
            ForgeFolder2 issueFolder = System.Linq.Enumerable.FirstOrDefault(ForgeFolder2ProjectHierarchyReader.Invoke(parentFolder), new System.Func<ForgeFolder2, bool>(labelScope.MatchesLabel));
            if (issueFolder == null)
            {
                // No child matched the label, so a folder named with the label is created under
                // the pending folder and then fetched as a node.
                string newFolderId = IssueQueryBuilder.Call(this).CreateFolder(ForgeProjectContainerIdReader.Invoke(AttachmentHandlerProjectReader.Call(this)), ForgeFolderIdReader.Invoke(parentFolder), labelScope.Label);
                issueFolder = IssueQueryBuilder.Call(this).FindNode(ForgeProjectContainerIdReader.Invoke(AttachmentHandlerProjectReader.Call(this)), newFolderId);
            }
            return issueFolder;
        }
        /// <summary>
        /// An entry's id that casts to Issue5 gets the configured answer. An id that casts to
        /// ProjectFile is judged by its flag, with true counted as 1 and false as 0, compared to a
        /// configured value. Any other id gets a third configured answer.
        /// </summary>
        internal bool CanRead(FileEntry4 entry)
        {
            if (Issue5SafeCaster.TryCast(FileIdReader.Invoke(entry)) == null)
            {
                ProjectFile projectFile = RendererCast.AsRenderer(FileIdReader.Invoke(entry));
                if (projectFile != null)
                {
                    return (ProjectFileFlagReader.Invoke(projectFile) ? 1 : 0) == FeatureFlags.Get(15076);
                }
                return FeatureFlags.Get(15080) != 0;
            }
            return FeatureFlags.Get(15084) != 0;
        }
        /// <summary>
        /// Has the same shape as CanRead, but tests for SettingsBase. For a ProjectFile it returns
        /// the flag directly instead of comparing it to a configured value.
        /// </summary>
        internal bool CanWrite(FileEntry4 entry)
        {
            if (SettingsBaseCast.AsSettingsBase(FileIdReader.Invoke(entry)) == null)
            {
                ProjectFile projectFile = RendererCast.AsRenderer(FileIdReader.Invoke(entry));
                if (projectFile != null)
                {
                    return ProjectFileFlagReader.Invoke(projectFile);
                }
                return FeatureFlags.Get(15088) != 0;
            }
            return FeatureFlags.Get(15092) != 0;
        }
        /// <summary>
        /// Repeats the CanRead pattern with a LoadResultCast test. The ProjectFile flag, as 0 or 1,
        /// is compared to its own configured value.
        /// </summary>
        internal bool CanCreate(FileEntry4 entry)
        {
            if (LoadResultCast.As(FileIdReader.Invoke(entry)) == null)
            {
                ProjectFile projectFile = RendererCast.AsRenderer(FileIdReader.Invoke(entry));
                if (projectFile != null)
                {
                    return (ProjectFileFlagReader.Invoke(projectFile) ? 1 : 0) == FeatureFlags.Get(15096);
                }
                return FeatureFlags.Get(15100) != 0;
            }
            return FeatureFlags.Get(15104) != 0;
        }
        /// <summary>
        /// Repeats the CanWrite pattern with a ProjectRecord test. A ProjectFile's flag is returned
        /// as it is.
        /// </summary>
        internal bool CanExecute(FileEntry4 entry)
        {
            if (ProjectRecordCast.AsProjectRecord(FileIdReader.Invoke(entry)) == null)
            {
                ProjectFile projectFile = RendererCast.AsRenderer(FileIdReader.Invoke(entry));
                if (projectFile != null)
                {
                    return ProjectFileFlagReader.Invoke(projectFile);
                }
                return FeatureFlags.Get(15108) != 0;
            }
            return FeatureFlags.Get(15112) != 0;
        }
        /// <summary>
        /// Returns the name of the target state of the first matching transition on the first
        /// permitted in-progress workflow action. If no action or no transition is found, it logs a
        /// warning and returns the same fallback string in both cases.
        /// </summary>
        private string FormatLabel(bool includeClosed = false)
        {
            AttachmentHandlerBase.StateMatchScope scope = new AttachmentHandlerBase.StateMatchScope();
            scope.IncludeClosed = includeClosed;
            System.Collections.Generic.List<WorkflowAction> actions = AccessProfilePermittedActionsReader.Invoke(WorkflowSource.Call(this));
            WorkflowAction action = System.Linq.Enumerable.FirstOrDefault(actions, Selectors.Instance.IsInProgress);
            if (action == null)
            {
                WarningLogger.Invoke(AttachmentHandlerLogReader.Call(this), StringTable2.Get(83257));
                return StringTable2.Get(76383);
            }
            StateTransition2 transition = System.Linq.Enumerable.FirstOrDefault(TransitionReader.Invoke(action), new System.Func<StateTransition2, bool>(scope.MatchesState));
            if (transition == null)
            {
                // The warning text is built from three table strings, and the middle one depends
                // on IncludeClosed.
                ObjectWarningLogger.Invoke(AttachmentHandlerLogReader.Call(this), ThreeStringConcatenator.Call(StringTable2.Get(83344), scope.IncludeClosed ? StringTable2.Get(9834) : StringTable2.Get(76383), StringTable2.Get(83405)));
                return StringTable2.Get(76383);
            }
            return StateNameReader.Invoke(StateTransition2StateToReader.Invoke(transition));
        }
        /// <summary>
        /// Maps a state to one of two table strings, depending on whether FlagChecker accepts it
        /// against a fixed table string.
        /// </summary>
        private string ClassifyState(string state)
        {
            if (FlagChecker.Call(state, StringTable2.Get(76347)))
            {
                return StringTable2.Get(12713);
            }
            return StringTable2.Get(77455);
        }
        /// <summary>
        /// For one configured connection type, a readable entry is looked up or added as an issue
        /// in the project. Every other entry is looked up by file name in the current folder. One
        /// connection type is rejected with InvalidOperation on the file-name path.
        /// </summary>
        public void ProcessItem(FileEntry4 entry, bool force = false)
        {
            try
            {
                if ((int)HandlerConnectionTypeReader.Call(this) == FeatureFlags.Get(15116))
                {
                    if (CanRead(entry))
                    {
                        Issue5 issue = Issue5SafeCaster.TryCast(FileIdReader.Invoke(entry));
                        Issue5 updatedIssue = IssueQueryBuilder.Call(this).GetOrAddItem(AttachmentHandlerProjectReader.Call(this), issue);
                    }
                    else
                    {
                        // This repeats the check at the outer else, so both file-name paths reject
                        // the same connection type before they query.
                        if ((int)HandlerConnectionTypeReader.Call(this) == FeatureFlags.Get(15120))
                        {
                            throw InvalidOperationFactory.Call(StringTable2.Get(83460));
                        }
                        FileMetadata2 metadata = IssueQueryBuilder.Call(this).GetItemOrDefault(CurrentForgeFolderReader.Call(this), FileEntry4FileNameReader.Invoke(entry));
                    }
                }
                else
                {
                    if ((int)HandlerConnectionTypeReader.Call(this) == FeatureFlags.Get(15120))
                    {
                        throw InvalidOperationFactory.Call(StringTable2.Get(83460));
                    }
                    FileMetadata2 metadata = IssueQueryBuilder.Call(this).GetItemOrDefault(CurrentForgeFolderReader.Call(this), FileEntry4FileNameReader.Invoke(entry));
                }
            }
            catch (Exception ex)
            {
                // Logs only the exception message, then rethrows what ExceptionUnwrapper returns
                // for the exception.
                LogWriter.Invoke(AttachmentHandlerLogReader.Call(this), ExceptionMessageGetter.Invoke(ex), System.Array.Empty<object>());
                throw ExceptionUnwrapper.Unwrap(ex);
            }
        }
        /// <summary>
        /// Returns the key unchanged. It backs IIntegrationSource.EncodeName.
        /// </summary>
        public string Identity(string key)
        {
            return key;
        }
        /// <summary>
        /// A null entry, or any of four configured connection types, gets the final configured
        /// answer. Otherwise the entry's id is cast to an image provider, and its storage link type
        /// is tested with the null-or-empty check, counted as 0 or 1 and compared to a configured
        /// value.
        /// </summary>
        public bool IsSupported(FileEntry4 entry)
        {
            if (entry != null)
            {
                if ((int)HandlerConnectionTypeReader.Call(this) != FeatureFlags.Get(15152))
                {
                    if ((int)HandlerConnectionTypeReader.Call(this) != FeatureFlags.Get(15156))
                    {
                        if ((int)HandlerConnectionTypeReader.Call(this) != FeatureFlags.Get(15160))
                        {
                            if ((int)HandlerConnectionTypeReader.Call(this) != FeatureFlags.Get(15164))
                            {
                                return (StringNullOrEmptyChecker.Call(ResourceLinkTypeReader.Invoke(FileMetadata2StorageReader.Invoke(ImageSourceReader.Invoke(ImageProviderCast.CastToImageProvider(FileIdReader.Invoke(entry)))))) ? 1 : 0) == FeatureFlags.Get(15168);
                            }
                        }
                    }
                }
            }
            return FeatureFlags.Get(15172) != 0;
        }
        /// <summary>
        /// The extension is not consulted; the answer comes only from FeatureFlags.
        /// </summary>
        public bool HasPermission(string extension)
        {
            return FeatureFlags.Get(15176) != 0;
        }
        /// <summary>
        /// As with HasPermission, the argument plays no part and a configured constant is returned.
        /// </summary>
        public bool CanOpen(string extension)
        {
            return FeatureFlags.Get(15180) != 0;
        }
        /// <summary>
        /// The checks run in order, and the first one that fails returns early. First, for one
        /// configured connection type, the assignee must match an entry in AllowedNames. Second,
        /// for a new item (not an update and no existing entry), a folder whose allowed types
        /// include a certain table string also restricts file types.
        /// </summary>
        public bool ValidateAccess(bool isUpdate, FileEntry4 assignee, FileEntry4 existing)
        {
            AttachmentHandlerBase.AssigneeMatchScope scope = new AttachmentHandlerBase.AssigneeMatchScope();
            scope.Assignee = assignee;
            if ((int)HandlerConnectionTypeReader.Call(this) == FeatureFlags.Get(15184))
            {
                if (!System.Linq.Enumerable.Any(AllowedNames, new System.Func<string, bool>(scope.MatchesAssignee)))
                {
                    WarningFormatLogger.Invoke(AttachmentHandlerLogReader.Call(this), StringTable2.Get(83726), System.Array.Empty<object>());
                    return FeatureFlags.Get(15188) != 0;
                }
            }
            // Both conditions must hold. An update, or a call with an existing entry, skips the
            // file-type check entirely.
            if (isUpdate == false && existing == null)
            {
                ForgeFolder2 parentFolder = CurrentForgeFolderReader.Call(this);
                System.Collections.ArrayList children;
                if (parentFolder == null)
                {
                    children = null;
                }
                else
                {
                    children = AllowedTypesReader.Call(parentFolder);
                }
                if (children != null)
                {
                    if (ArrayListContainsChecker.Invoke(AllowedTypesReader.Invoke(CurrentForgeFolderReader.Call(this)), StringTable2.Get(83839)))
                    {
                        // Builds a FileInfo from the assignee's file name. The value
                        // FileInfoNameReader reads from it must be one of DefaultExtensions, or an
                        // error is logged and a configured answer is returned.
                        System.IO.FileInfo fileInfo = FileInfoFactory.Call(StringConverter.Invoke(FileEntry4FileNameReader.Invoke(scope.Assignee)));
                        if (!System.Linq.Enumerable.Contains(DefaultExtensions, FileInfoNameReader.Invoke(fileInfo)))
                        {
                            ErrorReporter.Invoke(AttachmentHandlerLogReader.Call(this), StringTable2.Get(83900), FileEntry4FileNameReader.Invoke(scope.Assignee));
                            return FeatureFlags.Get(15192) != 0;
                        }
                    }
                }
            }
            return FeatureFlags.Get(15196) != 0;
        }
        /// <summary>
        /// Returns one configured value when SuffixMatcher accepts the name against a fixed table
        /// string, and another value otherwise.
        /// </summary>
        public bool IsEmptyName(string name)
        {
            if (SuffixMatcher.Invoke(name, StringTable2.Get(10361)))
            {
                return FeatureFlags.Get(15200) != 0;
            }
            else
            {
                return FeatureFlags.Get(15204) != 0;
            }
        }
        /// <summary>
        /// Builds a new array on every access. Its length and the six slots it fills are indexed by
        /// FeatureFlags values, and each slot holds a table string.
        /// </summary>
        private string[] DefaultExtensions
        {
            get
            {
                string[] extensions = StringArrayFactory.CreateStringArray(FeatureFlags.Get(15208));
                extensions[FeatureFlags.Get(15212)] = StringTable2.Get(67743);
                extensions[FeatureFlags.Get(15216)] = StringTable2.Get(67752);
                extensions[FeatureFlags.Get(15220)] = StringTable2.Get(67763);
                extensions[FeatureFlags.Get(15224)] = StringTable2.Get(84003);
                extensions[FeatureFlags.Get(15228)] = StringTable2.Get(57932);
                extensions[FeatureFlags.Get(15232)] = StringTable2.Get(67781);
                return extensions;
            }
        }
        /// <summary>
        /// The explicit interface members delegate under different names: IsFolderItem goes to
        /// IsSupported, ShouldSkipItem to ValidateAccess, IsValidName to IsEmptyName, and
        /// MarkForDeletion to ProcessItem.
        /// </summary>
        bool IIntegrationSource.IsFolderItem(FileEntry4 entry)
        {
            return IsSupported(entry);
        }
        bool IIntegrationSource.IsSupportedExtension(string extension)
        {
            return HasPermission(extension);
        }
        bool IIntegrationSource.IsSupportedPath(string extension)
        {
            return CanOpen(extension);
        }
        bool IIntegrationSource.ShouldSkipItem(bool isUpdate, FileEntry4 assignee, FileEntry4 existing)
        {
            return ValidateAccess(isUpdate, assignee, existing);
        }
        bool IIntegrationSource.IsValidName(string name)
        {
            return IsEmptyName(name);
        }
        string IIntegrationSource.EncodeName(string key)
        {
            return Identity(key);
        }
        /// <summary>
        /// Passes force through to ProcessItem, so a change to ProcessItem also changes deletion
        /// marking.
        /// </summary>
        void IIntegrationSource.MarkForDeletion(FileEntry4 entry, bool force)
        {
            ProcessItem(entry, force);
        }
    }
}
