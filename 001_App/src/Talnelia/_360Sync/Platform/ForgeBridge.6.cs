/*
 * Builds the data that two of ForgeBridge's scope classes return: issue-management filter
 * definitions and a list of RFI name entries. BuildIssuesPayload pulls several string maps and the
 * issue-type list from a DocumentClient3, using the config and project id held in IssuesConfig. It
 * then flattens issue subtypes into labels, turns each map into a sorted list of pairs, and packs
 * these into filter objects whose set depends on the resolved project platform. BuildRfiResult
 * reads its project from RfiInput and wraps each loaded item as a name entry, and both methods
 * return a Result pairing a flag-derived bool with the built list.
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
        private sealed partial class GetIssueManagementFiltersScope
        {
            /// <summary>
            /// Every client call here reads the config value and project id from IssuesConfig
            /// again, so IssuesConfig has to describe the target project before this method runs.
            /// </summary>
            internal object BuildIssuesPayload(DocumentClient3 client)
            {
                // Each fetched map becomes one sorted pair list below: this one becomes mUIDm,
                // cdpProjectUserMap becomes mUIM, forgeUserMap becomes mUI, forgeCreators becomes
                // mUIA and forgeAssignees becomes mUID, while forgeIssues is first flattened into
                // subtypeLabels, which becomes mUIAm.
                Dictionary<string, string> cdpUserMap = client.GetProjectDictionary(ConfigAccessor.Invoke(IssuesConfig), GetIssuesConfigProjectIdReader.Invoke(IssuesConfig));
                List<IssueType2> forgeIssues = client.ListItems(ConfigAccessor.Invoke(IssuesConfig), GetIssuesConfigProjectIdReader.Invoke(IssuesConfig), DefaultPath.Value);
                Dictionary<string, string> cdpProjectUserMap = client.GetItemDetails(ConfigAccessor.Invoke(IssuesConfig), GetIssuesConfigProjectIdReader.Invoke(IssuesConfig), DefaultPath.Value);
                Dictionary<string, string> forgeUserMap = client.GetItemProperties(ConfigAccessor.Invoke(IssuesConfig), GetIssuesConfigProjectIdReader.Invoke(IssuesConfig), DefaultPath.Value);
                // The last argument is a feature flag compared with zero to get a bool; every
                // FeatureFlags value in this file is turned into a bool the same way.
                Dictionary<string, string> forgeCreators = client.GetFolderTree(ConfigAccessor.Invoke(IssuesConfig), GetIssuesConfigProjectIdReader.Invoke(IssuesConfig), FeatureFlags.Get(79668) != 0);
                // Unlike the other fetches, this call takes only the project id, not the config
                // value.
                Dictionary<string, string> forgeAssignees = client.GetHubProjects(GetIssuesConfigProjectIdReader.Invoke(IssuesConfig), FeatureFlags.Get(79672) != 0);
                // The resolved platform picks which branch below builds the filter list.
                ProjectPlatform platform = PlatformResolver.Invoke(client, ConfigAccessor.Invoke(IssuesConfig), GetIssuesConfigProjectIdReader.Invoke(IssuesConfig));
                Dictionary<string, string> subtypeLabels = StringMapFactory.Call();
                // Walks each issue type and, inside it, each of its subtypes, adding one label per
                // subtype id.
                List<IssueType2>.Enumerator issueTypeEnumerator = EnumeratorProvider.Invoke(forgeIssues);
                try
                {
                    while (ListEnumeratorStepper.Invoke(ref issueTypeEnumerator))
                    {
                        IssueType2 issueType = ListEnumeratorCurrentReader.Invoke(ref issueTypeEnumerator);
                        List<IssueSubtype>.Enumerator subtypeEnumerator = EnumeratorProvider.Call(IssueType2SubtypesReader.Invoke(issueType));
                        try
                        {
                            while (ListEnumeratorStepper.Call(ref subtypeEnumerator))
                            {
                                IssueSubtype subtype = ListEnumeratorCurrentReader.Invoke(ref subtypeEnumerator);
                                // The label joins the type title, a separator string from
                                // StringTable2 and the subtype title, then a suffix string only
                                // when the issue type fails the active check; for an active type
                                // the suffix is empty, so the label ends with the subtype title.
                                DictionaryWriter2.Invoke(subtypeLabels, IssueSubtypeIdReader.Invoke(subtype), FourStringConcatenator.Call(IssueType2TitleReader.Invoke(issueType), StringTable2.Get(33653), IssueSubtypeTitleReader.Invoke(subtype), IssueTypeActiveCheck.Call(issueType) ? "" : StringTable2.Get(270603)));
                            }
                        }
                        finally
                        {
                            // Disposed in finally so the subtype enumerator is released even if
                            // building a label throws.
                            subtypeEnumerator.Dispose();
                        }
                    }
                }
                finally
                {
                    // Same reasoning for the outer enumerator: it is released even when the inner
                    // loop throws.
                    issueTypeEnumerator.Dispose();
                }
                // Each conversion orders a map's entries by a key from a cached delegate and
                // projects them into Pair values; the ?? assignment creates the delegate on first
                // use and stores it in DelegateCache for later calls.
                List<Pair<string, string>> mUID = forgeAssignees.OrderBy(DelegateCache.PairFirstKeyText ?? (DelegateCache.PairFirstKeyText = new Func<KeyValuePair<string, string>, string>(DelegateCache.Instance.KeyText))).Select(DelegateCache.PairFirstKeyEntry ?? (DelegateCache.PairFirstKeyEntry = new Func<KeyValuePair<string, string>, Pair<string, string>>(DelegateCache.Instance.ToEntry))).ToList();
                List<Pair<string, string>> mUIA = forgeCreators.OrderBy(DelegateCache.PairFirstValueText ?? (DelegateCache.PairFirstValueText = new Func<KeyValuePair<string, string>, string>(DelegateCache.Instance.ValueText))).Select(DelegateCache.PairFirstValueEntry ?? (DelegateCache.PairFirstValueEntry = new Func<KeyValuePair<string, string>, Pair<string, string>>(DelegateCache.Instance.ToEntryAlternate))).ToList();
                // Concat is deferred, so mUIAll is not a list: each read enumerates all of mUID
                // followed by all of mUIA, which is why its filter entry is typed with IEnumerable
                // instead of List.
                IEnumerable<Pair<string, string>> mUIAll = mUID.Concat(mUIA);
                List<Pair<string, string>> mUI = forgeUserMap.OrderBy(DelegateCache.PairSecondKeyText ?? (DelegateCache.PairSecondKeyText = new Func<KeyValuePair<string, string>, string>(DelegateCache.Instance.KeyTextAlternate))).Select(DelegateCache.PairSecondKeyEntry ?? (DelegateCache.PairSecondKeyEntry = new Func<KeyValuePair<string, string>, Pair<string, string>>(DelegateCache.Instance.ToEntrySecond))).ToList();
                List<Pair<string, string>> mUIM = cdpProjectUserMap.OrderBy(DelegateCache.PairSecondValueText ?? (DelegateCache.PairSecondValueText = new Func<KeyValuePair<string, string>, string>(DelegateCache.Instance.ValueTextSecond))).Select(DelegateCache.PairSecondValueEntry ?? (DelegateCache.PairSecondValueEntry = new Func<KeyValuePair<string, string>, Pair<string, string>>(DelegateCache.Instance.ToEntryThird))).ToList();
                List<Pair<string, string>> mUIAm = subtypeLabels.OrderBy(DelegateCache.PairThirdNameText ?? (DelegateCache.PairThirdNameText = new Func<KeyValuePair<string, string>, string>(DelegateCache.Instance.KeyTextThird))).Select(DelegateCache.PairThirdNameEntry ?? (DelegateCache.PairThirdNameEntry = new Func<KeyValuePair<string, string>, Pair<string, string>>(DelegateCache.Instance.ToEntryFourth))).ToList();
                List<Pair<string, string>> mUIDm = cdpUserMap.OrderBy(DelegateCache.PairFourthTitleText ?? (DelegateCache.PairFourthTitleText = new Func<KeyValuePair<string, string>, string>(DelegateCache.Instance.ValueTextThird))).Select(DelegateCache.PairFourthTitleEntry ?? (DelegateCache.PairFourthTitleEntry = new Func<KeyValuePair<string, string>, Pair<string, string>>(DelegateCache.Instance.ToEntryFifth))).ToList();
                // mp collects the filter objects in the order they are added.
                List<object> mp = ObjectListFactory.Call();
                // The ACC branch adds nine filters and the other branch eight. Both use the same
                // StringTable2 keys and pair lists, but the labels come from App.StringTable or
                // StringTableAlt, and each entry reads its own feature flag.
                if (platform == ProjectPlatform.ACC)
                {
                    // Each FilterEntry holds a label, a text looked up in StringTable2, a
                    // flag-derived bool and the pair list offered for that filter.
                    ListAdder.Invoke(mp, new FilterEntry<string, string, bool, List<Pair<string, string>>>(App.StringTable.Text07, StringTable2.Get(57559), FeatureFlags.Get(79676) != 0, mUIDm));
                    ListAdder.Invoke(mp, new FilterEntry<string, string, bool, List<Pair<string, string>>>(App.StringTable.Text04, StringTable2.Get(315411), FeatureFlags.Get(79680) != 0, mUIAm));
                    ListAdder.Invoke(mp, new FilterEntry<string, string, bool, List<Pair<string, string>>>(App.StringTable.Text09, StringTable2.Get(272196), FeatureFlags.Get(79684) != 0, mUIM));
                    ListAdder.Invoke(mp, new FilterEntry<string, string, bool, List<Pair<string, string>>>(App.StringTable.Text08, StringTable2.Get(272138), FeatureFlags.Get(79688) != 0, mUI));
                    ListAdder.Invoke(mp, new FilterEntry<string, string, bool, IEnumerable<Pair<string, string>>>(App.StringTable.Text06, StringTable2.Get(272217), FeatureFlags.Get(79692) != 0, mUIAll));
                    ListAdder.Invoke(mp, new FilterEntry<string, string, bool, List<Pair<string, string>>>(App.StringTable.Text03, StringTable2.Get(272261), FeatureFlags.Get(79696) != 0, mUID));
                    // Reuses mUID a second time under a different label and key; the other branch
                    // has no counterpart of this entry.
                    ListAdder.Invoke(mp, new FilterEntry<string, string, bool, List<Pair<string, string>>>(App.StringTable.Text05, StringTable2.Get(93572), FeatureFlags.Get(79700) != 0, mUID));
                    // FilterFlag entries carry no pair list, only the label, the text and the
                    // bool.
                    ListAdder.Invoke(mp, new FilterFlag<string, string, bool>(App.StringTable.Text01, StringTable2.Get(57593), FeatureFlags.Get(79704) != 0));
                    ListAdder.Invoke(mp, new FilterFlag<string, string, bool>(App.StringTable.Text02, StringTable2.Get(272240), FeatureFlags.Get(79708) != 0));
                }
                else
                {
                    // Same sequence as the ACC branch without the second mUID entry, with labels
                    // taken from StringTableAlt.
                    ListAdder.Invoke(mp, new FilterEntry<string, string, bool, List<Pair<string, string>>>(StringTableAlt.Label07, StringTable2.Get(57559), FeatureFlags.Get(79712) != 0, mUIDm));
                    ListAdder.Invoke(mp, new FilterEntry<string, string, bool, List<Pair<string, string>>>(StringTableAlt.Label04, StringTable2.Get(315411), FeatureFlags.Get(79716) != 0, mUIAm));
                    ListAdder.Invoke(mp, new FilterEntry<string, string, bool, List<Pair<string, string>>>(StringTableAlt.Label09, StringTable2.Get(272196), FeatureFlags.Get(79720) != 0, mUIM));
                    ListAdder.Invoke(mp, new FilterEntry<string, string, bool, List<Pair<string, string>>>(StringTableAlt.Label08, StringTable2.Get(272138), FeatureFlags.Get(79724) != 0, mUI));
                    ListAdder.Invoke(mp, new FilterEntry<string, string, bool, IEnumerable<Pair<string, string>>>(StringTableAlt.Label06, StringTable2.Get(272217), FeatureFlags.Get(79728) != 0, mUIAll));
                    ListAdder.Invoke(mp, new FilterEntry<string, string, bool, List<Pair<string, string>>>(StringTableAlt.Label03, StringTable2.Get(272261), FeatureFlags.Get(79732) != 0, mUID));
                    ListAdder.Invoke(mp, new FilterFlag<string, string, bool>(StringTableAlt.Label01, StringTable2.Get(57593), FeatureFlags.Get(79736) != 0));
                    ListAdder.Invoke(mp, new FilterFlag<string, string, bool>(StringTableAlt.Label02, StringTable2.Get(272240), FeatureFlags.Get(79740) != 0));
                }
                // One more flag-derived bool is paired with mp; the filter list is returned even
                // when every source map was empty, leaving the pair lists empty.
                return new Result<bool, List<object>>(FeatureFlags.Get(79744) != 0, mp);
            }
        }

        /// <summary>
        /// Carries RfiInput into BuildRfiResult.
        /// </summary>
        private sealed class GetRFIsScope
        {
            /// <summary>
            /// Must be assigned before BuildRfiResult runs, since both the accessor value and the
            /// project id are read from it.
            /// </summary>
            public ForgeBridge.GetRFIsInput RfiInput;

            internal object BuildRfiResult(DocumentClient3 client)
            {
                // Resolves the project from RfiInput first, because LoadItems needs that project
                // object rather than the raw ids.
                ForgeProject project = client.GetFile(RfiInputAccessor.Invoke(RfiInput), GetRFIsInputProjectIdReader.Invoke(RfiInput));
                List<Issue5> forgeRfis = client.LoadItems(project, FeatureFlags.Get(79748) != 0, ValueHolderD.Value);
                // Each loaded item is mapped to a NameEntry through a delegate cached in
                // DelegateCache on first use; the list keeps the load order and is empty when
                // LoadItems returns no items.
                return new Result<bool, List<NameEntry<string>>>(FeatureFlags.Get(79752) != 0, forgeRfis.Select(DelegateCache.ItemCollectionSelector ?? (DelegateCache.ItemCollectionSelector = new Func<Issue5, NameEntry<string>>(DelegateCache.Instance.WrapResult))).ToList());
            }
        }

        private sealed partial class GetSubmittalResponsesScope
        {
            /// <summary>
            /// Public like RfiInput, so the caller can assign the input directly on the scope
            /// instance.
            /// </summary>
            public ForgeBridge.GetSubmittalResponsesInput Input;
        }
    }
}
