/*
 * Nested scope classes each hold one input and run one client operation or delegation for the
 * bridge. The client-backed methods take a DocumentClient3, call one operation on it and wrap the
 * outcome in a result object or a bare boolean. The boolean in each result comes from a
 * FeatureFlags lookup, not from the client's return value. The permission probes treat a completed
 * client call, an exception whose message matches a known string, and any other exception as three
 * separate outcomes. Version-set creation reuses an existing set whose name matches before
 * creating one, and the team connection scope builds an upsert input and hands it to
 * ConnectionUpserter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;

namespace Talnelia._360Sync.Platform
{
    public partial class ForgeBridge
    {
        private sealed partial class GetSubmittalResponsesScope
        {
            /// <summary>
            /// Fetches a project file from two values read from Input, loads its item groups and
            /// maps each group through ToSummary into a list of string pairs. Nothing here is
            /// caught, so a failing client call surfaces as an exception instead of a result.
            /// </summary>
            internal object BuildSubmittalResponses(DocumentClient3 client)
            {
                var project = client.GetFile(SubmittalInputReader.Invoke(Input), GreenRelay.Invoke(Input));
                var groups = client.LoadItemGroups(project);
                var success = FeatureFlags.GetValue(79756) != 0;
                return new Result<bool, List<Pair<string, string>>>(success, groups.Select(DelegateCache.Instance.ToSummary).ToList());
            }
        }

        private sealed class GetRFIAssigneesScope
        {
            public GetRFIsInput Input;

            /// <summary>
            /// Lists the objects for the project id read from Input and maps each through ToDetail.
            /// Exceptions from ListObjects are not caught, and the boolean is a flag lookup,
            /// independent of how many users came back.
            /// </summary>
            internal object BuildRfis(DocumentClient3 client)
            {
                var users = client.ListObjects(GetRFIsInputProjectIdReader.Invoke(Input));
                var success = FeatureFlags.GetValue(79760) != 0;
                return new Result<bool, List<Pair<string, string>>>(success, users.Select(DelegateCache.Instance.ToDetail).ToList());
            }
        }

        private sealed class GetVersionSetsScope
        {
            public GetVersionSetsInput Input;

            internal object BuildVersionSets(DocumentClient3 client)
            {
                // Stays empty when the listing succeeds, and also when it fails with a message
                // that does not match, so callers see no text in either case.
                var errorMessage = string.Empty;
                // Fallback list from the factory, kept when ListEntries throws, so the result is
                // built from this default collection instead of an unassigned variable.
                var versionSets = IssuedBadgeListFactory.Call();
                try
                {
                    versionSets = client.ListEntries(GetVersionSetsInputProjectIdReader.Invoke(Input));
                }
                catch (Exception ex)
                {
                    // Only an exception whose message matches the looked-up string sets a message.
                    // Any other exception is swallowed, and the default list goes out with an
                    // empty message.
                    if (ErrorCodeComparer.Invoke(ExceptionMessageGetter.Invoke(ex), StringTable2.GetString(314958)))
                        errorMessage = StringTable2.GetString(314985);
                }

                var success = FeatureFlags.GetValue(79764) != 0;
                return new ItemsResult<bool, List<CollectionEntry<string, string, Guid?>>, string>(
                    success,
                    versionSets.Select(DelegateCache.Instance.ReadIdentity).ToList(),
                    errorMessage);
            }
        }

        private sealed class CreateVersionSetScope
        {
            public CreateVersionSetInput Input;
            /// <summary>
            /// Predicate cached on the scope. It is filled lazily on the first call, so later calls
            /// reuse the same delegate.
            /// </summary>
            public Func<IssuedBadge, bool> MatchPredicate;

            /// <summary>
            /// Get-or-create: lists the version sets for the key read from Input and takes the
            /// first whose name matches. Otherwise it creates one from that key, the transformed
            /// name and the kind. A null from creation becomes a thrown exception, so the result
            /// never carries a null set from this path.
            /// </summary>
            internal object GetOrCreateVersionSet(DocumentClient3 client)
            {
                IssuedBadge versionSet;
                var versionSets = client.ListEntries(VersionSetInputReader.Invoke(Input));
                var match = MatchPredicate ?? (MatchPredicate = IsMatchingVersionSet);

                // With duplicate names, the first match in list order wins. An empty list goes
                // straight to creation.
                var existing = versionSets.FirstOrDefault(match);
                if (existing != null)
                {
                    versionSet = existing;
                }
                else
                {
                    var created = client.GetEntry(
                        VersionSetInputReader.Invoke(Input),
                        InstanceHolder10610.Invoke(CreateVersionSetInputNameReader.Invoke(Input)),
                        VersionSetKindReader.Invoke(Input));
                    if (created == null)
                        throw ExceptionFactory.Call(StringTable2.GetString(315432));
                    versionSet = created;
                }

                return new VersionResult<bool, IssuedBadge>(FeatureFlags.GetValue(79768) != 0, versionSet);
            }

            internal bool IsMatchingVersionSet(IssuedBadge versionSet)
            {
                // The input name goes through InstanceHolder10610 here and in GetEntry above, so
                // the name that is matched and the name that is created get the same
                // transformation.
                return FlagChecker.Call(BadgeNameReader.Invoke(versionSet), InstanceHolder10610.Invoke(CreateVersionSetInputNameReader.Invoke(Input)));
            }
        }

        private sealed class CheckSubmittalPermissionScope
        {
            public UserPermissionCheck Input;

            /// <summary>
            /// Probes access by building a ForgeProject whose container id is read via
            /// ConfigReader, then calling LoadFolder. A completed call, an exception matching the
            /// looked-up string (which also returns a message), and any other exception each return
            /// a result with their own flag-derived boolean.
            /// </summary>
            internal object CheckCreateAccess(DocumentClient3 client)
            {
                try
                {
                    // A new project object is built on every call. Only its container id is set
                    // before the client call.
                    var project = new ForgeProject();
                    ForgeProjectContainerIdSetter.Invoke(project, ConfigReader.Invoke(PermissionInputReader.Invoke(Input), FeatureFlags.GetValue(79772)));
                    client.LoadFolder(project);
                    return new OperationResult4<bool, string>(FeatureFlags.GetValue(79776) != 0, "");
                }
                catch (Exception ex)
                {
                    if (ErrorCodeComparer.Invoke(ExceptionMessageGetter.Invoke(ex), StringTable2.GetString(243692)))
                        return new OperationResult4<bool, string>(FeatureFlags.GetValue(79780) != 0, StringTable2.GetString(314985));
                }
                // Reached only when the exception message did not match, so the message is empty.
                return new OperationResult4<bool, string>(FeatureFlags.GetValue(79784) != 0, "");
            }
        }

        private sealed class RfiPermissionContext
        {
            public UserPermissionCheck Input;

            /// <summary>
            /// Same three-way pattern as CheckCreateAccess, but the probe is GetProject and each
            /// outcome reads different flags.
            /// </summary>
            internal object CheckUpdateAccess(DocumentClient3 client)
            {
                try
                {
                    var project = new ForgeProject();
                    ForgeProjectContainerIdSetter.Invoke(project, ConfigReader.Invoke(PermissionInputReader.Invoke(Input), FeatureFlags.GetValue(79788)));
                    client.GetProject(project);
                    return new OperationResult4<bool, string>(FeatureFlags.GetValue(79792) != 0, "");
                }
                catch (Exception ex)
                {
                    if (ErrorCodeComparer.Invoke(ExceptionMessageGetter.Invoke(ex), StringTable2.GetString(243692)))
                        return new OperationResult4<bool, string>(FeatureFlags.GetValue(79796) != 0, StringTable2.GetString(314985));
                }
                return new OperationResult4<bool, string>(FeatureFlags.GetValue(79800) != 0, "");
            }
        }

        private sealed class DeletePermissionClosure
        {
            public UserPermissionCheck Input;

            /// <summary>
            /// Sets the project id through ProjectIdAssigner instead of a container id, then probes
            /// with ListMediaTypes, passing null and a flag-derived boolean.
            /// </summary>
            internal object CheckDeleteAccess(DocumentClient3 client)
            {
                try
                {
                    var project = new ForgeProject();
                    ProjectIdAssigner.Invoke(project, PermissionInputReader.Invoke(Input));
                    client.ListMediaTypes(project, null, FeatureFlags.GetValue(79804) != 0);
                    return new OperationResult4<bool, string>(FeatureFlags.GetValue(79808) != 0, "");
                }
                catch (Exception ex)
                {
                    if (ErrorCodeComparer.Invoke(ExceptionMessageGetter.Invoke(ex), StringTable2.GetString(243692)))
                        return new OperationResult4<bool, string>(FeatureFlags.GetValue(79812) != 0, StringTable2.GetString(314985));
                }
                return new OperationResult4<bool, string>(FeatureFlags.GetValue(79816) != 0, "");
            }
        }

        private sealed class ListPermissionClosure
        {
            public UserPermissionCheck Input;

            /// <summary>
            /// Returns a boxed bool instead of an OperationResult4, so a matching exception yields
            /// no message to the caller. The container id passed to SearchEntries is read back from
            /// the same project after only its project id was assigned.
            /// </summary>
            internal object CheckListAccess(DocumentClient3 client)
            {
                try
                {
                    var project = new ForgeProject();
                    ProjectIdAssigner.Invoke(project, PermissionInputReader.Invoke(Input));
                    client.SearchEntries(project, ForgeProjectContainerIdReader.Invoke(project), FeatureFlags.GetValue(79820) != 0);
                    return FeatureFlags.GetValue(79824) != 0;
                }
                catch (Exception ex)
                {
                    if (ErrorCodeComparer.Invoke(ExceptionMessageGetter.Invoke(ex), StringTable2.GetString(243692)))
                        return FeatureFlags.GetValue(79828) != 0;
                }
                return FeatureFlags.GetValue(79832) != 0;
            }
        }

        private sealed class ContractPermissionContext
        {
            public UserPermissionCheck Input;

            /// <summary>
            /// Probes with ListFolders. A message result needs the exception message to match both
            /// looked-up strings in turn; matching only the first falls through to the
            /// empty-message result.
            /// </summary>
            internal object CheckRoleAccess(DocumentClient3 client)
            {
                try
                {
                    client.ListFolders(
                        ConfigReader.Invoke(PermissionInputReader.Invoke(Input), FeatureFlags.GetValue(79836)),
                        FeatureFlags.GetValue(79840) != 0);
                    return new OperationResult4<bool, string>(FeatureFlags.GetValue(79844) != 0, "");
                }
                catch (Exception ex)
                {
                    if (ErrorCodeComparer.Invoke(ExceptionMessageGetter.Invoke(ex), StringTable2.GetString(13838)))
                    {
                        if (ErrorCodeComparer.Invoke(ExceptionMessageGetter.Invoke(ex), StringTable2.GetString(13845)))
                            return new OperationResult4<bool, string>(FeatureFlags.GetValue(79848) != 0, StringTable2.GetString(315497));
                    }
                }
                return new OperationResult4<bool, string>(FeatureFlags.GetValue(79852) != 0, "");
            }
        }

        private sealed class BudgetPermissionContext
        {
            public UserPermissionCheck Input;

            /// <summary>
            /// Same nested two-string check as CheckRoleAccess, probing with ListEntries2 and
            /// returning a different message string on a double match.
            /// </summary>
            internal object CheckFileAccess(DocumentClient3 client)
            {
                try
                {
                    client.ListEntries2(ConfigReader.Invoke(PermissionInputReader.Invoke(Input), FeatureFlags.GetValue(79856)));
                    return new OperationResult4<bool, string>(FeatureFlags.GetValue(79860) != 0, "");
                }
                catch (Exception ex)
                {
                    if (ErrorCodeComparer.Invoke(ExceptionMessageGetter.Invoke(ex), StringTable2.GetString(13838)))
                    {
                        if (ErrorCodeComparer.Invoke(ExceptionMessageGetter.Invoke(ex), StringTable2.GetString(13845)))
                            return new OperationResult4<bool, string>(FeatureFlags.GetValue(79864) != 0, StringTable2.GetString(315775));
                    }
                }
                return new OperationResult4<bool, string>(FeatureFlags.GetValue(79868) != 0, "");
            }
        }

        private sealed class DocumentsPermissionContext
        {
            public UserPermissionCheck Input;

            /// <summary>
            /// Probes with FindChildren, using the scope and input values both read from Input. It
            /// follows the single-string match pattern used by the create and update checks.
            /// </summary>
            internal object CheckMemberAccess(DocumentClient3 client)
            {
                try
                {
                    client.FindChildren(PermissionScopeReader.Invoke(Input), PermissionInputReader.Invoke(Input));
                    return new OperationResult4<bool, string>(FeatureFlags.GetValue(79872) != 0, "");
                }
                catch (Exception ex)
                {
                    if (ErrorCodeComparer.Invoke(ExceptionMessageGetter.Invoke(ex), StringTable2.GetString(243692)))
                        return new OperationResult4<bool, string>(FeatureFlags.GetValue(79876) != 0, StringTable2.GetString(314985));
                }
                return new OperationResult4<bool, string>(FeatureFlags.GetValue(79880) != 0, "");
            }
        }

        private sealed class TeamConnectionScope
        {
            /// <summary>
            /// Instance passed to ConnectionUpserter. It must be set before UpsertConnection is
            /// called.
            /// </summary>
            public ForgeBridge Bridge;
            /// <summary>
            /// Written into the input through UpsertConnectionInputIsTeamSetter.
            /// </summary>
            public bool Overwrite;

            /// <summary>
            /// Builds a fresh input on every call, copies in the given settings and the Overwrite
            /// value, then delegates the upsert to ConnectionUpserter with Bridge and returns its
            /// result unchanged.
            /// </summary>
            internal UpsertConnectionResult UpsertConnection(Bim360ConnectionSettings settings)
            {
                var input = UpsertInputFactory.Call();
                UpsertConnectionInputSettingsSetter.Invoke(input, settings);
                UpsertConnectionInputIsTeamSetter.Invoke(input, Overwrite);
                return ConnectionUpserter.Call(Bridge, input);
            }
        }

        private sealed partial class UpsertConnectionScope
        {
            /// <summary>
            /// Bridge instance and upsert input held together for this scope's use.
            /// </summary>
            public ForgeBridge Bridge;
            public UpsertConnectionInput Input;
        }
    }
}
