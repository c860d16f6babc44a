/*
 * Holds the per-call state objects that ProcoreBridge hands out as callbacks taking an ApiClient2.
 * Each callback queries the client and turns the reply into a result object. The three RFI
 * callbacks catch any exception and return a success flag, lazily projected pairs and an error
 * message. The two submittal callbacks first make the company whose id matches the input the
 * client's current company. The last two visit each company a filter keeps, switch the client to
 * it and fill a dictionary supplied by the caller from that company's projects. Every success flag
 * comes from FeatureFlags, so the reported outcome depends on those settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;

namespace Talnelia._360Sync.Platform
{
    public partial class ProcoreBridge
    {
        private sealed partial class GetRfisContext
        {
            /// <summary>
            /// The list starts empty so that if the fetch throws, the projection still runs over
            /// zero items and the result carries only the error text.
            /// </summary>
            internal object FetchRfis(ApiClient2 client)
            {
                var rfis = new List<Rfi>();
                // This flag value is what gets reported when the fetch fails, because the
                // reassignment after the call is skipped when the call throws.
                var success = FeatureFlags.Get(80260) != 0;
                var errorMessage = string.Empty;

                try
                {
                    // The catch also covers any exception raised while reading the project id from
                    // Input, and rfis then stays empty.
                    rfis = client.Items.GetFiles(ProcoreGetRFIsInputProjectIdReader.Invoke(Input), null, FeatureFlags.Get(80264) != 0);

                    // The flag is reached only after GetFiles returns without throwing.
                    success = FeatureFlags.Get(80268) != 0;
                }
                catch (Exception)
                {
                    errorMessage = StringTable2.Get(316743);
                }

                // Select is deferred, so the pairs are built when the consumer enumerates them.
                // The DelegateCache field is filled on first use and reused by later calls.
                return new ItemsResult<bool, IEnumerable<Pair<long, string>>, string>(success,
                    rfis.Select(DelegateCache.UserToIdNamePair ?? (DelegateCache.UserToIdNamePair = DelegateCache.Instance.ToUserIdNamePair)),
                    errorMessage);
            }
        }

        /// <summary>
        /// Follows the same try/catch shape as FetchRfis, but calls ListActiveItems and projects
        /// each entry to a pair of strings.
        /// </summary>
        private sealed class RfiStatusesClosure
        {
            public GetRFIsInput Input;

            internal object FetchRfiNumbers(ApiClient2 client)
            {
                var entries = new List<MetadataEntry>();
                var success = FeatureFlags.Get(80272) != 0;
                var errorMessage = string.Empty;

                try
                {
                    // If this throws, entries keeps its empty list, and the result carries the
                    // first flag value with the error text.
                    entries = client.Items.ListActiveItems(ProcoreGetRFIsInputProjectIdReader.Invoke(Input));

                    success = FeatureFlags.Get(80276) != 0;
                }
                catch (Exception)
                {
                    errorMessage = StringTable2.Get(316743);
                }

                return new ItemsResult<bool, IEnumerable<Pair<string, string>>, string>(success,
                    entries.Select(DelegateCache.DocumentToNamePair ?? (DelegateCache.DocumentToNamePair = DelegateCache.Instance.ToDocumentStringPair)),
                    errorMessage);
            }
        }

        /// <summary>
        /// Predicate is created lazily from IsStatusNamed and kept for later calls on the same
        /// instance.
        /// </summary>
        private sealed class SubmittalStatusContext
        {
            public ProcoreBridge Bridge;
            public GetSubmittalStatusesInput Input;
            public Func<AppGroup, bool> Predicate;

            internal object ApplySubmittalStatus(ApiClient2 client)
            {
                // The company filter is built from the settings carried in the input.
                var companies = Bridge.GetCompanies(client, FilterFactory.Invoke(GetSubmittalStatusesInputSettingsReader.Invoke(Input)), FeatureFlags.Get(80280) != 0);

                // First throws if no company has the input's company id. Nothing here catches that
                // exception, unlike the RFI callbacks, so it reaches the caller.
                ApiClient2CurrentCompanySetter.Invoke(client, companies.First(Predicate ?? (Predicate = IsStatusNamed)));

                var submittalStatuses = new Dictionary<string, string>();

                // Three fixed key/value entries are added before the project's own entries are
                // merged in.
                DictionaryWriter2.Invoke(submittalStatuses, StringTable2.Get(9230), StringTable2.Get(99613));
                DictionaryWriter2.Invoke(submittalStatuses, StringTable2.Get(9834), StringTable2.Get(17629));
                DictionaryWriter2.Invoke(submittalStatuses, StringTable2.Get(6682), StringTable2.Get(17865));

                // Each status name is checked against the dictionary's values, not its keys,
                // before anything is added.
                foreach (var status in client.Invoices.GetRecordEntries(InputProjectReader.Invoke(Input)))
                {
                    var match = new KeyMatchContext();
                    match.Candidate = status;

                    // When no value matches, FirstOrDefault returns a default KeyValuePair, and
                    // its key is null.
                    var existing = submittalStatuses.FirstOrDefault(match.KeyMatchesCandidate);

                    // A null key means the name is new. For example, a status whose name equals
                    // one of the seeded values is skipped, while any other name is added under a
                    // key made from that name by StringConverter.
                    if (PairKeyReader.Call(ref existing) == null)
                    {
                        var code = StringConverter.Invoke(EntryNameReader.Invoke(match.Candidate));
                        DictionaryEntryAdder.Invoke(submittalStatuses, code, EntryNameReader.Invoke(match.Candidate));
                    }
                }

                // ToList materialises the pairs here, so the caller gets a list built from the
                // dictionary as it stands now.
                return new Result<bool, List<Pair<string, string>>>(FeatureFlags.Get(80284) != 0,
                    submittalStatuses.Select(DelegateCache.KeyValueToNamePair ?? (DelegateCache.KeyValueToNamePair = DelegateCache.Instance.ToKeyValueStringPair)).ToList());
            }

            /// <summary>
            /// A company is selected when its group id equals the company id in the input.
            /// </summary>
            internal bool IsStatusNamed(AppGroup company)
            {
                return AppGroupIdReader.Invoke(company) == GetSubmittalStatusesInputCompanyIdReader.Invoke(Input);
            }
        }

        /// <summary>
        /// Carries one entry so a lambda-free predicate can compare its name against dictionary
        /// values.
        /// </summary>
        private sealed class KeyMatchContext
        {
            public MetadataEntry Candidate;

            internal bool KeyMatchesCandidate(KeyValuePair<string, string> pair)
            {
                // The StringComparison mode is a flag value cast to the enum, so whether the match
                // ignores case depends on that setting.
                return StringComparisonEquality.Invoke(KeyValuePairValueReader.Call(ref pair), EntryNameReader.Invoke(Candidate), (StringComparison)FeatureFlags.Get(80288));
            }
        }

        private sealed class SubmittalHistoryContext
        {
            public ProcoreBridge Bridge;
            public GetSubmittalStatusesInput Input;
            public Func<AppGroup, bool> Predicate;

            internal object FetchSubmittalHistory(ApiClient2 client)
            {
                var companies = Bridge.GetCompanies(client, FilterFactory.Invoke(GetSubmittalStatusesInputSettingsReader.Invoke(Input)), FeatureFlags.Get(80292) != 0);

                // Company selection works as in ApplySubmittalStatus, and it also throws when no
                // company matches.
                ApiClient2CurrentCompanySetter.Invoke(client, companies.First(Predicate ?? (Predicate = IsSelectedStatus)));

                var fields = client.Invoices.GetArchivedRecords(InputProjectReader.Invoke(Input));

                // The archived records are projected to pairs and materialised, with no error
                // message or catch.
                return new Result<bool, List<Pair<string, string>>>(FeatureFlags.Get(80296) != 0,
                    fields.Select(DelegateCache.ProjectToNamePair ?? (DelegateCache.ProjectToNamePair = DelegateCache.Instance.ToProjectStringPair)).ToList());
            }

            internal bool IsSelectedStatus(AppGroup company)
            {
                return AppGroupIdReader.Invoke(company) == GetSubmittalStatusesInputCompanyIdReader.Invoke(Input);
            }
        }

        private sealed class RfiBallInCourtClosure
        {
            public GetRFIsInput Input;

            /// <summary>
            /// Uses the same empty-list and flag pattern as the other RFI callbacks, here over
            /// ListRecords.
            /// </summary>
            internal object FetchRfiTitles(ApiClient2 client)
            {
                var entries = new List<MetadataEntry>();
                var success = FeatureFlags.Get(80300) != 0;
                var errorMessage = string.Empty;

                try
                {
                    entries = client.Items.ListRecords(ProcoreGetRFIsInputProjectIdReader.Invoke(Input));

                    success = FeatureFlags.Get(80304) != 0;
                }
                catch (Exception)
                {
                    errorMessage = StringTable2.Get(316743);
                }

                return new ItemsResult<bool, IEnumerable<Pair<string, string>>, string>(success,
                    entries.Select(DelegateCache.DocumentToStringPair ?? (DelegateCache.DocumentToStringPair = DelegateCache.Instance.ToDocumentNamePair)),
                    errorMessage);
            }
        }

        /// <summary>
        /// FieldValues belongs to the caller; this method adds to it and returns the same instance.
        /// </summary>
        private sealed class FieldValueContext
        {
            public ProcoreBridge Bridge;
            public ProcoreConnectionSettings Settings;
            public Dictionary<string, string> FieldValues;

            internal object CollectFieldValues(ApiClient2 client)
            {
                var companies = Bridge.GetCompanies(client, FilterFactory.Invoke(Settings), FeatureFlags.Get(80308) != 0);

                // Only companies that pass the cached validity predicate are visited.
                foreach (var company in companies.Where(DelegateCache.EntityIsValidPredicate ?? (DelegateCache.EntityIsValidPredicate = DelegateCache.Instance.IsEntityRootValid)))
                {
                    // The current company is set before ListEntries is called, so each listing
                    // follows the company just selected.
                    ApiClient2CurrentCompanySetter.Invoke(client, company);

                    foreach (var project in client.ListEntries().Where(DelegateCache.ResourceIsValidPredicate ?? (DelegateCache.ResourceIsValidPredicate = DelegateCache.Instance.IsResourceValid)))
                    {
                        // A project without a number is stored with an empty string. The project
                        // name is the key.
                        DictionaryEntryAdder.Invoke(FieldValues, Project2NameReader.Invoke(project), Project2ProjectNumberReader.Invoke(project) ?? string.Empty);
                    }
                }

                return FieldValues;
            }
        }

        private sealed class MigrationDataContext
        {
            public ProcoreBridge Bridge;
            public ProcoreConnectionSettings Settings;
            public Dictionary<string, ProjectMigrationData> Migrations;

            /// <summary>
            /// Fills the caller's Migrations dictionary in place and returns it, in the same way
            /// CollectFieldValues does.
            /// </summary>
            internal object CollectMigrationData(ApiClient2 client)
            {
                var companies = Bridge.GetCompanies(client, FilterFactory.Invoke(Settings), FeatureFlags.Get(80312) != 0);

                // This uses a different cached predicate from CollectFieldValues, and every listed
                // project is taken without a validity filter.
                foreach (var company in companies.Where(DelegateCache.EntityIsRootPredicate ?? (DelegateCache.EntityIsRootPredicate = DelegateCache.Instance.IsEntityIdPositive)))
                {
                    ApiClient2CurrentCompanySetter.Invoke(client, company);

                    foreach (var prj in client.ListEntries())
                    {
                        var key = Project2NameReader.Invoke(prj);
                        var project = new ProjectMigrationData();

                        // Each null field read from the project is replaced with an empty string
                        // before it is stored.
                        ProjectMigrationDataJobNumberSetter.Invoke(project, Project2ProjectNumberReader.Invoke(prj) ?? string.Empty);
                        ProjectMigrationDataAddressLine1Setter.Invoke(project, Project2AddressReader.Invoke(prj) ?? string.Empty);
                        MigrationDataWriter.Invoke(project, Project2ProjectNumberReader.Invoke(prj) ?? string.Empty);
                        ProjectMigrationDataStateOrProvinceSetter.Invoke(project, Project2StateCodeReader.Invoke(prj) ?? string.Empty);
                        MigrationCitySetter.Invoke(project, Project2CityReader.Invoke(prj) ?? string.Empty);
                        MigrationDataExtraWriter.Invoke(project, Project2CountryCodeReader.Invoke(prj) ?? string.Empty);

                        // Entries are keyed by project name, so projects that share a name resolve
                        // to a single key.
                        DictionaryValueSetter.Invoke(Migrations, key, project);
                    }
                }

                return Migrations;
            }
        }
    }
}
