using System;
using System.IO;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.DataSources;
using Xunit;

namespace Sync.Tests.Storage
{
    /// <summary>
    /// The Vault runner on the Vault stand-in, with the key and arguments File Sync's Vault side
    /// hands it: a new vault, copied from the sample, under a temporary server root.
    /// </summary>
    public class VaultRunnerTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "vault-" + Guid.NewGuid().ToString("N"));

        public VaultRunnerTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "Server", "Vault", ".vault"));
            File.Copy("sample-vault.json", Path.Combine(root, "Server", "Vault", ".vault", "vault.json"));
            Environment.SetEnvironmentVariable("VaultServerRoot", Path.Combine(root, "Server"));
            Environment.SetEnvironmentVariable("VaultWorkingFolder", Path.Combine(root, "Work"));
        }

        public void Dispose() => Directory.Delete(root, true);

        [Fact]
        public void CreateFile_puts_the_local_file_into_the_vault_folder_under_the_vault_key()
        {
            var runner = new VaultDomainRunner();
            var handle = runner.GetVaultConnection(new VaultConnectionSettings
            {
                ConnectionId = "connection-1", Version = VaultConnectionSettings.VaultVersion.Vault2025,
                Server = "localhost", VaultName = "Vault", UserName = "Administrator"
            });
            var local = Path.Combine(root, "report.txt");
            File.WriteAllText(local, "report text");

            // As VaultFileSyncIntegration.BuildDestinationPath calls it: vault folder, file name, local file.
            var created = runner.CreateFile(handle.Vault, "$", "report.txt", local);

            Assert.Equal("report.txt", created.Name);
            Assert.Equal("report text", File.ReadAllText(Path.Combine(root, "Server", "Vault", "report.txt")));
        }
    }
}
