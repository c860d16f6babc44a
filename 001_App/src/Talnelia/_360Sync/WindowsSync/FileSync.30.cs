/*
 * Small classes whose fields are set elsewhere and whose methods act as predicates over sync
 * records: budget line items, custom fields, punch items, issues, payment applications, contracts,
 * budget items, pay app line items and tracks. Most methods read a name, code or id through a
 * reader helper and compare it with a captured field, either through StringComparisonEquality with
 * a comparison mode taken from FeatureFlags, or through PathComparer with a flag-derived boolean.
 * When the record's value is missing, many of them return a FeatureFlags value instead of
 * comparing. DateRangeFilter also caches its two track predicates in fields the first time they
 * are needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;
using Talnelia._360Sync.Platform.Extension;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        private sealed partial class PathContextClosure
        {
            internal bool IsMatch(BudgetLineItem lineItem)
            {
                // A null WBS field leaves fieldName null, which sends the call to the flag
                // fallback below instead of into the comparisons.
                IssueCustomField field = BudgetLineItemWbsCodeReader.Invoke(lineItem);
                string fieldName = field == null ? null : IssueCustomFieldNameReader.Apply(field);
                // Both sides must be present before comparing; a null field name or a null or
                // empty entry name gives the flag value directly.
                if (fieldName == null || StringNullOrEmptyChecker.IsNullOrEmpty(EntryNameReader.Invoke(pathContext)))
                {
                    return FeatureFlags.GetValue(77444) != 0;
                }
                // Only when the context has a budget is the field name rewritten before
                // comparison; otherwise the raw name is compared at the end of the method.
                if (BudgetEntryBudgetReader.Invoke(pathContext) != null)
                {
                    // The field is known to be non-null here, because fieldName was only non-null
                    // when field was.
                    string name = IssueCustomFieldNameReader.Invoke(BudgetLineItemWbsCodeReader.Invoke(lineItem));
                    string compareName;
                    // Names without the flag-given character are compared as they are.
                    if (name.Contains((char)FeatureFlags.GetValue(77448)))
                    {
                        // Both replacement strings come from StringTable2, so the exact rewrite
                        // depends on that table.
                        string combined = StringReplacer.Invoke(name, StringTable2.GetString(10358), StringTable2.GetString(10361));
                        int index = StringSearcher.IndexOf(combined, (char)FeatureFlags.GetValue(77452));
                        // If the second character is found at or past the flag threshold,
                        // compareName becomes InstanceHolder0688 of the rewritten name, a flag
                        // start value and that index; otherwise the whole rewritten name is kept.
                        compareName = index >= FeatureFlags.GetValue(77456)
                            ? InstanceHolder0688.Invoke(combined, FeatureFlags.GetValue(77460), index)
                            : combined;
                    }
                    else
                    {
                        compareName = name;
                    }
                    return StringComparisonEquality.Invoke(EntryNameReader.Invoke(pathContext), compareName, (StringComparison)FeatureFlags.GetValue(77464));
                }
                // Without a budget, the entry name is compared with the field name exactly as
                // read, with no rewriting.
                return StringComparisonEquality.Invoke(EntryNameReader.Invoke(pathContext), IssueCustomFieldNameReader.Invoke(BudgetLineItemWbsCodeReader.Invoke(lineItem)), (StringComparison)FeatureFlags.GetValue(77468));
            }
        }

        private sealed partial class FileTarget
        {
            public string prefix;
            public string suffix;
            public string separator;

            /// <summary>
            /// A field with a null name gives the flag value; otherwise prefix is compared with the
            /// field name.
            /// </summary>
            internal bool HasPrefix(IssueCustomField field)
            {
                if (IssueCustomFieldNameReader.Invoke(field) != null)
                {
                    return StringComparisonEquality.Invoke(prefix, IssueCustomFieldNameReader.Invoke(field), (StringComparison)FeatureFlags.GetValue(77472));
                }
                return FeatureFlags.GetValue(77476) != 0;
            }

            /// <summary>
            /// The album name is compared with the separator field, and a null album name gives the
            /// flag value.
            /// </summary>
            internal bool HasSuffix(AlbumInfo album)
            {
                string name = AlbumInfoNameReader.Invoke(album);
                if (name == null)
                {
                    return FeatureFlags.GetValue(77500) != 0;
                }
                return StringComparisonEquality.Apply(name, separator, (StringComparison)FeatureFlags.GetValue(77504));
            }
        }

        private sealed partial class SyncContext
        {
            public string startName;
            public string endName;
            public string rangeName;

            /// <summary>
            /// A null name and a match on startName each give a flag value; every other name is cut
            /// at a marker character and compared with endName.
            /// </summary>
            internal bool IsInRange(IssueCustomField field)
            {
                if (IssueCustomFieldNameReader.Invoke(field) == null)
                {
                    return FeatureFlags.GetValue(77508) != 0;
                }
                if (StringComparisonEquality.Invoke(startName, IssueCustomFieldNameReader.Invoke(field), (StringComparison)FeatureFlags.GetValue(77512)))
                {
                    return FeatureFlags.GetValue(77516) != 0;
                }
                // When the marker is found at or past the flag threshold, the name is cut using
                // that index; otherwise the full name is compared.
                int index = StringSearcher.IndexOf(IssueCustomFieldNameReader.Invoke(field), (char)FeatureFlags.GetValue(77520));
                string name = index >= FeatureFlags.GetValue(77524)
                    ? InstanceHolder0688.Invoke(IssueCustomFieldNameReader.Invoke(field), FeatureFlags.GetValue(77528), index)
                    : IssueCustomFieldNameReader.Invoke(field);
                return StringComparisonEquality.Invoke(endName, name, (StringComparison)FeatureFlags.GetValue(77532));
            }
        }

        private sealed partial class PathInfo
        {
            public string extension;
        }

        /// <summary>
        /// Holds one index file and a name, and matches issues and punch items against either the
        /// file's path or that name.
        /// </summary>
        private sealed class IndexFileMatcher
        {
            public SyncIndexFile indexFile;
            public string indexName;

            internal bool MatchesIndexName(Issue2 issue)
            {
                // The issue id is passed to PathComparer as it is, unlike the numeric overloads
                // below, which format the number first.
                return PathComparer.Apply(PathProvider2.Invoke(indexFile), Issue2IdReader.Invoke(issue), FeatureFlags.GetValue(77576) != 0);
            }

            /// <summary>
            /// The punch item position is formatted into text and compared with the index file's
            /// path.
            /// </summary>
            internal bool MatchesIndexNameAt(PunchItem item)
            {
                string path = PathProvider2.Invoke(indexFile);
                int number = PunchItemPositionReader.Invoke(item);
                // The number is passed by ref to NumberFormatter.Apply. Any change Apply makes lands in
                // this local copy, not in the item.
                return PathComparer.Apply(path, NumberFormatter.Apply(ref number), FeatureFlags.GetValue(77580) != 0);
            }

            internal bool MatchesIndexFile(PunchItem item)
            {
                return PathComparer.Apply(indexName, PunchItemNameReader.Invoke(item), FeatureFlags.GetValue(77584) != 0);
            }

            internal bool MatchesIndexNameFrom(Issue4 issue)
            {
                string path = PathProvider2.Invoke(indexFile);
                // Issue4 ids go through the same number formatting as punch item positions.
                int number = Issue4IdReader.Invoke(issue);
                return PathComparer.Apply(path, NumberFormatter.Apply(ref number), FeatureFlags.GetValue(77588) != 0);
            }

            /// <summary>
            /// Compares the shared indexName, not the file path, with the record name.
            /// </summary>
            internal bool MatchesIndexFileFrom(Issue4 issue)
            {
                return PathComparer.Apply(indexName, RecordNameReader.Invoke(issue), FeatureFlags.GetValue(77592) != 0);
            }
        }

        private sealed class NestedIndexMatcher
        {
            public string nestedName;
            public IndexFileMatcher indexMatcher;

            /// <summary>
            /// The issue title is compared first with the matcher's indexName; only if that fails
            /// is nestedName tried.
            /// </summary>
            internal bool MatchesNested(Issue2 issue)
            {
                if (!PathComparer.Apply(indexMatcher.indexName, Issue2TitleReader.Invoke(issue), FeatureFlags.GetValue(77596) != 0))
                {
                    return PathComparer.Apply(nestedName, Issue2TitleReader.Invoke(issue), FeatureFlags.GetValue(77600) != 0);
                }
                // A title that matches indexName gives the flag value rather than a plain true.
                return FeatureFlags.GetValue(77604) != 0;
            }
        }

        private sealed class PaymentFolderFilter
        {
            public ContractSyncEntry folderContext;

            /// <summary>
            /// The contract number of the folder's Procore contract is compared with the payment
            /// name; a null payment name gives the flag value.
            /// </summary>
            internal bool IsUnderFolder(PaymentApplication payment)
            {
                if (PaymentNameReader.Invoke(payment) != null)
                {
                    return StringComparisonEquality.Invoke(ContractNumberReader.Invoke(ContractSyncEntryProcoreContractReader.Invoke(folderContext)), PaymentNameReader.Invoke(payment), (StringComparison)FeatureFlags.GetValue(77608));
                }
                return FeatureFlags.GetValue(77612) != 0;
            }

            internal bool IsFolderMatch(PaymentApplication payment)
            {
                // A payment whose name is null or differs from the entry name falls through to the
                // id comparison; a name match gives the flag value.
                if (PaymentNameReader.Invoke(payment) == null || !StringComparisonEquality.Invoke(ContractSyncEntryNameReader.Invoke(folderContext), PaymentNameReader.Invoke(payment), (StringComparison)FeatureFlags.GetValue(77616)))
                {
                    // Without a Forge contract on the entry, only the flag value remains.
                    if (ContractSyncEntryForgeContractReader.Invoke(folderContext) != null)
                    {
                        // Ids of the payment and of the entry's Forge contract are handed to
                        // FlagChecker to decide the match.
                        return FlagChecker.Apply(PaymentApplicationIdReader.Invoke(payment), PaymentApplicationIdReader.Invoke(ContractSyncEntryForgeContractReader.Invoke(folderContext)));
                    }
                    return FeatureFlags.GetValue(77620) != 0;
                }
                return FeatureFlags.GetValue(77624) != 0;
            }
        }

        private sealed class SyncItemFilter
        {
            public ContractSyncEntry parentContext;

            /// <summary>
            /// The contract number is compared with the payment name read from the parent entry's
            /// Forge contract.
            /// </summary>
            internal bool IsInParent(Contract contract)
            {
                if (ContractNumberReader.Invoke(contract) != null)
                {
                    return StringComparisonEquality.Invoke(PaymentNameReader.Invoke(ContractSyncEntryForgeContractReader.Invoke(parentContext)), ContractNumberReader.Invoke(contract), (StringComparison)FeatureFlags.GetValue(77628));
                }
                return FeatureFlags.GetValue(77632) != 0;
            }

            /// <summary>
            /// A null title gives the flag value; otherwise the entry name is compared with the
            /// contract title.
            /// </summary>
            internal bool IsParentOf(Contract contract)
            {
                if (ContractTitleReader.Invoke(contract) != null)
                {
                    return StringComparisonEquality.Invoke(ContractSyncEntryNameReader.Invoke(parentContext), ContractTitleReader.Invoke(contract), (StringComparison)FeatureFlags.GetValue(77636));
                }
                return FeatureFlags.GetValue(77640) != 0;
            }
        }

        private sealed class SyncState
        {
            public string startsWithText;
            public string containsText;

            /// <summary>
            /// An item with a null or empty code gives the flag value; otherwise startsWithText is
            /// compared with the code.
            /// </summary>
            internal bool StartsWithName(BudgetItem2 item)
            {
                if (!StringNullOrEmptyChecker.IsNullOrEmpty(BudgetItemCodeReader.Invoke(item)))
                {
                    return StringComparisonEquality.Invoke(startsWithText, BudgetItemCodeReader.Invoke(item), (StringComparison)FeatureFlags.GetValue(77644));
                }
                return FeatureFlags.GetValue(77648) != 0;
            }

            internal bool ContainsName(BudgetItem2 item)
            {
                // Both containsText and the item name must be non-empty; if either is null or
                // empty the flag value is returned.
                if (!StringNullOrEmptyChecker.IsNullOrEmpty(containsText))
                {
                    if (!StringNullOrEmptyChecker.IsNullOrEmpty(BudgetItemNameReader.Invoke(item)))
                    {
                        return StringComparisonEquality.Invoke(containsText, BudgetItemNameReader.Invoke(item), (StringComparison)FeatureFlags.GetValue(77652));
                    }
                }
                return FeatureFlags.GetValue(77656) != 0;
            }
        }

        private sealed class ExtensionMatcher
        {
            public string endsWithText;

            /// <summary>
            /// Both endsWithText and the description must be non-empty before they are compared;
            /// otherwise the flag value is returned.
            /// </summary>
            internal bool EndsWithName(PayAppLineItem item)
            {
                if (!StringNullOrEmptyChecker.IsNullOrEmpty(endsWithText))
                {
                    if (!StringNullOrEmptyChecker.IsNullOrEmpty(DescriptionReader.Invoke(item)))
                    {
                        return StringComparisonEquality.Invoke(endsWithText, DescriptionReader.Invoke(item), (StringComparison)FeatureFlags.GetValue(77660));
                    }
                }
                return FeatureFlags.GetValue(77664) != 0;
            }
        }

        private sealed class DateRangeFilter
        {
            public string fileName;
            public long minTicks;
            public long maxTicks;
            public IssueCustomField parentItem;
            public Func<TrackInfo, bool> minPredicate;
            public Func<TrackInfo, bool> maxPredicate;

            /// <summary>
            /// True only when the field has segments, one track whose id equals minTicks and one
            /// whose id equals maxTicks; otherwise the flag value.
            /// </summary>
            internal bool HasChildInRange(IssueCustomField field)
            {
                if (SegmentItemsReader.Invoke(field) != null)
                {
                    List<TrackInfo> tracks = SegmentItemsReader.Invoke(field);
                    // Each predicate is built once and stored, so later calls reuse the same
                    // delegate instead of creating a new one.
                    if (minPredicate == null)
                    {
                        minPredicate = IsAtMinTicks;
                    }
                    // The max check runs only after some track equals minTicks; Any stops at the
                    // first hit.
                    if (tracks.Any(minPredicate))
                    {
                        return SegmentItemsReader.Invoke(field).Any(maxPredicate ?? (maxPredicate = IsAtMaxTicks));
                    }
                }
                return FeatureFlags.GetValue(77688) != 0;
            }

            internal bool IsAtMinTicks(TrackInfo track)
            {
                return TrackInfoIdReader.Invoke(track) == minTicks;
            }

            internal bool IsAtMaxTicks(TrackInfo track)
            {
                return TrackInfoIdReader.Invoke(track) == maxTicks;
            }

            internal bool IsDateInRange(PayAppLineItem item)
            {
                WbsCodeDetail detail = PayAppLineItemWbsCodeReader.Invoke(item);
                // code ends up null when there is no WBS detail, and holds the detail's id
                // otherwise.
                int? empty = default, code;
                if (detail == null)
                {
                    NullableResetter.Reset(ref empty);
                    code = empty;
                }
                else
                {
                    code = WbsCodeDetailIdReader.Apply(detail);
                }
                int? value = code;
                // The parent field's id is cast to int so it can be compared with the nullable
                // code.
                int parentCode = (int)IssueCustomFieldIdReader.Invoke(parentItem);
                // The non-short-circuit & evaluates both readers; for example, code 42 and parent
                // id 42 give true only if the state reader also reports a value.
                return NullableValueReader.Apply(ref value) == parentCode & NullableStateReader.Apply(ref value);
            }
        }
    }
}
