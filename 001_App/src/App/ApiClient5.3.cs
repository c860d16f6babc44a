/*
 * Builds FolderItem nodes for a submittal export. BuildSubmittal wraps a list of project files in
 * a leaf folder under a submittal. BuildSubmittalReport turns a reference submittal and its
 * sibling entries into one of two results: a group folder with one child per related entry, or a
 * single folder holding the record's files and attachments. BuildSubmittalReport copies its
 * arguments into an ExportState that the filter, folder and row helper objects all reference, so
 * their delegate methods read the same flags, entry list and prefix. ComposeFileName sets
 * state.Prefix before the matches are projected and the row loop reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace App
{
    public sealed partial class ApiClient5 : ApiClientBase4
    {
        /// <summary>
        /// Builds a childless folder placed under the submittal, named by prefix, whose path is
        /// parentTitle and prefix joined by the string-table separator.
        /// </summary>
        public FolderItem BuildSubmittal(List<ProjectFile> files, string prefix, string parentTitle, Submittal submittal)
        {
            // A populated folder is built only when the file count exceeds the ConstantTable
            // threshold; otherwise a default FolderItem with no fields set is returned.
            if (CountReader.Invoke(files) > ConstantTable.Get(65332))
            {
                var folderItem = new FolderItem();
                // The folder id comes from the first file's ProcoreFileIdReader value, while the
                // submittal id becomes the parent id.
                FolderItemIdSetter.Invoke(folderItem, ProcoreFileIdReader.Invoke(files.First()));
                NameSetter.Invoke(folderItem, prefix);
                FolderItemNameWithPathSetter.Invoke(folderItem, ThreeStringConcatenator.Call(parentTitle, StringTable.Get(33653), prefix));
                ParentIdSetter.Invoke(folderItem, new long?(SubmittalIdAccessor.Invoke(submittal)));
                // An empty list yields Array.Empty instead of a converted array.
                FolderItemFilesSetter.Invoke(folderItem, files.Any() ? ArrayConverter.Invoke(files) : Array.Empty<ProjectFile>());
                ChildrenSetter.Invoke(folderItem, Array.Empty<FolderItem>());

                return folderItem;
            }
            return new FolderItem();
        }

        /// <summary>
        /// Returns a group folder, null, or a single-record folder, depending on whether the
        /// reference record heads a large enough ordered group among entries.
        /// </summary>
        public FolderItem BuildSubmittalReport(Submittal referenceRecord, long parentId, List<Submittal> entries, long maxSize, bool useAllowedExtensions = false, bool forceUpdate = false, bool includeSubfolders = false, string folder = " ", string rootTitle = "Submittals")
        {
            // The delegates used below are instance methods on this state or on objects pointing
            // to it, so every field must be assigned before the first query runs.
            ExportState state = new ExportState();
            state.Owner = this;
            state.ForceUpdate = forceUpdate;
            state.Folder = folder;
            state.Entries = entries;
            state.MaxSize = maxSize;
            state.IncludeSubfolders = includeSubfolders;
            state.UseAllowedExtensions = useAllowedExtensions;
            state.ReferenceRecord = referenceRecord;

            // Grouping is tried only when the formatted number is not blank; otherwise control
            // goes straight to the single-record path.
            if (!StringNullOrWhiteSpaceChecker.Call(SubmittalFormattedNumberReader.Invoke(state.ReferenceRecord)))
            {
                var filter = new ExtensionFilterContext();
                filter.Context = state;
                // The match key is the record's Number when non-empty, falling back to its
                // FormattedNumber.
                filter.Extension = !StringNullOrEmptyChecker.Call(SubmittalNumberReader.Invoke(filter.Context.ReferenceRecord)) ? SubmittalNumberReader.Invoke(filter.Context.ReferenceRecord) : SubmittalFormattedNumberReader.Invoke(filter.Context.ReferenceRecord);
                // Related entries are ordered by ParseIntValue, so the index check below depends
                // on this ordering.
                List<Submittal> related = filter.Context.Entries.Where(filter.MatchesExtension).OrderBy(DelegateCache.Instance.ParseIntValue).ToList();

                if (ListCountReader.Invoke(related) > ConstantTable.Get(65336))
                {
                    // A group is built only when the entry at the configured index is the
                    // reference record itself. Every other member of the same group gets null, so
                    // the group folder is produced once rather than once per member.
                    if (SubmittalIdAccessor.Invoke(IndexedItemSelector.Invoke(related, ConstantTable.Get(65340))) == SubmittalIdAccessor.Invoke(filter.Context.ReferenceRecord))
                    {
                        var folderContext = new FolderContext();
                        folderContext.Filter = filter;
                        string groupName = ThreeStringConcatenator.Call(SubmittalFormattedNumberReader.Invoke(folderContext.Filter.Context.ReferenceRecord), StringTable.Get(12706), SubmittalNumberReader.Invoke(folderContext.Filter.Context.ReferenceRecord));
                        folderContext.Title = ThreeStringConcatenator.Call(rootTitle, StringTable.Get(33653), groupName);
                        FolderItem[] children = related.Select(folderContext.CreateChild).ToArray();

                        var groupItem = new FolderItem();
                        // The group uses the negated record id, so for a nonzero id it differs
                        // from the id the single-record path gives the same record.
                        FolderItemIdSetter.Invoke(groupItem, -SubmittalIdAccessor.Invoke(folderContext.Filter.Context.ReferenceRecord));
                        NameSetter.Invoke(groupItem, groupName);
                        FolderItemNameWithPathSetter.Invoke(groupItem, folderContext.Title);
                        ParentIdSetter.Invoke(groupItem, new long?(parentId));
                        FolderItemFilesSetter.Invoke(groupItem, Array.Empty<ProjectFile>());
                        // Children are created for every related entry first, then filtered by
                        // IsEntryIncluded.
                        ChildrenSetter.Invoke(groupItem, children.Where(DelegateCache.Instance.IsEntryIncluded).ToArray());

                        return groupItem;
                    }
                    return null;
                }
            }

            // Reached when the formatted number is blank or the related list is not above the
            // threshold. Entries matching IsSameRecord are gathered and each becomes a file via
            // CreateResult.
            List<Submittal> matches = state.Entries.Where(state.IsSameRecord).ToList();
            state.Prefix = ComposeFileName(state.ReferenceRecord, state.ForceUpdate, state.Folder);
            string title = ThreeStringConcatenator.Call(rootTitle, StringTable.Get(33653), state.Prefix);
            List<ProjectFile> files = matches.Select(state.CreateResult).ToList();

            List<Submittal>.Enumerator enumerator = EnumeratorProvider.Invoke(matches);
            try
            {
                while (ListEnumeratorStepper.Call(ref enumerator))
                {
                    var row = new RowState();
                    row.State = state;
                    row.Record = ListEnumeratorCurrentReader.Invoke(ref enumerator);

                    // The non-short-circuit & evaluates both operands. BuildRecord output is
                    // appended only when ForceUpdate, read as 0 or 1, equals the constant and
                    // IncludeSubfolders is true.
                    if ((row.State.ForceUpdate ? 1 : 0) == ConstantTable.Get(65344) & row.State.IncludeSubfolders)
                    {
                        ListItemAppender.Invoke(files, BuildRecord(row.State.MaxSize, row.Record, row.State.Prefix, ConstantTable.Get(65348) != 0, row.State.Folder, ConstantTable.Get(65352) != 0));
                    }

                    row.Label = SubmittalNumberReader.Invoke(row.Record);
                    string recordName = SubmittalFormattedNumberReader.Invoke(row.Record);
                    string revisionSuffix;
                    // A revision suffix is added only when the revision is non-empty and the
                    // comparer says it differs from the string-table value.
                    if (!StringNullOrEmptyChecker.Call(RevisionReader.Invoke(row.Record)) && !global::StringComparer.Call(RevisionReader.Invoke(row.Record), StringTable.Get(41405)))
                    {
                        revisionSuffix = SingletonHolder0849.Call(StringTable.Get(10361), RevisionReader.Invoke(row.Record));
                    }
                    else
                    {
                        revisionSuffix = "";
                    }
                    row.DisplayName = SingletonHolder0849.Call(recordName, revisionSuffix);

                    // A missing attachment list is replaced with a new one so approver files can
                    // be appended.
                    List<Attachment2> attachments = SubmittalAttachmentsReader.Invoke(row.Record) ?? AttachmentListFactory.Call();
                    if (ApproversReader.Invoke(row.Record) != null)
                    {
                        ListRangeAppender.Invoke(attachments, ApproversReader.Invoke(row.Record).SelectMany(DelegateCache.Instance.GetFiles).Select(DelegateCache.Instance.SetFileType));
                    }

                    // Attachments are grouped by the GetFileTitle key, and GetLatestModified picks
                    // one per group; only those survivors that pass IsSupportedAttachment become
                    // files.
                    List<Attachment2> latestAttachments = attachments.GroupBy(DelegateCache.Instance.GetFileTitle).Select(DelegateCache.Instance.GetLatestModified).ToList();
                    ListRangeAppender.Invoke(files, latestAttachments.Where(row.State.IsSupportedAttachment).Select(row.CreateFile));
                }
            }
            finally
            {
                // The enumerator is obtained by hand, so it is disposed in finally even if a row
                // throws.
                enumerator.Dispose();
            }

            var result = new FolderItem();
            FolderItemIdSetter.Invoke(result, SubmittalIdAccessor.Invoke(state.ReferenceRecord));
            NameSetter.Invoke(result, state.Prefix);
            FolderItemNameWithPathSetter.Invoke(result, title);
            ParentIdSetter.Invoke(result, new long?(parentId));
            FolderItemFilesSetter.Invoke(result, files.Any() ? ArrayConverter.Invoke(files) : Array.Empty<ProjectFile>());
            ChildrenSetter.Invoke(result, Array.Empty<FolderItem>());

            return result;
        }

        /// <summary>
        /// With forceUpdate, builds the name from the record's number, trimmed label and display
        /// name; without it, uses FormatRecordRow's result stripped of its extension.
        /// </summary>
        private string ComposeFileName(Submittal referenceRecord, bool forceUpdate, string folder)
        {
            if (forceUpdate)
            {
                string displayName = BuildDisplayName(referenceRecord);
                string displaySuffix;
                // The display name is appended after a separator unless it is blank or matches the
                // string-table value.
                if (!StringNullOrWhiteSpaceChecker.Call(displayName) && !global::StringComparer.Call(displayName, StringTable.Get(244431)))
                {
                    displaySuffix = SingletonHolder0849.Call(StringTable.Get(12706), displayName);
                }
                else
                {
                    displaySuffix = "";
                }

                string label = SubmittalNumberReader.Invoke(referenceRecord);
                string trimmedLabel;
                if (label == null)
                {
                    trimmedLabel = null;
                }
                else
                {
                    // A non-null label is normalized, then trimmed of the single character that
                    // ConstantTable places into a new array.
                    string normalizedLabel = InstanceHolder10610.Call(label);
                    char[] trimChars = CharArrayFactory.CreateArray(ConstantTable.Get(65356));
                    trimChars[ConstantTable.Get(65360)] = (char)ConstantTable.Get(65364);
                    trimmedLabel = CharTrimmer.Invoke(normalizedLabel, trimChars);
                }
                if (trimmedLabel == null)
                {
                    trimmedLabel = string.Empty;
                }

                // A null label ends up as an empty base before the suffix is combined.
                string baseName = SingletonHolder0849.Call(trimmedLabel, displaySuffix);
                // If Number is non-empty, it leads and the trimmed label follows, so the number
                // appears twice in different forms. Otherwise FormattedNumber leads, and if both
                // are empty only the base name is returned.
                string number = !StringNullOrEmptyChecker.Call(SubmittalNumberReader.Invoke(referenceRecord)) ? SubmittalNumberReader.Invoke(referenceRecord) : SubmittalFormattedNumberReader.Invoke(referenceRecord);
                if (!StringNullOrEmptyChecker.Call(number))
                {
                    return ThreeStringConcatenator.Call(number, StringTable.Get(12706), baseName);
                }
                return baseName;
            }
            // Without forceUpdate, the name comes from the formatted row with its extension
            // removed.
            return FileNameWithoutExtensionReader.Call(FormatRecordRow(referenceRecord, new bool?(forceUpdate), folder));
        }
    }
}
