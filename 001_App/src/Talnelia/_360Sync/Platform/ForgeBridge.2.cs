/*
 * Defines the input shapes for ForgeBridge calls, keeps one client per ConnectionId, runs user
 * permission checks over a shared connection and supplies a generic retry loop. Each input carries
 * connection settings and an IsTeam flag, which selects accountConnectionCache when true and
 * integrationConnectionCache otherwise. A permission check wraps its input in a small context
 * object and passes one of that object's methods as the action to RunWithConnection.
 * RunWithConnection gives BridgeUtil.WithConnection the chosen cache, the settings, a factory that
 * calls UpsertConnection and that action. RetryIf repeats a call with a fixed delay until it
 * succeeds, the predicate rejects the error or the attempts run out.
 */
using System;
using System.Net.Http;
using System.Threading;
using Newtonsoft.Json.Linq;
using RalnoTo;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using App;
namespace Talnelia._360Sync.Platform
{
    public partial class ForgeBridge
    {
        #region Types

        /// <summary>
        /// Shared input for all six permission checks; Settings and IsTeam pick the connection, and
        /// the whole object is handed to the check's context object.
        /// </summary>
        public class UserPermissionCheck
        {
            public Bim360ConnectionSettings Settings { get; set; }
            public bool IsTeam { get; set; }
            public string ProjectId { get; set; }
            public string HubId { get; set; }
        }

        /// <summary>
        /// Built internally by GetOrCreateConnection and by the factory in RunWithConnection, so
        /// IsTeam here always matches the cache being filled.
        /// </summary>
        public class UpsertConnectionInput
        {
            public Bim360ConnectionSettings Settings { get; set; }
            public bool IsTeam { get; set; }
        }

        public class GetHubsInput
        {
            public Bim360ConnectionSettings Settings { get; set; }
            public bool IsTeam { get; set; }
            public bool IsPublishModel { get; set; }
        }

        public class GetProjectsInput
        {
            public Bim360ConnectionSettings Settings { get; set; }
            public bool IsTeam { get; set; }
            public string HubId { get; set; }
        }

        public class GetProjectsByIdInput
        {
            public Bim360ConnectionSettings Settings { get; set; }
            public bool IsTeam { get; set; }
            public string HubId { get; set; }
            public string ProjectId { get; set; }
        }

        public class GetSubItemsInput
        {
            public Bim360ConnectionSettings Settings { get; set; }
            public bool IsTeam { get; set; }
            public bool IsPublishModel { get; set; }
            public string HubId { get; set; }
            public string ProjectId { get; set; }
            public string ParentFolderId { get; set; }
            public string SelectedFolderId { get; set; }
        }

        public class CreateFolderInput
        {
            public Bim360ConnectionSettings Settings { get; set; }
            public bool IsTeam { get; set; }
            public string ProjectId { get; set; }
            public string ParentFolderId { get; set; }
            public string Name { get; set; }
        }

        public class CreateProjectInput
        {
            public Bim360ConnectionSettings Settings { get; set; }
            public bool IsTeam { get; set; }
            public string HubId { get; set; }
            public string DestinationProjectName { get; set; }
            public string TemplateId { get; set; }
            public string JobNumber { get; set; }
            public string AddressLine1 { get; set; }
            public string City { get; set; }
            public string StateOrProvince { get; set; }
            public string PostalCode { get; set; }
            public string Country { get; set; }
            public bool IsSandbox { get; set; }
            public bool UseLongCommonNamingConvention { get; set; }
            public string Description { get; set; }
            public string Timezone { get; set; }
        }

        public class GetProjectTemplatesInput
        {
            public Bim360ConnectionSettings Settings { get; set; }
            public bool IsTeam { get; set; }
            public string HubId { get; set; }
        }

        public partial class GetItemNameInput
        {
            /// <summary>
            /// Has no accessor in this part of the partial class, so it is reachable only from
            /// other parts of GetItemNameInput.
            /// </summary>
            private string itemId;

            public Bim360ConnectionSettings Settings { get; set; }
            public bool IsTeam { get; set; }
            public string HubId { get; set; }
            public string ProjectId { get; set; }
            public string FolderId { get; set; }

        }
        #endregion

        #region Connections

        /// <summary>
        /// Returns the cached client for settings.ConnectionId, creating it on first use. The key is
        /// the ConnectionId alone, so other fields in settings are ignored once an entry exists.
        /// Returns null only when UpsertConnection returns null.
        /// </summary>
        private DocumentClient3 GetOrCreateConnection(Bim360ConnectionSettings settings, bool isTeam) {
            // Team and non-team clients live in separate caches. The same ConnectionId can therefore
            // hold one connection in each.
            var connections = isTeam ? accountConnectionCache : integrationConnectionCache;
            var connectionId = settings.ConnectionId;
            // Only the ID is tested, so a cached client is reused even when the other settings
            // fields have changed since it was created.
            if (!connections.ContainsKey(connectionId)) {
                var connectInput = new UpsertConnectionInput();
                connectInput.Settings = settings;
                connectInput.IsTeam = isTeam;
                // The indexer below is used with no second check, so this relies on
                // UpsertConnection storing the client under connectionId in the same cache as the
                // one chosen above.
                var connectRes = UpsertConnection(connectInput);
                // A null result is passed straight to the caller and the cache is left as it was.
                if (connectRes == null) {
                    return null;
                }
            }
            return connections[connectionId];
        }

        /// <summary>
        /// The factory's isTeam matches the cache chosen here, so a client created on demand lands
        /// in the cache that is then searched; the result is whatever WithConnection returns, typed
        /// as object.
        /// </summary>
        private object RunWithConnection(Bim360ConnectionSettings settings, bool isTeam, Func<DocumentClient3, object> action) {
            return BridgeUtil.WithConnection<Bim360ConnectionSettings, DocumentClient3>(isTeam ? accountConnectionCache : integrationConnectionCache, settings,
                (connectionSettings) => UpsertConnection(new UpsertConnectionInput { Settings = connectionSettings, IsTeam = isTeam }), action, true);
        }

        #endregion

        #region Catalog

        public object CheckUserRFIPermission(UserPermissionCheck input) {
            // A new context object is created on each call, so the input travels with the action
            // instead of through shared fields.
            return RunWithConnection(input.Settings, input.IsTeam,
                new RfiPermissionContext { Input = input }.CheckUpdateAccess);
        }
        
        public object CheckUserPhotosPermission(UserPermissionCheck input) {
            return RunWithConnection(input.Settings, input.IsTeam,
                new DeletePermissionClosure { Input = input }.CheckDeleteAccess);
        }
        
        public bool CheckUserSheetPermission(UserPermissionCheck input) {
            // Unboxing to bool throws if the connection step yields null or a non-bool value, for
            // example when UpsertConnection fails.
            return (bool)RunWithConnection(input.Settings, input.IsTeam,
                new ListPermissionClosure { Input = input }.CheckListAccess);
        }
        
        public object CheckUserContractPermission(UserPermissionCheck input) {
            return RunWithConnection(input.Settings, input.IsTeam,
                new ContractPermissionContext { Input = input }.CheckRoleAccess);
        }
        
        public object CheckUserBudgetPermission(UserPermissionCheck input) {
            return RunWithConnection(input.Settings, input.IsTeam,
                new BudgetPermissionContext { Input = input }.CheckFileAccess);
        }

        public object CheckUserDocumentsPermission(UserPermissionCheck input) {
            return RunWithConnection(input.Settings, input.IsTeam,
                new DocumentsPermissionContext { Input = input }.CheckMemberAccess);
        }

        #endregion

        #region Utility methods

        /// <summary>
        /// With the defaults, a call that keeps failing with retryable errors runs 5 times, sleeps
        /// 4 times for 10 seconds each (40 seconds in all) and then rethrows the fifth exception.
        /// </summary>
        public static T RetryIf<T>(Func<T> action, Func<Exception, bool> shouldRetry, int maxAttempts = 5, int delayMilliseconds = 10000) {
            var attempt = 0;
            while (true) {
                try {
                    return action();
                } catch (Exception ex) {
                    attempt += 1;
                    // shouldRetry is called on every failure, including the last, before the
                    // attempt limit is checked; a maxAttempts of 1 or less means a single call
                    // with no retry.
                    if (shouldRetry(ex) && attempt < maxAttempts) {
                        // Blocks the calling thread for the whole delay, because no async wait is
                        // used.
                        System.Threading.Thread.Sleep(delayMilliseconds);
                        continue;
                    } else {
                        // A bare throw rethrows the caught exception with its original stack
                        // trace, not a wrapped copy.
                        throw;
                    }
                }
            }
        }

        #endregion
    }
}
