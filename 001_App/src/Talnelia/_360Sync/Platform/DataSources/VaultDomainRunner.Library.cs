using System;
using System.IO;

namespace Talnelia._360Sync.Platform.DataSources
{
    public partial class VaultDomainRunner
    {
        /// <summary>
        /// Options of this runner's calls, nonzero for on: files are added as local copies, listed
        /// from library folders only, and replaced when they exist.
        /// </summary>
        public int Localhost { get; set; }

        public int IncludeLibraryFilesOnly { get; set; }

        public int ForceOverwrite { get; set; }

        /// <summary>
        /// The release year of the version, which names its client library.
        /// </summary>
        private static string GetVaultLibraryVersion(VaultConnectionSettings.VaultVersion version) => ((int)version).ToString();

        /// <summary>
        /// A file of the version's client library: the runner's domain probes the library folder of
        /// its version under the application base.
        /// </summary>
        private static string GetVaultInstallPath(string fileName, VaultConnectionSettings.VaultVersion version) =>
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppDomain.CurrentDomain.RelativeSearchPath ?? "", fileName);
    }

    /// <summary>
    /// What a runner reports about a vault connection it holds; it crosses into the caller's domain
    /// by value.
    /// </summary>
    [Serializable]
    public class VaultConnectionHandle
    {
        public string ConnectionId { get; set; }
        public string Version { get; set; }
        public string Server { get; set; }
        public string Vault { get; set; }
        public bool AuthType { get; set; }
        public string Username { get; set; }
        public string MachineName { get; set; }
        public bool IsConnected { get; set; }
    }
}
