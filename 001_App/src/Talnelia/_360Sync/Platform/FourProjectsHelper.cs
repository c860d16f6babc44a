using System.Collections.Generic;
using System.Linq;
using Talnelia._360Sync.WindowsSync;

namespace Talnelia._360Sync.Platform
{
    /// <summary>
    /// The connections a sync run works with: all the settings' connections, and the
    /// non-Windows endpoints of the run's mappings.
    /// </summary>
    public static class FourProjectsHelper
    {
        /// <summary>
        /// How a mapping ended, summed up from its folders; Failed is 0.
        /// </summary>
        public enum MappingStatus
        {
            Failed,
            Success,
            Descoped
        }

        internal static class FourPSync
        {
            internal static List<List<IConnectionSettings>> GetAllIntegrationConnections()
            {
                return Program.RetrieveConnections();
            }

            /// <summary>
            /// One entry per mapping of the run whose source or destination is a connection.
            /// </summary>
            internal static IEnumerable<MappingConnection> GetIntegrationConnections(App.SyncContext device)
            {
                return (device.FileManagement ?? new List<ConfigFileSyncMapping>())
                    .Where(m => !string.IsNullOrEmpty(m.SourceConnectionId) || !string.IsNullOrEmpty(m.DestinationConnectionId))
                    .Select(m => new MappingConnection(m));
            }
        }

        /// <summary>
        /// The two endpoints of a mapping, each named by its connection.
        /// </summary>
        internal sealed class MappingConnection
        {
            private readonly string name;

            internal MappingConnection(ConfigFileSyncMapping mapping)
            {
                name = mapping.Name;
                Source = new FileSystemEndPoint { ConnectionName = mapping.SourceConnectionId };
                Destination = new FileSystemEndPoint { ConnectionName = mapping.DestinationConnectionId };
            }

            internal object Source { get; }
            internal object Destination { get; }

            internal string GetName() => name;
        }
    }

    /// <summary>
    /// A mapping endpoint named by the connection it is reached through.
    /// </summary>
    public class FileSystemEndPoint
    {
        public string ConnectionName { get; set; }
    }
}
