/*
 * Keeps Vault connection handles in a dictionary keyed by each settings object's key, and runs
 * folder and lifecycle-state queries through a domain runner chosen by the settings' Vault
 * version. UpsertConnection and ResetConnection first test a connection attempt on a new
 * VaultDataSource. On failure they return a result carrying the error text; otherwise they store a
 * handle through BridgeUtil. GetSubFolders and GetLifecycleStates go through ExecuteWithRunner,
 * which connects on demand, finds the runner and can release it and call itself again after a
 * reconnect-type failure. GenerateAdditionalData turns the additional-data options into one
 * escaped, joined string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;
using Talnelia._360Sync.Platform.DataSources;
using Talnelia._360Sync.WindowsSync.EndPoints;
using Autodesk.Vault.Abstractions;
using VaultLifecycleState = Autodesk.Vault.Abstractions.VaultLifecycleState;

namespace Talnelia._360Sync.Platform
{
    public class VaultBridge
    {
        /// <summary>
        /// Handles keyed by SettingsKeyReader's value for the settings. Connect, reset and
        /// ExecuteWithRunner all read or change this map, so one key maps to at most one handle.
        /// </summary>
        private Dictionary<string, VaultConnectionHandle> connections;
        /// <summary>
        /// Replaced by every UpsertConnection and ResetConnection call, so it holds the data source
        /// from the latest of those calls.
        /// </summary>
        private VaultDataSource currentDataSource;

        public VaultBridge()
        {
            connections = new Dictionary<string, VaultConnectionHandle>();
        }

        /// <summary>
        /// Adds or updates the handle for these settings. If the attempt check fails, the
        /// dictionary is not touched and the caller gets a result whose message is the check's
        /// error text.
        /// </summary>
        public UpsertConnectionResult UpsertConnection(VaultConnectionSettings settings)
        {
            VaultDataSource dataSource = new VaultDataSource(settings);
            currentDataSource = dataSource;
            string error;
            // The check runs before any dictionary change, so a failed attempt leaves an existing
            // handle for the same key in place.
            if (!VaultConnectionAttemptChecker.Invoke(dataSource, Knoll.Create(), null, out error))
            {
                UpsertConnectionResult result = UpsertConnectionResultFactory.Create();
                UpsertConnectionResultSuccessSetter.Invoke(result, FeatureFlags.GetValue(20944) != 0);
                ResultMessageSetter.Invoke(result, error);
                return result;
            }
            // BridgeUtil receives the map, the key and a freshly initialized handle. The flags
            // passed here come from FeatureFlags rather than being fixed in this class.
            return BridgeUtil.UpsertConnection<VaultConnectionHandle>(
                connections,
                SettingsKeyReader.Invoke(settings),
                VaultConnectionInitializer.Invoke(dataSource, FeatureFlags.GetValue(20948) != 0),
                FeatureFlags.GetValue(20952) != 0);
        }

        /// <summary>
        /// Like UpsertConnection, but it forces a fresh handle. After a passing check, it notifies
        /// the runner for this version and key, drops the old handle, then upserts the new one.
        /// </summary>
        public UpsertConnectionResult ResetConnection(VaultConnectionSettings settings)
        {
            VaultDataSource dataSource = new VaultDataSource(settings);
            currentDataSource = dataSource;
            string error;
            if (!VaultConnectionAttemptChecker.Invoke(dataSource, Knoll.Create(), null, out error))
            {
                UpsertConnectionResult result = UpsertConnectionResultFactory.Create();
                UpsertConnectionResultSuccessSetter.Invoke(result, FeatureFlags.GetValue(20956) != 0);
                ResultMessageSetter.Invoke(result, error);
                return result;
            }
            VaultDataSource.SendToRunner(VaultVersionReader.Invoke(settings).ToString(), SettingsKeyReader.Invoke(settings));
            // Removing the key first means the upsert below always inserts into an empty slot
            // instead of possibly keeping the stale handle.
            ConnectionRemover.Invoke(connections, SettingsKeyReader.Invoke(settings));
            return BridgeUtil.UpsertConnection<VaultConnectionHandle>(
                connections,
                SettingsKeyReader.Invoke(settings),
                VaultConnectionInitializer.Invoke(dataSource, FeatureFlags.GetValue(20960) != 0),
                FeatureFlags.GetValue(20964) != 0);
        }

        /// <summary>
        /// Lists the child folders of the parent id in the input, using the input's settings for
        /// both the connection and the key passed to the reader.
        /// </summary>
        public object GetSubFolders(GetSubFoldersInput input)
        {
            return ExecuteWithRunner(
                GetSubFoldersInputSettingsReader.Invoke(input),
                (runner, storageContext) =>
                {
                    List<VaultFolderDto> folders = SubFolderReader.Invoke(
                        runner,
                        SettingsKeyReader.Invoke(GetSubFoldersInputSettingsReader.Invoke(input)),
                        GetSubFoldersInputParentFolderIdReader.Invoke(input));
                    // A null reply becomes an empty list, so the Select below never runs on null
                    // and the caller gets an empty node list.
                    if (folders == null)
                    {
                        folders = FolderListFactory.Create();
                    }
                    List<VaultFolderNode> nodes = folders.Select(folder => ToFolderNode(folder)).ToList();
                    return new Result<bool, List<VaultFolderNode>>(FeatureFlags.GetValue(79460) != 0, nodes);
                },
                FeatureFlags.GetValue(20968) != 0);
        }

        /// <summary>
        /// Reads the lifecycle states for these settings through VaultFileSyncIntegration and maps
        /// each state to a name, a wrapped definition id and a display text.
        /// </summary>
        public object GetLifecycleStates(VaultConnectionSettings settings)
        {
            return ExecuteWithRunner(
                settings,
                (runner, storageContext) =>
                {
                    List<VaultLifecycleState> states = VaultFileSyncIntegration.GetLifecycleStates(runner, storageContext, settings);
                    return new Result<bool, List<LifecycleStateInfo<string, string, string>>>(
                        FeatureFlags.GetValue(79464) != 0,
                        states.Select(state => ToLifecycleTuple(state)).ToList());
                },
                FeatureFlags.GetValue(20972) != 0);
        }

        /// <summary>
        /// Parsing is left entirely to VaultFileSyncIntegration; no checks are made here.
        /// </summary>
        public object ParseAdditionalData(string additionalData)
        {
            return VaultFileSyncIntegration.ParseAdditionalData(additionalData);
        }

        /// <summary>
        /// Builds two groups of values, with array sizes and slot indices taken from FeatureFlags.
        /// The first group holds the released-only flag and the escaped, joined selected lifecycle
        /// states. The second group holds the delete-unconditionally flag. Each group is joined,
        /// and then the groups are escaped and joined again with the same separator. Text inside
        /// the lifecycle list is therefore escaped twice.
        /// </summary>
        public string GenerateAdditionalData(VaultAdditionalData data)
        {
            string[] firstValues = StringArrayFactory.CreateStringArray(FeatureFlags.GetValue(20976));
            bool flag = ReleasedOnlyReader.Invoke(data);
            firstValues[FeatureFlags.GetValue(20980)] = ReferenceBoolReader.Convert(ref flag);
            firstValues[FeatureFlags.GetValue(20984)] = IntegrationBuilder.Escape(
                TextJoiner.Create(StringTable2.Get(48177), VaultAdditionalDataSelectedLifecycleStatesReader.Invoke(data)));
            string firstPart = TextJoiner.Create(StringTable2.Get(56519), firstValues);

            string[] secondValues = StringArrayFactory.CreateStringArray(FeatureFlags.GetValue(20988));
            flag = DeleteUnconditionallyReader.Invoke(data);
            secondValues[FeatureFlags.GetValue(20992)] = ReferenceBoolReader.Convert(ref flag);
            string secondPart = TextJoiner.Create(StringTable2.Get(56519), secondValues);

            string[] parts = StringArrayFactory.CreateStringArray(FeatureFlags.GetValue(20996));
            parts[FeatureFlags.GetValue(21000)] = firstPart;
            parts[FeatureFlags.GetValue(21004)] = secondPart;

            return StringSequenceJoiner.Create(StringTable2.Get(56519), parts.Select(value => IntegrationBuilder.Escape(value)));
        }

        /// <summary>
        /// Any exception inside the try block, including the missing-handle throw, ends in the
        /// catch. There it either retries or becomes a failure result with the exception message,
        /// so callers get a result object rather than an exception.
        /// </summary>
        private object ExecuteWithRunner(VaultConnectionSettings settings, Func<VaultDomainRunner, object, object> action, bool retryOnReconnect = true)
        {
            try
            {
                // Connects on demand when no handle exists for this key. If that upsert fails, the
                // method stops before looking up a runner.
                if (!KeyPresence.Invoke(connections, SettingsKeyReader.Invoke(settings)))
                {
                    if (!UpsertResultChecker.Invoke(VaultConnectionUpserter.Create(this, settings)))
                    {
                        return new SuccessResult<bool>(FeatureFlags.GetValue(21012) != 0);
                    }
                }

                VaultConnectionSettings.VaultVersion version = VaultVersionReader.Invoke(settings);
                VaultDomainRunner runner = VaultDataSource.GetDomainRunner(version.ToString());
                // A version with no runner is logged and reported as a failure carrying a fixed
                // message.
                if (runner == null)
                {
                    WarningLogger.Invoke(Program.AppLogger, OneValueFormatter.Create(StringTable2.Get(111302), VaultVersionReader.Invoke(settings)));
                    return new OperationResult4<bool, string>(FeatureFlags.GetValue(21016) != 0, StringTable2.Get(111403));
                }

                VaultConnectionHandle handle = default;
                if (!DictionaryValueTryGetter.Invoke(connections, SettingsKeyReader.Invoke(settings), ref handle))
                {
                    // This throw is caught by the catch below, so it is logged and returned as a
                    // failure unless its message passes ShouldReconnect.
                    throw ExceptionFactory.Create(StringTable2.Get(111462));
                }
                return VaultDomainRunnerActionInvoker.Invoke(action, runner, handle);
            }
            catch (Exception ex)
            {
                // Releasing the runner for this version makes the recursive call fetch a new one.
                // The retry flag for that call comes from FeatureFlags and controls whether it may
                // retry again.
                if (retryOnReconnect && BridgeUtil.ShouldReconnect(ExceptionMessageGetter.Invoke(ex)))
                {
                    VaultConnectionSettings.VaultVersion version = VaultVersionReader.Invoke(settings);
                    VaultDataSource.ReleaseDomainRunner(version.ToString());
                    return ExecuteWithRunner(settings, action, FeatureFlags.GetValue(21020) != 0);
                }
                WarningLogger.Invoke(Program.AppLogger, SingletonHolder0849.Create(StringTable2.Get(111559), ExceptionMessageGetter.Invoke(ex)));
                return new OperationResult4<bool, string>(FeatureFlags.GetValue(21024) != 0, ExceptionMessageGetter.Invoke(ex));
            }
        }

        /// <summary>
        /// Copies the folder's id, name and full path into a node. The numeric id is passed through
        /// ExpiryWrapper to fill the string Id.
        /// </summary>
        private static VaultFolderNode ToFolderNode(VaultFolderDto folder)
        {
            VaultFolderNode node = new VaultFolderNode();
            long id = VaultFolderIdReader.Invoke(folder);
            node.Id = ExpiryWrapper.Create(ref id);
            node.Text = VaultFolderDtoNameReader.Invoke(folder);
            node.FullPath = VaultFolderDtoFullPathReader.Invoke(folder);
            return node;
        }

        private static LifecycleStateInfo<string, string, string> ToLifecycleTuple(VaultLifecycleState state)
        {
            string name = LifecycleNameReader.Invoke(state);
            long id = VaultLifecycleStateLifecycleDefinitionIdReader.Invoke(state);
            return new LifecycleStateInfo<string, string, string>(name, ExpiryWrapper.Create(ref id), VaultLifecycleStateDisplayTextReader.Invoke(state));
        }

        private sealed class VaultFolderNode
        {
            public string Id { get; set; }

            public string Text { get; set; }

            public string FullPath { get; set; }
        }

        /// <summary>
        /// Request body for GetSubFolders: the connection settings plus the parent folder id whose
        /// children are listed.
        /// </summary>
        public class GetSubFoldersInput
        {
            public VaultConnectionSettings Settings { get; set; }

            public string ParentFolderId { get; set; }
        }
    }
}
