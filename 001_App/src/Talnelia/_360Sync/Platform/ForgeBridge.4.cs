/*
 * Converts platform records, key/value pairs and badges into small pair and triple values, and
 * builds fixed header lists and folder listings for a bridge to a document service. DelegateCache
 * holds the instance methods that the LINQ projections and retry predicates call. Each delegate is
 * created on first use, stored in a field through the `??` pattern and reused afterwards.
 * GetSubItemsScope.Execute loads a project with retries and keeps it in a RetryContext that it
 * shares with the loading callbacks. With no folder id it lists the project's top-level folders
 * and paged values. With a folder id it loads that folder and may set its permissions and list its
 * items. Both branches return one list with folder entries first and storage items after them.
 */
namespace Talnelia._360Sync.Platform
{
    public partial class ForgeBridge
    {
        internal sealed partial class DelegateCache
        {
            /// <summary>
            /// Puts the record's id first and its name second, each taken from its own reader.
            /// </summary>
            internal global::App.Pair<global::System.Guid, string> ToGuidPair(global::App.AuditedRecord record) => new global::App.Pair<global::System.Guid, string>(
                    global::App.AuditedRecordIdReader.GetId(record),
                    global::App.AuditedRecordNameReader.GetName(record)
                );

            /// <summary>
            /// Casts the item's status to int and compares it with a configured number, so it is
            /// true only on an exact match.
            /// </summary>
            internal bool IsFlagSet(global::App.ForgeItem item) => (int)global::App.ForgeItemHubTypeReader.GetStatus(item) == global::App.FeatureFlags.Get(79556);

            /// <summary>
            /// Reads two optional entries under keys looked up from the string table and turns each
            /// into text. A missing key or a null value leaves that side null. For example, if only
            /// the second key is present, holding the value 5, the result is (null, text of 5).
            /// </summary>
            internal global::App.ContentTypePair<string, string> ReadNamePair(global::System.Collections.Generic.Dictionary<string, object> values)
            {
                string first = null;
                // Checks presence first so that an absent key never reaches the value reader.
                if (global::App.KeyPresence.Invoke(values, global::App.StringTable2.Get(111219)))
                {
                    object firstValue = global::App.DictionaryValueReader.Get(values, global::App.StringTable2.Get(111219));
                    // A key that is present but holds null stays null rather than being converted.
                    if (firstValue != null)
                    {
                        first = global::App.ServiceHolder077.ToText(firstValue);
                    }
                }
                // The second entry follows the same rules as the first, independently of it, so
                // the two sides can each be null or set.
                string second = null;
                if (global::App.KeyPresence.Invoke(values, global::App.StringTable2.Get(6642)))
                {
                    object secondValue = global::App.DictionaryValueReader.Get(values, global::App.StringTable2.Get(6642));
                    if (secondValue != null)
                    {
                        second = global::App.ServiceHolder077.ToText(secondValue);
                    }
                }
                return new global::App.ContentTypePair<string, string>(first, second);
            }

            internal string ReadText(global::App.FieldDefinition2 field) => global::App.FieldTextReader.Get(field);

            /// <summary>
            /// Despite its name, this returns the pair's value, not its key.
            /// </summary>
            internal string KeyText(global::System.Collections.Generic.KeyValuePair<string, string> pair) => global::App.KeyValuePairValueReader.GetValue(ref pair);

            /// <summary>
            /// The KeyValuePair parameter is a struct copy, so the `ref` arguments point only at
            /// this local copy and cannot change the caller's pair.
            /// </summary>
            internal global::App.Pair<string, string> ToEntry(global::System.Collections.Generic.KeyValuePair<string, string> pair) => new global::App.Pair<string, string>(
                    global::App.PairKeyReader.GetKey(ref pair),
                    global::App.KeyValuePairValueReader.GetValue(ref pair)
                );

            /// <summary>
            /// The methods from here down to ToEntryFifth have the same bodies as KeyText and
            /// ToEntry. The string ones return the pair's value, and the Pair ones copy the key and
            /// then the value.
            /// </summary>
            internal string ValueText(global::System.Collections.Generic.KeyValuePair<string, string> pair) => global::App.KeyValuePairValueReader.GetValue(ref pair);

            internal global::App.Pair<string, string> ToEntryAlternate(global::System.Collections.Generic.KeyValuePair<string, string> pair) => new global::App.Pair<string, string>(
                    global::App.PairKeyReader.GetKey(ref pair),
                    global::App.KeyValuePairValueReader.GetValue(ref pair)
                );

            internal string KeyTextAlternate(global::System.Collections.Generic.KeyValuePair<string, string> pair) => global::App.KeyValuePairValueReader.GetValue(ref pair);

            internal global::App.Pair<string, string> ToEntrySecond(global::System.Collections.Generic.KeyValuePair<string, string> pair) => new global::App.Pair<string, string>(
                    global::App.PairKeyReader.GetKey(ref pair),
                    global::App.KeyValuePairValueReader.GetValue(ref pair)
                );

            internal string ValueTextSecond(global::System.Collections.Generic.KeyValuePair<string, string> pair) => global::App.KeyValuePairValueReader.GetValue(ref pair);

            internal global::App.Pair<string, string> ToEntryThird(global::System.Collections.Generic.KeyValuePair<string, string> pair) => new global::App.Pair<string, string>(
                    global::App.PairKeyReader.GetKey(ref pair),
                    global::App.KeyValuePairValueReader.GetValue(ref pair)
                );

            internal string KeyTextThird(global::System.Collections.Generic.KeyValuePair<string, string> pair) => global::App.KeyValuePairValueReader.GetValue(ref pair);

            internal global::App.Pair<string, string> ToEntryFourth(global::System.Collections.Generic.KeyValuePair<string, string> pair) => new global::App.Pair<string, string>(
                    global::App.PairKeyReader.GetKey(ref pair),
                    global::App.KeyValuePairValueReader.GetValue(ref pair)
                );

            internal string ValueTextThird(global::System.Collections.Generic.KeyValuePair<string, string> pair) => global::App.KeyValuePairValueReader.GetValue(ref pair);

            internal global::App.Pair<string, string> ToEntryFifth(global::System.Collections.Generic.KeyValuePair<string, string> pair) => new global::App.Pair<string, string>(
                    global::App.PairKeyReader.GetKey(ref pair),
                    global::App.KeyValuePairValueReader.GetValue(ref pair)
                );

            /// <summary>
            /// Wraps the issue's title text in a NameEntry with a single field.
            /// </summary>
            internal global::App.NameEntry<string> WrapResult(global::App.Issue5 issue) => new global::App.NameEntry<string>(
                    global::App.Issue5TitleReader.GetText(issue)
                );

            /// <summary>
            /// Fills a new string map with four fixed entries taken from the string table. It
            /// returns a flag that is true when the configured number is nonzero, together with
            /// those entries converted to Pairs through MapPair.
            /// </summary>
            internal object BuildPageList(global::App.DocumentClient3 documentClient)
            {
                var headers = global::App.StringMapFactory.Create();
                global::App.DictionaryWriter2.Add(headers, global::App.StringTable2.Get(314709), global::App.StringTable2.Get(314728));
                global::App.DictionaryWriter2.Add(headers, global::App.StringTable2.Get(9230), global::App.StringTable2.Get(314787));
                global::App.DictionaryWriter2.Add(headers, global::App.StringTable2.Get(9934), global::App.StringTable2.Get(314820));
                global::App.DictionaryWriter2.Add(headers, global::App.StringTable2.Get(6682), global::App.StringTable2.Get(17865));
                var entries = headers;
                // ToList reads the Select immediately, so the returned list is a separate copy of
                // the map's entries at this point. The MapPair delegate is built on the first call
                // and then reused from PairFifthEntry.
                return new global::App.Result<bool, global::System.Collections.Generic.List<global::App.Pair<string, string>>>(
                    global::App.FeatureFlags.Get(79560) != 0,
                    System.Linq.Enumerable.ToList<global::App.Pair<string, string>>(System.Linq.Enumerable.Select<global::System.Collections.Generic.KeyValuePair<string, string>, global::App.Pair<string, string>>(entries, PairFifthEntry ?? (PairFifthEntry = new global::System.Func<global::System.Collections.Generic.KeyValuePair<string, string>, global::App.Pair<string, string>>(global::Talnelia._360Sync.Platform.ForgeBridge.DelegateCache.Instance.MapPair))))
                );
            }

            /// <summary>
            /// Backs the cached delegate used by BuildPageList and copies the key and then the
            /// value.
            /// </summary>
            internal global::App.Pair<string, string> MapPair(global::System.Collections.Generic.KeyValuePair<string, string> pair) => new global::App.Pair<string, string>(
                    global::App.PairKeyReader.GetKey(ref pair),
                    global::App.KeyValuePairValueReader.GetValue(ref pair)
                );

            /// <summary>
            /// Has the same shape as BuildPageList but uses a different flag and different first
            /// three entries. Its last entry uses the same key and value lookups as BuildPageList's
            /// last entry.
            /// </summary>
            internal object BuildPageListAlternate(global::App.DocumentClient3 documentClient)
            {
                var headers = global::App.StringMapFactory.Create();
                global::App.DictionaryWriter2.Add(headers, global::App.StringTable2.Get(9230), global::App.StringTable2.Get(314851));
                global::App.DictionaryWriter2.Add(headers, global::App.StringTable2.Get(79786), global::App.StringTable2.Get(314884));
                global::App.DictionaryWriter2.Add(headers, global::App.StringTable2.Get(9834), global::App.StringTable2.Get(17629));
                global::App.DictionaryWriter2.Add(headers, global::App.StringTable2.Get(6682), global::App.StringTable2.Get(17865));
                var entries = headers;
                // The delegate is cached in PairMapperAlternate, separately from the one
                // BuildPageList uses.
                return new global::App.Result<bool, global::System.Collections.Generic.List<global::App.Pair<string, string>>>(
                    global::App.FeatureFlags.Get(79564) != 0,
                    System.Linq.Enumerable.ToList<global::App.Pair<string, string>>(System.Linq.Enumerable.Select<global::System.Collections.Generic.KeyValuePair<string, string>, global::App.Pair<string, string>>(entries, PairMapperAlternate ?? (PairMapperAlternate = new global::System.Func<global::System.Collections.Generic.KeyValuePair<string, string>, global::App.Pair<string, string>>(global::Talnelia._360Sync.Platform.ForgeBridge.DelegateCache.Instance.MapPairAlternate))))
                );
            }

            internal global::App.Pair<string, string> MapPairAlternate(global::System.Collections.Generic.KeyValuePair<string, string> pair) => new global::App.Pair<string, string>(
                    global::App.PairKeyReader.GetKey(ref pair),
                    global::App.KeyValuePairValueReader.GetValue(ref pair)
                );

            /// <summary>
            /// Calls the same reader twice on the same option, so both sides of the pair hold
            /// whatever that reader returns for it.
            /// </summary>
            internal global::App.Pair<string, string> ToSummary(global::App.AttributeOption option) => new global::App.Pair<string, string>(
                    global::App.AttributeOptionReader.Get(option),
                    global::App.AttributeOptionReader.Get(option)
                );

            /// <summary>
            /// The user's id goes first and the name second.
            /// </summary>
            internal global::App.Pair<string, string> ToDetail(global::App.User2 user) => new global::App.Pair<string, string>(
                    global::App.User2IdReader.Call(user),
                    global::App.User2NameReader.Get(user)
                );

            /// <summary>
            /// Returns the badge's id, its name, and the id of the collection it belongs to. A null
            /// badge and a badge without a collection both give the cleared Guid? instead of a
            /// collection id.
            /// </summary>
            internal global::App.CollectionEntry<string, string, global::System.Guid?> ReadIdentity(global::App.IssuedBadge badge)
            {
                // The id and name are read before the null checks below.
                string badgeId = global::App.BadgeIdReader.Get(badge);
                string badgeName = global::App.BadgeNameReader.Get(badge);
                global::System.Guid? cleared = default, collectionId;
                if (badge == null)
                {
                    // The value reset through `ref` is the one used for the missing collection id
                    // in both of the no-collection cases.
                    global::App.NullableGuidResetter.Clear(ref cleared);
                    collectionId = cleared;
                }
                else
                {
                    global::App.BadgeCollection collection = global::App.IssuedBadgeCollectionReader.Get(badge);
                    if (collection == null)
                    {
                        global::App.NullableGuidResetter.Clear(ref cleared);
                        collectionId = cleared;
                    }
                    else
                    {
                        // A collection id is read only when both the badge and its collection are
                        // non-null.
                        collectionId = global::App.BadgeCollectionIdReader.Get(collection);
                    }
                }
                return new global::App.CollectionEntry<string, string, global::System.Guid?>(badgeId, badgeName, collectionId);
            }
        }

        /// <summary>
        /// Holds one request's input and the bridge that serves it. Execute reads both through the
        /// RetryContext it creates.
        /// </summary>
        private sealed class GetSubItemsScope
        {
            public global::Talnelia._360Sync.Platform.ForgeBridge.GetSubItemsInput Input;
            public global::Talnelia._360Sync.Platform.ForgeBridge Bridge;
            public GetSubItemsScope()
            {
            }

            /// <summary>
            /// Loads the project first, then builds the listing for either the top level or the
            /// requested folder. It returns a configured flag, the combined folder and item list,
            /// and the paged values.
            /// </summary>
            internal object Execute(global::App.DocumentClient3 documentClient)
            {
                // The context lets the LoadProject, LoadChildren and ToFolderItem callbacks reach
                // this scope and the client without extra parameters.
                var context = new global::Talnelia._360Sync.Platform.ForgeBridge.RetryContext()
                {
                    Owner = this,
                    Sink = documentClient,
                };
                // The project load is retried while IsRetryableError accepts the thrown exception,
                // using two configured numeric arguments. The result goes on the context before
                // any folder work, because both branches read it, through CollectPagedValues or
                // through the project id lookup.
                context.RetryResult = global::Talnelia._360Sync.Platform.ForgeBridge.RetryIf<global::App.ForgeProject>(
                        new global::System.Func<global::App.ForgeProject>(context.LoadProject),
                        ForgeBridge.DelegateCache.IsRetryableException ?? (ForgeBridge.DelegateCache.IsRetryableException = new global::System.Func<global::System.Exception, bool>(global::Talnelia._360Sync.Platform.ForgeBridge.DelegateCache.Instance.IsRetryableError)),
                        global::App.FeatureFlags.Get(79568),
                        global::App.FeatureFlags.Get(79572)
                    );
                // Starts out as the provider's empty list. Only the top-level branch replaces it.
                var pagedValues = global::App.EmptyListProvider.Value;
                global::System.Collections.Generic.IEnumerable<global::App.ForgeFolder2> folders;
                global::System.Collections.Generic.IEnumerable<global::App.StorageItem> records;
                // Without a folder id, the request is treated as a listing of the project's top
                // level.
                if (global::App.InputFolderIdReader.Get(Input) is null
                )
                {
                    // Child folders use a different retry predicate, IsTransientError, and their
                    // own pair of configured numbers.
                    folders = global::Talnelia._360Sync.Platform.ForgeBridge.RetryIf<global::System.Collections.Generic.List<global::App.ForgeFolder2>>(
                        new global::System.Func<global::System.Collections.Generic.List<global::App.ForgeFolder2>>(context.LoadChildren),
                        ForgeBridge.DelegateCache.IsTransientException ?? (ForgeBridge.DelegateCache.IsTransientException = new global::System.Func<global::System.Exception, bool>(global::Talnelia._360Sync.Platform.ForgeBridge.DelegateCache.Instance.IsTransientError)),
                        global::App.FeatureFlags.Get(79576),
                        global::App.FeatureFlags.Get(79580)
                    );
                    // The top level contributes folders only and no storage items.
                    records = global::App.EmptyStorageItems.Create();
                    // Paged values are collected from the client, the loaded project, and the
                    // input's selected folder id.
                    pagedValues = Bridge.CollectPagedValues(
                            context.Sink,
                            context.RetryResult,
                            global::App.GetSubItemsInputSelectedFolderIdReader.Get(Input)
                        );
                }
                else
                {
                    // Checks the input folder id against the loaded project's id. The result
                    // decides which sub-branch runs below.
                    var isFlagged = global::App.FlagChecker.Check(
                            global::App.InputFolderIdReader.Get(Input),
                            global::App.ProjectIdReader.Get(context.RetryResult)
                        );
                    // Finds the folder node by the input's project id and folder id.
                    var folder = context.Sink.FindNode(
                            global::App.GetSubItemsInputProjectIdReader.Get(Input),
                            global::App.InputFolderIdReader.Get(Input)
                        );
                    // Permissions are set and items are listed only when the input flag is true
                    // and the check above is false. In every other case the folder is only
                    // refreshed, and no items are returned.
                    if (global::App.InputFlagReader.Get(Input)
                        && !isFlagged
                    )
                    {
                        // Both the array size and the slot that receives the single named
                        // permission come from configured numbers.
                        var permissionNames = global::App.StringArrayFactory.CreateStringArray(global::App.FeatureFlags.Get(79592));
                        permissionNames[global::App.FeatureFlags.Get(79596)] = global::App.StringTable2.Get(314951);
                        context.Sink.SetEntryPermissions(
                                folder,
                                global::App.FeatureFlags.Get(79584) != 0,
                                global::App.FeatureFlags.Get(79588) != 0,
                                permissionNames
                        );
                        // A null contents value gives the empty item set through `??`. Otherwise
                        // the Where filter is lazy and runs IsValidResponse only when the final
                        // ToList enumerates it.
                        var contents = global::App.FolderContentsReader.Get(folder);
                        records = (contents == null
                                ? null
                                : System.Linq.Enumerable.Where<global::App.StorageItem>(contents, ForgeBridge.DelegateCache.IsRecordValid ?? (ForgeBridge.DelegateCache.IsRecordValid = new global::System.Func<global::App.StorageItem, bool>(global::Talnelia._360Sync.Platform.ForgeBridge.DelegateCache.Instance.IsValidResponse)))
                            ) ?? global::App.EmptyStorageItems.Create();
                    }
                    else
                    {
                        // The refresh path adds no storage items, so only the subfolders appear in
                        // the result.
                        context.Sink.RefreshEntry(
                                folder,
                                global::App.FeatureFlags.Get(79600) != 0,
                                global::App.DefaultValueProvider.Value
                        );
                        records = global::App.EmptyStorageItems.Create();
                    }
                    // When the hierarchy reader returns null, the folder list falls back to a new
                    // empty list, so the Select below never gets a null source.
                    folders = global::App.ForgeFolder2ProjectHierarchyReader.Get(folder) ?? global::App.ForgeFolder2ListFactory.Create();
                }
                // The folders are mapped through the context and placed first, followed by the
                // filtered items. For example, 2 subfolders and 3 valid items give 5 entries, and
                // the first 2 come from folders.
                return new global::App.FolderListResult<bool, global::System.Collections.Generic.List<global::App.FolderItem2<string, string, bool>>, global::System.Collections.Generic.List<string>>(
                    global::App.FeatureFlags.Get(79604) != 0,
                    System.Linq.Enumerable.ToList<global::App.FolderItem2<string, string, bool>>(System.Linq.Enumerable.Concat<global::App.FolderItem2<string, string, bool>>(System.Linq.Enumerable.Select<global::App.ForgeFolder2, global::App.FolderItem2<string, string, bool>>(folders, new global::System.Func<global::App.ForgeFolder2, global::App.FolderItem2<string, string, bool>>(context.ToFolderItem)), System.Linq.Enumerable.Select<global::App.StorageItem, global::App.FolderItem2<string, string, bool>>(records, ForgeBridge.DelegateCache.RecordFlagSelector ?? (ForgeBridge.DelegateCache.RecordFlagSelector = new global::System.Func<global::App.StorageItem, global::App.FolderItem2<string, string, bool>>(global::Talnelia._360Sync.Platform.ForgeBridge.DelegateCache.Instance.ToFlaggedTriple))))),
                    pagedValues
                );
            }
        }

        private sealed partial class RetryContext
        {
            /// <summary>
            /// The client that Execute passes to CollectPagedValues, FindNode, SetEntryPermissions
            /// and RefreshEntry.
            /// </summary>
            public global::App.DocumentClient3 Sink;
            /// <summary>
            /// The project loaded by the first RetryIf call. It must be set before either branch in
            /// Execute reads it.
            /// </summary>
            public global::App.ForgeProject RetryResult;
            /// <summary>
            /// A back reference that Execute sets, giving the callbacks access to the scope's input
            /// and bridge.
            /// </summary>
            public global::Talnelia._360Sync.Platform.ForgeBridge.GetSubItemsScope Owner;
        }
    }
}
