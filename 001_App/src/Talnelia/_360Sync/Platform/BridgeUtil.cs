using Talnelia._360Sync.Platform.Extension;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http;
using ConnectionResult.Enums;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.Connectivity.WebServicesTools;
using Talnelia._360Sync.WindowsSync;
using System.ServiceModel.Security;

namespace Talnelia._360Sync.Platform
{
    public class BridgeUtil
    {
        /// <summary>
        /// Adds or updates a connection in the connections dictionary. If the connection is null, it returns a failed result.
        /// </summary>
        /// <typeparam name="T">The type of the connection (e.g., VaultConnection, SCMConnection).</typeparam>
        /// <param name="connections">The dictionary of existing connections.</param>
        /// <param name="connectionId">The ID of the connection to add or update.</param>
        /// <param name="connection">The connection object to add or update.</param>
        /// <param name="isUserInvalid">Indicates if the credentials are invalid.</param>
        /// <returns>A result indicating whether the operation was successful or not.</returns>
        public static UpsertConnectionResult UpsertConnection<T>(Dictionary<string, T> connections, string connectionId, IIntegrationConnection connection, bool isUserInvalid = false)
        {
            // A missing wrapper and a wrapper with no inner connection are treated alike, and the
            // dictionary is left untouched in both cases.
            if (connection == null || connection.Connection == null)
            {
                if (isUserInvalid)
                {
                    UpsertConnectionResult result = UpsertConnectionResult.Failed();
                    result.WithExtraInformation("isUserInvalid", true)
                        .WithError(ErrorCodes.InvalidCredentials);
                    return result;
                }
                else
                {
                    // This branch still marks isUserInvalid as true but attaches no error code, so
                    // callers can only tell the two failures apart by the error.
                    UpsertConnectionResult result = UpsertConnectionResult.Failed();
                    result.WithExtraInformation("isUserInvalid", true);
                    return result;
                }
            }

            // The cast throws InvalidCastException if the inner connection is not a T, before the
            // dictionary changes.
            T updatedConnection = (T)connection.Connection;
            // The indexer replaces any existing entry for the same id rather than throwing on a
            // duplicate key.
            connections[connectionId] = updatedConnection;

            UpsertConnectionResult connectionResult = new UpsertConnectionResult { Success = true };
            connectionResult.WithExtraInformation("isUserInvalid", false);
            return connectionResult;
        }

        /// <summary>
        /// Creates a connection and stores it under connectionId (replacing one kept there); a
        /// failure to create it is returned as a failed result carrying its message.
        /// </summary>
        public static UpsertConnectionResult UpsertConnection<T>(Dictionary<string, T> connections, string connectionId, Func<T> createConnection, bool isUserInvalid = false)
            => UpsertConnection(connections, connectionId, id => createConnection(), isUserInvalid);

        /// <summary>Same, with the connection made from connectionId.</summary>
        public static UpsertConnectionResult UpsertConnection<T>(Dictionary<string, T> connections, string connectionId, Func<string, T> createConnection, bool isUserInvalid = false)
        {
            try
            {
                connections[connectionId] = createConnection(connectionId);
                return new UpsertConnectionResult { Success = true };
            }
            catch (Exception e)
            {
                return new UpsertConnectionResult { Success = false, DoNotAttemptReason = e.Message };
            }
        }

        /// <summary>The key a bridge keeps a connection under: its connection id.</summary>
        public static string GetConnectionKey(IConnectionSettings settings) => settings.ConnectionId;

        /// <summary>Connects again, replacing the kept connection.</summary>
        public static UpsertConnectionResult ResetConnection(Talnelia._360Sync.WindowsSync.Bridge.EndPoints.AzureBlobBridge bridge, CloudStorageConnectionSettings settings)
            => bridge.UpsertConnection(settings);

        /// <summary>
        /// Executes the given action with a connection, optionally reconnecting once if a dispose error occurs.
        /// </summary>
        /// <typeparam name="TSettings">The type of the connection settings.</typeparam>
        /// <typeparam name="TConnection">The type of the connection.</typeparam>
        /// <param name="connections">The dictionary of existing connections.</param>
        /// <param name="settings">The connection settings.</param>
        /// <param name="upsertConnection">The function to upsert the connection.</param>
        /// <param name="action">The action to perform with the connection.</param>
        /// <param name="reconnectOnceOnDisposeError">Whether to reconnect once if a dispose error occurs.</param>
        /// <returns>The result of the action.</returns>
        public static object WithConnection<TSettings, TConnection>(Dictionary<string, TConnection> connections, TSettings settings, Func<TSettings, UpsertConnectionResult> upsertConnection, Func<TConnection, object> action, bool reconnectOnceOnDisposeError = true) where TSettings : IConnectionSettings
        {
            // A connection is only created when none is cached, so a stale cached one is reused
            // until the action fails.
            if (!connections.ContainsKey(settings.ConnectionId))
            {
                // Relies on UpsertConnectionResult converting to bool; on failure an empty
                // ConnectionResult is returned instead of running the action.
                if (!upsertConnection(settings))
                {
                    return new ConnectionResult<bool>();
                }
            }

            try
            {
                return action(connections[settings.ConnectionId]);
            }
            catch (Exception e)
            {
                if (reconnectOnceOnDisposeError)
                {
                    // The full exception text, including inner exceptions and stack, is searched,
                    // so a disposed object deep in the chain still triggers a reconnect.
                    if (ShouldReconnect(e.ToString()))
                    {
                        // Dropping the cached entry forces the recursive call to upsert a fresh
                        // connection; passing false caps this at one retry, so a second failure is
                        // rethrown.
                        connections.Remove(settings.ConnectionId);
                        return WithConnection(connections, settings, upsertConnection, action, false);
                    }
                }

                // Any other error, or a failure on the retry, propagates with its original stack.
                throw;
            }
        }

        internal static bool ShouldReconnect(string errorMessage)
        {
            string lowerCaseErrorMessage = errorMessage.ToLower();
            // Matching is case-insensitive because the text is lowered first; the second check
            // already covers any text naming ObjectDisposedException.
            if (lowerCaseErrorMessage.Contains("cannot access a disposed object")
                && lowerCaseErrorMessage.Contains("webserviceclientinfo"))
            {
                return true;
            }

            if (lowerCaseErrorMessage.Contains("objectdisposedexception"))
            {
                return true;
            }

            return false;
        }

        #region BCF Sync

        internal static void SendPayloadRequest(object message)
        {
            // The task is not awaited, so the caller never sees the result and failures only reach
            // the console.
            SendRequestAsync<bool>(Path.Combine(Cloud.CloudSyncerHost, "IntegrationsAPI/") + "LogMessage", HttpMethod.Post, message);
        }

        internal static void SendFileSyncRequest(FileSync.ExecutionResult executionResult)
        {
            SendRequestAsync<bool>(Path.Combine(Cloud.CloudSyncerHost, "IntegrationsAPI/") + "NotifyFileSyncExecution", HttpMethod.Post, executionResult);
        }

        #endregion


        public static async Task<T> SendRequestAsync<T>(string url, HttpMethod method, object payload = null)
        {
            try
            {
                // A new client is created per request and never disposed.
                HttpClient client = new HttpClient();

                using (HttpRequestMessage request = new HttpRequestMessage(method, url))
                {
                    // add payload to request if any
                    if (payload != null)
                    {
                        StringContent stringContent = new StringContent(JsonConvert.SerializeObject(payload), Encoding.UTF8, "application/json");

                        request.Content = stringContent;
                    }

                    HttpResponseMessage response = await client.SendAsync(request);

                    if (response.IsSuccessStatusCode)
                    {
                        string readContentAsync = await response.Content.ReadAsStringAsync();

                        // A success body that is empty or not valid JSON for T makes this throw,
                        // which the catch below turns into default(T).
                        var result = JsonConvert.DeserializeObject<T>(readContentAsync);

                        return result;
                    }

                    Console.WriteLine(string.Format("BridgeUtil.SendRequestAsync: request failed with {0} {1}", response.StatusCode, response.ReasonPhrase));

                    // Non-success statuses yield default(T), false for bool, so callers cannot
                    // tell a failure from a genuine false.
                    return default(T);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("BridgeUtil.SendRequestAsync: " + e.Message);

                return default(T);
            }
        }
    }
}
