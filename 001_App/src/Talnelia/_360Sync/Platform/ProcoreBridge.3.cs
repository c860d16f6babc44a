/*
 * Nested closure classes of ProcoreBridge each run one operation against an ApiClient2 session and
 * return the outcome as a result object. Every method except the drawings one follows the same
 * order. It asks Bridge.GetCompanies for the company list, takes the first company whose id equals
 * an id parsed from its Input, and sets that company as the session's current company. Only then
 * does it fetch subfolders, create a folder or build a folder name. Each closure reads its
 * parameters from its own Input field. Some closures lazily cache their predicate in a field, and
 * the projection delegates are cached on DelegateCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;

namespace Talnelia._360Sync.Platform
{
    public partial class ProcoreBridge
    {
        private sealed partial class GetSubFoldersClosure
        {
            /// <summary>
            /// The parent folder id decides the branch: with an id, the children of that folder are
            /// fetched; without one, root folders and the folder path are loaded.
            /// </summary>
            internal object ExecuteGetSubFolders(ApiClient2 session)
            {
                List<AppGroup> companies = Bridge.GetCompanies(session, FilterFactory.Invoke(ProcoreInputBaseSettingsReader.Invoke(Input)), FeatureFlags.Read(80104) != 0);
                // The predicate is assigned on first use, so later calls reuse the same delegate.
                if (Predicate == null)
                {
                    Predicate = IsFolderItem;
                }
                // First throws InvalidOperationException when no company matches the target id, so
                // nothing after this runs for an unknown company.
                ApiClient2CurrentCompanySetter.Invoke(session, companies.First(Predicate));

                // The path stays as this provider's value unless the root branch succeeds in
                // replacing it.
                List<string> path = EmptyListProvider.Value;
                bool success = FeatureFlags.Read(80108) != 0;
                string errorMessage = string.Empty;
                IEnumerable<FolderItem> folders;

                if (ProcoreSubFoldersInputParentFolderIdReader.Invoke(Input) != null)
                {
                    try
                    {
                        folders = ChildrenSelector.Invoke(session.Executor.FetchChildRecords(
                            IdParser.Call(IdValueProvider.Invoke(Input)),
                            IdParser.Call(ProcoreSubFoldersInputParentFolderIdReader.Invoke(Input)),
                            FeatureFlags.Read(80112) != 0,
                            FeatureFlags.Read(80116) != 0));
                    }
                    catch (NullReferenceException)
                    {
                        // A NullReferenceException from the child fetch returns a plain Result
                        // with an empty array instead of the four-part list result built at the
                        // end.
                        return new Result<bool, FolderItem[]>(FeatureFlags.Read(80120) != 0, Array.Empty<FolderItem>());
                    }
                }
                else
                {
                    try
                    {
                        List<FolderItem> rootFolders = FolderItemListFactory.Call();
                        // The fetched stream is appended into a fresh list so that the list exists
                        // before any path lookup.
                        ListItemAppender.Invoke(rootFolders, session.FetchStream(
                            IdParser.Call(IdValueProvider.Invoke(Input)),
                            FeatureFlags.Read(80124) != 0,
                            FeatureFlags.Read(80128) != 0));
                        folders = rootFolders;
                        // The path lookup runs only after the root fetch has succeeded, and it
                        // sits in the same try block. If either call throws
                        // ProcoreRequestException, the catch below discards both.
                        path = Bridge.GetFolderPath(session, IdValueProvider.Invoke(Input), FolderNameProvider.Invoke(Input));
                    }
                    catch (ProcoreRequestException)
                    {
                        // The catch replaces any partly filled list with a new empty one, so no
                        // partial results are returned alongside the error message.
                        folders = FolderItemListFactory.Call();
                        success = FeatureFlags.Read(80132) != 0;
                        errorMessage = StringTable2.Get(316074);
                    }
                }

                // Select is deferred, so each folder is converted to an id/name pair only when the
                // caller enumerates the result.
                return new FolderListResult2<bool, IEnumerable<Pair<long, string>>, List<string>, string>(
                    success,
                    folders.Select(DelegateCache.FolderToIdNamePair ?? (DelegateCache.FolderToIdNamePair = DelegateCache.Instance.ToFolderIdNamePair)),
                    path,
                    errorMessage);
            }

            /// <summary>
            /// The company matches when its id equals the parsed target id from Input.
            /// </summary>
            internal bool IsFolderItem(AppGroup company)
            {
                return AppGroupIdReader.Invoke(company) == IdParser.Call(TargetIdProvider.Invoke(Input));
            }
        }

        private sealed class CreateFolderClosure
        {
            public ProcoreBridge Bridge;
            public ProcoreBridge.CreateFolderInput Input;
            public Func<AppGroup, bool> PredicateCache;

            /// <summary>
            /// The new record is requested under the parsed parent folder id with the new name. A
            /// null reply becomes a thrown exception, and no exception is caught here, so failures
            /// reach the caller.
            /// </summary>
            internal object ExecuteCreateFolder(ApiClient2 session)
            {
                List<AppGroup> companies = Bridge.GetCompanies(session, FilterFactory.Invoke(ProcoreInputBaseSettingsReader.Invoke(Input)), FeatureFlags.Read(80136) != 0);
                // The predicate is cached in PredicateCache on the first call and reused
                // afterwards.
                ApiClient2CurrentCompanySetter.Invoke(session, companies.First(PredicateCache ?? (PredicateCache = MatchesFolderType)));

                var created = session.Executor.FetchRecordInFolder(
                    IdParser.Call(IdValueProvider.Invoke(Input)),
                    NewFolderNameProvider.Invoke(Input),
                    IdParser.Call(ProcoreSubFoldersInputParentFolderIdReader.Invoke(Input)),
                    FeatureFlags.Read(80140) != 0,
                    FeatureFlags.Read(80144) != 0);
                if (created == null)
                {
                    throw ExceptionFactory.Call(StringTable2.Get(212245));
                }
                return new SuccessResult<bool>(FeatureFlags.Read(80148) != 0);
            }

            internal bool MatchesFolderType(AppGroup company)
            {
                return AppGroupIdReader.Invoke(company) == IdParser.Call(TargetIdProvider.Invoke(Input));
            }
        }

        private sealed class FolderNameClosure
        {
            public ProcoreBridge Bridge;
            public ProcoreBridge.GetFolderNameInput Input;
            public Func<AppGroup, bool> PredicateCache;

            /// <summary>
            /// The kind tests run in order and the first one that passes sets the name. If no test
            /// passes, the name stays empty and is still returned with the flag-based status.
            /// </summary>
            internal object ExecuteGetFolderName(ApiClient2 session)
            {
                string name = string.Empty;
                List<AppGroup> companies = Bridge.GetCompanies(session, FilterFactory.Invoke(ProcoreInputBaseSettingsReader.Invoke(Input)), FeatureFlags.Read(80152) != 0);
                ApiClient2CurrentCompanySetter.Invoke(session, companies.First(PredicateCache ?? (PredicateCache = MatchesFolderKind)));

                string kind = NameProvider.Invoke(Input);
                // This branch looks up a folder record by project and folder id and joins its name
                // onto a fixed prefix.
                if (FlagChecker.Call(kind, StringTable2.Get(88220)))
                {
                    string prefix = StringTable2.Get(316400);
                    FolderItem folder = session.Executor.FetchChildRecords(
                        IdParser.Call(FolderNameInputProjectIdReader.Invoke(Input)),
                        IdParser.Call(FolderNameInputFolderIdReader.Invoke(Input)),
                        FeatureFlags.Read(80156) != 0,
                        FeatureFlags.Read(80160) != 0);
                    // When no folder is found, DefaultPath.Value stands in for the name, so the
                    // prefix is still combined with a value.
                    string folderName = folder == null ? DefaultPath.Value : FolderItemNameReader.Invoke(folder);
                    name = SingletonHolder0849.Call(prefix, folderName);
                }
                else if (FlagChecker.Call(kind, StringTable2.Get(230889)))
                {
                    // When this check on the two ids passes, the name is the fixed table string
                    // itself and no contact lookup is made.
                    if (FlagChecker.Invoke(FolderNameInputProjectIdReader.Invoke(Input), FolderNameInputFolderIdReader.Invoke(Input)))
                    {
                        name = StringTable2.Get(230889);
                    }
                    else
                    {
                        // Otherwise the entry is looked up by project and folder id, and its
                        // drawing area name is appended to a fixed prefix.
                        var entry = session.Contacts.FindEntryById(
                            IdParser.Call(FolderNameInputProjectIdReader.Invoke(Input)),
                            IdParser.Call(FolderNameInputFolderIdReader.Invoke(Input)));
                        name = SingletonHolder0849.Call(StringTable2.Get(242738), DrawingAreaNameReader.Invoke(entry));
                    }
                }
                else if (FlagChecker.Call(kind, StringTable2.Get(73492)))
                {
                    name = StringTable2.Get(73492);
                }
                else if (FlagChecker.Call(kind, StringTable2.Get(73501)))
                {
                    name = StringTable2.Get(73501);
                }
                else if (FlagChecker.Call(kind, StringTable2.Get(73479)))
                {
                    // This branch reads an account record from session.Payments and falls back to
                    // DefaultPath.Value in the same way as the folder branch.
                    string prefix = StringTable2.Get(243476);
                    FolderItem item = session.Payments.FetchAccount(
                        IdParser.Call(FolderNameInputProjectIdReader.Invoke(Input)),
                        IdParser.Call(FolderNameInputFolderIdReader.Invoke(Input)));
                    string itemName = item == null ? DefaultPath.Value : FolderItemNameReader.Call(item);
                    name = SingletonHolder0849.Call(prefix, itemName);
                }

                return new NamedResult<bool, string>(FeatureFlags.Read(80164) != 0, name);
            }

            /// <summary>
            /// The match uses CompanyIdProvider rather than the target id provider used by the
            /// other closures.
            /// </summary>
            internal bool MatchesFolderKind(AppGroup company)
            {
                return AppGroupIdReader.Invoke(company) == IdParser.Call(CompanyIdProvider.Invoke(Input));
            }
        }

        private sealed class DrawingsClosure
        {
            public ProcoreBridge.GetDrawingsInput Input;

            /// <summary>
            /// No company is selected before the call. Any exception from the listing is caught,
            /// which leaves the empty list, the initial success value and a fixed error message.
            /// </summary>
            internal object ExecuteGetDrawings(ApiClient2 session)
            {
                List<DrawingRevision> drawings = DrawingRevisionListFactory.Call();
                bool success = FeatureFlags.Read(80168) != 0;
                string errorMessage = string.Empty;
                long? unset = null;
                bool? unsetFlag = null;
                try
                {
                    RemoteClient contacts = session.Contacts;
                    long projectId = GetDrawingsInputProjectIdReader.Invoke(Input);
                    long? areaId = GetDrawingsInputDrawingAreaIdReader.Invoke(Input);
                    long? drawingSetId = GetDrawingsInputDrawingSetIdReader.Invoke(Input);
                    // The same local is reset by reference before each copy, so firstOption and
                    // secondOption each take whatever value the resetter leaves in it.
                    NullableLongResetter.ResetNullableLong(ref unset);
                    long? firstOption = unset;
                    NullableLongResetter.ResetNullableLong(ref unset);
                    long? secondOption = unset;
                    NullableBoolResetter.ResetNullableBool(ref unsetFlag);
                    drawings = contacts.ListPages(projectId, areaId, firstOption, drawingSetId, secondOption, unsetFlag, FeatureFlags.Read(80172) != 0);
                    // Success is overwritten only after ListPages returns without throwing.
                    success = FeatureFlags.Read(80176) != 0;
                }
                catch (Exception)
                {
                    errorMessage = StringTable2.Get(316421);
                }

                // The file-to-pair delegate is stored on DelegateCache the first time, so later
                // calls reuse the same instance.
                Func<DrawingRevision, Pair<long, string>> toPair = DelegateCache.FileToIdNamePair;
                if (toPair == null)
                {
                    toPair = DelegateCache.Instance.ToFileIdNamePair;
                    DelegateCache.FileToIdNamePair = toPair;
                }
                return new ItemsResult<bool, IEnumerable<Pair<long, string>>, string>(success, drawings.Select(toPair), errorMessage);
            }
        }

        private sealed partial class GetDrawingSetsClosure
        {
            /// <summary>
            /// These fields hold the same roles as in CreateFolderClosure: the owning bridge, the
            /// request input and a lazily filled company predicate.
            /// </summary>
            public ProcoreBridge Bridge;
            public ProcoreBridge.GetDrawingSetsInput Input;
            public Func<AppGroup, bool> PredicateCache;
        }
    }
}
