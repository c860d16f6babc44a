/*
 * Resolves folder identifiers against a remote project's folders and uploads the log file into a
 * project bucket. Resolve picks a strategy from the handler's connection type: ResolveBySelector
 * searches the current RFI folder policy, ResolveByAttribute searches the current submittal
 * folder, and any other type logs the name and falls back to ResolveDefault on the current folder.
 * Both search strategies return the caller's default value when nothing matches or the lookup is
 * skipped, and rethrow failures through ExceptionUnwrapper. ValidateAndApply checks the log file,
 * gets or creates a bucket, locates a child node and uploads. CopyFile works only for connection
 * type zero and turns every failure into a logged DefaultPath result.
 */
using WelvaVia.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace App
{
    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Reads and writes the backing logger field directly, with no checks, so whatever value is
        /// assigned is stored as given.
        /// </summary>
        public Logger Log
        {
            get
            {
                return logger;
            }
            set
            {
                logger = value;
            }
        }

        /// <summary>
        /// Runs in a fixed order: locate the log file, check it, get or create the bucket, resolve
        /// a child path, find that node, then upload the file and log the outcome.
        /// </summary>
        private void ValidateAndApply()
        {
            string logFilePath = LogFileLocator.GetLogFilePath();
            if (!FileChecker.Invoke(logFilePath))
            {
                // Logs a warning and returns when the file check fails, so nothing is created or
                // uploaded remotely.
                WarningLogger.Call(AttachmentHandlerLogReader.Invoke(this), StringTable.Get(72031));
                return;
            }

            try
            {
                // The bucket is requested on the handler's project; the final flag is true only
                // when the table constant is nonzero.
                ForgeFolder2 folder = IssueQueryBuilder.Invoke(this).GetOrCreateBucket(
                    AttachmentHandlerProjectReader.Invoke(this), StringTable.Get(72140), ConstantTable.Get(13564) != 0);

                // When no bucket comes back the method ends quietly, without any log message.
                if (folder != null)
                {
                    // ResolveDefault builds the child path from the bucket and its id, and that
                    // path is then looked up under the project's container id.
                    string childPath = ResolveDefault(folder, ForgeFolderIdReader.Call(folder), StringTable.Get(72169), ConstantTable.Get(13568) != 0);
                    ForgeFolder2 item = IssueQueryBuilder.Invoke(this).FindNode(
                        ForgeProjectContainerIdReader.Call(AttachmentHandlerProjectReader.Invoke(this)), childPath);

                    InfoLogger.Call(AttachmentHandlerLogReader.Invoke(this), StringTable.Get(72210));

                    // The upload's return value picks the message: a non-null result gives a text
                    // formatted from a table string and EmptyValue, and null gives a different
                    // fixed table string.
                    string message = UploadFile(item, ForgeFolderIdReader.Call(item), logFilePath, ValueHolder.Value) != null
                        ? SingletonHolder0849.Invoke(StringTable.Get(72334), EmptyValue)
                        : StringTable.Get(72283);

                    InfoLogger.Call(AttachmentHandlerLogReader.Invoke(this), message);
                }
            }
            catch (Exception e)
            {
                // Failures at any step, including the upload, go to ExceptionUnwrapper, and the
                // exception it returns is the one thrown.
                throw ExceptionUnwrapper.Unwrap(e);
            }
        }

        /// <summary>
        /// Looks for a child folder of the policy that fits the normalized name. A direct hit has
        /// to be confirmed by an Issue5 item, and when there is no hit a second pass splits the
        /// name at a separator and matches on its parts. Whatever is empty at the end becomes
        /// defaultValue.
        /// </summary>
        private string ResolveBySelector(ConflictPolicy policy, string defaultValue, string name, bool skipLookup = false)
        {
            string result;

            try
            {
                // The context holds the normalized name in Suffix, and its StartsWithName and
                // EndsWithName predicates read that value.
                NameContext context = new NameContext();

                // The reference test against the current RFI folder becomes 1 or 0 and is compared
                // with a table constant. When they are equal, or when skipLookup is set, the
                // default comes back before any name work is done.
                if ((ReferenceEquals(policy, CurrentForgeRfiFolderReader.Invoke(this)) ? 1 : 0) == ConstantTable.Get(13588) || skipLookup)
                {
                    return defaultValue;
                }

                context.Suffix = NormalizeName(name);

                // FirstOrDefault leaves match null when no child folder passes StartsWithName.
                string match = ConflictPolicyChildFoldersReader.Call(policy)
                    .Where(context.StartsWithName)
                    .Select(Selectors.Instance.GetIdentifier)
                    .FirstOrDefault();

                // A direct match is only rechecked when the suffix holds the separator at a
                // position above the table threshold.
                if (!StringNullOrEmptyChecker.Invoke(match) && context.Suffix != null)
                {
                    if (TextIndexFinder.Call(context.Suffix, StringTable.Get(12706), (StringComparison)ConstantTable.Get(13592)) > ConstantTable.Get(13596))
                    {
                        // The prefix is derived from the part of the suffix that comes before the
                        // separator's index.
                        int index = TextIndexFinder.Call(context.Suffix, StringTable.Get(12706), (StringComparison)ConstantTable.Get(13600));
                        string prefix = InstanceHolder10610.Call(InstanceHolder0688.Call(context.Suffix, ConstantTable.Get(13604), index));

                        // The confirming item is the first Issue5 among the items of the first
                        // child that passes EndsWithName. A missing child or a null item list
                        // gives EmptyChangeHolder.Value instead.
                        ConflictPolicy last = ConflictPolicyChildFoldersReader.Call(policy).FirstOrDefault(context.EndsWithName);
                        Issue5 change;
                        if (last == null)
                        {
                            change = EmptyChangeHolder.Value;
                        }
                        else
                        {
                            List<object> items = ConflictPolicyChildItemsReader.Invoke(last);
                            if (items == null)
                            {
                                change = EmptyChangeHolder.Value;
                            }
                            else
                            {
                                change = items.OfType<Issue5>().FirstOrDefault();
                            }
                        }

                        // The match is replaced by DefaultPath when no Issue5 is found, when its
                        // name is empty, or when its name differs from the prefix under the
                        // table's comparison mode.
                        if (change == null
                            || StringNullOrEmptyChecker.Invoke(ChangeNameAccessor.Call(change))
                            || !StringEquality.Invoke(ChangeNameAccessor.Call(change), prefix, (StringComparison)ConstantTable.Get(13608)))
                        {
                            match = DefaultPath.Value;
                        }
                    }
                }

                // The second pass runs only when the checker reports match as empty and a suffix
                // exists.
                if (StringNullOrEmptyChecker.Invoke(match) && context.Suffix != null)
                {
                    if (TextIndexFinder.Call(context.Suffix, StringTable.Get(12706), (StringComparison)ConstantTable.Get(13612)) > ConstantTable.Get(13616))
                    {
                        // The suffix is split at the separator. Pattern comes from the text before
                        // it, and Marker comes from the text starting at index plus a table
                        // offset.
                        ParsedPath parsed = new ParsedPath();
                        int index = TextIndexFinder.Call(context.Suffix, StringTable.Get(12706), (StringComparison)ConstantTable.Get(13620));
                        parsed.Pattern = InstanceHolder10610.Call(InstanceHolder0688.Call(context.Suffix, ConstantTable.Get(13624), index));
                        parsed.Marker = InstanceHolder10610.Call(ConfigReader.Call(context.Suffix, index + ConstantTable.Get(13628)));

                        // The candidates are the child folders that IsPathWithin accepts for the
                        // parsed parts.
                        List<ConflictPolicy> candidates = ConflictPolicyChildFoldersReader.Call(policy).Where(parsed.IsPathWithin).ToList();

                        // When PathResolver's figure for the candidates equals one table constant,
                        // the candidate at a table index is used. Its name becomes the match only
                        // if its first Issue5 name equals Pattern.
                        if (PathResolver.Call(candidates) == ConstantTable.Get(13632))
                        {
                            List<object> items = ConflictPolicyChildItemsReader.Call(IndexedItemSelector.Invoke(candidates, ConstantTable.Get(13636)));
                            Issue5 change;
                            if (items == null)
                            {
                                change = EmptyChangeHolder.Value;
                            }
                            else
                            {
                                change = items.OfType<Issue5>().FirstOrDefault();
                            }

                            if (change != null)
                            {
                                if (StringEquality.Invoke(ChangeNameAccessor.Call(change), parsed.Pattern, (StringComparison)ConstantTable.Get(13640)))
                                {
                                    match = ConflictPolicyNameReader.Call(IndexedItemSelector.Invoke(candidates, ConstantTable.Get(13644)));
                                }
                            }
                        }
                        else if (PathResolver.Call(candidates) > ConstantTable.Get(13648))
                        {
                            // When PathResolver's figure is above the other constant and Pattern
                            // is non-empty, the first candidate that passes MatchesFirstItem
                            // supplies the name. If none passes, match becomes DefaultPath.
                            if (!StringNullOrEmptyChecker.Invoke(parsed.Pattern))
                            {
                                ConflictPolicy first = candidates.FirstOrDefault(parsed.MatchesFirstItem);
                                if (first == null)
                                {
                                    match = DefaultPath.Value;
                                }
                                else
                                {
                                    match = ConflictPolicyNameReader.Invoke(first);
                                }
                            }
                        }
                    }
                }

                // For example, when both passes leave match null, the caller's defaultValue is
                // returned unchanged.
                result = !StringNullOrEmptyChecker.Invoke(match) ? match : defaultValue;
            }
            catch (Exception e)
            {
                throw ExceptionUnwrapper.Unwrap(e);
            }

            return result;
        }

        /// <summary>
        /// Does the submittal-folder counterpart of ResolveBySelector. It tries a direct name
        /// match, then falls back to the text after the separator, and accepts that fallback only
        /// when the candidate count equals a table constant.
        /// </summary>
        private string ResolveByAttribute(ProjectFolder group, string defaultValue, string name, bool skipLookup = false)
        {
            string result;

            try
            {
                NameFilter2 filter = new NameFilter2();

                // Uses the same guard as the RFI path: the default is returned when the
                // reference-test result equals the constant or when skipLookup is set.
                if ((ReferenceEquals(group, CurrentForgeSubmittalFolderReader.Invoke(this)) ? 1 : 0) == ConstantTable.Get(13652) || skipLookup)
                {
                    return defaultValue;
                }

                filter.Name = NormalizeName(name);

                // Takes the first child that passes MatchesName, mapped through GetNameValue; the
                // result is null when no child passes.
                string match = FolderChildrenAccessor.Call(group)
                    .Where(filter.MatchesName)
                    .Select(Selectors.Instance.GetNameValue)
                    .FirstOrDefault();

                if (StringNullOrEmptyChecker.Invoke(match) && filter.Name != null)
                {
                    if (TextIndexFinder.Call(filter.Name, StringTable.Get(12706), (StringComparison)ConstantTable.Get(13656)) > ConstantTable.Get(13660))
                    {
                        ParsedTypePath parsed = new ParsedTypePath();
                        // The suffix is the text of the name starting at the separator's index
                        // plus a table offset.
                        parsed.Suffix = InstanceHolder10610.Call(ConfigReader.Call(
                            filter.Name,
                            TextIndexFinder.Call(filter.Name, StringTable.Get(12706), (StringComparison)ConstantTable.Get(13664)) + ConstantTable.Get(13668)));

                        List<ProjectFolder> candidates = FolderChildrenAccessor.Call(group).Where(parsed.MatchesPathSuffix).ToList();

                        // Only a candidate count equal to the table constant gives an id, taken
                        // from the candidate at a table index. Any other count leaves match empty,
                        // so defaultValue is returned.
                        if (ListCountReader.Call(candidates) == ConstantTable.Get(13672))
                        {
                            match = FolderIdAccessor.Call(IndexedItemSelector.Invoke(candidates, ConstantTable.Get(13676)));
                        }
                    }
                }

                result = !StringNullOrEmptyChecker.Invoke(match) ? match : defaultValue;
            }
            catch (Exception e)
            {
                throw ExceptionUnwrapper.Unwrap(e);
            }

            return result;
        }

        /// <summary>
        /// Compares the connection type with two table constants in turn. Any other type is logged
        /// with the name and resolved by ResolveDefault against the current folder.
        /// </summary>
        public string Resolve(string defaultValue, string name, bool skipLookup = false)
        {
            if ((int)HandlerConnectionTypeReader.Invoke(this) == ConstantTable.Get(13680))
            {
                return ResolveBySelector(CurrentForgeRfiFolderReader.Invoke(this), defaultValue, name, skipLookup);
            }

            if ((int)HandlerConnectionTypeReader.Invoke(this) == ConstantTable.Get(13684))
            {
                return ResolveByAttribute(CurrentForgeSubmittalFolderReader.Invoke(this), defaultValue, name, skipLookup);
            }

            InfoLogger.Call(AttachmentHandlerLogReader.Invoke(this),
                ThreeStringConcatenator.Invoke(StringTable.Get(72597), name, StringTable.Get(10361)));
            return ResolveDefault(CurrentForgeFolderReader.Invoke(this), defaultValue, name, skipLookup);
        }

        /// <summary>
        /// Makes no folder change; it only logs a warning with DisplayName and the formatted path.
        /// </summary>
        public void RefreshFolder(string path, bool force = false)
        {
            TwoArgumentWarningLogger.Call(AttachmentHandlerLogReader.Invoke(this), StringTable.Get(72644), DisplayName,
                GetString(path, ConstantTable.Get(13688) != 0, ConstantTable.Get(13692) != 0));
        }

        public override string CopyFile(string path, string name, bool force = false)
        {
            string result;

            try
            {
                // Any nonzero connection type logs an error that includes the type and returns
                // DefaultPath without contacting the project.
                if ((int)HandlerConnectionTypeReader.Invoke(this) != 0)
                {
                    OneValueErrorLogger.Call(AttachmentHandlerLogReader.Invoke(this), StringTable.Get(72774), HandlerConnectionTypeReader.Invoke(this));
                    return DefaultPath.Value;
                }

                // The formatted text appears only in the log messages; the checks and return value
                // use the raw path.
                string text = GetString(path, ConstantTable.Get(13696) != 0, ConstantTable.Get(13700) != 0);

                // A valid page returns the path unchanged; an invalid one logs a warning and gives
                // DefaultPath.
                if (IssueQueryBuilder.Invoke(this).IsPageValid(ForgeProjectContainerIdReader.Call(AttachmentHandlerProjectReader.Invoke(this)), path, name))
                {
                    DebugLog.Call(AttachmentHandlerLogReader.Invoke(this), StringTable.Get(72930), text, name);
                    return path;
                }

                TwoArgumentWarningLogger.Call(AttachmentHandlerLogReader.Invoke(this), StringTable.Get(73015), text, name);
                result = DefaultPath.Value;
            }
            catch (Exception e)
            {
                // Unlike the resolve methods, exceptions are not rethrown here. They are logged
                // with the path, the name and the message, and DefaultPath is returned.
                ThreeValueErrorLogger.Call(AttachmentHandlerLogReader.Invoke(this), StringTable.Get(73092), path, name, ExceptionMessageGetter.Call(e));
                result = DefaultPath.Value;
            }

            return result;
        }

        /// <summary>
        /// The checker's verdict on the formatted path becomes 1 or 0 and is compared with a table
        /// constant; that comparison is the result.
        /// </summary>
        public bool IsDefined(string path, bool exact = false, bool force = false)
        {
            return (StringNullOrEmptyChecker.Invoke(GetString(path, ConstantTable.Get(13728) != 0, ConstantTable.Get(13732) != 0)) ? 1 : 0)
                == ConstantTable.Get(13736);
        }
    }
}
