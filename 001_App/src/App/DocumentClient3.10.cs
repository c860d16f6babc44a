/*
 * Picks the title of the highest-numbered version of a storage item and keeps a cache of delegates
 * used by LINQ queries over documents, attachments, entity references and response dictionaries.
 * Each DelegateCache field starts null and is filled on first use with the pattern `Field ??
 * (Field = Instance.Method)`, so later queries reuse one delegate bound to the shared Instance.
 * Most predicates combine a reader call with a comparison against a StringTable2 string or a
 * FeatureFlags value. When a predicate's main condition does not apply, it returns a FeatureFlags
 * value instead of a literal. Selectors that pair with a filter read the same fields that the
 * filter tested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace App
{
    public sealed partial class DocumentClient3
    {
        /// <summary>
        /// Returns null when the version reader returns null, and also when the list is empty,
        /// because FirstOrDefault on an empty sequence yields null. For example, versions numbered
        /// 1, 3 and 2 give the title of version 3. OrderByDescending is stable, so when versions
        /// share a number, the first one in list order wins.
        /// </summary>
        internal static string FindBestMatch(StorageItem item)
        {
            List<FileMetadata2> files = StorageItemVersionsReader.Invoke(item);
            if (files == null)
            {
                return null;
            }

            // The delegates are built once and then read back from the cache. If two threads race
            // here, each may build its own equivalent delegate, and the last one assigned stays
            // cached.
            Func<FileMetadata2, int> scoreSelector = DelegateCache.ScoreSelector
                ?? (DelegateCache.ScoreSelector = DelegateCache.Instance.ScoreOf);
            Func<FileMetadata2, string> titleSelector = DelegateCache.TitleSelector
                ?? (DelegateCache.TitleSelector = DelegateCache.Instance.TitleOf);

            return files
                .OrderByDescending(scoreSelector)
                .Select(titleSelector)
                .FirstOrDefault();
        }

        [Serializable]
        internal sealed partial class DelegateCache
        {
            /// <summary>
            /// These fields are all null until a caller assigns them through the lazy `??` pattern.
            /// Once assigned, each one stays bound to Instance.
            /// </summary>
            public static Func<bool> FeatureCheck;
            public static Func<KeyValuePair<string, string>, int> KeyValueScore;
            public static Func<FileMetadata2, int> ScoreSelector;
            public static Func<FileMetadata2, string> TitleSelector;
            public static Func<FileMetadata2, int> LengthSelector;
            public static Func<StorageItem, IEnumerable<FileMetadata2>> ItemsSelector;
            public static Func<FileMetadata2, int> WeightSelector;
            public static Func<StorageItem, IEnumerable<FileMetadata2>> ChildrenSelector;
            public static Func<FileMetadata2, int> PrioritySelector;
            public static Func<FileMetadata2, int> DepthSelector;
            public static Func<Dictionary<string, object>, bool> HasEntryFilter;
            public static Func<Dictionary<string, object>, string> EntryValueSelector;
            public static Func<Dictionary<string, object>, bool> HasResolvedFilter;
            public static Func<Dictionary<string, object>, string> ResolvedValueSelector;
            public static Func<string, bool> TextFilter;
            public static Func<string, string> TextTransform;
            public static Func<string, string> TextNormalizer;
            public static Func<Issue5, bool> SupportedFileFilter;
            public static Func<ItemAttribute, string> NameSelector;
            public static Func<Relationship, IEnumerable<EntityRef>> NodeExpander;
            public static Func<EntityRef, bool> LinkNodeFilter;
            public static Func<EntityRef, string> LabelSelector;
            public static Func<Attachment4, bool> KeyedValueFilter;
            public static Func<Attachment4, string> KeyedValueSelector;
            public static Func<Attachment4, bool> NumericValueFilter;
            public static Func<Attachment4, string> NumericValueSelector;
            public static Func<FileMetadata2, bool> TypedChildFilter;
            public static Func<CachedItem, bool> MatchingChildFilter;
            public static MatchEvaluator TokenReplacer;
            public static Func<AttributeOption, DateTime?> DateParser;
            public static Func<Relationship, IEnumerable<EntityRef>> GroupFlattener;
            public static Func<EntityRef, bool> ArticleFilter;
            public static Func<EntityRef, string> ArticleTextSelector;
            public static Func<Attachment3, bool> ValueFilter;
            public static Func<Attachment3, string> ValueSelector;
            public static Func<Attachment3, bool> AnyValueFilter;
            public static Func<Attachment3, string> RawValueSelector;
            public static Func<FileMetadata2, bool> ItemFilter;
            public static Func<SubmittalItem, bool> ItemsFilter;

            /// <summary>
            /// This is created once during type initialization. Every cached delegate binds to it,
            /// so filling any field depends on DelegateFactory.Call having returned a usable
            /// object.
            /// </summary>
            public static readonly DelegateCache Instance = DelegateFactory.Call();

            /// <summary>
            /// Only a non-zero result from FeatureFlags.Get counts as enabled.
            /// </summary>
            internal bool IsFeatureEnabled()
            {
                return FeatureFlags.Get(88440) != 0;
            }

            /// <summary>
            /// The pair is a value parameter, so the by-ref reader call works on this method's own
            /// copy of the struct. The returned number is the length reader's result for the pair's
            /// value.
            /// </summary>
            internal int CompareByKey(KeyValuePair<string, string> pair)
            {
                return StringLengthReader.Invoke(KeyValuePairValueReader.Call(ref pair));
            }

            /// <summary>
            /// The score is the file's version number, which makes FindBestMatch prefer the newest
            /// version.
            /// </summary>
            internal int ScoreOf(FileMetadata2 file)
            {
                return VersionNumberReader.Invoke(file);
            }

            internal string TitleOf(FileMetadata2 file)
            {
                return ResponseItemReader.Invoke(file);
            }

            /// <summary>
            /// Uses the same version-number reader as ScoreOf, so an ordering built on this
            /// selector sorts by version number.
            /// </summary>
            internal int LengthOf(FileMetadata2 file)
            {
                return VersionNumberReader.Invoke(file);
            }

            /// <summary>
            /// The reader may return null, as the guard in FindBestMatch shows, so callers that
            /// enumerate this result must handle null.
            /// </summary>
            internal IEnumerable<FileMetadata2> ItemsOf(StorageItem item)
            {
                return StorageItemVersionsReader.Invoke(item);
            }

            internal int WeightOf(FileMetadata2 file)
            {
                return VersionNumberReader.Invoke(file);
            }

            internal IEnumerable<FileMetadata2> ChildrenOf(StorageItem item)
            {
                return StorageItemVersionsReader.Invoke(item);
            }

            internal int PriorityOf(FileMetadata2 file)
            {
                return VersionNumberReader.Invoke(file);
            }

            internal int DepthOf(FileMetadata2 file)
            {
                return VersionNumberReader.Invoke(file);
            }

            /// <summary>
            /// Reads a string under one StringTable2 key and tests it with FlagChecker against a
            /// second table string.
            /// </summary>
            internal bool HasValidEntry(Dictionary<string, object> entry)
            {
                return FlagChecker.Call(
                    HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable2.Get(6815)),
                    StringTable2.Get(277330));
            }

            /// <summary>
            /// This is a two-level lookup: first a nested dictionary, then a string inside it.
            /// </summary>
            internal string ReadEntryValue(Dictionary<string, object> entry)
            {
                return HttpRequestExtensions.GetValueOrDefault<string>(
                    HttpRequestExtensions.GetDictionary(entry, StringTable2.Get(273039)),
                    StringTable2.Get(334619));
            }

            /// <summary>
            /// When the top-level check passes, the result is true only if the nested value that
            /// ResolveEntry reads is non-null. Otherwise the result comes from
            /// FeatureFlags.Get(88444). Used as a filter, this guarantees that ResolveEntry returns
            /// non-null for every entry that passed the first check.
            /// </summary>
            internal bool HasResolvedEntry(Dictionary<string, object> entry)
            {
                if (FlagChecker.Call(
                        HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable2.Get(6815)),
                        StringTable2.Get(277330)))
                {
                    return HttpRequestExtensions.GetValueOrDefault<string>(
                        HttpRequestExtensions.GetDictionary(entry, StringTable2.Get(334632)),
                        StringTable2.Get(111219)) != null;
                }
                return FeatureFlags.Get(88444) != 0;
            }

            internal string ResolveEntry(Dictionary<string, object> entry)
            {
                return HttpRequestExtensions.GetValueOrDefault<string>(
                    HttpRequestExtensions.GetDictionary(entry, StringTable2.Get(334632)),
                    StringTable2.Get(111219));
            }

            /// <summary>
            /// The emptiness test becomes 1 or 0 and is compared with the flag value. With a flag
            /// of 1 only empty text passes, with 0 only non-empty text passes, and any other flag
            /// value rejects everything.
            /// </summary>
            internal bool IsValidText(string text)
            {
                return (StringNullOrEmptyChecker.Call(text) ? 1 : 0) == FeatureFlags.Get(88448);
            }

            /// <summary>
            /// The value goes through UrlEncoder before SingletonHolder0849.Call combines it with
            /// the table string.
            /// </summary>
            internal string WrapWithPrefix(string value)
            {
                return SingletonHolder0849.Call(StringTable2.Get(334685), UrlEncoder.Call(value));
            }

            internal string WrapWithSuffix(string value)
            {
                return SingletonHolder0849.Call(StringTable2.Get(334716), UrlEncoder.Call(value));
            }

            /// <summary>
            /// Applies the same 1-or-0 comparison as IsValidText, here to the issue's manager id.
            /// </summary>
            internal bool HasSupportedExtension(Issue5 issue)
            {
                return (StringNullOrEmptyChecker.Call(Issue5ManagerIdReader.Invoke(issue)) ? 1 : 0) == FeatureFlags.Get(88452);
            }

            internal string NameOf(ItemAttribute attribute)
            {
                return NameTextReader.Invoke(attribute);
            }

            internal IEnumerable<EntityRef> ExpandNodes(Relationship record)
            {
                return RelationshipEntitiesReader.Invoke(record);
            }

            /// <summary>
            /// Both the domain and the type must pass FlagChecker. The flag value is used only when
            /// the domain check fails.
            /// </summary>
            internal bool IsLinkNode(EntityRef node)
            {
                if (FlagChecker.Invoke(EntityDomainReader.Invoke(node), StringTable2.Get(265773)))
                {
                    return FlagChecker.Invoke(EntityTypeReader.Invoke(node), StringTable2.Get(265842));
                }
                return FeatureFlags.Get(88456) != 0;
            }

            internal string LabelOf(EntityRef node)
            {
                return EntityRefIdReader.Invoke(node);
            }

            internal string KeyOf(Attachment4 attachment)
            {
                return Attachment4UrnReader.Invoke(attachment);
            }

            /// <summary>
            /// When the urn is present, the type is cast to int and compared with a flag value.
            /// When the urn is null, a second flag value decides the result.
            /// </summary>
            internal bool HasNumericValue(Attachment4 attachment)
            {
                if (Attachment4UrnReader.Invoke(attachment) != null)
                {
                    return (int)Attachment4TypeReader.Invoke(attachment) == FeatureFlags.Get(88460);
                }
                return FeatureFlags.Get(88464) != 0;
            }

            internal string ValueOf(Attachment4 attachment)
            {
                return Attachment4UrnReader.Invoke(attachment);
            }

            /// <summary>
            /// Three conditions must hold: a non-empty resolved child string, a non-null version
            /// list, and at least one version that passes HasTypedChild. An empty version list
            /// gives false from Any, and any other failure falls back to flag 88468.
            /// </summary>
            internal bool HasMatchingChildren(CachedItem cachedItem)
            {
                if (!StringNullOrEmptyChecker.Call(ChildResolver.Invoke(cachedItem)))
                {
                    if (CachedItemVersionsReader.Invoke(cachedItem) != null)
                    {
                        return CachedItemVersionsReader.Invoke(cachedItem).Any(
                            TypedChildFilter ?? (TypedChildFilter = Instance.HasTypedChild));
                    }
                }
                return FeatureFlags.Get(88468) != 0;
            }

            /// <summary>
            /// Reads the storage object twice, once for the null check and once to get its link
            /// type. The link type is then put through the 1-or-0 emptiness comparison.
            /// </summary>
            internal bool HasTypedChild(FileMetadata2 file)
            {
                if (FileMetadata2StorageReader.Invoke(file) != null)
                {
                    return (StringNullOrEmptyChecker.Call(ResourceLinkTypeReader.Invoke(FileMetadata2StorageReader.Invoke(file))) ? 1 : 0) == FeatureFlags.Get(88472);
                }
                return FeatureFlags.Get(88476) != 0;
            }

            /// <summary>
            /// The captured value is checked against three table strings in order, and the first
            /// match wins. When this runs as a MatchEvaluator in Regex.Replace, the empty-string
            /// fallback removes the matched text.
            /// </summary>
            internal string MapMatchToToken(Match match)
            {
                string value = CaptureValueReader.Invoke(match);
                if (FlagChecker.Call(value, StringTable2.Get(79750)))
                {
                    return StringTable2.Get(327414);
                }
                if (FlagChecker.Call(value, StringTable2.Get(148816)))
                {
                    return StringTable2.Get(327425);
                }
                if (FlagChecker.Call(value, StringTable2.Get(148806)))
                {
                    return StringTable2.Get(327434);
                }
                return "";
            }

            /// <summary>
            /// No text is parsed here. The option's updated-at value is returned as read, including
            /// null.
            /// </summary>
            internal DateTime? ParseDate(AttributeOption option)
            {
                return AttributeOptionUpdatedAtReader.Invoke(option);
            }

            internal IEnumerable<EntityRef> FlattenGroup(Relationship relationship)
            {
                return GroupExpander.Invoke(relationship);
            }

            /// <summary>
            /// Runs the same domain and type test as IsLinkNode; only the fallback flag differs.
            /// </summary>
            internal bool IsAnchorNode(EntityRef node)
            {
                if (FlagChecker.Invoke(EntityDomainReader.Invoke(node), StringTable2.Get(265773)))
                {
                    return FlagChecker.Invoke(EntityTypeReader.Invoke(node), StringTable2.Get(265842));
                }
                return FeatureFlags.Get(88480) != 0;
            }

            internal string TextOf(EntityRef node)
            {
                return EntityRefIdReader.Invoke(node);
            }

            /// <summary>
            /// When the URL is null, the uploaded flag decides the result. When a URL exists, flag
            /// 88484 decides.
            /// </summary>
            internal bool HasNoValue(Attachment3 attachment)
            {
                if (Attachment3UrlReader.Access(attachment) == null)
                {
                    return Attachment3IsFileUploadedReader.Invoke(attachment);
                }
                return FeatureFlags.Get(88484) != 0;
            }

            internal string ValueOrDefault(Attachment3 attachment)
            {
                return Attachment3UrlReader.Access(attachment);
            }

            /// <summary>
            /// Passes when a URL exists or a file has been uploaded and, in addition, the value
            /// kind cast to int equals flag 88488. Otherwise flag 88492 decides.
            /// </summary>
            internal bool HasAnyValue(Attachment3 attachment)
            {
                if (Attachment3UrlReader.Access(attachment) != null || Attachment3IsFileUploadedReader.Invoke(attachment))
                {
                    return (int)ValueTypeKindReader.Invoke(attachment) == FeatureFlags.Get(88488);
                }
                return FeatureFlags.Get(88492) != 0;
            }

            internal string RawValueOf(Attachment3 attachment)
            {
                return Attachment3UrlReader.Access(attachment);
            }

            /// <summary>
            /// A non-null but empty version list gives false from Any. A null list defers to flag
            /// 88496.
            /// </summary>
            internal bool HasAnyItem(SubmittalItem submittal)
            {
                if (ItemVersionsReader.Invoke(submittal) != null)
                {
                    List<FileMetadata2> files = ItemVersionsReader.Invoke(submittal);
                    Func<FileMetadata2, bool> filter = ItemFilter
                        ?? (ItemFilter = Instance.IsVisible);
                    return files.Any(filter);
                }
                return FeatureFlags.Get(88496) != 0;
            }
        }
    }
}
