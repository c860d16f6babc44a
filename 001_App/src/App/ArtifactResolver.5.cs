/*
 * Helpers that pick the newest response or attachment of a submittal, turn it into a label or
 * path, and classify submittals by type and status. Each "newest" choice sorts by a date or
 * numeric key in descending order and takes the first item. The sort keys and projections are
 * delegates cached in the nested SelectorCache on first use and shared by every call afterwards.
 * Every threshold, comparison mode and boolean result comes from FeatureFlags, and every text
 * comes from StringTable2, so behaviour depends on those tables as much as on the code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace App
{
    internal sealed partial class ArtifactResolver : ICloudFileSystem
    {
        /// <summary>
        /// Picks the response with the newest date key. A null submittal or a null response list
        /// falls back to SessionHolder3.SessionValue. Returns an empty string when no option is
        /// found or none of the attribute tests below match.
        /// </summary>
        private static String ChooseLatestLabel(Submittal2 submittal)
        {
            AttributeOption latest;
            if (submittal == null)
            {
                latest = SessionHolder3.SessionValue;
            }
            else
            {
                List<AttributeOption> options = Submittal2ResponsesReader.Invoke(submittal);
                // An empty response list makes FirstOrDefault return null, which ends in the empty
                // result just below.
                latest = options == null
                    ? SessionHolder3.SessionValue
                    : options.OrderByDescending(SelectorCache.RecordWriteTime ?? (SelectorCache.RecordWriteTime = SelectorCache.Instance.ReadDateValue)).FirstOrDefault();
            }

            if (latest == null)
            {
                return String.Empty;
            }

            // The tests run in order and the first match decides the label. An option matching
            // more than one key gets the label of this first branch.
            if (FlagChecker.Invoke(AttributeOptionReader.Get(latest), StringTable2.Get(12713)) || OptionFlagReader.Get(latest))
            {
                if (!StringNullOrWhiteSpaceChecker.Invoke(VersionKeyReader.Get(latest)))
                {
                    // When the version key contains this table entry at an index meeting the
                    // FeatureFlags minimum, the entry itself is the label. Otherwise the fallback
                    // below is used.
                    if (TextIndexFinder.Get(VersionKeyReader.Get(latest), StringTable2.Get(100876), (StringComparison)FeatureFlags.Get(18924)) >= FeatureFlags.Get(18928))
                    {
                        return StringTable2.Get(100876);
                    }
                }
                return StringTable2.Get(17790);
            }

            // Reached only when the first branch failed, so this attribute test never overrides
            // it.
            if (FlagChecker.Invoke(AttributeOptionReader.Get(latest), StringTable2.Get(77455)))
            {
                return StringTable2.Get(77802);
            }

            if (FlagChecker.Invoke(AttributeOptionReader.Get(latest), StringTable2.Get(71799)))
            {
                return StringTable2.Get(77841);
            }

            return String.Empty;
        }

        /// <summary>
        /// The result always comes from a FeatureFlags value. The submittal only decides which flag
        /// is read: the type test first, then the two status tests in order, then the default.
        /// </summary>
        private static Boolean IsSpecialKind(Submittal2 submittal)
        {
            if (submittal == null)
            {
                return FeatureFlags.Get(18932) != 0;
            }

            // The null-or-empty guards keep empty values out of the comparisons, and such values
            // drop through to the default flag.
            if (!StringNullOrEmptyChecker.Invoke(Submittal2TypeReader.Get(submittal)))
            {
                if (FlagChecker.Invoke(Submittal2TypeReader.Get(submittal), StringTable2.Get(71799)))
                {
                    return FeatureFlags.Get(18936) != 0;
                }
            }

            if (!StringNullOrEmptyChecker.Invoke(Submittal2StatusReader.Get(submittal)))
            {
                if (StringComparisonEquality.Get(Submittal2StatusReader.Get(submittal), StringTable2.Get(17865), (StringComparison)FeatureFlags.Get(18940)))
                {
                    return FeatureFlags.Get(18944) != 0;
                }
            }

            if (!StringNullOrEmptyChecker.Invoke(Submittal2StatusReader.Get(submittal)))
            {
                if (StringComparisonEquality.Get(Submittal2StatusReader.Get(submittal), StringTable2.Get(41408), (StringComparison)FeatureFlags.Get(18948)))
                {
                    return FeatureFlags.Get(18952) != 0;
                }
            }

            return FeatureFlags.Get(18956) != 0;
        }

        /// <summary>
        /// Both branches find the first submittal whose file id matches, then pass it to the client
        /// call. They differ only in the filter type and in the key used to order the returned
        /// attachments. With no match, both match and the result are null.
        /// </summary>
        private Attachment2 PickNewestMatch(ApiClient2 client, List<Submittal> submittals, FileEntry4 fileEntry, String projectId, Int64 revision, Boolean useRenderer, out Submittal match)
        {
            if (useRenderer)
            {
                var filter = new ArtifactFilter { Key = RendererCast.AsRenderer(FileIdReader.Get(fileEntry)) };
                // The first match in list order wins when several submittals share the key.
                Submittal found = submittals.FirstOrDefault(filter.Matches);
                if (found == null)
                {
                    match = null;
                    return null;
                }
                match = client.Invoices.UploadFile(projectId, found, revision);
                // Returns the attachment with the largest key, or null when the returned submittal
                // has none.
                return AttachmentListReader.Get(match)
                    .OrderByDescending(SelectorCache.ItemLength ?? (SelectorCache.ItemLength = SelectorCache.Instance.GetRecordId))
                    .FirstOrDefault();
            }

            var matcher = new KeyMatcher { Key = ProjectRecordCast.AsProjectRecord(FileIdReader.Get(fileEntry)) };
            Submittal candidate = submittals.FirstOrDefault(matcher.Matches);
            if (candidate == null)
            {
                match = null;
                return null;
            }
            match = client.Invoices.UploadFile(projectId, candidate, revision);
            return AttachmentListReader.Get(match)
                .OrderByDescending(SelectorCache.ItemSize ?? (SelectorCache.ItemSize = SelectorCache.Instance.GetRecordNumber))
                .FirstOrDefault();
        }

        /// <summary>
        /// A non-empty folder path always wins. Otherwise the response count must exceed the
        /// FeatureFlags threshold, and the version key of the response with the newest creation
        /// timestamp is returned. All other cases return null.
        /// </summary>
        private String FindLatestPath(Submittal2 submittal)
        {
            if (!StringNullOrEmptyChecker.Invoke(Submittal2SubmittalFolderPathReader.Get(submittal)))
            {
                return Submittal2SubmittalFolderPathReader.Get(submittal);
            }

            if (Submittal2ResponsesReader.Get(submittal) != null)
            {
                if (ListCountReader.Invoke(Submittal2ResponsesReader.Get(submittal)) > FeatureFlags.Get(18976))
                {
                    AttributeOption latest = Submittal2ResponsesReader.Get(submittal)
                        .OrderByDescending(SelectorCache.RecordCreated ?? (SelectorCache.RecordCreated = SelectorCache.Instance.ReadTimestamp))
                        .FirstOrDefault();
                    if (latest == null)
                    {
                        return null;
                    }
                    return VersionKeyReader.Invoke(latest);
                }
            }

            return null;
        }

        private String AppendTimestamp(String path, String suffix, DateTime? timestamp)
        {
            // Cuts the path at the separator entry, when it is found at or past the FeatureFlags
            // index, and trims the result before the new suffix is built.
            int index = TextIndexFinder.Get(path, StringTable2.Get(79655), (StringComparison)FeatureFlags.Get(18980));
            if (index >= FeatureFlags.Get(18984))
            {
                path = CharTrimmer.Get(InstanceHolder0688.Get(path, FeatureFlags.Get(18988), index), Array.Empty<char>());
            }

            // For example, suffix "draft" with a timestamp produces a space, the separator entry,
            // "draft", another space and the formatted date in the builder.
            StringBuilder builder = RuntimeInfo.Invoke();
            SpaceAppender.Get(builder);
            StringBuilderTextAppender.Get(builder, StringTable2.Get(79655));
            StringBuilderAppender.Get(builder, suffix);
            // The timestamp part is added only when the nullable has a value, using the table's
            // format string.
            if (NullablePresenceChecker.Invoke(ref timestamp))
            {
                SpaceAppender.Get(builder);
                StringBuilderAppender.Get(builder, OneValueFormatter.Invoke(StringTable2.Get(100911), DateOrDefaultReader.Invoke(ref timestamp)));
            }

            // The trimmed path and the built suffix are joined by SingletonHolder0849.
            return SingletonHolder0849.Invoke(path, ServiceHolder077.Get(builder));
        }

        [Serializable]
        internal sealed partial class SelectorCache
        {
            /// <summary>
            /// Each delegate field is filled on first use by the "field ?? (field =
            /// Instance.Method)" pattern, so one delegate object is reused instead of a new one
            /// being created per call.
            /// </summary>
            public static Func<String, String> PassThroughText;
            public static Func<String, String> NormalizeText;
            public static Func<Submittal, String> EntryLabel;
            public static Func<FolderItem, Boolean> IsVisibleItem;
            public static Func<Submittal, Int64> EntrySize;
            public static Func<IGrouping<Int64, Submittal>, SubmittalTriple<Int64, List<Submittal>, SpecificationSection>> GroupByKey;
            public static Func<FolderItem, Boolean> IsCurrentVersion;
            public static Func<FolderItem, Boolean> IsLegacyVersion;
            public static Func<Submittal, Boolean> HasDirectory;
            public static Func<Submittal, Boolean> HasExtension;
            public static Func<Approver2, IEnumerable<Attachment2>> ExpandItems;
            public static Func<ResourceLink2, Attachment2> ProjectItem;
            public static Func<Approver2, IEnumerable<Attachment2>> ExpandSubItems;
            public static Func<Submittal, Int64> EntryTicks;
            public static Func<IGrouping<Int64, Submittal>, SubmittalTriple<Int64, List<Submittal>, SpecificationSection>> GroupByTicks;
            public static Func<Approver2, SubmittalResponse> SummarizeGroup;
            public static Func<AttributeOption, DateTime> RecordTimestamp;
            public static Func<AttributeOption, DateTime> RecordWriteTime;
            public static Func<Attachment2, Int64> ItemLength;
            public static Func<Attachment2, Int64> ItemSize;
            public static Func<AttributeOption, DateTime> RecordCreated;
            /// <summary>
            /// Every cached delegate is bound to this single instance.
            /// </summary>
            public static readonly SelectorCache Instance = SelectorCacheFactory.Invoke();

            public SelectorCache()
            {
            }

            internal String Identity(String text)
            {
                return text;
            }

            internal String Echo(String text)
            {
                return text;
            }

            internal String ResolveLabel(Submittal submittal)
            {
                // Falls back from label to number to an empty string, so callers never get null.
                return SubmittalLabelReader.Get(submittal) ?? SubmittalNumberReader.Get(submittal) ?? String.Empty;
            }

            /// <summary>
            /// Returns the specification section id, or the submittal's own id when it has no
            /// section.
            /// </summary>
            internal Int64 ResolveSize(Submittal submittal)
            {
                SpecificationSection section = SubmittalSpecificationSectionReader.Get(submittal);
                if (section == null)
                {
                    return SubmittalIdAccessor.Get(submittal);
                }
                return SpecificationSectionIdReader.Invoke(section);
            }

            internal SubmittalTriple<Int64, List<Submittal>, SpecificationSection> BuildGroup(IGrouping<Int64, Submittal> group)
            {
                // The section is read from the first member. A group from LINQ GroupBy always has
                // at least one element, so First does not throw.
                return new SubmittalTriple<Int64, List<Submittal>, SpecificationSection>(GroupKeyReader.Get(group), group.ToList(), SubmittalSpecificationSectionReader.Get(group.First()));
            }

            internal Boolean IsDirectory(Submittal submittal)
            {
                // A blank submittal number counts as a directory.
                return StringNullOrWhiteSpaceChecker.Invoke(SubmittalNumberReader.Get(submittal));
            }

            internal Boolean IsNotDirectory(Submittal submittal)
            {
                // Compares the blank test as 1 or 0 with the FeatureFlags value, so the flag
                // decides which outcome counts as true.
                return (StringNullOrWhiteSpaceChecker.Invoke(SubmittalNumberReader.Get(submittal)) ? 1 : 0) == FeatureFlags.Get(78940);
            }

            internal IEnumerable<Attachment2> ListItems(Approver2 approver)
            {
                // A missing attachment list becomes a new empty list.
                return Approver2AssociatedAttachmentsReader.Get(approver) ?? AttachmentListFactory.Invoke();
            }

            internal IEnumerable<Attachment2> ListAllItems(Approver2 approver)
            {
                List<Attachment2> items = Approver2AssociatedAttachmentsReader.Get(approver) ?? AttachmentListFactory.Invoke();
                // Linked resources are projected to attachments through BuildSummary. A missing
                // link list becomes empty, so the concatenation below never sees null.
                IEnumerable<Attachment2> linked = ResourceLinkReader.Get(approver)?.Select(ProjectItem ?? (ProjectItem = Instance.BuildSummary))
                    ?? AttachmentListFactory.Invoke();
                return items.Concat(linked);
            }
        }
    }
}
