using System;
using System.Collections.Generic;
using System.Linq;

namespace Talnelia._360Sync.Platform.VaultAbstraction
{
    /// <summary>
    /// The settings' thirteen connection lists, one entry each, in the order the settings hold
    /// them.
    /// </summary>
    public static class VaultCatalog
    {
        public static readonly ConnectionList Vault01_Settings = new ConnectionList(s => s.SeldedexConnectionSettings);
        public static readonly ConnectionList Vault02_Settings = new ConnectionList(s => s.Bim360ConnectionSettings);
        public static readonly ConnectionList Vault03_Settings = new ConnectionList(s => s.BluebeamConnectionSettings);
        public static readonly ConnectionList Vault04_Settings = new ConnectionList(s => s.ProcoreConnectionSettings);
        public static readonly ConnectionList Vault05_Settings = new ConnectionList(s => s.SharePointConnectionSettings);
        public static readonly ConnectionList Vault06_Settings = new ConnectionList(s => s.VaultConnectionSettings);
        public static readonly ConnectionList Vault07_Settings = new ConnectionList(s => s.ViewpointConnectionSettings);
        public static readonly ConnectionList Vault08_Settings = new ConnectionList(s => s.CitrixSharefileConnectionSettings);
        public static readonly ConnectionList Vault09_Settings = new ConnectionList(s => s.NewFormaConnectionSettings);
        public static readonly ConnectionList Vault10_Settings = new ConnectionList(s => s.PlangridConnectionSettings);
        public static readonly ConnectionList Vault11_Settings = new ConnectionList(s => s.EgnyteConnectionSettings);
        public static readonly ConnectionList Vault12_Settings = new ConnectionList(s => s.TrimbleConnectionSettings);
        public static readonly ConnectionList Vault13_Settings = new ConnectionList(s => s.CloudStorageConnectionSettings);

        public sealed class ConnectionList
        {
            private readonly Func<ApplicationSettings, IEnumerable<IConnectionSettings>> list;

            internal ConnectionList(Func<ApplicationSettings, IEnumerable<IConnectionSettings>> list)
            {
                this.list = list;
            }

            /// <summary>
            /// The list's connections not found invalid; none when the settings lack the list.
            /// </summary>
            public IEnumerable<IConnectionSettings> GetActiveConnections<T>(T settings) where T : ApplicationSettings
            {
                return (list(settings) ?? Enumerable.Empty<IConnectionSettings>()).Where(c => c.IsConnectionValid != false);
            }
        }
    }
}
