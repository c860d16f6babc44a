/*
 * Helpers look up optional string keys in dictionaries and mostly fall back to empty text or null,
 * and nested classes supply the methods used as LINQ predicates and selectors over issues, users,
 * items, folders, projects and field options. BuildLookupMap walks an issue's permitted statuses
 * and pairs each formatted status key with its entry from the extraction state. The matcher
 * classes read their fields (Target, Key, Owner, Filter) on every call, so those fields must be
 * set before a method is passed as a delegate. ItemSink uses ItemMatchState to prefix an item's
 * name text with its parent's.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace App
{
    internal sealed partial class ForgeProjectSync : ForgeClientBase
    {
        /// <summary>
        /// Returns the stored value only when the text passes the empty check and the key exists;
        /// an empty key or a missing key both yield "", so callers cannot tell a missing key from a
        /// stored empty value.
        /// </summary>
        internal static string GetStringOrEmpty(string text, Dictionary<string, string> values)
        {
            string found = default(string);
            // The check comes before the lookup so an empty or null key never reaches the
            // dictionary.
            if (!StringNullOrEmptyChecker.Call(text))
            {
                if (DictionaryValueTryGetter.Invoke(values, text, ref found))
                {
                    return found;
                }
            }
            return "";
        }
        /// <summary>
        /// Builds one entry per permitted status on the issue, keyed by the status formatted
        /// through a table string, with the value taken from state.Entries under that same key or
        /// "" when absent.
        /// </summary>
        private static Dictionary<string, string> BuildLookupMap(Issue2 issue, ref ExtractionState state)
        {
            Dictionary<string, string> map = StringMapFactory.Call();
            // The enumerator is driven by hand, so the finally block below must dispose it, just
            // as a foreach loop would.
            System.Collections.IEnumerator enumerator = EnumerableEnumeratorSource.Invoke(Issue2PermittedStatusesReader.Invoke(issue));
            try
            {
                while (EnumeratorMoveNext2.Invoke(enumerator))
                {
                    object status = IEnumeratorCurrentReader.Invoke(enumerator);
                    // The formatted key is computed twice, once as the map key and once as the
                    // lookup key, so both always agree for a given status.
                    DictionaryWriter2.Invoke(map, OneValueFormatter.Call(StringTable2.Get(228657), status), GetStringOrEmpty(OneValueFormatter.Call(StringTable2.Get(228657), status), state.Entries));
                }
            }
            finally
            {
                // Only enumerators that implement IDisposable are disposed; a non-disposable
                // enumerator is left as is.
                System.IDisposable disposable = (enumerator as System.IDisposable);
                if (disposable != null)
                {
                    EnumeratorDisposer.Invoke(disposable);
                }
            }
            return map;
        }
        /// <summary>
        /// Same shape as GetStringOrEmpty, but a missing or empty key yields null rather than an
        /// empty value, so callers must null-check the result.
        /// </summary>
        internal static int[] GetIntArrayOrNull(string text, Dictionary<string, int[]> values)
        {
            int[] found = default(int[]);
            if (!StringNullOrEmptyChecker.Call(text))
            {
                if (DictionaryValueTryGetter.Invoke(values, text, ref found))
                {
                    return found;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the key, not the value, of the first pair that the matcher accepts, in the
        /// dictionary's enumeration order.
        /// </summary>
        internal static string FindFirstValue(string text, Dictionary<string, string> values)
        {
            // The matcher object carries the text into the predicate, so Text must be assigned
            // before MatchesKey is handed to FirstOrDefault.
            ForgeProjectSync.KeyValueMatcher matcher = new ForgeProjectSync.KeyValueMatcher();
            matcher.Text = text;
            if (!StringNullOrEmptyChecker.Call(matcher.Text))
            {
                // When no pair matches, FirstOrDefault returns a default pair whose key is null,
                // and that pair is what PairKeyReader receives.
                System.Collections.Generic.KeyValuePair<string, string> keyValuePair = values.FirstOrDefault(new System.Func<System.Collections.Generic.KeyValuePair<string, string>, bool>(matcher.MatchesKey));
                return PairKeyReader.Call(ref keyValuePair);
            }
            return "";
        }
        /// <summary>
        /// Same result as GetStringOrEmpty, with the two checks joined by a short-circuit
        /// &amp;&amp; so the lookup runs only for non-empty text.
        /// </summary>
        internal static string GetValueOrEmpty(string text, Dictionary<string, string> values)
        {
            string found = default(string);
            if (!StringNullOrEmptyChecker.Call(text) && DictionaryValueTryGetter.Invoke(values, text, ref found))
            {
                return found;
            }
            return "";
        }
        /// <summary>
        /// Reports whether the key is present rather than what is stored under it: one table string
        /// when it exists, another when it does not, and "" for empty text.
        /// </summary>
        internal static string GetValueOrFallbackText(string text, Dictionary<string, string> values)
        {
            string found = default(string);
            if (!StringNullOrEmptyChecker.Call(text))
            {
                if (DictionaryValueTryGetter.Invoke(values, text, ref found))
                {
                    return StringTable2.Get(9221);
                }
                return StringTable2.Get(262595);
            }
            return "";
        }
        /// <summary>
        /// Two empty inputs count as equal; for example "" and null give true when the checker
        /// treats both as empty, while "" and "x" give false.
        /// </summary>
        internal static bool IsEqualOrBothEmpty(string first, string second)
        {
            if (StringNullOrEmptyChecker.Call(first))
            {
                // When first is empty, second alone decides, so StringMatcher never sees an empty
                // first argument.
                return StringNullOrEmptyChecker.Call(second);
            }
            return StringMatcher.Call(first, second);
        }
        /// <summary>
        /// Instance methods here are the bodies behind selectors and predicates over users, root
        /// causes, pairs, items, folders, projects and field options, and Instance is the single
        /// shared target created by the factory.
        /// </summary>
        [System.Serializable]
        internal sealed class DelegateCache
        {
            public static System.Func<User2, string> TargetNameSelector;
            public static System.Func<User2, string> TargetTypeSelector;
            public static System.Func<User2, string> TargetValueSelector;
            public static System.Func<User2, string> TargetKeySelector;
            public static System.Func<RootCause, string> SourceNameSelector;
            public static System.Func<RootCause, string> SourceTypeSelector;
            public static System.Func<RootCause, string> SourceValueSelector;
            public static System.Func<RootCause, string> SourceKeySelector;
            public static System.Func<KeyValuePair<string, string>, string> PairKeySelector;
            public static System.Func<KeyValuePair<string, string>, string> PairValueSelector;
            public static System.Func<ItemAttribute, bool> ItemPredicate;
            public static System.Func<ItemAttribute, string> ItemNameSelector;
            public static System.Func<ItemAttribute, bool> ItemIsEnabled;
            public static System.Func<ItemAttribute, string> ItemLabelSelector;
            public static System.Func<ItemAttribute, string> ItemTextSelector;
            public static System.Func<FolderRecord, string> ChildNameSelector;
            public static System.Func<FolderRecord, string> ChildTypeSelector;
            public static System.Func<FolderRecord, string> ChildValueSelector;
            public static System.Func<FolderRecord, string> ChildKeySelector;
            public static System.Func<ProjectRecord, string> LeafNameSelector;
            public static System.Func<ProjectRecord, string> LeafTypeSelector;
            public static System.Func<ProjectRecord, string> LeafValueSelector;
            public static System.Func<ProjectRecord, string> LeafKeySelector;
            public static System.Func<KeyValuePair<string, string>, string> PairTextSelector;
            public static System.Func<KeyValuePair<string, string>, string> PairLabelSelector;
            public static System.Func<KeyValuePair<string, string>, string> PairNameSelector;
            public static System.Func<KeyValuePair<string, string>, string> PairCaptionSelector;
            public static System.Func<FieldOption, string> NodeNameSelector;
            public static System.Func<FieldOption, string> NodeTextSelector;
            public static System.Func<System.Collections.Generic.Dictionary<string, object>, bool> DictionaryPredicate;
            public static readonly ForgeProjectSync.DelegateCache Instance = ForgeProjectSyncDelegateCacheFactory.Call();
            public DelegateCache()
            {
            }
            internal string GetItemName(User2 item) => User2NameReader.Invoke(item);

            /// <summary>
            /// Fills the table format with the user's name, email and a suffix; the suffix is a
            /// table string unless the status matches the table value checked below, in which case
            /// it is empty.
            /// </summary>
            internal string FormatItemLabel(User2 item)
            {
                string format = StringTable2.Get(337932);
                string name = User2NameReader.Invoke(item);
                string email = UserEmailReader.Invoke(item);
                string suffix;
                // The suffix is added only when the status check fails, so users whose status
                // matches get a plain name and email.
                if (!FlagChecker.Call(User2StatusReader.Invoke(item), StringTable2.Get(250910)))
                {
                    suffix = StringTable2.Get(270603);
                }
                else
                {
                    suffix = "";
                }
                return ThreeValueFormatter.Call(format, name, email, suffix);
            }

            internal string GetItemTitle(User2 item) => User2NameReader.Invoke(item);

            /// <summary>
            /// Uses the same status rule as FormatItemLabel, but with a different format and
            /// without the name, giving only the email and the optional suffix.
            /// </summary>
            internal string GetItemSuffix(User2 item) => InstanceHolder1332.Format(StringTable2.Get(111631), UserEmailReader.Invoke(item), (FlagChecker.Call(User2StatusReader.Invoke(item), StringTable2.Get(250910)) ? "" : (StringTable2.Get(270603))));

            internal string GetNodeName(RootCause item) => RootCauseTitleReader.Invoke(item);

            internal string GetNodeText(RootCause item) => RootCauseTitleReader.Invoke(item);

            internal string GetNodeLabel(RootCause item) => RootCauseTitleReader.Invoke(item);

            internal string GetNodeValue(RootCause item) => RootCauseTitleReader.Invoke(item);

            internal string GetPairKey(KeyValuePair<string, string> item) => PairKeyReader.Call(ref item);
            internal string GetPairValue(KeyValuePair<string, string> item) => KeyValuePairValueReader.Call(ref item);

            internal string GetLeafName(ItemAttribute item) => ItemAttributeIdReader.Invoke(item);

            internal string GetLeafText(ItemAttribute item) => ItemTextReader.Invoke(item);

            internal string GetLeafLabel(ItemAttribute item) => NameTextReader.Invoke(item);

            internal string GetChildName(FolderRecord item) => FolderRecordNameReader.Invoke(item);

            /// <summary>
            /// The caption comes from the folder's type combined with a table string through
            /// SingletonHolder0849, while GetChildKey and GetChildName both use the folder name.
            /// </summary>
            internal string GetChildCaption(FolderRecord item) => (SingletonHolder0849.Call(FolderRecordTypeReader.Invoke(item), StringTable2.Get(337959)));

            internal string GetChildKey(FolderRecord item) => FolderRecordNameReader.Invoke(item);

            internal string GetChildType(FolderRecord item) => FolderRecordTypeReader.Invoke(item);

            internal string GetTokenName(ProjectRecord item) => ProjectNameReader.Invoke(item);

            internal string GetTokenValue(ProjectRecord item) => SingletonHolder0849.Call(ProjectTypeReader.Invoke(item), StringTable2.Get(337974));

            internal string GetTokenText(ProjectRecord item) => ProjectNameReader.Invoke(item);

            internal string GetTokenType(ProjectRecord item) => ProjectTypeReader.Invoke(item);

            internal string GetPairLabel(KeyValuePair<string, string> item) => PairKeyReader.Call(ref item);

            internal string GetPairText(KeyValuePair<string, string> item) => KeyValuePairValueReader.Call(ref item);

            internal string GetPairName(KeyValuePair<string, string> item) => PairKeyReader.Call(ref item);

            internal string GetPairCaption(KeyValuePair<string, string> item) => KeyValuePairValueReader.Call(ref item);

            internal string GetEntryName(FieldOption item) => FieldOptionValueReader.Invoke(item);

            internal string GetEntryText(FieldOption item) => FieldOptionValueReader.Invoke(item);

            /// <summary>
            /// Items without an id cannot be grouped or looked up, so they are left out.
            /// </summary>
            internal bool IsItemIncluded(ItemAttribute item) => item != null && !string.IsNullOrEmpty(ItemAttributeIdReader.Invoke(item));

            /// <summary>
            /// Only items with a display text can become dictionary keys.
            /// </summary>
            internal bool HasLeafLabel(ItemAttribute item) => item != null && !string.IsNullOrEmpty(ItemTextReader.Invoke(item));

            /// <summary>
            /// A record counts as a file when it carries an id.
            /// </summary>
            internal bool IsFileEntry(Dictionary<string, object> entry) => entry != null && !string.IsNullOrEmpty(HttpRequestExtensions.GetValueOrDefault<string>(entry, StringTable.Get(111219)));
        }

        /// <summary>
        /// Holds the item list searched for parents; Publish rewrites an item's text using that
        /// list, so Items must be assigned before Publish runs or Where throws on a null source.
        /// </summary>
        private sealed class ItemSink
        {
            public List<ItemAttribute> Items;
            public Action<ItemAttribute> OnAdded;
            public ItemSink()
            {
            }
            /// <summary>
            /// Finds the first item in Items that HasSameKey accepts as the key's parent.
            /// </summary>
            internal string FindItemText(ItemAttribute key)
            {
                ForgeProjectSync.ItemMatchState state = new ForgeProjectSync.ItemMatchState();
                state.Key = key;
                // Only the first matching parent in list order is used, so duplicate ids resolve
                // to the earliest entry.
                ItemAttribute match = this.Items.Where(new Func<ItemAttribute, bool>(state.HasSameKey)).FirstOrDefault<ItemAttribute>();
                if (match == null)
                {
                    // Without a parent the key's own name text is returned unchanged.
                    return NameTextReader.Invoke(state.Key);
                }
                // With a parent named A and a key named B, the result is A, then the table
                // separator, then B; only one level of parent is prefixed.
                return ThreeStringConcatenator.Call(NameTextReader.Invoke(match), StringTable2.Get(33653), NameTextReader.Invoke(state.Key));
            }
            
            /// <summary>
            /// Writes the computed text back onto the same item, replacing its previous text.
            /// </summary>
            internal void Publish(ItemAttribute item)
            {
                ItemTextWriter.Invoke(item, this.FindItemText(item));
            }
        }
        
        private sealed partial class ItemMatchState
        {
            public ItemAttribute Key;
            public ItemMatchState()
            {
            }

            /// <summary>
            /// An item matches when it is the key's parent: its id is the id the key holds as
            /// its value.
            /// </summary>
            internal bool HasSameKey(ItemAttribute item)
            {
                string parentId = Key?.Value;
                return item != null && !string.IsNullOrEmpty(parentId) && string.Equals(ItemAttributeIdReader.Invoke(item), parentId);
            }
        }
        
        /// <summary>
        /// Matches issues whose id equals the Target issue's id under FlagChecker; Target must be
        /// set first, because its id is read on every call.
        /// </summary>
        private sealed class SourceMatchState
        {
            public Issue2 Target;
            public SourceMatchState() { }
            internal bool MatchesTarget(Issue2 item)
            {
                return FlagChecker.Call(Issue2IdReader.Invoke(item), Issue2IdReader.Invoke(this.Target));
            }
        }
        
        /// <summary>
        /// Same id rule as SourceMatchState, kept as a separate holder whose predicate is named
        /// MatchesKey.
        /// </summary>
        private sealed class ItemFilter
        {
            public Issue2 Target;
            public ItemFilter()
            {
            }
            internal bool MatchesKey(Issue2 item)
            {
                return FlagChecker.Call(Issue2IdReader.Invoke(item), Issue2IdReader.Invoke(this.Target));
            }
        }
        
        /// <summary>
        /// Holds a field definition and an optional attribute filter for two predicates: one
        /// matches attributes to the owner, the other matches options to the filter's value.
        /// </summary>
        private sealed class PropertyRow
        {
            public FieldDefinition Owner;
            public CustomAttribute2 Filter;
            public PropertyRow()
            {
            }
            /// <summary>
            /// An attribute belongs to the owner when its id matches the owner's title, not the
            /// owner's id.
            /// </summary>
            internal bool MatchesOwner(CustomAttribute2 item)
            {
                return FlagChecker.Call(CustomAttribute2IdReader.Invoke(item), FieldDefinitionTitleReader.Invoke(this.Owner));
            }
            /// <summary>
            /// Compares each option's value with the filter's value.
            /// </summary>
            internal bool MatchesFilterValue(FieldOption item)
            {
                string value = FieldOptionValueReader.Invoke(item);
                CustomAttribute2 filter = this.Filter;
                string filterValue;
                // A null Filter does not reject every option; the comparison falls back to
                // DefaultPath.EmptyValue, so options whose value matches that default still pass.
                if (filter == null)
                {
                    filterValue = DefaultPath.EmptyValue;
                }
                else
                {
                    filterValue = CustomAttribute2ValueReader.Call(filter);
                }
                return FlagChecker.Call(value, filterValue);
            }
        }
    }
}
