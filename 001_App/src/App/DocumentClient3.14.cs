/*
 * Small nested helper classes of DocumentClient3, each holding an Owner and a few public fields
 * and exposing one method that does a single remote or lookup step. Callers set the fields first
 * and then invoke the method. Most helpers build a fresh client from Owner.ForgeConnectionData on
 * every call and return its result directly. EntryFactory and CacheLoader first check caches held
 * by Owner and store what they fetch. Each page sync helper derives its last SyncFolderItems flag
 * by comparing Owner.GetSetting for the page's project and folder with one table string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace App
{
    public sealed partial class DocumentClient3
    {
        private sealed partial class DispatchClosure
        {
            /// <summary>
            /// Returns a table-derived bool early when Key is empty or Result is null. Otherwise it
            /// requires a storage type, keeps one piece of it, turns the storage id and that piece
            /// into a token through Owner.ExtractToken, and returns Owner.GetSetting2 for Key and
            /// that token.
            /// </summary>
            internal object ReadValue()
            {
                if (string.IsNullOrEmpty(Key))
                {
                    return ConstantTable.Get(88664) != 0;
                }
                // The file name is used only in the error message built below.
                var currentFileName = Path.GetFileName(Key);
                if (Result == null)
                {
                    return ConstantTable.Get(88668) != 0;
                }
                // A missing Storage or an empty Type is treated as an error, not a default. The
                // message joins table strings with the file name and Result.ToString().
                if (Result.Storage == null || string.IsNullOrEmpty(Result.Storage.Type))
                {
                    string[] exParts = new string[ConstantTable.Get(88672)];
                    exParts[ConstantTable.Get(88676)] = StringTable.Get(335028);
                    exParts[ConstantTable.Get(88680)] = currentFileName;
                    exParts[ConstantTable.Get(88684)] = StringTable.Get(335077);
                    exParts[ConstantTable.Get(88688)] = Result.ToString();
                    exParts[ConstantTable.Get(88692)] = StringTable.Get(335128);

                    throw new Exception(string.Concat(exParts));
                }
                var kind = Result.Storage.Type;
                // Splits the type on the table-given separator character and keeps the piece at a
                // table-given index. If that index is past the number of pieces, the array access
                // throws IndexOutOfRangeException.
                var splitChars = new char[ConstantTable.Get(88696)];
                splitChars[ConstantTable.Get(88700)] = (char)ConstantTable.Get(88704);
                var category = kind.Split(splitChars)[ConstantTable.Get(88708)];
                bool found;
                // The found flag is never read, so the token is passed on whatever ExtractToken
                // reports.
                var token = Owner.ExtractToken(Result.Storage.Id, category, out found);

                return Owner.GetSetting2(Key, token);
            }
        }

        private sealed class PathResolver
        {
            public DocumentClient3 Owner;

            public string Name;

            internal SubmittalSettings Resolve()
            {
                // Builds a new WebApiClient on every call; nothing is cached here.
                return new WebApiClient(Owner.ForgeConnectionData).GetProfile(Name);
            }
        }

        private sealed class HeaderMatcher
        {
            public string ExpectedValue;

            public string Suffix;

            /// <summary>
            /// A record that lacks the field yields a table constant. When the field is present but
            /// null, the text is null, and string.Equals returns true only if ExpectedValue is also
            /// null.
            /// </summary>
            internal bool Matches(Dictionary<string, object> record)
            {
                if (record.ContainsKey(StringTable.Get(6642)))
                {
                    object fieldValue = record[StringTable.Get(6642)];
                    string text = fieldValue != null ? fieldValue.ToString() : null;

                    return string.Equals(text, ExpectedValue, (StringComparison)ConstantTable.Get(88712));
                }

                return ConstantTable.Get(88716) != 0;
            }

            internal bool MatchesName(User2 user)
            {
                // Throws when user.email is null.
                return user.email.EndsWith(Suffix, (StringComparison)ConstantTable.Get(88720));
            }
        }

        private sealed class ActionContext
        {
            public DocumentClient3 Owner;

            public string Name;

            public object Value;

            /// <summary>
            /// The returned bool never depends on what PostJson does. Any exception it throws
            /// propagates to the caller.
            /// </summary>
            internal bool Write()
            {
                new ForgeProjectClient2(Owner.ForgeConnectionData).PostJson(Name, Value);

                return ConstantTable.Get(88724) != 0;
            }
        }

        private sealed class EntryFinder
        {
            public DocumentClient3 Owner;

            public string Target;

            public Func<ForgeItem, bool> Predicate;

            internal ForgeItem FindFirst()
            {
                // The Id comparison is stored in Predicate on first use, so later calls reuse it.
                // A predicate set by the caller replaces it entirely. FirstOrDefault returns null
                // when no project matches.
                IEnumerable<ForgeItem> items = Owner.ListProjects();
                var predicate = Predicate;
                if (predicate == null)
                {
                    predicate = Predicate = new Func<ForgeItem, bool>(MatchesTarget);
                }

                return items.FirstOrDefault(predicate);
            }

            internal bool MatchesTarget(ForgeItem item)
            {
                return string.Equals(item.Id, Target, (StringComparison)ConstantTable.Get(88728));
            }
        }

        private sealed class EntryCollector
        {
            public ForgeItem Entry;

            public DocumentClient3 Owner;

            internal void Collect()
            {
                // Mutates Entry in place, overwriting Details with the Projects of the freshly
                // fetched project.
                Entry.Details = new ForgeProjectClient(Owner.ForgeConnectionData).FetchProject(Entry.Id).Projects;
            }
        }

        private sealed class GetFolderContext
        {
            public DocumentClient3 Owner;

            public string Key;

            public string Value;

            internal HubUserInfo CreateItem()
            {
                return new JsonApiClient(Owner.ForgeConnectionData).FetchFirst(Key, Value);
            }
        }

        private sealed class EntryGetter
        {
            public DocumentClient3 Owner;

            public string Key;

            public string Name;

            internal ForgeProject GetEntry()
            {
                return new ForgeProjectClient2(Owner.ForgeConnectionData).GetFirstProject(Key, Name);
            }
        }

        private sealed class EntryFactory
        {
            public DocumentClient3 Owner;

            public string Name;

            public string Key;

            internal ForgeFolder2 GetOrCreate()
            {
                // The cache comes from Owner per Name. On a miss the fetched item is stored even
                // when it is null, so later calls return that null from the cache without fetching
                // again.
                var cache = Owner.GetBucketCache(Name);
                if (cache.ContainsKey(Key))
                {
                    return cache[Key];
                }

                var item = new ProjectDataClient(Owner.ForgeConnectionData).GetFirstItem(Name, Key);
                cache[Key] = item;

                return item;
            }
        }

        private sealed class EntryListReader
        {
            public DocumentClient3 Owner;

            public string Key;

            public string Name;

            internal List<ForgeFolder2> ReadList()
            {
                // Fetches anew on every call, unlike EntryFactory, which caches single items.
                return new ProjectDataClient(Owner.ForgeConnectionData).ListItems(Key, Name);
            }
        }

        private sealed class PageRefresher
        {
            public DocumentClient3 Owner;

            public ForgeFolder2 Page;

            public string[] Tags;

            internal void Refresh()
            {
                // Uses an ordinal string.Equals, so a null setting gives false.
                var isEnabled = string.Equals(Owner.GetSetting(Page.ProjectId, Page.Id), StringTable.Get(73761));
                // Tags goes in the sixth argument position, while PageReloader passes its Tags in
                // the fifth.
                new ProjectDataClient(Owner.ForgeConnectionData).SyncFolderItems(Page, ConstantTable.Get(88732) != 0, ConstantTable.Get(88736) != 0, ConstantTable.Get(88740) != 0, null, Tags, ConstantTable.Get(88744) != 0, isEnabled);
            }
        }

        private sealed class PageRefresherWithFlag
        {
            public DocumentClient3 Owner;

            public ForgeFolder2 Page;

            public string[] Tags;

            public bool Force;

            internal void Refresh()
            {
                var isEnabled = string.Equals(Owner.GetSetting(Page.ProjectId, Page.Id), StringTable.Get(73761));
                // Same as PageRefresher, except the caller's Force replaces the table constant in
                // the seventh position.
                new ProjectDataClient(Owner.ForgeConnectionData).SyncFolderItems(Page, ConstantTable.Get(88748) != 0, ConstantTable.Get(88752) != 0, ConstantTable.Get(88756) != 0, null, Tags, Force, isEnabled);
            }
        }

        private sealed class CacheLoader
        {
            public DocumentClient3 Owner;

            public ForgeFolder2 Page;

            public bool Force;

            public bool AllowStale;

            public bool Expired;

            internal void Load()
            {
                var isEnabled = string.Equals(Owner.GetSetting(Page.ProjectId, Page.Id), StringTable.Get(73761));
                // The key includes the project, the folder and every flag, so each flag
                // combination keeps its own cache entry.
                var cacheKey = DocumentClient3.BuildQueryParams(Page.ProjectId, Page.Id, Force, AllowStale, isEnabled);
                var now = DateTime.Now;
                ValueTuple<DateTime, List<StorageItem>> lastUpdateTuple = default(ValueTuple<DateTime, List<StorageItem>>);
                // Expired skips reading the cache, but the entry is still rewritten after the sync
                // below.
                if (!Expired && Owner.cachedFiles.TryGetValue(cacheKey, out lastUpdateTuple))
                {
                    // An entry is reused only when it is younger than the table-given number of
                    // hours. With a limit of N hours, an entry stored N or more hours ago is
                    // synced again.
                    if ((now - lastUpdateTuple.Item1) < TimeSpan.FromHours(ConstantTable.GetDouble(88760)))
                    {
                        Page.ProjectHierarchy = ForgeFolder2ListFactory.Create();
                        // The cached list is copied, so later changes to Page.Items leave the
                        // cached list untouched. A null cached list becomes an empty one.
                        Page.Items = lastUpdateTuple.Item2 != null ? lastUpdateTuple.Item2.ToList() : new List<StorageItem>();
                        return;
                    }
                }
                // On this path the caller's Force and AllowStale sit in the third and seventh
                // positions, and no tags are passed.
                new ProjectDataClient(Owner.ForgeConnectionData).SyncFolderItems(Page, ConstantTable.Get(88768) != 0, ConstantTable.Get(88772) != 0, Force, null, null, AllowStale, isEnabled);
                Owner.ForgeConnectionData.Logger.Info(string.Format(StringTable.Get(335189), Page.Name, Page.Items.Count));
                // The timestamp stored is the one taken before the sync started, so the age check
                // measures from that moment. The items are copied for the same reason as above.
                Owner.cachedFiles[cacheKey] = (now, Page.Items != null ? Page.Items.ToList() : new List<StorageItem>());
            }
        }

        private sealed class PageReloader
        {
            public DocumentClient3 Owner;

            public ForgeFolder2 Page;

            public bool Force;

            public string[] Tags;

            internal void Reload()
            {
                var isEnabled = string.Equals(Owner.GetSetting(Page.ProjectId, Page.Id), StringTable.Get(73761));
                // Tags goes in the fifth position and Force in the third; the sixth is null.
                new ProjectDataClient(Owner.ForgeConnectionData).SyncFolderItems(Page, ConstantTable.Get(88776) != 0, ConstantTable.Get(88780) != 0, Force, Tags, null, ConstantTable.Get(88784) != 0, isEnabled);
            }
        }

        private sealed partial class ReloadState
        {
            /// <summary>
            /// Captures the same values as PageReloader plus AllowStale.
            /// </summary>
            public DocumentClient3 Owner;

            public ForgeFolder2 Page;

            public bool Force;

            public string[] Tags;

            public bool AllowStale;
        }
    }
}
