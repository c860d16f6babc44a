/*
 * Finds the remote file entry that belongs to a local issue or submittal record, and decides
 * whether sync applies to the current device and destination. Both lookups follow the same path.
 * They read the connection's API client and its current project and fetch that project's records.
 * They choose one record by its URL-encoded title or by an id parsed from the index file's path.
 * They then search a folder taken from the given path, plus any subfolders it lists, for the first
 * entry tied to that record. Errors inside the lookups are logged through the class's logger and
 * end in a null result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;
using static App.AttachmentHandlerBase;
using Talnelia._360Sync.Platform.Extension;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        /// <summary>
        /// Tries the title match first and falls back to the index-file id only when the title
        /// finds nothing and an index file was given.
        /// </summary>
        FileEntry4 FindItem(ProcoreSyncConnection connection, Issue5 issue, SyncIndexFile indexFile, string path, Action<string> updateStatus)
        {
            try
            {
                // The closure carries the expected title and the chosen record, which its
                // predicates read later, so both fields must be set before each FirstOrDefault
                // call that uses them.
                var match = new ItemMatchClosure();
                // Without a client or a current project no query can run, so the method returns
                // ValueHolder.Value early instead of null.
                if (ProcoreApiClientReader.Invoke(connection) == null || ApiClient2CurrentProjectReader.Invoke(ProcoreApiClientReader.Invoke(connection)) == null)
                    return ValueHolder.Value;

                ProcoreDocumentClient client = ProcoreApiClientReader.Invoke(connection).Items;
                long projectId = Project2IdReader.Invoke(ApiClient2CurrentProjectReader.Invoke(ProcoreApiClientReader.Invoke(connection)));
                var filter = new RfiFilter();
                // Statuses and ball-in-court ids are set to the shared empty list, so neither list
                // adds a restriction through these setters.
                RfiFilterStatusesSetter.Invoke(filter, EmptyListProvider.Value);
                RfiFilterBallInCourtIdsSetter.Invoke(filter, EmptyListProvider.Value);
                BoolOptionSetter.Invoke(filter, FeatureFlags.GetValue(8112) != 0);
                List<Rfi> rfis = client.GetFiles(projectId, filter, FeatureFlags.GetValue(8116) != 0);

                // The title is URL-encoded before comparison, so MatchesExpectedValue compares
                // against the encoded form rather than the raw title.
                match.expectedValue = HttpHelpers.UrlEncode(Issue5TitleReader.Invoke(issue), FeatureFlags.GetValue(8120) != 0);
                match.referenceItem = rfis.FirstOrDefault(match.MatchesExpectedValue);

                if (match.referenceItem == null && indexFile != null)
                {
                    var idMatch = new EntryMatcher();
                    string id = DefaultPath.Value;
                    if (!StringNullOrEmptyChecker.Run(PathProvider2.Invoke(indexFile)))
                    {
                        // The id is either a part of the index path chosen from the position of a
                        // configured character, or the whole path when that position falls below a
                        // configured threshold.
                        int index = StringSearcher.Invoke(PathProvider2.Invoke(indexFile), (char)FeatureFlags.GetValue(8124));
                        id = index >= FeatureFlags.GetValue(8128)
                            ? InstanceHolder0688.Invoke(PathProvider2.Invoke(indexFile), FeatureFlags.GetValue(8132), index)
                            : PathProvider2.Invoke(indexFile);
                    }
                    // LookupValue.Run writes the parsed id into idMatch.expectedId through the ref
                    // argument, and the id match runs only when that parse succeeds.
                    if (!StringNullOrEmptyChecker.Run(id) && LookupValue.Run(id, ref idMatch.expectedId))
                    {
                        match.referenceItem = rfis.FirstOrDefault(idMatch.MatchesId);
                    }
                }

                if (match.referenceItem == null)
                    return ValueHolder.Value;

                string folder;
                // When the configured character is absent, the whole path is used as the folder;
                // otherwise one configured element of the split path is used.
                if (!path.Contains((char)FeatureFlags.GetValue(8136)))
                {
                    folder = path;
                }
                else
                {
                    char[] separators = CharArrayFactory.CreateArray(FeatureFlags.GetValue(8140));
                    separators[FeatureFlags.GetValue(8144)] = (char)FeatureFlags.GetValue(8148);
                    folder = StringSplitter.Invoke(path, separators)[FeatureFlags.GetValue(8152)];
                }

                var folders = new List<string>();
                folders.Add(folder);
                // Listing subfolders is best effort, so if it fails only the base folder is
                // searched.
                try
                {
                    string[] subFolders = connection.ListFileNames(folder, null, FeatureFlags.GetValue(8156) != 0, FeatureFlags.GetValue(8160) != 0);
                    folders.AddRange(subFolders);
                }
                catch { }

                // The base folder is searched first. The first matching entry wins, and a failure
                // in one folder moves on to the next.
                foreach (string current in folders)
                {
                    try
                    {
                        FileEntry4[] entries = connection.GetFileItems(current, null, FeatureFlags.GetValue(8164) != 0, FeatureFlags.GetValue(8168) != 0);
                        FileEntry4 entry = entries.FirstOrDefault(match.HasMatchingReference);
                        if (entry != null)
                        {
                            // Status is reported only when a matching entry is found.
                            updateStatus(StringTable2.GetString(42934));
                            return entry;
                        }
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                // Any other failure is logged at info level and the method falls through to return
                // null.
                InfoFormatWriter.Invoke(logger, StringTable2.GetString(43043), ExceptionMessageGetter.Invoke(ex));
            }
            return null;
        }

        /// <summary>
        /// Returns the handler's connection-type comparison only when all of these hold: the device
        /// config forces sync while ignoring metadata, the destination meets the configured
        /// requirement, the destination casts to a connection of the configured type, and the item
        /// casts to a handler. In every other case it returns a configured default.
        /// </summary>
        bool IsSyncSupported()
        {
            if (ForceSyncIgnoreMetadataReader.Invoke(SyncConfigurationReader.Invoke(device)))
            {
                if (FlagChecker.Run(FolderInfoDestinationReader.Invoke(Context).IntegrationName,
                    RequirementConverter.Run((IntegrationExtensions.Requirements)FeatureFlags.GetValue(8192))))
                {
                    ProcoreSyncConnection connection = CarrierCast.AsCarrier(FolderInfoDestinationReader.Invoke(Context));
                    if (connection != null && (int)ProcoreSyncConnectionConnectionTypeReader.Invoke(connection) == FeatureFlags.GetValue(8196))
                    {
                        AttachmentHandlerBase handler = HandlerSafeCaster.AsHandler(ItemRef2.Invoke(Context));
                        if (handler != null)
                        {
                            return (int)HandlerConnectionTypeReader.Invoke(handler) == FeatureFlags.GetValue(8200);
                        }
                    }
                }
            }
            return FeatureFlags.GetValue(8204) != 0;
        }

        /// <summary>
        /// Uses the reverse order of FindItem: it tries the index-file id first and the encoded
        /// title second.
        /// </summary>
        FileEntry4 FindItemByContext(ProcoreSyncConnection connection, Submittal2 submittal, SyncIndexFile indexFile, string path, Action<string> updateStatus)
        {
            var match = new ContextClosure();
            match.referenceKey = submittal;
            try
            {
                if (ProcoreApiClientReader.Invoke(connection) == null || ApiClient2CurrentProjectReader.Invoke(ProcoreApiClientReader.Invoke(connection)) == null)
                    return ValueHolder.Value;

                List<Submittal> submittals = ProcoreApiClientReader.Invoke(connection).Invoices.FetchRecordDetails(
                    Project2IdReader.Invoke(ApiClient2CurrentProjectReader.Invoke(ProcoreApiClientReader.Invoke(connection))),
                    FeatureFlags.GetValue(8328) != 0,
                    FeatureFlags.GetValue(8332) != 0,
                    null,
                    EmptyListProvider.Value);
                // The record is seeded with ManagerHolder.Manager. If the id branch below does not
                // run, the title lookup then runs only when that seed is null.
                match.referenceValue = ManagerHolder.Manager;

                if (indexFile != null && !StringNullOrEmptyChecker.Run(PathProvider2.Invoke(indexFile)))
                {
                    var idMatch = new IdValueClosure();
                    int index = StringSearcher.Invoke(PathProvider2.Invoke(indexFile), (char)FeatureFlags.GetValue(8336));
                    string id = index >= FeatureFlags.GetValue(8340)
                        ? InstanceHolder0688.Invoke(PathProvider2.Invoke(indexFile), FeatureFlags.GetValue(8344), index)
                        : PathProvider2.Invoke(indexFile);
                    // A failed parse or an empty id leaves the seeded value in place. A parsed id
                    // that matches no submittal sets it to null, which enables the title lookup.
                    if (!StringNullOrEmptyChecker.Run(id) && LookupValue.Run(id, ref idMatch.expectedIdValue))
                    {
                        match.referenceValue = submittals.FirstOrDefault(idMatch.MatchesIdValue);
                    }
                }

                if (match.referenceValue == null)
                {
                    // The lookup reaches the submittal through its reference to match and writes
                    // its result back into match, so the later checks see it.
                    var lookup = new EntryClosure();
                    lookup.referenceClosure = match;
                    lookup.lookupValue = HttpHelpers.UrlEncode(SubmittalTitleSource.Invoke(lookup.referenceClosure.referenceKey), FeatureFlags.GetValue(8348) != 0);
                    lookup.referenceClosure.referenceValue = submittals.FirstOrDefault(lookup.IsReferenceLookupMatch);
                }

                if (match.referenceValue == null)
                    return ValueHolder.Value;

                string folder;
                // Derives the folder in the same way as FindItem, but with its own configured
                // values.
                if (!path.Contains((char)FeatureFlags.GetValue(8352)))
                {
                    folder = path;
                }
                else
                {
                    char[] separators = CharArrayFactory.CreateArray(FeatureFlags.GetValue(8356));
                    separators[FeatureFlags.GetValue(8360)] = (char)FeatureFlags.GetValue(8364);
                    folder = StringSplitter.Invoke(path, separators)[FeatureFlags.GetValue(8368)];
                }

                var folders = new List<string>();
                folders.Add(folder);
                // A failure here leaves only the base folder to search.
                try
                {
                    string[] subFolders = connection.ListFileNames(folder, null, FeatureFlags.GetValue(8372) != 0, FeatureFlags.GetValue(8376) != 0);
                    folders.AddRange(subFolders);
                }
                catch { }

                foreach (string current in folders)
                {
                    try
                    {
                        FileEntry4[] entries = connection.GetFileItems(current, null, FeatureFlags.GetValue(8380) != 0, FeatureFlags.GetValue(8384) != 0);
                        // MatchesReferenceValue tests each entry against the submittal chosen
                        // above.
                        FileEntry4 entry = entries.FirstOrDefault(match.MatchesReferenceValue);
                        if (entry != null)
                        {
                            updateStatus(StringTable2.GetString(43745));
                            return entry;
                        }
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and the method returns null, as FindItem does.
                InfoFormatWriter.Invoke(logger, StringTable2.GetString(43879), ExceptionMessageGetter.Invoke(ex));
            }
            return null;
        }
    }
}
