/*
 * Nested helper classes of AttachmentHandlerBase that hold one or a few public fields and expose a
 * predicate or builder method, so they can be passed as delegates to LINQ filters and projections
 * over forge items, storage items, attributes and entries. EntryBuilderContext and RecordBuilder
 * turn storage versions, metadata items, documents and tagged records into FileEntry4 values,
 * setting name, version identifier, source, last-modified time and, for some kinds, size. The
 * builders reach the enclosing handler through Owner for CollectMetadata, DecodeName,
 * ExtractSegment and the current forge folder. String comparison modes, time thresholds and
 * fallback results come from FeatureFlags settings, so these can change matching behaviour without
 * code changes. HasPublicItem links the pieces: it narrows the folder's items to public ones, then
 * applies a KeyFilter.
 */
namespace App
{
    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Pattern must be assigned before MatchesPattern is used as a predicate; the item's id is
        /// compared to it through FlagChecker.
        /// </summary>
        private sealed class ItemFilter
        {
            public string Pattern;

            public ItemFilter()
            {
            }

            internal bool MatchesPattern(ForgeItem item)
            {
                return FlagChecker.Call(ForgeItemIdReader.Invoke(item), Pattern);
            }
        }

        private sealed class PathMatcher
        {
            public string Target;

            public PathMatcher()
            {
            }

            /// <summary>
            /// The StringComparison mode is cast from setting 78416, while NameMatcher uses setting
            /// 78412, so path and name matching can differ in case or culture handling.
            /// </summary>
            internal bool Matches(string value)
            {
                return StringEquality.Invoke(Target, value, (System.StringComparison)FeatureFlags.Get(78416));
            }
        }

        private sealed class NameMatcher
        {
            public string Target;

            public NameMatcher()
            {
            }

            internal bool Matches(string value)
            {
                return StringEquality.Invoke(Target, value, (System.StringComparison)FeatureFlags.Get(78412));
            }
        }

        /// <summary>
        /// Carries values taken from one StorageItem so BuildRecord can run as a one-argument
        /// projection over that item's versions; Builder must be set so BuildRecord can reach
        /// Builder.Owner.
        /// </summary>
        private sealed class EntryBuilderContext
        {
            public string SourceFileName;

            public string Category;

            public System.Collections.Generic.List<CustomAttribute3> Tags;

            public AttachmentHandlerBase.RecordBuilder Builder;

            public EntryBuilderContext()
            {
            }

            /// <summary>
            /// Fills SourceFileName, Category and Tags from the item before BuildRecord runs, because
            /// BuildRecord reads those fields back instead of taking them as arguments.
            /// </summary>
            internal FileMetadata2 CaptureLast(StorageItem item)
            {
                this.SourceFileName = StorageItemSourceFileNameReader.Invoke(item);
                this.Category = ItemDescriptionReader.Invoke(item);
                this.Tags = TagListReader.Invoke(item);
                // Enumerable.Last throws InvalidOperationException when the version list is empty,
                // so the item must have at least one version.
                FileMetadata2 last = System.Linq.Enumerable.Last<FileMetadata2>(StorageItemVersionsReader.Invoke(item));
                string path;
                // A null item gets DefaultPath.Value as its path rather than being passed to
                // ParentFolderIdReader.
                if (item == null)
                {
                    path = DefaultPath.Value;
                }
                else
                {
                    path = ParentFolderIdReader.Call(item);
                }
                FileMetadata2ParentFolderIdSetter.Invoke(last, path);
                // The list is read again after FileMetadata2ParentFolderIdSetter has been called on its last
                // element; the result is that last element once the path has been applied.
                return System.Linq.Enumerable.Last<FileMetadata2>(StorageItemVersionsReader.Invoke(item));
            }

            /// <summary>
            /// Call CaptureLast on the same context first; otherwise SourceFileName, Category and Tags are
            /// still null here.
            /// </summary>
            internal FileEntry4 BuildRecord(FileMetadata2 metadata)
            {
                System.DateTime modified = ModifiedDateReader.Invoke(metadata);
                System.DateTime created = CreatedDateReader.Invoke(metadata);
                System.TimeSpan span = DateDifference.Call(modified, created);
                // The time gap between the modified and created dates picks the timestamp: when
                // Urn's result for the span is strictly below setting 78424, the created date is
                // used, otherwise the modified date; for example 2 against a setting of 5 picks
                // created, and 5 against 5 picks modified.
                System.DateTime timestamp = Urn.Call(ref span) < FeatureFlags.GetDouble(78424) ? CreatedDateReader.Invoke(metadata) : ModifiedDateReader.Invoke(metadata);
                System.Collections.Generic.Dictionary<AttributeDefinition, string> definitions, values;
                // CollectMetadata returns two dictionaries through out parameters; definitions go
                // to the custom-attribute setter and values to the default-attribute setter
                // further down.
                this.Builder.Owner.CollectMetadata(metadata, this.SourceFileName, this.Tags, out definitions, out values);
                FileEntry4 entry = new FileEntry4();
                // The response item value is passed through Owner.DecodeName here, whereas
                // BuildTaggedRecord stores it without decoding.
                FileEntry4FileNameSetter.Invoke(entry, this.Builder.Owner.DecodeName(ResponseItemReader.Invoke(metadata)));
                int score = VersionNumberReader.Invoke(metadata);
                FileEntry4VersionIdentifierSetter.Invoke(entry, NumberFormatter.Call(ref score));
                ResourceLink link = MetadataItemLinkReader.Invoke(metadata);
                string linkText;
                // A version with no resource link still gets a source file id, DefaultPath.Value.
                if (link == null)
                {
                    linkText = DefaultPath.Value;
                }
                else
                {
                    linkText = ResourceLinkIdReader.Call(link);
                }
                FileEntry4SourceFileIdSetter.Invoke(entry, linkText);
                // The entry's source is this VersionDetails wrapper, which in turn holds the
                // metadata, not the metadata itself.
                VersionDetails details = new VersionDetails();
                VersionSourceSetter.Invoke(details, metadata);
                VersionDetailsDescriptionSetter.Invoke(details, this.SourceFileName);
                VersionDetailsDescriptionSetter.Invoke(details, this.Category);
                ItemCustomAttributesSetter.Invoke(details, definitions);
                VersionDetailsItemDefaultAttributesSetter.Invoke(details, values);
                FileEntry4SourceSetter.Invoke(entry, details);
                entry.LastModified = timestamp;
                // The size is wrapped in a Nullable that always has a value here.
                FileSizeSetter.Invoke(entry, new System.Nullable<long>(FileMetadata2FileSizeReader.Invoke(metadata)));
                return entry;
            }
        }

        private sealed partial class RecordBuilder
        {
            /// <summary>
            /// Returns null for a null item. The file name is Owner.ExtractSegment applied to the
            /// joined value from SharedHolder091, a string table separator and the file extension.
            /// </summary>
            internal FileEntry4 CreateRecord(FileMetadata4 item)
            {
                if (item != null)
                {
                    FileEntry4 entry = new FileEntry4();
                    FileEntry4FileNameSetter.Invoke(entry, this.Owner.ExtractSegment(ThreeStringConcatenator.Call(SharedHolder091.Invoke(item), StringTable2.Get(10361), FileMetadata4FileExtensionReader.Invoke(item))));
                    FileEntry4SourceSetter.Invoke(entry, item);
                    entry.LastModified = item != null ? ItemModifiedReader.Call(item) : ItemCreatedReader.Invoke(item);
                    // The version identifier is the formatted modified date; if DateFormatter
                    // yields null for it, the created date is formatted instead.
                    System.DateTime date = ItemModifiedReader.Invoke(item);
                    string dateText = DateFormatter.Call(ref date);
                    if (dateText == null)
                    {
                        date = ItemCreatedReader.Invoke(item);
                        dateText = DateFormatter.Call(ref date);
                    }
                    FileEntry4VersionIdentifierSetter.Invoke(entry, dateText);
                    System.Nullable<long> size = new System.Nullable<long>((long)ItemSizeReader.Invoke(item));
                    // The raw size is passed through LongOrDefaultReader with setting 78376 before it
                    // is stored, so the stored figure is not the byte count as read.
                    FileSizeSetter.Invoke(entry, new System.Nullable<long>(LongOrDefaultReader.Call(ref size, FeatureFlags.Get(78376))));
                    return entry;
                }
                return null;
            }

            /// <summary>
            /// Returns null for a null document. When FlagChecker accepts the document type against
            /// string table entry 39238, the name joins number and title through JoinWithLimit with
            /// a limit from setting 78380; other types get one fixed string table name. Either name
            /// then goes through Owner.DecodeName.
            /// </summary>
            internal FileEntry4 CreateNamedRecord(Document2 document)
            {
                if (document != null)
                {
                    string name;
                    if (FlagChecker.Call(DocumentTypeReader.Invoke(document), StringTable2.Get(39238)))
                    {
                        name = DocumentClient3.JoinWithLimit(DocumentNumberReader.Invoke(document), Document2TitleReader.Invoke(document), StringTable2.Get(12706), StringTable2.Get(57932), FeatureFlags.Get(78380));
                    }
                    else
                    {
                        name = StringTable2.Get(311234);
                    }
                    FileEntry4 entry = new FileEntry4();
                    FileEntry4FileNameSetter.Invoke(entry, this.Owner.DecodeName(name));
                    FileEntry4SourceSetter.Invoke(entry, document);
                    System.DateTime modified;
                    if (document == null)
                    {
                        modified = DocumentCreatedAtReader.Invoke(document);
                    }
                    else
                    {
                        modified = DocumentModifiedReader.Call(document);
                    }
                    entry.LastModified = modified;
                    string id = Document2IdReader.Invoke(document).ToString();
                    if (id == null)
                    {
                        id = Document2FileIdReader.Invoke(document).ToString();
                    }
                    FileEntry4VersionIdentifierSetter.Invoke(entry, id);
                    // The size is not read from the document; every document entry gets the value
                    // of setting 78384.
                    FileSizeSetter.Invoke(entry, new System.Nullable<long>((long)FeatureFlags.Get(78384)));
                    return entry;
                }
                return null;
            }

            /// <summary>
            /// True when at least one public item in the owner's current forge folder passes
            /// KeyFilter.MatchesKey for the given key.
            /// </summary>
            internal bool HasPublicItem(string key)
            {
                AttachmentHandlerBase.KeyFilter filter = new AttachmentHandlerBase.KeyFilter();
                filter.Key = key;
                System.Collections.Generic.List<StorageItem> items = ItemListReader.Invoke(CurrentForgeFolderReader.Call(this.Owner));
                // The public-item delegate is created once and stored in the static
                // Selectors.IsPublic, so later calls reuse it.
                System.Func<StorageItem, bool> isPublic = AttachmentHandlerBase.Selectors.IsPublic;
                if (isPublic == null)
                {
                    isPublic = new System.Func<StorageItem, bool>(AttachmentHandlerBase.Selectors.Instance.IsPublicItem);
                    AttachmentHandlerBase.Selectors.IsPublic = isPublic;
                }
                System.Collections.Generic.List<StorageItem> publicItems = System.Linq.Enumerable.ToList<StorageItem>(System.Linq.Enumerable.Where<StorageItem>(items, isPublic));
                // FirstOrDefault stops at the first match, so only existence is tested; the
                // matching item itself is discarded.
                return System.Linq.Enumerable.FirstOrDefault<StorageItem>(System.Linq.Enumerable.Where<StorageItem>(publicItems, new System.Func<StorageItem, bool>(filter.MatchesKey))) != null;
            }

            internal bool IsKnownRecord(TaggedRecord<FileMetadata2, string, string, string, System.Collections.Generic.List<CustomAttribute3>> record)
            {
                // The key is the response item value of the record's version, the same value
                // BuildTaggedRecord uses as the file name.
                return this.HasPublicItem(ResponseItemReader.Invoke(TaggedRecordVersionReader.Invoke(record)));
            }

            /// <summary>
            /// Follows BuildRecord but takes description, revision and attributes from the tagged
            /// record, uses setting 78404 as the time threshold and sets no file size.
            /// </summary>
            internal FileEntry4 BuildTaggedRecord(TaggedRecord<FileMetadata2, string, string, string, System.Collections.Generic.List<CustomAttribute3>> record)
            {
                System.DateTime modified = ModifiedDateReader.Invoke(TaggedRecordVersionReader.Invoke(record));
                System.DateTime created = CreatedDateReader.Invoke(TaggedRecordVersionReader.Invoke(record));
                System.TimeSpan span = DateDifference.Call(modified, created);
                System.DateTime timestamp = Urn.Call(ref span) < FeatureFlags.GetDouble(78404) ? CreatedDateReader.Invoke(TaggedRecordVersionReader.Invoke(record)) : ModifiedDateReader.Invoke(TaggedRecordVersionReader.Invoke(record));
                // These two calls change the version metadata in place: its custom attributes are
                // updated and its storage link type is set to a string table value. They run
                // before CollectMetadata so that call reads the updated metadata.
                MetadataUpdater.Invoke(TaggedRecordVersionReader.Invoke(record), TaggedRecordCustomAttributesReader.Invoke(record));
                ResourceLinkTypeSetter.Invoke(FileMetadata2StorageReader.Invoke(TaggedRecordVersionReader.Invoke(record)), StringTable2.Get(73761));
                System.Collections.Generic.Dictionary<AttributeDefinition, string> definitions, values;
                // A null source file name is passed, since a tagged record supplies no source file
                // name of its own.
                this.Owner.CollectMetadata(TaggedRecordVersionReader.Invoke(record), null, TaggedRecordCustomAttributesReader.Invoke(record), out definitions, out values);
                FileEntry4 entry = new FileEntry4();
                FileEntry4FileNameSetter.Invoke(entry, ResponseItemReader.Invoke(TaggedRecordVersionReader.Invoke(record)));
                int score = VersionNumberReader.Invoke(TaggedRecordVersionReader.Invoke(record));
                FileEntry4VersionIdentifierSetter.Invoke(entry, NumberFormatter.Call(ref score));
                ResourceLink link = MetadataItemLinkReader.Invoke(TaggedRecordVersionReader.Invoke(record));
                string linkText;
                if (link == null)
                {
                    linkText = DefaultPath.Value;
                }
                else
                {
                    linkText = ResourceLinkIdReader.Call(link);
                }
                FileEntry4SourceFileIdSetter.Invoke(entry, linkText);
                VersionDetails details = new VersionDetails();
                VersionSourceSetter.Invoke(details, TaggedRecordVersionReader.Invoke(record));
                VersionDetailsDescriptionSetter.Invoke(details, TaggedDescriptionReader.Invoke(record));
                VersionDetailsDescriptionSetter.Invoke(details, TaggedRevisionReader.Invoke(record));
                ItemCustomAttributesSetter.Invoke(details, definitions);
                VersionDetailsItemDefaultAttributesSetter.Invoke(details, values);
                FileEntry4SourceSetter.Invoke(entry, details);
                entry.LastModified = timestamp;
                return entry;
            }
        }

        private sealed class NameFilter
        {
            public string Value;

            public NameFilter()
            {
            }

            /// <summary>
            /// Value must be set before use; the attribute's name is compared to it through
            /// FlagChecker.
            /// </summary>
            internal bool MatchesName(CustomAttribute3 attribute)
            {
                return FlagChecker.Call(CustomAttribute3NameReader.Invoke(attribute), this.Value);
            }
        }

        private sealed partial class CatalogFilter
        {
            public AttachmentHandlerBase Owner;

            public string Key;

            public string Expected;

            public CatalogFilter()
            {
            }

            /// <summary>
            /// The visibility decision is made by the IssueQueryBuilder for Owner, with a flag that
            /// is true when setting 78432 is nonzero.
            /// </summary>
            internal bool Accepts(CachedItem item)
            {
                return IssueQueryBuilder.Call(this.Owner).IsVisibleItem(item, FeatureFlags.Get(78432) != 0);
            }
        }

        private sealed class EntryComparer
        {
            public FileEntry4 Reference;

            public EntryComparer()
            {
            }

            /// <summary>
            /// Two entries are treated as the same when the values read by FileEntry4FileNameReader
            /// match.
            /// </summary>
            internal bool SameReference(FileEntry4 entry)
            {
                return FlagChecker.Call(FileEntry4FileNameReader.Invoke(entry), FileEntry4FileNameReader.Invoke(this.Reference));
            }
        }

        private sealed class KeyFilter
        {
            public string Key;

            public KeyFilter()
            {
            }

            internal bool MatchesKey(StorageItem item)
            {
                // When FlagChecker accepts the display name against Key and the name is non-null,
                // SuffixMatcher gives the result; in every other case the result is whether
                // setting 78420 is nonzero, so non-matching items can still pass if that setting
                // is set.
                if (FlagChecker.Call(StorageItemDisplayNameReader.GetValue(item), this.Key))
                {
                    if (StorageItemDisplayNameReader.Invoke(item) != null)
                    {
                        return SuffixMatcher.Call(StorageItemDisplayNameReader.Invoke(item), this.Key);
                    }
                }
                return FeatureFlags.Get(78420) != 0;
            }
        }
    }
}
