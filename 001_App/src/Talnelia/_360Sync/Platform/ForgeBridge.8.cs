/*
 * These nested scope classes each keep a request input and do one request through a
 * DocumentClient3, returning a Result that pairs a flag-derived boolean with a list.
 * UpsertConnectionScope gets a connection from the bridge. GetHubsScope lists items, adds a
 * distinguishing label to names that appear more than once, and gives each kept item a unique
 * dictionary key. GetProjectsScope saves a request item and returns its project details sorted by
 * name. GetProjectByIdScope fetches one project and wraps it in a one-element list. The selectors
 * in DelegateCache are created on first use and reused on later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;
using Talnelia.Bim360.Forge;

namespace Talnelia._360Sync.Platform
{
    public partial class ForgeBridge
    {
        private sealed partial class UpsertConnectionScope
        {
            internal DocumentClient3 CreateConnection()
            {
                // The settings read from Input and a boolean taken from a feature flag go to
                // Bridge.GetOrCreateConnection, which decides whether a new connection is made.
                return Bridge.GetOrCreateConnection(UpsertConnectionInputSettingsReader.Invoke(Input), FeatureFlags.Get(79884) != 0);
            }
        }

        private sealed class GetHubsScope
        {
            public GetHubsInput Input;
            /// <summary>
            /// ListHubs reads this only when InputPredicate is false for Input, comparing it with a
            /// flag value.
            /// </summary>
            public bool IncludeAll;

            internal object ListHubs(DocumentClient3 client)
            {
                // This name-sorted list is used for grouping and as the source of the main loop,
                // which sorts it again by the key selector.
                List<ForgeItem> items = client.ListProjects()
                    .OrderBy(DelegateCache.ItemNameSelector ?? (DelegateCache.ItemNameSelector = DelegateCache.Instance.ItemNameOf))
                    .ToList();

                Func<ForgeItem, string> labelSelector = DelegateCache.ItemLabelSelector ?? (DelegateCache.ItemLabelSelector = DelegateCache.Instance.ItemLabelOf);

                // Groups are formed by the label selector, and only groups with more than one item
                // contribute their key to the set of names that need a distinguishing label.
                string[] duplicateNames = items
                    .GroupBy(labelSelector)
                    .Where(DelegateCache.GroupHasMultipleItems ?? (DelegateCache.GroupHasMultipleItems = DelegateCache.Instance.HasMultipleItems))
                    .Select(DelegateCache.GroupKeySelector ?? (DelegateCache.GroupKeySelector = DelegateCache.Instance.GroupNameOf))
                    .ToArray();

                Dictionary<string, ForgeItem> hubs = ForgeItemMapFactory.Create();

                IEnumerator<ForgeItem> enumerator = EnumeratorFactory.Invoke(items
                    .OrderBy(DelegateCache.ItemKeySelector ?? (DelegateCache.ItemKeySelector = DelegateCache.Instance.ItemKeyOf)));
                try
                {
                    while (EnumeratorMoveNext2.Invoke(enumerator))
                    {
                        ForgeItem item = EnumeratorCurrentItemReader.Invoke(enumerator);
                        string name = ForgeBridge.GetFolderAttributeText(item);
                        // The text from GetFolderAttributeText is compared with the keys of label
                        // groups that have more than one item; on a match it is reformatted with
                        // the hub type.
                        if (duplicateNames.Contains(name))
                        {
                            name = InstanceHolder1332.Format(StringTable2.Get(316035), name, ForgeItemHubTypeReader.Invoke(item));
                        }

                        // Start from a flag-derived suffix and keep stepping it until the
                        // formatted key is not already in hubs, so a later item with the same name
                        // gets its own key.
                        int suffix = FeatureFlags.Get(79888);
                        string key = name;
                        while (KeyPresenceCheck.Invoke(hubs, key))
                        {
                            suffix += FeatureFlags.Get(79892);
                            // Each try formats from the original name, not from the previous key,
                            // so suffixes do not pile up.
                            key = InstanceHolder1332.Format(StringTable2.Get(111631), name, suffix);
                        }

                        string id = ForgeItemIdReader.Invoke(item);
                        // A separator array is built from flag values, the id is split on it, and
                        // one segment is compared with a table string to set matches.
                        char[] separators = CharArrayFactory.CreateArray(FeatureFlags.Get(79896));
                        separators[FeatureFlags.Get(79900)] = (char)FeatureFlags.Get(79904);
                        bool matches = FlagChecker.Matches(StringSplitter.Invoke(id, separators)[FeatureFlags.Get(79908)], StringTable2.Get(316054));

                        // When the predicate holds, only matching items are kept; otherwise an
                        // item is kept if it matches or if IncludeAll equals the flag value.
                        if (InputPredicate.Invoke(Input))
                        {
                            if (matches)
                            {
                                Collector.Invoke(hubs, key, item);
                            }
                        }
                        else if (((IncludeAll ? 1 : 0) == FeatureFlags.Get(79912)) | matches)
                        {
                            Collector.Invoke(hubs, key, item);
                        }
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        // Runs in finally, so the enumerator is disposed even if formatting or
                        // collecting throws.
                        EnumeratorDisposer.Invoke(enumerator);
                    }
                }

                // Each dictionary entry is turned into a string pair, in the order the dictionary
                // enumerates.
                return new Result<bool, List<Pair<string, string>>>(
                    FeatureFlags.Get(79916) != 0,
                    hubs.Select(DelegateCache.ItemPairSelector ?? (DelegateCache.ItemPairSelector = DelegateCache.Instance.ToStringPair)).ToList());
            }
        }

        private sealed class GetProjectsScope
        {
            public GetProjectsInput Input;

            internal object ListProjects(DocumentClient3 client)
            {
                // The request is filled from the mapped input and passed to SaveProject, and the
                // project details are then read from this same object, so the read has to come
                // after the call.
                ForgeItem request = new ForgeItem();
                RecordInitializer.Invoke(request, InputMapper3.Invoke(Input));
                client.SaveProject(request);

                int success = FeatureFlags.Get(79920);
                List<ForgeProject> projects = ForgeItemDetailsReader.Invoke(request);

                Func<ForgeProject, string> sortKey = DelegateCache.ProjectNameSelector ?? (DelegateCache.ProjectNameSelector = DelegateCache.Instance.ProjectNameOf);

                return new Result<bool, List<PlatformItem<string, string, ProjectPlatform>>>(
                    success != 0,
                    projects
                        .OrderBy(sortKey)
                        .Select(DelegateCache.ProjectPlatformSelector ?? (DelegateCache.ProjectPlatformSelector = DelegateCache.Instance.ToProjectPlatform))
                        .ToList());
            }
        }

        private sealed class GetProjectByIdScope
        {
            public GetProjectsByIdInput Input;

            internal object GetProject(DocumentClient3 client)
            {
                // The hub id and the project id both come from Input, and the single project that
                // comes back is wrapped in a one-element list.
                ForgeProject project = client.GetFile(GetProjectsByIdInputHubIdReader.Invoke(Input), ProjectsByIdInputReader.Invoke(Input));

                int success = FeatureFlags.Get(79924);
                List<object> projects = ObjectListFactory.Create();
                ListAdder.Invoke(projects, new PlatformItem<string, string, ProjectPlatform>(
                    ForgeProjectContainerIdReader.Invoke(project),
                    ForgeProjectNameReader.Invoke(project),
                    ForgeProjectPlatformTypeReader.Invoke(project)));

                return new Result<bool, List<object>>(success != 0, projects);
            }
        }
    }
}
